using System;
using System.Collections.Generic;
using System.Threading;
using jade.core.behaviours;
using jade.lang.acl;

namespace jade.core
{
    /// <summary> An agent: its own thread runs setup(), then its behaviours in turn, and takeDown() when it is taken down.</summary>
    public class Agent
    {
        /// <summary>
        /// Guards behaviours, queue, alive and cursor, and serves as the monitor for both waits.
        /// </summary>
        internal readonly object sync = new object();
        internal jade.wrapper.AgentContainer container;
        internal Thread thread;
        internal object[] arguments;
        private AID aid;
        private readonly List<Behaviour> behaviours = new List<Behaviour>();
        private readonly List<ACLMessage> queue = new List<ACLMessage>();
        private readonly ManualResetEventSlim started = new ManualResetEventSlim();
        private bool alive = true;
        private int cursor;

        public virtual void setup()
        {
        }

        public virtual void takeDown()
        {
        }

        public AID getAID()
        {
            return aid;
        }

        /// <summary> The arguments given when the agent was created.</summary>
        public object[] getArguments()
        {
            return arguments;
        }

        public string getLocalName()
        {
            return aid.getLocalName();
        }

        public AID getDefaultDF()
        {
            return jade.domain.df.aid;
        }

        /// <summary> Adds a behaviour; the messages already waiting count for it as arrivals.</summary>
        public void addBehaviour(Behaviour b)
        {
            lock (sync)
            {
                behaviours.Add(b);
                // Each message already queued counts as an arrival, so a behaviour added late
                // still gets runs for those messages.
                foreach (ACLMessage waiting in queue)
                    b.arrive();
                Monitor.PulseAll(sync);
            }
        }

        public void send(ACLMessage msg)
        {
            // The sender is always overwritten with this agent's AID.
            msg.sender = aid;
            container.deliver(msg);
        }

        public ACLMessage receive()
        {
            return receive(null);
        }

        public ACLMessage receive(MessageTemplate template)
        {
            lock (sync)
            {
                // Takes the earliest matching message and leaves the others in order. A null
                // template matches any message.
                int i = queue.FindIndex(m => template == null || template.match(m));
                if (i < 0)
                    return null;
                ACLMessage msg = queue[i];
                queue.RemoveAt(i);
                return msg;
            }
        }

        /// <summary> Waits until a message is there; null once the agent is taken down.</summary>
        public ACLMessage blockingReceive()
        {
            lock (sync)
            {
                // Leaves the loop when a message is queued or the agent is taken down. In the
                // latter case, receive() returns null only if the queue is empty.
                while (alive && queue.Count == 0)
                    Monitor.Wait(sync);
                return receive();
            }
        }

        internal void init(jade.wrapper.AgentContainer container, string name)
        {
            this.container = container;
            aid = new AID(name, false);
        }

        /// <summary> A message arrives: every behaviour earns one more run.</summary>
        internal void post(ACLMessage msg)
        {
            lock (sync)
            {
                queue.Add(msg);
                foreach (Behaviour b in behaviours)
                    b.arrive();
                // Wakes both blockingReceive and next(), which wait on the same monitor.
                Monitor.PulseAll(sync);
            }
        }

        /// <summary> Starts the agent's thread and returns once setup() has run.</summary>
        internal void start()
        {
            thread = new Thread(run);
            thread.Name = getLocalName();
            thread.Start();
            started.Wait();
        }

        internal void doDelete()
        {
            lock (sync)
            {
                alive = false;
                Monitor.PulseAll(sync);
            }
        }

        private void run()
        {
            try
            {
                try
                {
                    setup();
                }
                finally
                {
                    // Set in finally so that start() returns even if setup() throws.
                    started.Set();
                }
                for (Behaviour b = next(); b != null; b = next())
                {
                    b.step();
                    if (b.done())
                        lock (sync) behaviours.Remove(b);
                }
                takeDown();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Agent " + getLocalName() + " ended: " + e);
            }
            finally
            {
                // Runs on every exit path, including exceptions from setup, behaviours or
                // takeDown.
                container.remove(this);
            }
        }

        /// <summary> The next behaviour that can run, taking them in turn; sleeps while none can,
        /// and gives null once the agent is taken down.</summary>
        private Behaviour next()
        {
            lock (sync)
            {
                while (alive)
                {
                    long now = Environment.TickCount64, wake = long.MaxValue;
                    for (int i = 0; i < behaviours.Count; i++)
                    {
                        // Round robin starting at cursor. For example, with 3 behaviours and
                        // cursor 1, a hit at i = 1 picks index 2 and sets cursor to 0.
                        Behaviour b = behaviours[(cursor + i) % behaviours.Count];
                        if (b.isRunnable(now))
                        {
                            cursor = (cursor + i + 1) % behaviours.Count;
                            return b;
                        }
                        wake = Math.Min(wake, b.wakeTime());
                    }
                    // Sleeps until the earliest wake time or a pulse. The delay is capped at
                    // int.MaxValue ms because Monitor.Wait takes an int.
                    Monitor.Wait(sync, wake == long.MaxValue ? Timeout.Infinite : (int)Math.Min(wake - now, int.MaxValue));
                }
                return null;
            }
        }
    }
}
