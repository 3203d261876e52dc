/*
 * Runs the rules library over one fixed deal with spade as trump suit and 2 as trump rank. It
 * builds hand cards, prints the lead's type, checks two candidate follows, prints the library's
 * result for four plays on the table, and asks for forced cards. Every library call gets the same
 * trump pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules;
using ValviDor.Rules.Interfaces;

namespace ValviDor.Rules.Example
{
    // The game client's own hand card: the library takes any IUpCard.
    public class HandCard : IUpCard
    {
        public byte m_Shape { get; set; }
        public byte m_Number { get; set; }
        public bool bSelect { get; set; }
    }

    public static class Program
    {
        const byte Spade = 1, Heart = 2, Club = 3, Joker = 0;
        /// <summary>
        /// These two values go to every library call, including the naming in Show, so all output
        /// uses the same trump setting.
        /// </summary>
        const byte TrumpShape = Spade, TrumpPoint = 2;

        /// <summary>
        /// Each card starts with bSelect false, because only shape and number are set.
        /// </summary>
        static HandCard[] Cards(params (byte shape, byte number)[] cards)
        {
            return cards.Select(c => new HandCard { m_Shape = c.shape, m_Number = c.number }).ToArray();
        }

        // Names the cards as the library does: "HK", "CA", "rr".
        static string Show(IEnumerable<IUpCard> cards)
        {
            return string.Join(" ", cards.Select(c => Adapter.Input.UpCard.Card(c, TrumpShape, TrumpPoint).ToString()));
        }

        public static void Main()
        {
            HandCard[] lead = Cards((Heart, 5), (Heart, 5));
            HandCard[] hand = Cards((Heart, 13), (Heart, 13), (Heart, 9), (Heart, 6), (Club, 1), (Club, 5));
            Console.WriteLine("Trump suit spade, trump rank 2. Lead: " + Show(lead));
            Console.WriteLine("Hand: " + Show(hand));

            Console.WriteLine("Type of the lead: " + Facade.Deal.Type(lead, TrumpShape, TrumpPoint));

            // Valid gets the whole hand both times. Only the bSelect marks change between the two
            // checks: HK HK first, then HK H9.
            hand[0].bSelect = hand[1].bSelect = true;
            Console.WriteLine("Follow HK HK is valid: " + Facade.Deal.Valid(lead, hand, TrumpShape, TrumpPoint));
            hand[1].bSelect = false;
            hand[2].bSelect = true;
            Console.WriteLine("Follow HK H9 is valid: " + Facade.Deal.Valid(lead, hand, TrumpShape, TrumpPoint));

            IUpCard[][] table = {
                lead,
                Cards((Heart, 7), (Heart, 8)),
                Cards((Spade, 3), (Spade, 3)),
                Cards((Joker, 14), (Joker, 14))
            };
            Console.WriteLine("Table H5 H5 | H7 H8 | S3 S3 | rr rr:");
            Console.WriteLine(Facade.Table.Deals(table, TrumpShape, TrumpPoint));

            // Clears the earlier marks, so any card printed as selected afterwards was marked by
            // Force.
            foreach (HandCard c in hand) c.bSelect = false;
            Facade.Deal.Tip.Force(lead, hand, TrumpShape, TrumpPoint, out int count);
            Console.WriteLine("Forced cards (" + count + "): " + Show(hand.Where(c => c.bSelect)));
        }
    }
}
