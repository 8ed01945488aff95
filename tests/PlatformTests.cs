/*
 * Tests the agent platform: template matching and queue order, how blocked behaviours rerun as
 * messages arrive, sequential and parallel composites, creation arguments, per-receiver message
 * copies, directory subscriptions and registration, and reply fields. Probe hands back an agent
 * started through a container by name. Runs counts its own runs and can log a name to a shared
 * list. It ends after a set number of runs, and it can stop inside its first run until a gate
 * opens.
 */
using System.Collections.Generic;
using System.Threading;
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;
using Xunit;

/// <summary> A test agent with no behaviours of its own, at hand once started.</summary>
class Probe : Agent
{
    /// <summary>
    /// Keyed by local name across all tests and containers. Every access is locked, because setup
    /// stores the agent while Start reads it. A reused name overwrites the earlier entry.
    /// </summary>
    private static readonly Dictionary<string, Probe> started = new Dictionary<string, Probe>();

    public override void setup()
    {
        lock (started) started[getLocalName()] = this;
    }

    public static Probe Start(jade.wrapper.AgentContainer container, string name, object[] args = null)
    {
        container.createNewAgent(name, typeof(Probe).FullName, args).start();
        // Relies on setup having stored the agent by the time start returns; if it has not, the
        // indexer throws KeyNotFoundException.
        lock (started) return started[name];
    }
}

public class PlatformTests
{
    private class Runs : Behaviour
    {
        public int runs;
        /// <summary>
        /// With -1 the behaviour never blocks, and with 0 it blocks until a message arrives, as the
        /// counts below show. A positive value is passed to block as milliseconds.
        /// </summary>
        public long pause = -1;
        public ManualResetEventSlim gate;
        public readonly ManualResetEventSlim entered = new ManualResetEventSlim();
        private readonly List<string> log;
        private readonly string name;
        private readonly int limit;

        public Runs(Agent agent, List<string> log = null, string name = null, int limit = int.MaxValue) : base(agent)
        {
            this.log = log;
            this.name = name;
            this.limit = limit;
        }

        public override void action()
        {
            runs++;
            if (log != null)
                lock (log) log.Add(name);
            // Only the first run waits on the gate, and it signals entered beforehand so the test
            // knows the run has begun.
            if (gate != null && runs == 1)
            {
                entered.Set();
                gate.Wait();
            }
            if (pause >= 0)
                block(pause);
        }

        public override bool done()
        {
            // The default limit of int.MaxValue keeps the behaviour from ever finishing.
            return runs >= limit;
        }
    }

    internal static jade.wrapper.AgentContainer Container()
    {
        return Runtime.instance().createMainContainer(new ProfileImpl());
    }

    private static ACLMessage Message(string sender, string conversationId)
    {
        ACLMessage msg = new ACLMessage(ACLMessage.INFORM);
        // The sender is set directly, because these messages are posted straight into a queue
        // without being sent.
        msg.sender = new AID(sender, false);
        msg.setConversationId(conversationId);
        return msg;
    }

    [Fact]
    public void TemplatesMatchAndReceiveTakesTheFirstMatchLeavingTheRestInOrder()
    {
        MessageTemplate either = MessageTemplate.or(MessageTemplate.MatchSender(new AID("a", false)), MessageTemplate.MatchConversationId("c"));
        Assert.True(either.match(Message("a", "x")));
        Assert.True(either.match(Message("b", "c")));
        Assert.False(either.match(Message("b", null)));

        Agent agent = new Agent();
        agent.init(Container(), "queue");
        agent.post(Message("b", "1"));
        agent.post(Message("a", "2"));
        agent.post(Message("b", "3"));
        // The templated receive takes the first match, "2", and leaves "1" and "3" in their order
        // for the plain receives.
        Assert.Equal("2", agent.receive(MessageTemplate.MatchSender(new AID("a", false))).conversationId);
        Assert.Null(agent.receive(MessageTemplate.MatchSender(new AID("a", false))));
        Assert.Equal("1", agent.receive().conversationId);
        Assert.Equal("3", agent.receive().conversationId);
    }

    [Fact]
    public void EveryArrivalEarnsABlockedBehaviourOneMoreRun()
    {
        Agent agent = new Agent();
        agent.init(Container(), "counted");
        ManualResetEventSlim gate = new ManualResetEventSlim();
        Runs counted = new Runs(agent) { pause = 0, gate = gate };
        agent.addBehaviour(counted);
        agent.start();
        // Waits until the first run is held at the gate, so both posts land during that run.
        Assert.True(counted.entered.Wait(5000));
        agent.post(Message("x", null));
        agent.post(Message("x", null));
        gate.Set();
        Thread.Sleep(200);
        Assert.Equal(3, counted.runs); // the first run, then one for each message that came during it
        agent.post(Message("x", null));
        Thread.Sleep(200);
        Assert.Equal(5, counted.runs); // woken from rest, and one more run besides

        Runs late = new Runs(agent) { pause = 0 };
        agent.addBehaviour(late);
        Thread.Sleep(200);
        Assert.Equal(4, late.runs); // the first run, then one for each of the three messages waiting

        Runs timed = new Runs(agent) { pause = 20 };
        agent.addBehaviour(timed);
        Thread.Sleep(300);
        // A 20 ms block over 300 ms allows about 15 runs, and the wide range leaves room for
        // scheduling delays.
        Assert.InRange(timed.runs, 3, 30);
        agent.doDelete();
    }

    [Fact]
    public void SequentialRunsChildrenInTurnAndParallelEndsOnItsCondition()
    {
        List<string> inTurn = new List<string>(), all = new List<string>(), any = new List<string>();
        Agent agent = new Agent();
        agent.init(Container(), "composites");
        SequentialBehaviour sequential = new SequentialBehaviour(agent);
        // Each child needs two runs, so the log reads a, a, b, b only if b starts after a is done.
        sequential.addSubBehaviour(new Runs(agent, inTurn, "a", 2));
        sequential.addSubBehaviour(new Runs(agent, inTurn, "b", 2));
        // With 0 as the second argument the composite ends when every child is done, and with 1
        // when any child is, as the logs below show.
        ParallelBehaviour whenAll = new ParallelBehaviour(agent, 0);
        whenAll.addSubBehaviour(new Runs(agent, all, "x", 1));
        whenAll.addSubBehaviour(new Runs(agent, all, "y", 3));
        ParallelBehaviour whenAny = new ParallelBehaviour(agent, 1);
        whenAny.addSubBehaviour(new Runs(agent, any, "p", 1));
        whenAny.addSubBehaviour(new Runs(agent, any, "q", 3));
        agent.addBehaviour(sequential);
        agent.addBehaviour(whenAll);
        agent.addBehaviour(whenAny);
        agent.start();
        Thread.Sleep(300);
        Assert.Equal(new[] { "a", "a", "b", "b" }, inTurn);
        Assert.True(sequential.done());
        Assert.Equal(new[] { "x", "y", "y", "y" }, all);
        Assert.True(whenAll.done());
        // p ends after its one run, and q still gets a single run before the composite ends.
        Assert.Equal(new[] { "p", "q" }, any);
        Assert.True(whenAny.done());
        agent.doDelete();
    }

    [Fact]
    public void CreatedAgentHasTheArgumentsItWasCreatedWith()
    {
        jade.wrapper.AgentContainer container = Container();
        object[] args = { container, "-gui" };
        // The check uses Same rather than Equal: the agent holds the very array it was created
        // with.
        Assert.Same(args, Probe.Start(container, "argued", args).getArguments());
        container.kill();
    }

    [Fact]
    public void ReceiverAddedToADeliveredMessageStaysOnThatCopy()
    {
        jade.wrapper.AgentContainer container = Container();
        Probe sender = Probe.Start(container, "origin"), receiver = Probe.Start(container, "forwarder");
        ACLMessage msg = new ACLMessage(ACLMessage.INFORM);
        msg.addReceiver(receiver.getAID());
        sender.send(msg);
        // The receiver works on its own copy, so the receiver added here does not reach the
        // sender's message.
        receiver.receive().addReceiver(new AID("next", false));
        Assert.Equal(new[] { receiver.getAID() }, msg.receivers);
        container.kill();
    }

    [Fact]
    public void SubscriberIsToldOfEachMatchingRegistration()
    {
        jade.wrapper.AgentContainer container = Container();
        Probe subscriber = Probe.Start(container, "subscriber");
        DFAgentDescription template = new DFAgentDescription();
        ServiceDescription wanted = new ServiceDescription();
        wanted.setType("dice player");
        template.addServices(wanted);
        List<string> told = new List<string>();
        // Subscribes at the default directory for services of type "dice player" before any agent
        // registers.
        subscriber.send(DFService.createSubscriptionMessage(subscriber, subscriber.getDefaultDF(), template, new SearchConstraints()));

        foreach (string type in new[] { "dice player", "seller", "dice player" })
        {
            Agent agent = new Agent();
            // Names take the count so far: "dice player 0", "seller 1" and "dice player 2".
            agent.init(container, type + " " + told.Count);
            told.Add(type);
            DFAgentDescription dfd = new DFAgentDescription();
            ServiceDescription sd = new ServiceDescription();
            sd.setType(type);
            // The "%1" in the service name must come back unchanged in the notification.
            sd.setName("n%1 " + type);
            dfd.addServices(sd);
            DFService.register(agent, dfd);
        }

        told.Clear();
        // Drains only the directory's messages until none is left, and each message may carry
        // several descriptions.
        for (ACLMessage msg; (msg = subscriber.receive(MessageTemplate.MatchSender(subscriber.getDefaultDF()))) != null; )
            foreach (DFAgentDescription dfd in DFService.decodeNotification(msg.getContent()))
            {
                told.Add(dfd.getName().getLocalName());
                Assert.Equal("n%1 dice player", dfd.services[0].name);
            }
        // The seller is not reported, and the two players come in registration order.
        Assert.Equal(new[] { "dice player 0", "dice player 2" }, told);
        container.kill();
    }

    [Fact]
    public void RegisteringTwiceAndDeregisteringUnregisteredFail()
    {
        Agent agent = new Agent();
        agent.init(Container(), "registrant");
        // An empty description is enough to register. A second registration fails, a second
        // deregistration fails, and registering again after deregistering succeeds.
        DFService.register(agent, new DFAgentDescription());
        Assert.Throws<FIPAException>(() => DFService.register(agent, new DFAgentDescription()));
        DFService.deregister(agent);
        Assert.Throws<FIPAException>(() => DFService.deregister(agent));
        DFService.register(agent, new DFAgentDescription());
    }

    [Fact]
    public void ReplyGoesToTheSenderInTheSameConversation()
    {
        ACLMessage msg = Message("asker", "talk");
        msg.setProtocol("p");
        msg.replyWith = "r7";
        // The reply is addressed to the original sender and keeps its conversation and protocol,
        // with replyWith copied into inReplyTo.
        ACLMessage reply = msg.createReply();
        Assert.Equal(new[] { new AID("asker", false) }, reply.receivers);
        Assert.Equal("talk", reply.conversationId);
        Assert.Equal("p", reply.protocol);
        Assert.Equal("r7", reply.inReplyTo);
    }
}
