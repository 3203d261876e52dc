/*
 * Computes the cards a follower is forced to play against a single-shape lead. Both lists are
 * wrapped in Cards, which sorts them in place. When the follower holds no more cards of the lead's
 * shape than the lead has cards, all of those cards (or the whole hand) are returned. Otherwise
 * the follower's patterns of that shape are matched greedily against the lead's patterns, largest
 * first.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Exception;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Tip
{
    /// <summary>
    /// Card deal methods.
    /// </summary>
    public static class Deal
    {
        /// <summary>
        /// Get the cards a follower is forced to play.
        /// </summary>
        /// <param name="first">First card list</param>
        /// <param name="hand">Follower's hand card</param>
        /// <returns>Should followed card list.</returns>
        public static List<Card> Force(List<Card> first, List<Card> hand)
        {
            Cards firstCards = new Cards(first);

            // step 1, get shapes
            Shape firstOnlyShape = firstCards.GetOnlyShape();
            // GetOnlyShape above throws for a mixed-shape or empty lead, so firstOnlyShape names
            // exactly one shape here.
            Shape followerSameShape = new Cards(hand).Shape[(int)firstOnlyShape.AShape];

            //same shape card
            if (followerSameShape.Card.Count <= first.Count)
            {
                List<Card> toRet;
                // With a larger hand every same-shape card is forced; otherwise the hand is no
                // larger than the lead and all of it is played. GetRange returns new lists either
                // way.
                if (hand.Count > first.Count)
                {
                    toRet = followerSameShape.Card.GetRange(0, followerSameShape.Card.Count);
                }
                else
                {
                    toRet = hand.GetRange(0, hand.Count);
                }
                return toRet;
            }

            // same shape patt
            List<Card> selected = new List<Card>(hand.Count);
            List<Pattern> first_patts = PatternList.DeepCopy(firstOnlyShape.Pattern);
            List<Pattern> mine_patts = PatternList.DeepCopy(followerSameShape.Pattern);
            while (first_patts.Count > 0)
            {
                PatternList.SortByLength(first_patts);
                PatternList.SortByLength(mine_patts);
                Pattern first_curr_patt = first_patts[0];
                // The follower's largest pattern cannot fit into this lead pattern, so the lead
                // pattern is dropped.
                if (first_curr_patt.Card.Count < mine_patts[0].Card.Count)
                {
                    first_patts.RemoveAt(0);
                    continue;
                }

                int siblings_count = 1;
                for (int i = 1; i < mine_patts.Count; i++)
                {
                    if (mine_patts[i].Card.Count != mine_patts[0].Card.Count)
                    {
                        break;
                    }
                    siblings_count++;
                }

                // All follower patterns as long as the largest are taken together; for example,
                // two 2-card pairs give required=4, which fits a 4-card lead tractor and empties
                // it.
                int required = mine_patts[0].Card.Count * siblings_count;

                if (required <= first_curr_patt.Card.Count)
                {
                    for (int j = 0; j < siblings_count; j++)
                    {
                        selected.AddRange(mine_patts[j].Card);
                    }
                    mine_patts.RemoveRange(0, siblings_count);

                    first_curr_patt.ShrinkHead(required);
                    if (first_curr_patt.IsNone())
                    {
                        first_patts.RemoveAt(0);
                    }
                }
                else
                {
                    first_patts.RemoveAt(0);
                }
            }

            return selected;
        }
    }
}
