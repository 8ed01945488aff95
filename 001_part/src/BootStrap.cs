/*
 * Starts a JADE main container and launches two Seller agents and then two Buyer agents in it.
 * Each agent gets the container and a "-gui" argument.
 */
using System;
using jade.core;
using jade.wrapper;
using Buyer;

namespace MASTask2
{
    class BootStrap
    {
        static void Main(string[] args)
        {
            int numSellers = 2;
            int numBuyers = 2;

            try
            {
                Runtime runtime = Runtime.instance();
                Profile profile = new ProfileImpl();
                jade.wrapper.AgentContainer ac = runtime.createMainContainer(profile);

                // Agents are named Seller1, Seller2 and so on, and are created by their full class
                // name, so a renamed class must be updated here too.
                for (int i = 0; i < numSellers; i++)
                {
                    // Create Sellers
                    ac.createNewAgent("Seller" + (i + 1), "Buyer.Seller", new object[] { ac, "-gui" }).start();
                }

                for (int i = 0; i < numBuyers; i++)
                {
                    // Create Buyers
                    ac.createNewAgent("Buyer" + (i + 1), "Buyer.Buyer", new object[] { ac, "-gui" }).start();
                }
            }

            catch (Exception e)
            {
                // Any failure while creating the container or an agent is printed, and Main then
                // returns.
                Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
                Console.WriteLine("termination... CTL+C  \n");
            }
        }
    }

}
