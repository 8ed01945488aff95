/*
 * Wraps a predicate on messages; the static factories build one from a sender or a conversation
 * id, and or() joins two.
 */
using System;
using jade.core;

namespace jade.lang.acl
{
    /// <summary> A pattern that messages match or not; receive(template) takes the first that matches.</summary>
    public class MessageTemplate
    {
        private readonly Func<ACLMessage, bool> test;

        internal MessageTemplate(Func<ACLMessage, bool> test)
        {
            this.test = test;
        }

        public bool match(ACLMessage msg)
        {
            return test(msg);
        }

        public static MessageTemplate MatchSender(AID sender)
        {
            // AID.Equals gives false when msg.sender is null.
            return new MessageTemplate(msg => sender.Equals(msg.sender));
        }

        public static MessageTemplate MatchConversationId(string conversationId)
        {
            // Ordinal string equality, so a null id matches only messages that have no
            // conversation id.
            return new MessageTemplate(msg => conversationId == msg.conversationId);
        }

        public static MessageTemplate or(MessageTemplate first, MessageTemplate second)
        {
            // second is tested only when first fails.
            return new MessageTemplate(msg => first.match(msg) || second.match(msg));
        }
    }
}
