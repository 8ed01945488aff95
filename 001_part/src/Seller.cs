/*
 * Seller agents register in the directory under service type "seller" with their local name. They
 * then answer each contract-net call that uses protocol "MY_PRTCL" with a random integer price. On
 * shutdown they remove their directory entry.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;
using jade.proto;
using java.util;


namespace Buyer
{
    public class Seller : Agent
    {
        private java.util.Random random = new java.util.Random();

        public override void setup()
        {
            say("Seller " + getAID().getLocalName() + " is ready.");

            DFAgentDescription d = new DFAgentDescription();

            // The AID is stored as the description name, which is what a buyer's search reads back
            // with getName().
            d.setName(getAID());
            ServiceDescription s = new ServiceDescription();
            s.setType("seller");
            s.setName(getLocalName());
            d.addServices(s);

            try
            {
                DFService.register(this, d);
            }

            catch (FIPAException fe)
            {
                fe.printStackTrace();
            }

            say(" has registered.");

            // The template matches the buyer's protocol string, so only those calls reach
            // SellerActions.
            MessageTemplate t = ContractNetResponder.createMessageTemplate("MY_PRTCL");
            addBehaviour(new SellerActions(this, t));
        }

        public override void takeDown()
        {
            try
            {
                // If deregistration fails, the error is logged and takedown still completes.
                DFService.deregister(this);
            }

            catch (FIPAException fe)
            {
                say("error was occurred");
                fe.printStackTrace();
            }
        }

        private void say(string message)
        {
            Console.WriteLine("[" + getLocalName() + "] " + message);
        }
    }

    class SellerActions : ContractNetResponder
    {
        public SellerActions(Agent a, MessageTemplate mt) : base(a, mt) { }

        public override ACLMessage prepareResponse(ACLMessage request)
        {
            java.util.Random random = new java.util.Random();
            // A new price of 20 to 39 is drawn for each request, so the same buyer can see
            // different prices in each round.
            int price = random.nextInt(20) + 20;

            say("got request from " + request.getSender().getLocalName());
            say("my price is " + price + "$");

            ACLMessage reply = request.createReply();
            // The price is sent as decimal text, which the buyer parses back with parseInt.
            reply.setContent(price.ToString());

            return reply;
        }

        private void say(string message)
        {
            Console.WriteLine("[" + myAgent.getLocalName() + "] " + message);
        }
    }
}
