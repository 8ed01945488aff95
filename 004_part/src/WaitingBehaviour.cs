/*
 * First player behaviour. Its constructor sends ready to BoneServer with the player's name as
 * conversation id, and action waits for the reply, whose content is taken as the opponent's name.
 * It then hands over to PlayingBehaviour and finishes.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace MASTask2
{
    class WaitingBehaviour : Behaviour
    {
        private bool finished = false;

        public WaitingBehaviour(Agent agent) : base(agent)
        {
            say("waiting state");
            ACLMessage message = new ACLMessage(ACLMessage.INFORM);
            message.setConversationId(myAgent.getLocalName());
            message.setContent("ready");
            message.addReceiver(new AID("BoneServer", false));
            myAgent.send(message);
        }

        public override void action()
        {
            // No template is used, so any message to the player is read as the pairing answer.
            ACLMessage stateChange = myAgent.receive();
            if (stateChange != null)
            {
                say("paired with " + stateChange.getContent());
                myAgent.addBehaviour(new PlayingBehaviour(myAgent, stateChange.getContent()));
                finished = true;
            }
            block();
        }

        public override bool done()
        {
            return finished == true;
        }

        private void say(String message)
        {
            System.Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message + "\n");
        }
    }
}
