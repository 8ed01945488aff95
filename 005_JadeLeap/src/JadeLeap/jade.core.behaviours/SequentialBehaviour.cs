/*
 * Steps only the child at index current and moves on once that child is done, so the next child
 * first runs on the following action. Resting and wake time follow the current child alone.
 */
using System.Collections.Generic;
using jade.core;

namespace jade.core.behaviours
{
    /// <summary> Runs its children one after another, each until it is done; rests while its current child rests.</summary>
    public class SequentialBehaviour : Behaviour
    {
        private readonly List<Behaviour> children = new List<Behaviour>();
        private int current;

        public SequentialBehaviour(Agent agent) : base(agent)
        {
        }

        public void addSubBehaviour(Behaviour b)
        {
            lock (myAgent.sync) children.Add(b);
        }

        public override void action()
        {
            if (current >= children.Count)
                return;
            Behaviour child = children[current];
            child.step();
            if (child.done())
                current++;
        }

        public override bool done()
        {
            return current >= children.Count;
        }

        internal override void arrive()
        {
            // Every child gets the arrival, including finished ones and ones not yet started.
            foreach (Behaviour child in children)
                child.arrive();
        }

        internal override bool isRunnable(long now)
        {
            // done() is checked first because children[current] is out of range once every child
            // has finished.
            return done() || children[current].isRunnable(now);
        }

        internal override long wakeTime()
        {
            return done() ? long.MaxValue : children[current].wakeTime();
        }
    }
}
