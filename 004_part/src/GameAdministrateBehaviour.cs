/*
 * Referees one pair of players inside the server agent. In state 0 it answers each player's first
 * message, matched by a conversation id equal to the player's name, with the opponent's name, and
 * it records the sender's address. After two answers it moves to state 1. There it takes one
 * message from the first player, then one from the second, rolls two dice for each and sends both
 * players a combined score. It finishes after a round with unequal rolls or once the round counter
 * reaches zero.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace MASTask2
{
    class GameAdministrateBehaviour : Behaviour
    {
        private String gamerOne;
        private String gamerTwo;
        private int firstShot;
        private int secondShot;
        private AID playerOneAID;
        private AID playerTwoAID;
        private bool finished = false;
        private int state = 0;
        private int srvcCount = 0;
        private int swap = 0;
        /// <summary>
        /// Upper bound on rounds: decremented after every completed round, so at most 10 rounds are
        /// played, the extra ones coming only from ties.
        /// </summary>
        private int roundNumber = 10;
        private int current = 0;
        private int PairNum = 0;
        private GamerList gamerList;

        public GameAdministrateBehaviour(Agent agent, String playerOne, String playerTwo, GamerList gamerListT, int number):base(agent) 
        {
            this.PairNum = number;
            this.gamerList = gamerListT;
            gamerOne = playerOne;
            gamerTwo = playerTwo;
        }

        public override bool done()
        {
            return finished;
        }

        public override void action()
        {
            switch (state)
            {
                case 0:
                    // Only this pair's messages are taken; messages of other pairs and directory
                    // notifications stay in the queue for the behaviours that match them.
                    ACLMessage msg = myAgent.receive(MessageTemplate.or(MessageTemplate.MatchConversationId(gamerOne), MessageTemplate.MatchConversationId(gamerTwo)));
                    if (msg != null)
                    {
                        ACLMessage m = new ACLMessage(ACLMessage.INFORM);
                        
                        // The sender decides which address slot is filled; the reply always
                        // carries the other player's name.
                        if (msg.getSender().getLocalName() == gamerOne)
                        {
                            m.setContent(gamerTwo);
                            playerOneAID = new AID(msg.getSender().getLocalName(), false);
                            
                            srvcCount++;
                            m.addReceiver(msg.getSender());
                            m.setConversationId(msg.getSender().getLocalName());
                            myAgent.send(m);
                            // The counter counts messages, not distinct players, so the switch to
                            // state 1 follows any two matching messages.
                            if (srvcCount == 2)
                            {
                                srvcCount = 0;
                                state = 1;
                                // block() does not end this call; it only keeps the behaviour
                                // idle, after action returns, until a new message arrives.
                                block();
                            }
                        }
                        else {
                            m.setContent(gamerOne);
                            playerTwoAID = new AID(msg.getSender().getLocalName(), false);
                            
                            srvcCount++;
                            m.addReceiver(msg.getSender());
                            m.setConversationId(msg.getSender().getLocalName());
                            myAgent.send(m);
                            if (srvcCount == 2)
                            {
                                srvcCount = 0;
                                state = 1;
                                block();
                            }
                        }
                    }
                    else block();
                    break;
                case 1:
                    // swap enforces turn order: the second player's message is not read until the
                    // first player's roll has been made.
                    if (swap == 0)
                    {
                        ACLMessage gamerOneMsg = myAgent.receive(MessageTemplate.MatchConversationId(gamerOne));
                        if (gamerOneMsg != null)
                        {
                            Random rd = new Random();
                            // Next(1, 7) returns 1 to 6, so each result is the sum of two dice,
                            // from 2 to 12.
                            int result = rd.Next(1, 7) + rd.Next(1, 7);
                            say(gamerOneMsg.getSender().getLocalName() + " has " + result + "points");
                            srvcCount++;
                            firstShot = result;
                            swap = 1;
                            block();
                            break;
                        }
                    }
                    if (swap == 1)
                    {
                        ACLMessage gamerTwoMsg = myAgent.receive(MessageTemplate.MatchConversationId(gamerTwo));
                        if (gamerTwoMsg != null)
                        {
                            Random rd = new Random();
                            int result = rd.Next(1, 7) + rd.Next(1, 7);
                            say(gamerTwoMsg.getSender().getLocalName() + " has " + result + "points");
                            srvcCount++;
                            secondShot = result;
                            swap = 0;
                            if (srvcCount == 2)
                            {

                                ACLMessage ACLPlayerOne = new ACLMessage(ACLMessage.INFORM);
                                ACLMessage ACLPlayerTwo = new ACLMessage(ACLMessage.INFORM);

                                srvcCount = 0;
                                // Each player gets its own roll times 100 plus the opponent's
                                // roll. Rolls of 7 and 5 give 705 to the first player and 507 to
                                // the second, which PlayingBehaviour splits back by dividing by
                                // 100.
                                ACLPlayerOne.setContent("" + (firstShot * 100 + secondShot));
                                ACLPlayerTwo.setContent("" + (secondShot * 100 + firstShot));

                                ACLPlayerOne.addReceiver(playerOneAID);
                                ACLPlayerTwo.addReceiver(playerTwoAID);

                                myAgent.send(ACLPlayerOne);
                                myAgent.send(ACLPlayerTwo);

                                // Unequal rolls decide the game, so the referee finishes; on a tie
                                // it stays in state 1 for another round.
                                if (firstShot != secondShot)
                                {
                                    finished = true;
                                    myAgent.send(ACLPlayerOne);
                                    myAgent.send(ACLPlayerTwo);
                                }
                                else { myAgent.send(ACLPlayerOne); myAgent.send(ACLPlayerTwo); }
                                block();

                                // This still runs after block(), because block() only takes effect
                                // once action returns, and it caps the number of tie rounds.
                                roundNumber--;
                                if (roundNumber <= 0)
                                {
                                    finished = true;
                                }
                                break;
                            }
                        }

                        block(0);
                    }
                    block();
                    break;
            }
        }

        private void say(String message)
        {
            System.Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message + "\n");
        }
    }
}
