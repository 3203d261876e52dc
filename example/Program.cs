using System;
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

        public override string ToString()
        {
            return m_Shape == 0 ? (m_Number == 15 ? "RR" : "rr") : "SHCD"[m_Shape - 1] + "A23456789TJQK"[m_Number - 1].ToString();
        }
    }

    public static class Program
    {
        const byte Spade = 1, Heart = 2, Club = 3, Joker = 0;
        const byte TrumpShape = Spade, TrumpPoint = 2;

        static HandCard[] Cards(params (byte shape, byte number)[] cards)
        {
            return cards.Select(c => new HandCard { m_Shape = c.shape, m_Number = c.number }).ToArray();
        }

        public static void Main()
        {
            HandCard[] lead = Cards((Heart, 5), (Heart, 5));
            HandCard[] hand = Cards((Heart, 13), (Heart, 13), (Heart, 9), (Heart, 6), (Club, 1), (Club, 5));
            Console.WriteLine("Trump suit spade, trump rank 2. Lead: " + string.Join(" ", lead.Select(c => c.ToString())));
            Console.WriteLine("Hand: " + string.Join(" ", hand.Select(c => c.ToString())));

            Console.WriteLine("Type of the lead: " + Facade.Deal.Type(lead, TrumpShape, TrumpPoint));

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

            foreach (HandCard c in hand) c.bSelect = false;
            Facade.Deal.Tip.Force(lead, hand, TrumpShape, TrumpPoint, out int count);
            Console.WriteLine("Forced cards (" + count + "): " + string.Join(" ", hand.Where(c => c.bSelect).Select(c => c.ToString())));
        }
    }
}
