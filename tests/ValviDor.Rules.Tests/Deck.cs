/*
 * Builds test cards from short text such as "H5 S10 rr". Each token becomes an int code with the
 * suit in the high bits and the point in the low four bits. The other helpers turn those codes
 * into TestCard hands with chosen selection flags or into the library's Card list, and read
 * selected indices back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;

namespace ValviDor.Rules.Tests
{
    // The caller's hand card: the library leaves IUpCard to its caller.
    public class TestCard : IUpCard
    {
        public byte m_Shape { get; set; }
        public byte m_Number { get; set; }
        public bool bSelect { get; set; }
    }

    // Cards written as in JOBS.md: "H5 S10 CA rr RR"; trump suit spade, trump rank 2 unless named.
    public static class Deck
    {
        public const byte Spade = 1, Two = 2;

        /// <summary>
        /// Suit index in "SHCD" plus one, shifted left four, OR the point: "HA" gives
        /// (1+1)&lt;&lt;4 | 1 = 33, "S10" gives 16 | 10 = 26. The jokers "rr" and "RR" keep suit 0
        /// with points 14 and 15. A suit letter outside "SHCD" also yields suit 0, and a bad point
        /// makes int.Parse throw.
        /// </summary>
        public static int Code(string card)
        {
            if (card == "rr") return 14;
            if (card == "RR") return 15;
            string p = card.Substring(1);
            int point = p == "A" ? 1 : p == "J" ? 11 : p == "Q" ? 12 : p == "K" ? 13 : int.Parse(p);
            return (("SHCD".IndexOf(card[0]) + 1) << 4) | point;
        }

        public static int[] Ints(string cards)
        {
            return cards.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Code).ToArray();
        }

        /// <summary>
        /// The selected values are token positions, so Hand("H6 CA C3", 0, 1) selects H6 and CA.
        /// The code is split back into shape and number.
        /// </summary>
        public static TestCard[] Hand(string cards, params int[] selected)
        {
            return Ints(cards).Select((c, i) => new TestCard {
                m_Shape = (byte)(c >> 4), m_Number = (byte)(c & 0xf), bSelect = selected.Contains(i)
            }).ToArray();
        }

        public static List<Card> List(string cards, byte trumpShp = Spade, byte trumpPt = Two)
        {
            return Adapter.Input.Int.CardList(Ints(cards), trumpShp, trumpPt);
        }

        /// <summary>
        /// Returns the selected positions in ascending order, which the tests compare against exact
        /// arrays.
        /// </summary>
        public static int[] Selected(IUpCard[] hand)
        {
            return Enumerable.Range(0, hand.Length).Where(i => hand[i].bSelect).ToArray();
        }
    }
}
