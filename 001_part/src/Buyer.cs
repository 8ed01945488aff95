/*
 * Buyer agents look up every agent registered in the directory under service type "seller". They
 * then run a sequence of contract-net rounds, one for each randomly generated book. Each round
 * sends one call to all the sellers found and reads each reply's content as an integer price. It
 * picks the lowest offer and marks the book bought if the book's own price is at least that offer.
 * DoActions creates the Book objects and shares them with PerformActions, which clears a book's
 * flag when it buys.
 */
using System;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;
using jade.proto;
using jade.domain.FIPAAgentManagement;
using jade.domain;
using java.util;


namespace Buyer
{
    public class Buyer : Agent
    {
        private java.util.Random random = new java.util.Random();
        private AID[] sellers;
        public override void setup()
        {
            say(" 's here.");

            DFAgentDescription d = new DFAgentDescription();
            ServiceDescription s = new ServiceDescription();
            s.setType("seller");
            d.addServices(s);
            DFAgentDescription[] result = null;
            try
            {
                // The search runs once, during setup, so sellers that register after this point
                // are never offered to this buyer.
                result = DFService.search(this, d);
            }

            catch (FIPAException fe)
            {
                fe.printStackTrace();
            }

            sellers = new AID[result.Length];
            say(" i've found: ");
            for (int i = 0; i < sellers.Length; ++i)
            {
                sellers[i] = result[i].getName();
                say("\t\t" + sellers[i].getLocalName());
            }

            // The seller array fixed here is passed to every round.
            addBehaviour(new DoActions(this, sellers));
        }

        private void say(string message)
        {
            Console.WriteLine("[" + getLocalName() + "]: " + message);
        }
    }

    /// <summary>
    /// Holds a price and an availability flag, and a new book stays available until buy() clears
    /// the flag.
    /// </summary>
    class Book
    {
        private int price = 0;
        private bool exist = false;

        public Book(int priceP)
        {
            price = priceP;
            exist = true;
        }

        public int getPrice()
        {
            return price;
        }

        public bool isExists()
        {
            return exist;
        }

        public void buy()
        {
            exist = false;
        }
    }

    /// <summary>
    /// Sub-behaviours run one after another, so each book's round finishes before the next one
    /// starts.
    /// </summary>
    class DoActions : SequentialBehaviour
    {
        int attempts = 1;
        public DoActions(Agent a, AID[] sellers) : base(a)
        {
            ACLMessage cfp = new ACLMessage();


            java.util.Random r = new java.util.Random();
            // nextInt(3) yields 0 to 2, giving 3 to 5 books, and each book price is 20 to 39
            // because nextInt(20) yields 0 to 19.
            int numberOfBooks = 3+r.nextInt(3);
            Book[] books = new Book[numberOfBooks];
            java.util.Random random = new java.util.Random();
            for (int i = 0; i < numberOfBooks; ++i)
                books[i] = new Book(20 + random.nextInt(20));

            cfp.setProtocol("MY_PRTCL");

            // Availability is checked while the sub-behaviours are being built, before any round
            // has run.
            for (int i = 0; i < attempts; ++i)
            {
                for (int j = 0; j < numberOfBooks; ++j)
                {
                    if (!books[j].isExists())
                        continue;
                    addSubBehaviour(new PerformActions(myAgent, cfp, sellers, books[j]));
                }
            }
        }
    }

    /// <summary>
    /// One contract-net round for a single book against all the sellers found.
    /// </summary>
    class PerformActions : ContractNetInitiator
    {
        private AID[] sellers;
        private int state = 0;
        private Book book = null;
        public PerformActions(Agent a, ACLMessage cfp, AID[] sellersP, Book bookP) : base(a, cfp)
        {
            sellers = sellersP;
            book = bookP;
        }

        public override java.util.Vector prepareCfps(ACLMessage cfp)
            {
                // Only state 0 builds a message, and any other state returns null.
                switch (state)
                {
                    case 0:
                        Vector v = new Vector(sellers.Length);
                        ACLMessage msg = new ACLMessage();
                        msg.setProtocol("MY_PRTCL");
                        msg.setContent("empty");
                        // The conversation id comes from sellers[0], so this needs at least one
                        // seller to have been found.
                        msg.setConversationId(sellers[0].getLocalName());
                        for (int i = 0; i < sellers.Length; ++i)
                        {
                            msg.addReceiver(sellers[i]);
                        }
                        // A single message addressed to all sellers, so the vector holds one
                        // element.
                        v.add(msg);
                        return v;
            }
                return null;
            }


        public override void handleAllResponses(java.util.Vector responses, java.util.Vector cfps)
        {
            // Any lower price replaces the current minimum. For example, replies of 31, 24 and 27
            // leave minPrice at 24 from the second sender, and ties keep the earlier sender
            // because the comparison is strict.
            int minPrice = 10000;

            AID bestSeller = null;
            for(int i = 0; i < responses.size(); ++i)
            {
                ACLMessage response = (ACLMessage)responses.elementAt(i);
                // Content must be integer text, as the seller sends it, or parseInt throws.
                int price = java.lang.Integer.parseInt(response.getContent());
                if(price < minPrice)
                {
                    minPrice = price;
                    bestSeller = response.getSender();
                }
            }

            say("has chosen price " + minPrice + "$ from " + bestSeller.getLocalName());

            // The book's price serves as what the buyer can pay. A price of 30 against a best
            // offer of 24 buys the book, while 22 against 24 does not.
            if(book.getPrice() >= minPrice)
            {
                say("\"+++\"I have " + book.getPrice() + "$ and i can afford it.");
                book.buy();
            }
            else
            {
                say("\"---\"I have only " + book.getPrice() + "$ and i can't buy it.");
            }
        }

        private void say(string message)
        {
            Console.WriteLine("[" + myAgent.getLocalName() + "]: " + message);
        }
    }
}
