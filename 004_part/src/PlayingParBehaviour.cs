/*
 * Runs one referee per pair of the shared list concurrently inside the server agent.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace MASTask2
{
    class PlayingParBehaviour : ParallelBehaviour
    {
        private GamerList gamerList;

        /// <summary>
        /// Termination condition 0 is the library's WHEN_ALL, so this behaviour ends only when
        /// every referee has finished.
        /// </summary>
        public PlayingParBehaviour(Agent agent, GamerList gamerListT) : base(agent, 0) 
        {
            gamerList = gamerListT;

            for (int i = 0; i < gamerList.getCount(); i++)
            {
                addSubBehaviour(new GameAdministrateBehaviour(myAgent, gamerList.getPair(i).firstPlayerName, gamerList.getPair(i).secondPlayerName, gamerList, i));
            }
        }

        private void say(String message)
        {
            System.Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message + "\n");
        }
    }
}
