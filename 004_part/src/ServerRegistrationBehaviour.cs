/*
 * Subscribes the server to directory notifications about agents that register the GamerReg
 * service. The subscription is sent from the constructor and done() is true at once, so the
 * sequence moves straight on to pairing.
 */
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.lang.acl;
using jade.domain.FIPAAgentManagement;
using java.lang;

namespace MASTask2
{
    class ServerRegistrationBehaviour : Behaviour
    {
        private bool finished = false;
        public ServerRegistrationBehaviour(Agent agent) : base(agent)
        {
            DFAgentDescription template = new DFAgentDescription();
            ServiceDescription templateSd = new ServiceDescription();
            templateSd.setType("GamerReg");
            template.addServices(templateSd);
            SearchConstraints sc = new SearchConstraints();
            // A value of -1 asks for all matching registrations rather than a limited count.
            sc.setMaxResults(new Long(-1L));
            myAgent.send(DFService.createSubscriptionMessage(myAgent, myAgent.getDefaultDF(), template, sc));

            finished = true;
        }

        public override void action()
        {
            
        }

        public override bool done()
        {
            return this.finished == true;
        }
    }
}
