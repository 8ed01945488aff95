/*
 * Game player agent. On start it queues a waiting behaviour that announces readiness to the server
 * agent. It then lists itself with the directory facilitator under service type GamerReg, so the
 * server's subscription can pair it. On shutdown it removes that listing.
 */
using System;
using jade.core;
using jade.domain;
using jade.lang.acl;
using jade.domain.FIPAAgentManagement;

namespace MASTask2
{
    class BoneGamer : Agent
    {
        public override void setup()
        {
            say("arrival");
            // The behaviour's constructor already sends the ready message, so that message goes
            // out before the directory registration below.
            addBehaviour( new WaitingBehaviour(this));

            DFAgentDescription dfd = new DFAgentDescription();
            dfd.setName(getAID());
            ServiceDescription sd = new ServiceDescription();
            sd.setType("GamerReg");
            sd.setName(getLocalName());
            dfd.addServices(sd);
            try
            {
                DFService.register(this, dfd);
            }
            catch (java.lang.Exception fe) { fe.printStackTrace(); }
        }

        public override void takeDown()
        {
            // Deregister from the yellow pages
            try
            {
                DFService.deregister(this);
            }
            catch (FIPAException fe) { fe.printStackTrace(); }
            base.takeDown();
        }

        private void say(String message)
        {
            System.Console.WriteLine("[" + getLocalName() + "]: " + message + "\n");
        }
    }
}
