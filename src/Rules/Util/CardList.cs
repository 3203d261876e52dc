/*
 * Static helpers for plain card lists: positional comparison, lookup by reference, in-place
 * sorting and string joining.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Common;

namespace ValviDor.Rules.Util
{
    public static class CardList
    {
        public static bool Identical(List<Card> cs1, List<Card> cs2)
        {
            // Order matters: the same cards in a different order compare false.
            if (cs1.Count != cs2.Count)
            {
                return false;
            }

            for (int i = 0; i < cs1.Count; i++)
            {
                if (!cs1[i].IdenticalTo(cs2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public static int FindIndex(List<Card> cs, Card c)
        {
            // Matches by reference rather than IdenticalTo, so a card object not in the list gives
            // -1 even when an identical card is.
            return cs.FindIndex(x => object.ReferenceEquals(c, x));
        }

        public static void Sort(List<Card> Card)
        {
            // The delegate's parameters are named in swapped order, so the list ends in descending
            // Sequence; for example, 2, 9, 5 becomes 9, 5, 2.
            Card.Sort(delegate(Card b, Card a)
                {
                    return a.Sequence.CompareTo(b.Sequence);
                });
        }

        public static string ToString(List<Card> Card)
        {
            //按顺序遍历Card列表，陆续加进去
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < Card.Count; i++)
            {
                sb.Append(Card[i].ToString());
            }
            return sb.ToString();
        }
    }
}
