using System.Collections.Generic;
using jade.core;

namespace jade.lang.acl
{
    /// <summary> A message between agents: a performative, a content and the fields that tie replies to their conversation.</summary>
    public class ACLMessage
    {
        public const int CFP = 3;
        public const int INFORM = 7;
        public const int NOT_UNDERSTOOD = 10;
        public const int PROPOSE = 11;
        public const int REQUEST = 16;
        public const int SUBSCRIBE = 19;

        internal int performative;
        internal AID sender;
        internal List<AID> receivers = new List<AID>();
        internal string content, conversationId, protocol, replyWith, inReplyTo;

        /// <summary>
        /// With no performative given, a message is NOT_UNDERSTOOD.
        /// </summary>
        public ACLMessage() : this(NOT_UNDERSTOOD)
        {
        }

        public ACLMessage(int performative)
        {
            this.performative = performative;
        }

        public void setContent(string content)
        {
            this.content = content;
        }

        public string getContent()
        {
            return content;
        }

        public void addReceiver(AID receiver)
        {
            receivers.Add(receiver);
        }

        public void setConversationId(string conversationId)
        {
            this.conversationId = conversationId;
        }

        public void setProtocol(string protocol)
        {
            this.protocol = protocol;
        }

        public AID getSender()
        {
            return sender;
        }

        /// <summary> A reply addressed to the sender, in the same conversation and protocol, marked as the reply to this message.</summary>
        public ACLMessage createReply()
        {
            ACLMessage reply = new ACLMessage(performative);
            reply.addReceiver(sender);
            reply.conversationId = conversationId;
            reply.protocol = protocol;
            // The reply carries the original's replyWith as inReplyTo, so the original sender can
            // match it.
            reply.inReplyTo = replyWith;
            return reply;
        }

        /// <summary> A copy with a receiver list of its own.</summary>
        internal ACLMessage copy()
        {
            // MemberwiseClone shares the receivers list. A new list keeps receivers added to the
            // copy out of the original. The string fields are immutable, so they can be shared.
            ACLMessage copy = (ACLMessage)MemberwiseClone();
            copy.receivers = new List<AID>(receivers);
            return copy;
        }
    }
}
