/*
 * Holds the timing state that TimerThread reads and updates under @lock.
 */
namespace java.util
{
    public abstract class TimerTask
    {
        internal readonly object @lock = new object();

        internal int state = 0;

        internal long nextExecutionTime;

        internal long period = 0L;

        public abstract void run();
    }
}
