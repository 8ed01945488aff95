/*
 * Plays one side of a dice game run by the agent named BoneServer. Each gamer agent attaches one
 * behaviour that asks to join as soon as it is built. It then answers each Approved or Next
 * message from the server with Turn, until a Winner or Loser message ends the behaviour. The dice
 * are rolled by the server, not here.
 */
using System;
using System.Web;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace MASTask1
{
    class BoneGamer : Agent // агент-игрок
    {
        public override void setup()
        {
            addBehaviour(new Activity(this));
        }
    }

    class Activity:Behaviour
    {
        private bool firstTime = true; // первый шаг?
        private bool finilize = false; // закончен ли процесс?

        /// <summary>
        /// The participation request is sent from the constructor, so it goes out once when setup
        /// adds the behaviour, before action ever runs. The receiver is addressed by local name, so
        /// the server agent must be created as BoneServer.
        /// </summary>
        public Activity(Agent agent) : base(agent) // изначальное поведение
        {
            this.say("arrived");
            this.say("Participation request has sent"); // отправить запрос
            this.firstTime = false; //понизить флаг
            ACLMessage message = new ACLMessage(ACLMessage.INFORM);
            message.setContent("Participation request");
            message.addReceiver(new AID("BoneServer", false));
            this.myAgent.send(message);

        }

        public override void action() // действия по получении сообщения
        {
            ACLMessage received = this.myAgent.receive(); // получение сообщения

            // With no message waiting, block() suspends the behaviour until a new message arrives
            // instead of polling.
            if(received!=null) // если сообщение!=null
            {
                ACLMessage reply = new ACLMessage(ACLMessage.INFORM); // создать ответ

                switch (received.getContent()) // конструкция сравнения ("если")
                {
                    case "Loser": this.say("I'm a loser. Terminating."); this.setFinalize(); break;
                    case "Winner": this.say("I'm the winner. Terminating."); this.setFinalize(); break;
                    case "Approved": reply.setContent("Turn"); reply.addReceiver(new AID("BoneServer", false)); this.myAgent.send(reply); break;
                    case "Next": reply.setContent("Turn"); this.say("I've already thown the dices"); reply.addReceiver(new AID("BoneServer", false)); this.myAgent.send(reply); break;
                    default: break;
                }
            }
            else
                block();
        }

        public override bool done() // если done, то завершить поведение
        {
            return this.finilize;
        }

        private void setFinalize() // установить finilize
        {
            this.finilize = true;
        }

        public void say(String message)
        {
            Console.WriteLine(this.myAgent.getLocalName() + ": <" + message + ">\n");
        }
    }
}
