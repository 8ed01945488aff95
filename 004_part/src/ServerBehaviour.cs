/*
 * Runs the server steps in order: first the directory subscription, then the pairing of players,
 * which waits for the notifications the subscription produces.
 */
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;
using jade.domain;
using jade.domain.FIPAAgentManagement;

namespace MASTask2
{
    class ServerBehaviour : SequentialBehaviour
    {
        public ServerBehaviour(Agent agent) : base(agent) 
        {
            addSubBehaviour(new ServerRegistrationBehaviour(myAgent));
            addSubBehaviour(new GameManageBehaviour(myAgent));
        }
    }
}
