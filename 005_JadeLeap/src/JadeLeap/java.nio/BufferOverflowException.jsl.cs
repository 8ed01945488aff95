/*
 * Thrown when a write would pass the buffer's limit.
 */
namespace java.nio
{
    public class BufferOverflowException : java.lang.RuntimeException
    {
        public BufferOverflowException()
        {
        }
    }
}
