/*
 * Thrown when a read would pass the buffer's limit.
 */
namespace java.nio
{
    public class BufferUnderflowException : java.lang.RuntimeException
    {
        public BufferUnderflowException()
        {
        }
    }
}
