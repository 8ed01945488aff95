/*
 * Shows three pieces at work: a ByteBuffer written and read back in each byte order, a Timer that
 * runs one task after a delay, and the message of a parse error.
 */
using System;
using System.Threading;

namespace JadeLeapExample
{
    class Greeting : java.util.TimerTask
    {
        public readonly ManualResetEventSlim ran = new ManualResetEventSlim();

        public override void run()
        {
            Console.WriteLine("timer task ran");
            ran.Set();
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            foreach (java.nio.ByteOrder order in new[] { java.nio.ByteOrder.BIG_ENDIAN, java.nio.ByteOrder.LITTLE_ENDIAN })
            {
                java.nio.ByteBuffer buffer = new java.nio.HeapByteBuffer(new sbyte[32], 0, 32).order(order);
                buffer.putInt(0x01020304).putDouble(2.5).putChar('J');
                buffer.position(0);
                // get(0) reads by index without moving the position, so the first byte is 1
                // big-endian and 4 little-endian; the relative reads then run in the written
                // order.
                Console.WriteLine(order + ": first byte " + buffer.get(0) + ", int 0x" + buffer.getInt().ToString("x8")
                    + ", double " + buffer.getDouble() + ", char " + buffer.getChar());
            }

            java.util.Timer timer = new java.util.Timer();
            Greeting task = new Greeting();
            timer.schedule(task, 100L);
            // Blocks until run() sets ran, so cancel() comes only after the task has run.
            task.ran.Wait();
            timer.cancel();

            jade.lang.acl.Token current = new jade.lang.acl.Token();
            current.next = new jade.lang.acl.Token { kind = 1, image = "inform", beginLine = 1, beginColumn = 2 };
            int[][] expected = { new[] { 2 } };
            string[] images = { "<EOF>", "<WORD>", "\"(\"" };
            Console.WriteLine(new jade.lang.acl.ParseException(current, expected, images).getMessage());
        }
    }
}
