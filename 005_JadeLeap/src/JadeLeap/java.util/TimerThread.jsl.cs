/*
 * Runs due tasks from the shared TaskQueue, using the queue as its monitor. It sleeps while the
 * queue is empty or the first task is not yet due. It ends once the queue is empty and
 * newTasksMayBeScheduled is false.
 */
using System.Threading;

namespace java.util
{
    internal class TimerThread : java.lang.Thread
    {
        internal bool newTasksMayBeScheduled = true;

        private readonly TaskQueue queue;

        internal TimerThread(TaskQueue queue)
        {
            this.queue = queue;
        }

        public override void run()
        {
            try
            {
                mainLoop();
            }
            finally
            {
                // Whether the loop returns or a task throws, the flag is cleared and the queue
                // emptied.
                lock (queue)
                {
                    newTasksMayBeScheduled = false;
                    queue.clear();
                }
            }
        }

        private void mainLoop()
        {
            while (true)
            {
                TimerTask task;
                lock (queue)
                {
                    while (queue.isEmpty() && newTasksMayBeScheduled)
                        Monitor.Wait(queue);
                    if (queue.isEmpty())
                        return;
                    task = queue.getMin();
                    long now = java.lang.System.currentTimeMillis();
                    long executionTime = task.nextExecutionTime;
                    if (executionTime > now)
                    {
                        // Wakes by timeout or by pulse, then loops to read the earliest task
                        // again.
                        Monitor.Wait(queue, (int)System.Math.Min(executionTime - now, int.MaxValue));
                        continue;
                    }
                    lock (task.@lock)
                    {
                        if (task.period == 0L)
                        {
                            queue.removeMin();
                            task.state = 2;
                        }
                        else
                        {
                            // A negative period counts from now: period -500 at now 1000 gives
                            // 1500. A positive period counts from the planned time.
                            queue.rescheduleMin(task.period < 0L ? now - task.period : executionTime + task.period);
                        }
                    }
                }
                // Runs outside the queue lock.
                task.run();
            }
        }
    }
}
