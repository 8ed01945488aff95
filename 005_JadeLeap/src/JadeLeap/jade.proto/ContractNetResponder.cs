using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace jade.proto
{
    /// <summary> The responder of a contract net: answers every call that matches its template with the reply
    /// that prepareResponse() gives, one call after another, for as long as its agent lives.</summary>
    public class ContractNetResponder : Behaviour
    {
        private readonly MessageTemplate template;

        public ContractNetResponder(Agent agent, MessageTemplate template) : base(agent)
        {
            this.template = template;
        }

        /// <summary> Matches the calls for proposals of that protocol.</summary>
        public static MessageTemplate createMessageTemplate(string protocol)
        {
            return new MessageTemplate(msg => msg.performative == ACLMessage.CFP && msg.protocol == protocol);
        }

        public virtual ACLMessage prepareResponse(ACLMessage cfp)
        {
            return null;
        }

        public override void action()
        {
            ACLMessage cfp = myAgent.receive(template);
            if (cfp == null)
            {
                block();
                return;
            }
            ACLMessage reply = prepareResponse(cfp);
            if (reply != null)
                myAgent.send(reply);
        }

        public override bool done()
        {
            return false;
        }
    }
}
