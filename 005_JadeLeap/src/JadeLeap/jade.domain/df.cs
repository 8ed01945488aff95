using System.Collections.Generic;
using jade.core;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;

namespace jade.domain
{
    /// <summary> The platform's DF. It takes registrations and subscriptions in the order the agents make them,
    /// and sends each subscriber an INFORM for each registration that matches its template.</summary>
    internal class df
    {
        internal static readonly AID aid = new AID("df", false);

        private readonly jade.wrapper.AgentContainer container;
        private readonly List<DFAgentDescription> registered = new List<DFAgentDescription>();
        private readonly List<KeyValuePair<AID, DFAgentDescription>> subscriptions = new List<KeyValuePair<AID, DFAgentDescription>>();

        internal df(jade.wrapper.AgentContainer container)
        {
            this.container = container;
        }

        /// <summary> A message sent to the DF, taken at once.</summary>
        internal void handle(ACLMessage msg)
        {
            if (msg.performative != ACLMessage.SUBSCRIBE)
                return;
            lock (this)
                foreach (DFAgentDescription template in DFService.decodeNotification(msg.content))
                    subscriptions.Add(new KeyValuePair<AID, DFAgentDescription>(msg.sender, template));
        }

        internal void register(DFAgentDescription dfd)
        {
            lock (this)
            {
                if (registered.Exists(d => d.getName().Equals(dfd.getName())))
                    throw new FIPAException("already-registered");
                registered.Add(dfd);
                string content = DFService.encode(new DFAgentDescription[] { dfd });
                foreach (KeyValuePair<AID, DFAgentDescription> subscription in subscriptions)
                {
                    if (!matches(subscription.Value, dfd))
                        continue;
                    ACLMessage inform = new ACLMessage(ACLMessage.INFORM);
                    inform.sender = aid;
                    inform.addReceiver(subscription.Key);
                    inform.setContent(content);
                    container.deliver(inform);
                }
            }
        }

        internal void deregister(AID name)
        {
            lock (this)
                if (registered.RemoveAll(d => d.getName().Equals(name)) == 0)
                    throw new FIPAException("not-registered");
        }

        internal DFAgentDescription[] search(DFAgentDescription template)
        {
            lock (this)
                return registered.FindAll(d => matches(template, d)).ToArray();
        }

        /// <summary> A description matches a template when it has the template's name, if any, and a service
        /// like each of the template's, of its type and name where these are given.</summary>
        private static bool matches(DFAgentDescription template, DFAgentDescription dfd)
        {
            if (template.getName() != null && !template.getName().Equals(dfd.getName()))
                return false;
            return template.services.TrueForAll(t => dfd.services.Exists(s =>
                (t.type == null || t.type == s.type) && (t.name == null || t.name == s.name)));
        }
    }
}
