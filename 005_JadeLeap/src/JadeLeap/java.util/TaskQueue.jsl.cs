/*
 * Keeps tasks sorted by nextExecutionTime, earliest first. add() walks back from the end, so equal
 * times keep their insertion order: adding 20 to [10, 20, 20, 30] puts it at index 3.
 */
namespace java.util
{
    internal class TaskQueue
    {
        private readonly System.Collections.Generic.List<TimerTask> queue = new System.Collections.Generic.List<TimerTask>();

        internal void add(TimerTask task)
        {
            int i = queue.Count;
            while (i > 0 && queue[i - 1].nextExecutionTime > task.nextExecutionTime)
                i--;
            queue.Insert(i, task);
        }

        internal TimerTask getMin()
        {
            // Throws on an empty queue, so callers check isEmpty() first.
            return queue[0];
        }

        internal void removeMin()
        {
            queue.RemoveAt(0);
        }

        internal void rescheduleMin(long newTime)
        {
            TimerTask task = queue[0];
            queue.RemoveAt(0);
            task.nextExecutionTime = newTime;
            add(task);
        }

        internal bool isEmpty()
        {
            return queue.Count == 0;
        }

        internal void clear()
        {
            queue.Clear();
        }
    }
}
