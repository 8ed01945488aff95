/*
 * Player side of the game, created once the server has named an opponent. The constructor tells
 * the server the player is waiting. State 0 waits for any message and answers it with a throw
 * request. State 1 reads a score code and ends the behaviour on a win or a loss; on a draw it asks
 * for another round and returns to state 0. The waiting and throw messages carry the player's own
 * name as conversation id, which is how the referee tells the players apart.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace MASTask2
{
    class PlayingBehaviour : Behaviour
    {
        private String other;
        private AID otherAID;
        private bool finished = false;
        private int state = 0;

        public PlayingBehaviour(Agent agent, String theOther): base(agent)
        {
            say("confirmation's been obtained");
            this.other = theOther;
            this.otherAID = new AID(other, false);
            ACLMessage message = new ACLMessage(ACLMessage.INFORM);
            message.setConversationId(myAgent.getLocalName());
            message.setContent("WaitForOrders");
            message.addReceiver(new AID("BoneServer", false));
            myAgent.send(message);
        }

        public override void action()
        {
            switch (state)
            {
                case 0:
                    // blockingReceive suspends the whole agent until a message arrives; the
                    // content is not checked, so any message counts as the go-ahead.
                    ACLMessage standByMessage = myAgent.blockingReceive();
                    if (standByMessage != null)
                    {
                        ACLMessage throwMessage = new ACLMessage(ACLMessage.INFORM);
                        throwMessage.setConversationId(myAgent.getLocalName());
                        throwMessage.setContent("throw");
                        throwMessage.addReceiver(new AID("BoneServer", false));
                        myAgent.send(throwMessage);
                        state = 1;
                    }
                    block();
                    break;
                case 1:
                    ACLMessage gameResultMsg = myAgent.receive();
                    if (gameResultMsg != null)
                    {
                        // The content is the player's own roll times 100 plus the opponent's roll:
                        // 705 gives own 7 and enemy 5, and 1012 gives 10 and 12.
                        short value = short.Parse(gameResultMsg.getContent());
                        int ownResult = value / 100;
                        int enemyResult = value - ownResult * 100;
                        if (ownResult < enemyResult)
                        {
                            say("loser");
                            finished = true;
                        }
                        if (ownResult > enemyResult)
                        {
                            say("winner");
                            finished = true;
                        }
                        // Equal rolls leave finished false, so the behaviour repeats from state 0.
                        if (ownResult == enemyResult)
                        {
                            say("draw");
                            state = 0;
                            ACLMessage ACLStart = new ACLMessage(ACLMessage.INFORM);
                            ACLStart.setContent("again");
                            ACLStart.addReceiver(new AID("BoneServer", false));
                            myAgent.send(ACLStart);
                        }
                    }
                    block();
                    break;
            }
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
