/*
 * Keeps a single Runtime. createMainContainer ignores the profile, makes a fresh container and
 * hooks Ctrl+C to kill it, adding one more handler per call. Profile and ProfileImpl carry
 * nothing.
 */
using System;

namespace jade.core
{
    /// <summary> The platform's runtime: it makes the main container, whose agents Ctrl+C takes down.</summary>
    public class Runtime
    {
        private static readonly Runtime theInstance = new Runtime();

        private Runtime()
        {
        }

        public static Runtime instance()
        {
            return theInstance;
        }

        public jade.wrapper.AgentContainer createMainContainer(Profile profile)
        {
            jade.wrapper.AgentContainer container = new jade.wrapper.AgentContainer();
            Console.CancelKeyPress += delegate { container.kill(); };
            return container;
        }
    }

    public abstract class Profile
    {
    }

    public class ProfileImpl : Profile
    {
    }
}
