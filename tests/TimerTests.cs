/*
 * Tests a timer with one-shot, fixed-delay and fixed-rate tasks, including that they stop after
 * cancel, and the argument and state checks on scheduling. Counting releases its semaphore once
 * per run, so the test waits for actual runs instead of guessing sleeps.
 */
using System.Threading;
using java.util;
using Timer = java.util.Timer;
using Xunit;

public class TimerTests
{
    private class Counting : TimerTask
    {
        public int runs;
        public readonly SemaphoreSlim ran = new SemaphoreSlim(0);

        public override void run()
        {
            // The count is incremented atomically because run is called on the timer's thread
            // while the test reads it.
            Interlocked.Increment(ref runs);
            ran.Release();
        }
    }

    [Fact]
    public void RunsOneShotAndRepeatingTasksUntilCancelled()
    {
        Timer timer = new Timer(true);
        Counting once = new Counting(), fixedDelay = new Counting(), fixedRate = new Counting();
        timer.schedule(once, 10L);
        timer.schedule(fixedDelay, 0L, 10L);
        timer.scheduleAtFixedRate(fixedRate, 0L, 10L);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(fixedDelay.ran.Wait(5000));
            Assert.True(fixedRate.ran.Wait(5000));
        }
        Assert.True(once.ran.Wait(5000));
        timer.cancel();
        // The 50 ms lets a run already under way finish. The counts taken then must not change
        // over the next 100 ms.
        Thread.Sleep(50);
        int delayed = fixedDelay.runs, rated = fixedRate.runs;
        Thread.Sleep(100);
        Assert.Equal(1, once.runs);
        Assert.Equal(delayed, fixedDelay.runs);
        Assert.Equal(rated, fixedRate.runs);
    }

    [Fact]
    public void RejectsBadDelaysPeriodsAndReuse()
    {
        Timer timer = new Timer(true);
        Assert.Throws<java.lang.IllegalArgumentException>(() => timer.schedule(new Counting(), -1L));
        Assert.Throws<java.lang.IllegalArgumentException>(() => timer.schedule(new Counting(), 0L, 0L));
        // The Date overload rejects a negative period as well.
        Assert.Throws<java.lang.IllegalArgumentException>(() => timer.scheduleAtFixedRate(new Counting(), new Date(), -1L));
        Counting task = new Counting();
        timer.schedule(task, 100000L);
        // A task that is already scheduled cannot be scheduled again, and a cancelled timer
        // accepts no new tasks.
        Assert.Throws<java.lang.IllegalStateException>(() => timer.schedule(task, 0L));
        timer.cancel();
        Assert.Throws<java.lang.IllegalStateException>(() => timer.schedule(new Counting(), 0L));
    }
}
