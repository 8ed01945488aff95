/*
 * Runs each runnable child once per action, drops the children that finish and counts them. It
 * never calls block() itself, so step() never marks it resting; its resting and wake time are
 * derived from the children instead.
 */
using System;
using System.Collections.Generic;
using jade.core;

namespace jade.core.behaviours
{
    /// <summary> Runs its children side by side; rests while all its unfinished children rest. It is done when
    /// all of them are (endCondition 0), or when endCondition of them are.</summary>
    public class ParallelBehaviour : Behaviour
    {
        private readonly List<Behaviour> children = new List<Behaviour>();
        private readonly int endCondition;
        private int finished;

        public ParallelBehaviour(Agent agent, int endCondition) : base(agent)
        {
            this.endCondition = endCondition;
        }

        public void addSubBehaviour(Behaviour b)
        {
            lock (myAgent.sync) children.Add(b);
        }

        public override void action()
        {
            long now = Environment.TickCount64;
            // Iterates over a copy, so children that finish or are added meanwhile don't disturb
            // the loop.
            foreach (Behaviour child in children.ToArray())
            {
                lock (myAgent.sync)
                    if (!child.isRunnable(now))
                        continue;
                child.step();
                if (child.done())
                    lock (myAgent.sync)
                    {
                        children.Remove(child);
                        finished++;
                    }
            }
        }

        public override bool done()
        {
            // With endCondition 2 and three children, it is done after any two finish; with
            // endCondition 0 and no children, it is done at once.
            return endCondition > 0 ? finished >= endCondition : children.Count == 0;
        }

        internal override void arrive()
        {
            foreach (Behaviour child in children)
                child.arrive();
        }

        internal override bool isRunnable(long now)
        {
            return done() || children.Exists(child => child.isRunnable(now));
        }

        internal override long wakeTime()
        {
            // Stays long.MaxValue, meaning no timed wake, when no child waits on a timer.
            long wake = long.MaxValue;
            foreach (Behaviour child in children)
                wake = Math.Min(wake, child.wakeTime());
            return wake;
        }
    }
}
