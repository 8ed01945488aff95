/*
 * Runs a dice game between agents on the JADE platform: the entry point starts one main container
 * with a server agent and nine gamer agents. Gamers register a "GamerReg" service with the
 * directory facilitator (DF). The server's subscription turns each registration into a
 * notification, which pairs gamers in arrival order and starts one game-running behaviour per
 * pair. Gamers send the server messages whose conversation id is their own local name, and each
 * per-pair behaviour uses that id to pick its players' messages out of the server's shared queue.
 * Each gamer switches from a waiting behaviour to a playing behaviour once it hears its opponent's
 * name, then requests throws and decodes the combined result.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.domain;
using jade.domain.FIPAAgentManagement;
using jade.lang.acl;
using jade.wrapper;


namespace MASTask2
{
	class BootStrap
	{
		static void Main(string[] args)
		{
			try
			{
				jade.core.Runtime runtime = jade.core.Runtime.instance();
				Profile profile = new ProfileImpl();
				// Every agent is created in this one main container and started at once; an
				// exception in any step goes to the catch below, and no further agents are
				// created.
				jade.wrapper.AgentContainer container = runtime.createMainContainer(profile);
				
				container.createNewAgent("BoneServer", "MASTask2.BoneServer", new object[]{container, "-gui" }).start();
				
				int i;
				// Gamers are paired two at a time, so with nine of them the ninth stays as the
				// pending first player until another registration arrives.
				for(i=0; i<9; ++i)
					container.createNewAgent("Gamer"+i, "MASTask2.BoneGamer", new object[]{container, "-gui" }).start();
			}
			catch(System.Exception e)
			{
				System.Console.WriteLine("\n\t!!!Exception has occured {0}\n", e);
				System.Console.WriteLine("termination... CTL+C  \n");
			}
		}
	}
	
	class BoneServer:Agent
	{
		public override void setup(){		
			addBehaviour(new GameManageBehaviour(this));
			
			DFAgentDescription dfd=new DFAgentDescription();
			ServiceDescription descr=new ServiceDescription();
			// The template matches any agent offering a "GamerReg" service, so each gamer
			// registration produces a notification for this agent.
			descr.setType("GamerReg");
			dfd.addServices(descr);
			jade.domain.FIPAAgentManagement.SearchConstraints sc= new jade.domain.FIPAAgentManagement.SearchConstraints();
			// A maximum of -1 asks the DF for an unlimited number of results.
			sc.setMaxResults(new java.lang.Long(-1));
			send(jade.domain.DFService.createSubscriptionMessage(this, getDefaultDF(), dfd, sc));
		}
	}
	
	class GameManageBehaviour:Behaviour
	{
		private string firstPlayerName;
		private bool finished=false, wait=false;
		private GamerList gamerList=new GamerList();
		private int incomingCount=0;
		public GameManageBehaviour(Agent agent): base(agent){ }
		
		public override void action()
		{
			// Only DF notifications are taken here; gamer messages stay in the queue for the
			// per-pair behaviours, which match them by conversation id.
			ACLMessage req=myAgent.receive(MessageTemplate.MatchSender(myAgent.getDefaultDF()));
			if(req!=null)
			{
				try
				{
					jade.domain.FIPAAgentManagement.DFAgentDescription[] dfds=jade.domain.DFService.decodeNotification(req.getContent());
					// One notification can list several registrations, handled in order; the wait
					// flag alternates, so Gamer0 is held, Gamer1 pairs with it, Gamer2 is held,
					// and so on.
					for(int i=0; i<dfds.Length; ++i)
					{
						if(wait == true)
						{
							wait=false;
							Pair pair=new Pair(firstPlayerName, dfds[i].getName().getLocalName());
							gamerList.addPair(pair);
							++incomingCount;
							say(firstPlayerName+" and "+dfds[i].getName().getLocalName()+" are paired in game");
							myAgent.addBehaviour(new GameAdministrateBehaviour(myAgent, firstPlayerName, dfds[i].getName().getLocalName()));
						}
						else
						{
							wait=true;
							firstPlayerName=dfds[i].getName().getLocalName();
							++incomingCount;
						}
					}
				}
				catch(java.lang.Exception e)
				{
					e.printStackTrace();
				}
			}
			// Blocking after each call keeps the behaviour idle until the next message reaches the
			// agent.
			block();
		}
		private void say(string message)
		{
			Console.WriteLine("["+myAgent.getLocalName()+"]: "+message+"\n");
		}
		public override bool done(){return finished;}
	}
	
	class GamerList
	{
		/// <summary>
		/// Pairs are kept in pairing order, and getPair and removePair take indexes into that
		/// order.
		/// </summary>
		private System.Collections.ArrayList gamerList=new System.Collections.ArrayList();
		public GamerList(){}
		public void addPair(Pair pair)
		{
			gamerList.Add(pair);
		}
		
		public Pair getPair(int index)
		{
			return (Pair)(gamerList[index]);
		}
		
		public int getCount()
		{
			return gamerList.Count;
		}
		
		public void removePair(int index)
		{
			gamerList.RemoveAt(index);
		}
	}
	
	class Pair
	{
		public string firstPlayerName, secondPlayerName;
		
		public Pair(string firstPlayer, string secondPlayer)
		{
			firstPlayerName=firstPlayer;
			secondPlayerName=secondPlayer;
		}
	}
	class GameAdministrateBehaviour:Behaviour
	{
		private bool finished=false;
		/// <summary>
		/// state 0 collects the players' opening messages and state 1 serves throws; srvcCount
		/// counts messages within a phase, swap picks whose throw is served next, and roundNumber
		/// allows ten pairs of throws.
		/// </summary>
		private int state=0, srvcCount=0, swap=0, current=0, roundNumber=10;
		private int firstShot, secondShot;
		private string gamerOne, gamerTwo;
		private jade.core.AID playerOneAID, playerTwoAID;
		/// <summary>
		/// Seeded with the current millisecond, so the seed lies in 0..999.
		/// </summary>
		private System.Random random=new System.Random(DateTime.Now.Millisecond);
		
		public GameAdministrateBehaviour(Agent agent, string playerOne, string playerTwo) : base(agent)
		{
			gamerOne = playerOne;
			gamerTwo=playerTwo;
		}
		
		public override void action()
		{
			switch(state)
			{
				case 0:
					
					// Accepts a message from either player, because each gamer uses its own local
					// name as conversation id.
					ACLMessage recv0=myAgent.receive(MessageTemplate.or(MessageTemplate.MatchConversationId(gamerOne), MessageTemplate.MatchConversationId(gamerTwo)));
					
					if(recv0 != null)
					{
						ACLMessage propose=new ACLMessage(ACLMessage.PROPOSE);
						// The reply names the opponent, and the sender's AID is kept so that
						// results can be sent back later.
						if(recv0.getSender().getLocalName()==gamerOne)
						{
							propose.setContent(gamerTwo);
							playerOneAID=new jade.core.AID(recv0.getSender().getLocalName(), false);
							
							block();
						}
						else
						{
							propose.setContent(gamerOne);
							playerTwoAID=new jade.core.AID(recv0.getSender().getLocalName(), false);
							block();
						}
						++srvcCount;
						propose.addReceiver(recv0.getSender());
						propose.setConversationId(recv0.getSender().getLocalName());
						myAgent.send(propose);
						
						// After two opening messages the game moves to throwing.
						if(srvcCount==2)
						{
							srvcCount=0;
							state=1;
							block();
						}
					}
					else
						block();
					break;
				case 1:
					// swap makes throws alternate: the first player's request is served, then the
					// second's, and a request from the player out of turn waits in the queue.
					ACLMessage recv1=myAgent.receive(MessageTemplate.MatchConversationId(swap==0 ? gamerOne : gamerTwo));
					
					if(recv1 != null)
					{
						// Two dice of 1..6 each, so points range from 2 to 12.
						int points=random.Next(1,7)+random.Next(1,7);
						say(recv1.getSender().getLocalName()+" has "+points+"points");
						ACLMessage accept=new ACLMessage(ACLMessage.PROPOSE);
						accept.setContent(points.ToString());
						accept.addReceiver(new jade.core.AID(recv1.getSender().getLocalName(), false));
						myAgent.send(accept);
						
						++srvcCount;
						if(swap==0)
						{
							firstShot=points;
							swap=1;
						}
						else if(swap==1)
						{
							secondShot=points;
							swap=0;
						}
						if(srvcCount==2)
						{
							ACLMessage forPOne=new ACLMessage(ACLMessage.PROPOSE), forPTwo=new ACLMessage(ACLMessage.PROPOSE);
							
							srvcCount=0;
							// Both shots are packed into one number, with the receiver's own shot
							// in the hundreds: shots 7 and 11 give 711 to player one and 1107 to
							// player two.
							forPOne.setContent((firstShot*100 + secondShot).ToString());
							forPTwo.setContent((secondShot*100 + firstShot).ToString());
							forPOne.addReceiver(playerOneAID);
							forPTwo.addReceiver(playerTwoAID);
							
							
							myAgent.send(forPOne);
							myAgent.send(forPTwo);
							
							// A decided pair of throws returns to state 0 for a fresh exchange; a
							// tie stays in the throwing state.
							if(firstShot != secondShot)
							{
								++current;
								state=0;
								block();
							}
							// Each completed pair of throws uses up one round, and after ten the
							// behaviour reports done.
							if(--roundNumber <= 0)
							{
								finished=true;
								break;
							}
						}
						block(0);
					}
					
					block();
					break;
			}
		}
		void say(string message)
		{
			Console.WriteLine("["+myAgent.getLocalName()+"]: "+message+"\n");
		}
		public override bool done(){return finished;}
	}
	
	
	class BoneGamer:Agent
	{
		public override void setup()
		{
			say("arrival");

			addBehaviour(new WaitingBehaviour(this));			
			DFAgentDescription dfd=new DFAgentDescription();
			// Registers under its own AID with the "GamerReg" type that the server subscribed to,
			// which is what triggers pairing on the server.
			dfd.setName(getAID());
			ServiceDescription descr=new ServiceDescription();
			descr.setType("GamerReg");
			descr.setName(getLocalName());
			dfd.addServices(descr);
			try
			{
				jade.domain.DFService.register(this, dfd);
			}
			catch(java.lang.Exception e)
			{e.printStackTrace();}
			
		}
		
		public override void takeDown()
		{
			try
			{
				// Removes the registration so the DF no longer lists this gamer.
				jade.domain.DFService.deregister(this);
			}
			catch(FIPAException e)
			{
				e.printStackTrace();
			}
			base.takeDown();
		}
		void say(string message)
		{
			Console.WriteLine("["+getLocalName()+"]: "+message+"\n");
		}
	}
	
	class WaitingBehaviour:Behaviour
	{
		private bool finished=false;
		
		public WaitingBehaviour(Agent agent): base(agent)
		{
			say("waiting state");
			// The "ready" request carries this gamer's name as conversation id, so it waits in the
			// server's queue until the behaviour for its pair picks it up.
			ACLMessage msg=new ACLMessage(ACLMessage.REQUEST);
			msg.setConversationId(myAgent.getLocalName());
			msg.setContent("ready");
			msg.addReceiver(new jade.core.AID("BoneServer", false));
			myAgent.send(msg);
		}
		
		public override void action()
		{
			// The first message of any kind is taken as the pairing reply, and its content as the
			// opponent's name.
			ACLMessage recv=myAgent.receive();
			if(recv!=null)
			{
				say("paired with "+recv.getContent());
				myAgent.addBehaviour(new PlayingBehaviour(myAgent, recv.getContent()));
				finished=true;
			}
			block();
		}
		
		public override bool done(){return finished;}
		
		void say(string message)
		{
			Console.WriteLine("["+myAgent.getLocalName()+"]: "+message+"\n");
		}
	}
	
	class PlayingBehaviour:Behaviour
	{
		private bool finished=false;
		private int state=0;
		private string other;
		private jade.core.AID otherAID;
		
		public PlayingBehaviour(Agent agent, string theOther): base(agent)
		{
			say("confirmation's been obtained");
			other=theOther;
			otherAID=new jade.core.AID(other, false);
			// This second opening message is also counted by the server's opening phase.
			ACLMessage warning=new ACLMessage(ACLMessage.REQUEST);
			warning.setConversationId(myAgent.getLocalName());
			warning.setContent("WaitForOrders");
			warning.addReceiver(new jade.core.AID("BoneServer", false));
			myAgent.send(warning);
		}
		
		public override void action()
		{
			switch(state)
			{
				case 0:
					// blockingReceive suspends the whole agent until any message arrives, and that
					// message triggers a throw request whatever its content.
					ACLMessage msg=myAgent.blockingReceive();
					
					if(msg!=null)
					{
						ACLMessage forServer=new ACLMessage(ACLMessage.REQUEST);
						forServer.setConversationId(myAgent.getLocalName());
						forServer.setContent("throw");
						forServer.addReceiver(new jade.core.AID("BoneServer", false));
						myAgent.send(forServer);
						state=1;
					}
					block();
					break;
				case 1:
					ACLMessage recvPoints=myAgent.blockingReceive();
					
					if(recvPoints!=null)
					{
						// Splits the compound with /100: 711 gives an own shot of 7 against the
						// opponent's 11, so this gamer loses. Equal shots report a draw and go
						// back to state 0 to wait for another trigger.
						int compound=short.Parse(recvPoints.getContent());
						int firstShot=compound/100;
						int secondShot=compound-firstShot*100;
						
						if(firstShot < secondShot)
						{
							say("loser");
							finished=true;
						}
						if(firstShot > secondShot)
						{
							say("winner");
							finished=true;
						}
						if(firstShot == secondShot)
						{
							say("draw");
							state=0;
							ACLMessage req=new ACLMessage(ACLMessage.REQUEST);
							req.setContent("again");
							req.addReceiver(new jade.core.AID("BoneServer", false));
							myAgent.send(req);
						}
					}
					block();
					break;
			}
		}
		
		public override bool done(){return finished;}
		
		void say(string message)
		{
			Console.WriteLine("["+myAgent.getLocalName()+"]: "+message+"\n");
		}
	}
}
