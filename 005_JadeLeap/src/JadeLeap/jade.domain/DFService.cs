using System;
using System.Collections.Generic;
using System.Text;
using jade.core;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;

namespace jade.domain
{
    /// <summary> What agents ask of the platform's DF (the yellow pages).</summary>
    public class DFService
    {
        public static void register(Agent agent, DFAgentDescription dfd)
        {
            if (dfd.getName() == null)
                dfd.setName(agent.getAID());
            agent.container.df.register(dfd);
        }

        public static void deregister(Agent agent)
        {
            agent.container.df.deregister(agent.getAID());
        }

        /// <summary> Every registered description that matches the template.</summary>
        public static DFAgentDescription[] search(Agent agent, DFAgentDescription template)
        {
            return agent.container.df.search(template);
        }

        /// <summary> The SUBSCRIBE message that, sent to the DF, makes it tell its sender of every registration matching the template.</summary>
        public static ACLMessage createSubscriptionMessage(Agent agent, AID dfName, DFAgentDescription template, SearchConstraints constraints)
        {
            ACLMessage msg = new ACLMessage(ACLMessage.SUBSCRIBE);
            msg.addReceiver(dfName);
            msg.setContent(encode(new DFAgentDescription[] { template }));
            return msg;
        }

        /// <summary> The descriptions that a DF notification's content carries.</summary>
        public static DFAgentDescription[] decodeNotification(string content)
        {
            List<DFAgentDescription> dfds = new List<DFAgentDescription>();
            foreach (string line in content.Length == 0 ? new string[0] : content.Split('\n'))
            {
                string[] words = line.Split(' ');
                DFAgentDescription dfd = new DFAgentDescription();
                if (unescape(words[0]) != null)
                    dfd.setName(new AID(unescape(words[0]), false));
                for (int i = 1; i + 1 < words.Length; i += 2)
                {
                    ServiceDescription sd = new ServiceDescription();
                    sd.setType(unescape(words[i]));
                    sd.setName(unescape(words[i + 1]));
                    dfd.addServices(sd);
                }
                dfds.Add(dfd);
            }
            return dfds.ToArray();
        }

        /// <summary> A line a description: its agent's name, then each service's type and name; "%" stands for none.</summary>
        internal static string encode(DFAgentDescription[] dfds)
        {
            StringBuilder text = new StringBuilder();
            foreach (DFAgentDescription dfd in dfds)
            {
                if (text.Length > 0)
                    text.Append('\n');
                text.Append(escape(dfd.getName() == null ? null : dfd.getName().getLocalName()));
                foreach (ServiceDescription sd in dfd.services)
                    text.Append(' ').Append(escape(sd.type)).Append(' ').Append(escape(sd.name));
            }
            return text.ToString();
        }

        private static string escape(string word)
        {
            return word == null ? "%" : Uri.EscapeDataString(word);
        }

        private static string unescape(string word)
        {
            return word == "%" ? null : Uri.UnescapeDataString(word);
        }
    }
}
