/*
 * Referees the dice game. The server agent's single behaviour first admits the first two senders
 * of a Participation request, replying Approved to each, and from then on treats every incoming
 * message as a prompt for the next game step. The steps cycle through a counter: tell the first
 * player Next, then roll that player's two dice and tell the second player Next, then roll the
 * second player's dice and compare. A draw restarts the cycle at once; otherwise Winner and Loser
 * are sent and the behaviour ends.
 */
using System;
using System.Linq;
using System.Web;

using jade.core;
using jade.core.behaviours;
using jade.lang.acl;
using MASTask1;

namespace MASTask1
{
    class BoneServer: Agent // сервер-агент
    {
        public override void setup()
        {
            addBehaviour(new Initialization(this)); // добавление поведения Initialization
        }

    }

    class Initialization: Behaviour
    {
        /// <summary>
        /// Game-step counter: 1 means the first player is prompted next, 2 means the first player's
        /// roll is due, and 3 means the second player's roll and the comparison are due.
        /// </summary>
        private int swap; // итератор
        private bool finilize = false; // закончен ли процесс?
        /// <summary>
        /// Becomes true once both players are admitted; until then only Participation request
        /// messages are acted on and others are dropped.
        /// </summary>
        private bool ready = false; // происходит непосредственное взаимодействие между игроками?
        private AID firstConnection = null; // первый участник
        private AID secondConnection = null; // второй участный
        private int firstPoints; // очки первого участника
        private int secondPoints; // очки второго участника

        public Initialization(Agent agent) : base(agent) // поведение-запуск
        {
            say("Server's reporting");
            say("Waiting for gamers...");
            swap = 1;
        }

        public override void action() // действие
        {
            ACLMessage received = this.myAgent.receive();
            /* Этап приема игроков для игры */
            if (received != null){
                // Set to 1 when this same message completed admission, so the message that admits
                // the second player does not also trigger the first game step.
                int flag = 0;
                if(!ready){
                    if (received.getContent() == "Participation request"){ // если сообщение соответствует запросу уч.

                        say("I've got authorization request from " + received.getSender().getLocalName());
                        if (this.firstConnection == null)
                        {
                            this.firstConnection = received.getSender();
                            ACLMessage reply = new ACLMessage(ACLMessage.INFORM);
                            reply.setContent("Approved");
                            say(received.getSender().getLocalName() + "'s participation is approved");
                            reply.addReceiver(new AID(received.getSender().getLocalName(), false));
                            this.myAgent.send(reply);
                        }
                        else
                        {
                            // When both slots are already filled, a further request is logged but
                            // gets no reply.
                            if (this.secondConnection==null)
                            {
                                this.secondConnection = received.getSender();
                                ACLMessage reply = new ACLMessage(ACLMessage.INFORM);
                                reply.setContent("Approved");
                                say(received.getSender().getLocalName() + "'s participation is approved");
                                reply.addReceiver(new AID(received.getSender().getLocalName(), false));
                                this.myAgent.send(reply);
                                this.setReady();
                                flag = 1;
                            }
                        }
                    }
                }

                // Content is not checked here: any message, typically a player's Turn, advances
                // the game by one step.
                if (this.ready && (flag == 0)){ 
                    // The loop only repeats after a draw, which falls through with swap reset to
                    // 1, so the first player is prompted again during this same call; every other
                    // branch breaks out.
                    while (true)
                    {
                        if (this.swap == 1)
                        { // если итератор==1
                            ACLMessage reply = new ACLMessage(ACLMessage.INFORM);
                            reply.setContent("Next"); reply.addReceiver(this.firstConnection);
                            this.myAgent.send(reply);
                            this.swap = 2;
                            break;
                        }
                        else if (this.swap == 2){
                            // Each Next(1, 7) returns 1 to 6, so the sum of two dice lies between
                            // 2 and 12; for example 3 and 5 give 8.
                            Random rnd = new Random(); this.firstPoints = rnd.Next(1, 7) + rnd.Next(1, 7);
                            say(this.firstConnection.getLocalName() + " have " + this.firstPoints.ToString());
                            ACLMessage reply = new ACLMessage(ACLMessage.INFORM);
                            reply.setContent("Next"); reply.addReceiver(this.secondConnection);
                            this.myAgent.send(reply);
                            this.swap = 3;
                            break;
                        }
                        else if (this.swap == 3){
                            Random rnd2 = new Random(); this.secondPoints = rnd2.Next(1, 7) + rnd2.Next(1, 7);
                            say(this.secondConnection.getLocalName() + " have " + this.secondPoints.ToString());

                            // For example 7 against 7 is a draw and the round repeats, while 6
                            // against 9 makes the second player the winner.
                            if (this.firstPoints == this.secondPoints){
                                this.swap = 1; say(String.Format("Draw. Next attempt."));
                            }
                            else{
                                // Reset before the outcome branches; after a win it has no further
                                // effect because the behaviour finishes.
                                this.swap = 1;
                                if (this.firstPoints < this.secondPoints){
                                    ACLMessage message1 = new ACLMessage(ACLMessage.INFORM);
                                    ACLMessage message2 = new ACLMessage(ACLMessage.INFORM);
                                    message1.setContent("Winner"); message2.setContent("Loser");
                                    message1.addReceiver(this.secondConnection); message2.addReceiver(this.firstConnection);
                                    this.myAgent.send(message1); this.myAgent.send(message2);
                                    this.finilize = true; break;
                                }
                                if (this.firstPoints > this.secondPoints)
                                {
                                    ACLMessage message1 = new ACLMessage(ACLMessage.INFORM);
                                    ACLMessage message2 = new ACLMessage(ACLMessage.INFORM);
                                    message1.setContent("Winner"); message2.setContent("Loser");
                                    message1.addReceiver(this.firstConnection); message2.addReceiver(this.secondConnection);
                                    this.myAgent.send(message1); this.myAgent.send(message2);
                                    this.finilize = true; break;
                                }
                            }
                        }
                    }
                }
            }
            else
                block();
        }

        public override bool done() // если done, то завершить поведение
        {
            // Returning true after a result makes the agent remove this behaviour, so later
            // messages to the server are no longer handled.
            return this.finilize;
        }

        public void setReady() // установить, что между агентами происходит непосредственный обмен сообщениями
        {
            this.ready = true;
        }

        public void say(String message) // вывод в консоль
        {
            Console.WriteLine("SERVER: <" + message + ">\n");
        }

    }

    /// <summary>
    /// Keeps a step counter starting at 1 and a finish flag; its action only blocks, and only when
    /// that flag is set, and done reports the same flag.
    /// </summary>
    class Playing : Behaviour
    {
        private int swap; // итератор
        private bool finilize = false; // закончен ли процесс?

        public Playing(Agent agent) : base(agent)
        {
            this.swap = 1;
        }

        public override void action()
        {
            if (this.finilize)
                block();
        }

        public override bool done()
        {
            return this.finilize;
        }

    }
}
