/*
 * Pairs players as the server learns of them. Each directory notification about a GamerReg
 * registration is decoded, and names are paired in arrival order, with the first of each two held
 * until a second arrives. Once two pairs exist it starts the parallel game behaviour with the
 * shared list and finishes, so later registrations are not handled here.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;
using jade.domain;
using jade.domain.FIPAAgentManagement;

namespace MASTask2
{
    class GameManageBehaviour : Behaviour
    {
        private String firstPlayerName;
        private bool finished = false;
        private bool wait = false;
        private GamerList gamerList = new GamerList();
        private int incomingCount = 0;

        public GameManageBehaviour(Agent agent) : base(agent)
        {
            
        }

        public override bool done()
        {
            return this.finished == true;
        }

        private void say(String message)
        {
            System.Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message + "\n");
        }

        public override void action()
        {
            // Only messages from the default directory facilitator are taken, so the players'
            // ready messages stay queued for the referees.
            ACLMessage msg = myAgent.receive(MessageTemplate.MatchSender(myAgent.getDefaultDF()));
            if (msg != null)
            {
                try
                {
                    DFAgentDescription[] reg = DFService.decodeNotification(msg.getContent());
                    for (int i = 0; i < reg.Length; i++)
                    {
                        
                        // Pairing alternates on wait: with arrivals Gamer1, Gamer2, Gamer3, the
                        // pair (Gamer1, Gamer2) is formed and Gamer3 waits for a partner.
                        if (wait)
                        {
                            wait = false;
                            Pair pair = new Pair(firstPlayerName, reg[i].getName().getLocalName());
                            gamerList.addPair(pair);
                            incomingCount++;
                            say(firstPlayerName + " and " + reg[i].getName().getLocalName() + " are paired in game");
                            
                        }
                        else {
                            wait = true;
                            firstPlayerName = reg[i].getName().getLocalName();
                            incomingCount++;
                        }       
                    }
                    
                    // Checked only after the whole notification is processed, so a notification
                    // listing several players is paired fully first.
                    if(gamerList.getCount() == 2)
                    {
                        myAgent.addBehaviour(new PlayingParBehaviour(myAgent, gamerList));
                        finished = true;
                    }
                }
                catch (java.lang.Exception e) { e.printStackTrace(); }
            }
            block();
        }
    }
}
