/*
 * Thrown by the DF with codes such as "already-registered" and "not-registered" as its message.
 */
namespace jade.domain
{
    public class FIPAException : java.lang.Exception
    {
        public FIPAException(string message) : base(message)
        {
        }
    }
}
