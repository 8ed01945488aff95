using System;
using jade.core;

namespace jade.core.behaviours
{
    /// <summary> A task of an agent: its agent runs action() again and again until done() is true.
    /// block() lets it rest after this action until a message arrives. Every message that arrives wakes it and earns it
    /// one more run besides, so that no message is left waiting while the behaviour that would take it rests.</summary>
    public abstract class Behaviour
    {
        protected Agent myAgent;
        private int arrivals;
        private bool blockCalled, resting;
        private long wakeAt;

        public Behaviour(Agent agent)
        {
            myAgent = agent;
        }

        public abstract void action();

        public abstract bool done();

        public void block()
        {
            block(0);
        }

        /// <summary> As block(), and also wakes after millis when millis is above 0.</summary>
        public void block(long millis)
        {
            blockCalled = true;
            wakeAt = millis > 0 ? Environment.TickCount64 + millis : 0;
        }

        internal void step()
        {
            blockCalled = false;
            action();
            lock (myAgent.sync)
            {
                if (blockCalled && arrivals > 0)
                    arrivals--;
                else if (blockCalled)
                    resting = true;
            }
        }

        internal virtual void arrive()
        {
            resting = false;
            arrivals++;
        }

        internal virtual bool isRunnable(long now)
        {
            if (resting && wakeAt > 0 && now >= wakeAt)
                resting = false;
            return !resting;
        }

        internal virtual long wakeTime()
        {
            return resting && wakeAt > 0 ? wakeAt : long.MaxValue;
        }
    }
}
