/*
 * The first action sends every call from prepareCfps(), giving each a fresh reply id and summing
 * the receivers to count the replies owed. Each later action drains the replies whose inReplyTo is
 * one of those ids and blocks until that count is reached. It then lets handleAllResponses() fill
 * acceptances and sends them in order.
 */
using System.Collections.Generic;
using System.Threading;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace jade.proto
{
    /// <summary> The initiator of a contract net: sends the calls for proposals, waits until every receiver
    /// has answered, hands the answers to handleAllResponses() and sends the acceptances it puts aside.</summary>
    public class ContractNetInitiator : Behaviour
    {
        /// <summary>
        /// Shared by all initiators and bumped with Interlocked, so ids such as "cfp1" and "cfp2"
        /// stay distinct across threads.
        /// </summary>
        private static int calls;

        private readonly ACLMessage cfp;
        private readonly List<string> callIds = new List<string>();
        private readonly MessageTemplate ownReplies;
        private java.util.Vector responses;
        private int expected;
        private bool finished;

        public ContractNetInitiator(Agent agent, ACLMessage cfp) : base(agent)
        {
            this.cfp = cfp;
            // The lambda reads callIds when it runs, so it sees ids added after construction.
            ownReplies = new MessageTemplate(msg => msg.inReplyTo != null && callIds.Contains(msg.inReplyTo));
        }

        public virtual java.util.Vector prepareCfps(ACLMessage cfp)
        {
            java.util.Vector cfps = new java.util.Vector();
            cfps.add(cfp);
            return cfps;
        }

        public virtual void handleAllResponses(java.util.Vector responses, java.util.Vector acceptances)
        {
        }

        public override void action()
        {
            if (responses == null)
            {
                responses = new java.util.Vector();
                java.util.Vector cfps = prepareCfps(cfp);
                // A null vector sends nothing and leaves expected at 0, so handleAllResponses()
                // runs at once with no responses.
                for (int i = 0; cfps != null && i < cfps.size(); i++)
                {
                    ACLMessage call = (ACLMessage)cfps.elementAt(i);
                    call.performative = ACLMessage.CFP;
                    call.replyWith = "cfp" + Interlocked.Increment(ref calls);
                    callIds.Add(call.replyWith);
                    // Two calls to 3 and 2 receivers make expected 5.
                    expected += call.receivers.Count;
                    myAgent.send(call);
                }
            }
            for (ACLMessage reply = myAgent.receive(ownReplies); reply != null; reply = myAgent.receive(ownReplies))
                responses.add(reply);
            if (responses.size() < expected)
            {
                block();
                return;
            }
            java.util.Vector acceptances = new java.util.Vector();
            handleAllResponses(responses, acceptances);
            for (int i = 0; i < acceptances.size(); i++)
                myAgent.send((ACLMessage)acceptances.elementAt(i));
            finished = true;
        }

        public override bool done()
        {
            return finished;
        }
    }
}
