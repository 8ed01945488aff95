/*
 * Entry point: starts the agent runtime's main container, then creates and starts the server agent
 * followed by five player agents, each given the container and a gui flag as arguments.
 */
using System;
using jade.core;
using jade.wrapper;

namespace MASTask2
{
    class BootStrap
    {
        static void Main(string[] args)
        {
            try
            {
                Runtime runtime = Runtime.instance();
                Profile profile = new ProfileImpl();
                jade.wrapper.AgentContainer mc = runtime.createMainContainer(profile);

                // Started first and named BoneServer, the local name the players address their
                // messages to.
                mc.createNewAgent("BoneServer", "MASTask2.BoneServer", new object[] { mc, "-gui" }).start();

                String[] players = { "Gamer1", "Gamer2", "Gamer3", "Gamer4", "Gamer5" };
                for (int i = 0; i < players.Length; i++)
                {
                    mc.createNewAgent(players[i], "MASTask2.BoneGamer", new object[] { mc, "-gui" }).start();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
                Console.WriteLine("termination... CTL+C  \n");
            }
        }
    }
}
