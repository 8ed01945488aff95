using System;
using System.Collections.Generic;
using System.Reflection;
using jade.core;
using jade.lang.acl;

namespace jade.wrapper
{
    /// <summary> The platform's container: it creates the agents, carries their messages and holds the DF.</summary>
    public class AgentContainer
    {
        /// <summary>
        /// The DF belongs to this container and is built with it, so it exists before any agent can
        /// send it a message.
        /// </summary>
        internal readonly jade.domain.df df;
        private readonly Dictionary<string, Agent> agents = new Dictionary<string, Agent>();

        internal AgentContainer()
        {
            df = new jade.domain.df(this);
        }

        /// <summary> Creates an agent of the class of that full name, found among the program's types, under the nickname given, with its arguments.</summary>
        public AgentController createNewAgent(string nickname, string className, object[] args)
        {
            // If more than one loaded assembly defines the name, the first assembly that has it
            // wins, because later hits never replace a found type.
            Type type = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                type = type ?? assembly.GetType(className);
            if (type == null)
                throw new TypeLoadException("No agent class " + className);
            // Passing true lets the agent class keep a non-public parameterless constructor. A
            // class without one throws here, before anything is registered.
            Agent agent = (Agent)Activator.CreateInstance(type, true);
            agent.init(this, nickname);
            agent.arguments = args;
            // Add throws on a nickname that is already taken. The agent has been initialised by
            // then but is never registered.
            lock (agents) agents.Add(nickname, agent);
            return new AgentController(agent);
        }

        /// <summary> Takes every agent down: each ends its current action and runs its takeDown().</summary>
        public void kill()
        {
            List<Agent> all;
            // The agents are copied under the lock so that agents leaving during shutdown can
            // change the dictionary while this loop runs.
            lock (agents) all = new List<Agent>(agents.Values);
            foreach (Agent agent in all)
                agent.doDelete();
            // Every agent is asked to stop before any is joined, so they wind down together rather
            // than one after another.
            foreach (Agent agent in all)
                if (agent.thread != null)
                    agent.thread.Join();
        }

        /// <summary> Gives each receiver, named by its local name, a copy of the message; the DF takes its own at once.</summary>
        internal void deliver(ACLMessage msg)
        {
            foreach (AID receiver in msg.receivers)
            {
                if (receiver.Equals(jade.domain.df.aid))
                {
                    df.handle(msg);
                    continue;
                }
                Agent agent;
                lock (agents) agents.TryGetValue(receiver.getLocalName(), out agent);
                // A receiver with no local agent of that name is skipped without error. Each agent
                // found gets its own copy of the message.
                if (agent != null)
                    agent.post(msg.copy());
            }
        }

        internal void remove(Agent agent)
        {
            lock (agents) agents.Remove(agent.getLocalName());
        }
    }

    public class AgentController
    {
        private readonly Agent agent;

        internal AgentController(Agent agent)
        {
            this.agent = agent;
        }

        /// <summary> Runs the agent in a thread of its own; returns once its setup() has run.</summary>
        public void start()
        {
            agent.start();
        }
    }
}
