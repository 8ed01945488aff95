/*
 * Tests directory search and a contract-net initiator and responder, each on a fresh main
 * container with Probe agents as the other parties. Initiator accepts the second response it
 * collects and records the whole list. Responder numbers every answer it gives. Awaited polls an
 * agent's queue, and the tests send replies by hand to drive the protocol one step at a time.
 */
using System.Diagnostics;
using System.Threading;
using jade.core;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;
using jade.proto;
using Xunit;

public class ContractNetTests
{
    /// <summary>
    /// handled stays null until handleAllResponses runs, and the tests read it as the sign that the
    /// responses were collected.
    /// </summary>
    private class Initiator : ContractNetInitiator
    {
        public java.util.Vector handled;

        public Initiator(Agent agent, ACLMessage cfp) : base(agent, cfp)
        {
        }

        public override void handleAllResponses(java.util.Vector responses, java.util.Vector acceptances)
        {
            // Accepts only the response at index 1, the second one collected, by adding a reply
            // with content "accepted" to the acceptances.
            ACLMessage accept = ((ACLMessage)responses.elementAt(1)).createReply();
            accept.setContent("accepted");
            acceptances.add(accept);
            handled = responses;
        }
    }

    private class Responder : ContractNetResponder
    {
        private int calls;

        public Responder(Agent agent, MessageTemplate template) : base(agent, template)
        {
        }

        public override ACLMessage prepareResponse(ACLMessage cfp)
        {
            ACLMessage reply = cfp.createReply();
            // The prefix increment numbers replies from 1, so the third matching call gets "...
            // answered 3".
            reply.setContent(cfp.getContent() + " answered " + ++calls);
            return reply;
        }
    }

    private static Probe[] Started(jade.wrapper.AgentContainer container, params string[] names)
    {
        return System.Array.ConvertAll(names, name => Probe.Start(container, name));
    }

    private static ACLMessage Awaited(Agent agent)
    {
        // Polls every 10 ms for up to five seconds and returns null on timeout, so a missing
        // message shows up as a failure in the caller.
        for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 5000; Thread.Sleep(10))
        {
            ACLMessage msg = agent.receive();
            if (msg != null)
                return msg;
        }
        return null;
    }

    [Fact]
    public void SearchFindsTheAgentsOfferingTheServiceType()
    {
        jade.wrapper.AgentContainer container = Runtime.instance().createMainContainer(new ProfileImpl());
        Agent agent = null;
        // The last agent created, "seller b", is the one left in agent, and it performs the
        // search.
        foreach (string name in new[] { "seller a", "buyer", "seller b" })
        {
            agent = new Agent();
            agent.init(container, name);
            DFAgentDescription dfd = new DFAgentDescription();
            ServiceDescription sd = new ServiceDescription();
            // The type is the name's first word: "seller a" and "seller b" both give "seller", and
            // "buyer" gives "buyer".
            sd.setType(name.Split(' ')[0]);
            dfd.addServices(sd);
            DFService.register(agent, dfd);
        }
        DFAgentDescription template = new DFAgentDescription();
        ServiceDescription wanted = new ServiceDescription();
        wanted.setType("seller");
        template.addServices(wanted);
        DFAgentDescription[] found = DFService.search(agent, template);
        // Only the two sellers are expected, in the order they registered.
        Assert.Equal(new[] { "seller a", "seller b" }, System.Array.ConvertAll(found, d => d.getName().getLocalName()));
    }

    [Fact]
    public void InitiatorWaitsForEveryReceiverAndTakesOnlyRepliesToItsOwnCall()
    {
        jade.wrapper.AgentContainer container = Runtime.instance().createMainContainer(new ProfileImpl());
        Probe[] agents = Started(container, "initiator", "first", "second");
        // The message is built as INFORM, yet the check below shows that the receivers get a CFP.
        ACLMessage cfp = new ACLMessage(ACLMessage.INFORM);
        cfp.setConversationId("books");
        cfp.addReceiver(agents[1].getAID());
        cfp.addReceiver(agents[2].getAID());
        Initiator initiator = new Initiator(agents[0], cfp);
        agents[0].addBehaviour(initiator);

        ACLMessage first = Awaited(agents[1]), second = Awaited(agents[2]);
        Assert.Equal(ACLMessage.CFP, first.performative);
        // This PROPOSE is in the same conversation but is not a reply to the call. It must not
        // count as a response, and it stays in the initiator's queue.
        ACLMessage stray = new ACLMessage(ACLMessage.PROPOSE);
        stray.setConversationId("books");
        stray.addReceiver(agents[0].getAID());
        agents[1].send(stray);
        ACLMessage answer = first.createReply();
        answer.setContent("10");
        agents[1].send(answer);
        // Only one of the two receivers has answered, so handleAllResponses must not have run yet.
        Thread.Sleep(200);
        Assert.Null(initiator.handled);

        answer = second.createReply();
        answer.setContent("20");
        agents[2].send(answer);
        // The accept goes to agents[2] because its reply was the second one collected.
        Assert.Equal("accepted", Awaited(agents[2]).getContent());
        Assert.Equal(2, initiator.handled.size());
        Assert.Equal("20", ((ACLMessage)initiator.handled.elementAt(1)).getContent());
        Assert.Equal(ACLMessage.PROPOSE, agents[0].receive().performative);
        container.kill();
    }

    [Fact]
    public void ResponderAnswersEveryCallOfItsProtocolInTurn()
    {
        jade.wrapper.AgentContainer container = Runtime.instance().createMainContainer(new ProfileImpl());
        Probe[] agents = Started(container, "seller", "asker");
        // The template admits only the "books" protocol, so the "films" call is never taken by the
        // responder.
        agents[0].addBehaviour(new Responder(agents[0], ContractNetResponder.createMessageTemplate("books")));
        foreach (string protocol in new[] { "books", "films", "books", "books" })
        {
            ACLMessage call = new ACLMessage(ACLMessage.CFP);
            call.setProtocol(protocol);
            call.setContent(protocol);
            call.addReceiver(agents[0].getAID());
            agents[1].send(call);
        }
        Assert.Equal("books answered 1", Awaited(agents[1]).getContent());
        Assert.Equal("books answered 2", Awaited(agents[1]).getContent());
        Assert.Equal("books answered 3", Awaited(agents[1]).getContent());
        // The unmatched "films" call is left in the seller's own queue.
        Assert.Equal("films", agents[0].receive().getContent());
        container.kill();
    }
}
