/*
 * Runs scheduled TimerTask objects through a TaskQueue shared with a TimerThread that each
 * constructor builds over that queue and starts. Every schedule variant validates its arguments,
 * turns the start into an absolute millisecond time and passes sched a signed period: 0 for a
 * single run, negative for schedule, positive for scheduleAtFixedRate. sched and cancel both hold
 * the queue's monitor, and sched takes the task's lock only inside it, so that lock order must be
 * kept. Once cancel clears newTasksMayBeScheduled, every later schedule call throws
 * IllegalStateException.
 */
namespace java.util
{
	public class Timer
	{
		private TaskQueue queue;

		private TimerThread thread;

		private object threadReaper;

		public Timer()
		{
			this.queue = new TaskQueue();
			this.thread = new TimerThread(this.queue);
			this.threadReaper = new Timer.ThreadReaper(this);
			this.thread.start();
		}

		/// <summary>
		/// Same setup as the default constructor, with the thread's daemon flag set before start()
		/// is called.
		/// </summary>
		public Timer(bool isDaemon)
		{
			this.queue = new TaskQueue();
			this.thread = new TimerThread(this.queue);
			this.threadReaper = new Timer.ThreadReaper(this);
			this.thread.setDaemon(isDaemon);
			this.thread.start();
		}

		public virtual void schedule(TimerTask task, long delay)
		{
			if (delay < 0L)
			{
				throw new java.lang.IllegalArgumentException("Negative delay.");
			}
			// Relative delays become absolute times: a 500 ms delay scheduled at time T is stored
			// as T + 500, and period 0 marks a single run.
			this.sched(task, java.lang.System.currentTimeMillis() + delay, 0L);
		}

		public virtual void schedule(TimerTask task, Date time)
		{
			this.sched(task, time.getTime(), 0L);
		}

		public virtual void schedule(TimerTask task, long delay, long period)
		{
			if (delay < 0L)
			{
				throw new java.lang.IllegalArgumentException("Negative delay.");
			}
			if (period <= 0L)
			{
				throw new java.lang.IllegalArgumentException("Non-positive period.");
			}
			// The period is stored negated, so a 1000 ms period becomes -1000. scheduleAtFixedRate
			// passes the same value as a positive number, and the sign is what tells the two
			// apart.
			this.sched(task, java.lang.System.currentTimeMillis() + delay, -period);
		}

		public virtual void schedule(TimerTask task, Date firstTime, long period)
		{
			if (period <= 0L)
			{
				throw new java.lang.IllegalArgumentException("Non-positive period.");
			}
			this.sched(task, firstTime.getTime(), -period);
		}

		public virtual void scheduleAtFixedRate(TimerTask task, long delay, long period)
		{
			if (delay < 0L)
			{
				throw new java.lang.IllegalArgumentException("Negative delay.");
			}
			if (period <= 0L)
			{
				throw new java.lang.IllegalArgumentException("Non-positive period.");
			}
			this.sched(task, java.lang.System.currentTimeMillis() + delay, period);
		}

		public virtual void scheduleAtFixedRate(TimerTask task, Date firstTime, long period)
		{
			if (period <= 0L)
			{
				throw new java.lang.IllegalArgumentException("Non-positive period.");
			}
			this.sched(task, firstTime.getTime(), period);
		}

		private void sched(TimerTask task, long time, long period)
		{
			// Times below zero, such as a Date before the epoch, are rejected before any lock is
			// taken.
			if (time < 0L)
			{
				throw new java.lang.IllegalArgumentException("Illegal execution time.");
			}
			object queueLock = this.queue;
			System.Threading.Monitor.Enter(queueLock);
			try
			{
				// The flag is checked under the queue lock, so this check cannot interleave with
				// cancel clearing it.
				if (!this.thread.newTasksMayBeScheduled)
				{
					throw new java.lang.IllegalStateException("Timer already cancelled.");
				}
				object taskLock = task.@lock;
				System.Threading.Monitor.Enter(taskLock);
				try
				{
					// Only a task in state 0 is accepted, and it is moved to state 1, so
					// scheduling the same task twice throws.
					if (task.state != 0)
					{
						throw new java.lang.IllegalStateException("Task already scheduled or cancelled");
					}
					task.nextExecutionTime = time;
					task.period = period;
					task.state = 1;
				}
				finally
				{
					System.Threading.Monitor.Exit(taskLock);
				}
				this.queue.@add(task);
				// The queue monitor is signalled only when the new task became the earliest one;
				// otherwise the earliest time is unchanged.
				if (this.queue.getMin() == task)
				{
					com.ms.vjsharp.lang.ObjectImpl.notify(this.queue);
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(queueLock);
			}
		}

		public virtual void cancel()
		{
			object queueLock = this.queue;
			System.Threading.Monitor.Enter(queueLock);
			try
			{
				// Under the queue lock, the flag is cleared first so that sched refuses new tasks.
				// Then the queue is emptied and its monitor is signalled.
				this.thread.newTasksMayBeScheduled = false;
				this.queue.clear();
				com.ms.vjsharp.lang.ObjectImpl.notify(this.queue);
			}
			finally
			{
				System.Threading.Monitor.Exit(queueLock);
			}
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
		public class ThreadReaper
		{
			[com.ms.vjsharp.cor.JavaFlags(32770)]
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private Timer timer;

			public ThreadReaper(Timer timer)
			{
				this.timer = timer;
				if (timer == null)
				{
					com.ms.vjsharp.lang.ObjectImpl.getClass(timer);
				}
			}

			[com.ms.vjsharp.cor.JavaFlags(4227077)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}

			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override string ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
