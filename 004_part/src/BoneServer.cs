/*
 * Server agent whose whole work is the sequential ServerBehaviour added at start.
 */
using jade.core;
using jade.wrapper;
using jade.lang.acl;

namespace MASTask2
{
    class BoneServer : Agent
    {
        public override void setup()
        {
            addBehaviour(new ServerBehaviour(this));
		}
    }
}
