/*
 * Computes a SelectBehavior for every hand card after a click on hand[index], so that matching
 * cards can be selected together while following. Single checks the cases and throws the private
 * FallbackException whenever no smarter choice applies. Its catch turns that exception into
 * Untouched, which only toggles the clicked card. When the lead is one pair or tractor and the
 * clicked card lies in a large enough same-shape follower pattern, GetRange locates that pattern
 * in the hand and MinimalTractorByRange pushes up the pairs nearest the click.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Exception;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Tip
{
    public static class Select
    {
        /// <summary>
        /// Thrown and caught inside Single to jump to the default toggle result.
        /// </summary>
        private class FallbackException : System.Exception
        {
            public FallbackException() { }
        }

        /// <summary>
        /// Inclusive start and end indexes into the hand.
        /// </summary>
        private struct Range
        {
            public int lbb;
            public int ubb;
        }

        public static SelectBehavior[] Single(
            List<Card> first,
            List<Card> hand,
            bool[] already_selected,
            int index)
        {
            try
            {
                #region single
                if (first == null || first.Count == 0)
                {
                    throw new FallbackException();
                }
                #endregion

                #region single card
                // A one-card lead needs only the clicked card, so every other card is pulled down.
                if (first.Count == 1)
                {
                    return Untouched(hand, index, already_selected, SelectBehavior.PULL_DOWN);
                }
                #endregion

                #region check
                // Clicking an already selected card simply deselects it through the fallback.
                if (already_selected[index])
                {
                    throw new FallbackException();
                }
                Cards firstCards = new Cards(first);
                Shape firstOnlyShape = firstCards.GetOnlyShape();
                // new Cards(hand) sorts hand in place, so hand[index] below and the returned
                // indexes refer to that sorted order.
                Shape followerSameShape = new Cards(hand).Shape[(int)firstOnlyShape.AShape];
                if (hand[index].AShape != firstOnlyShape.AShape)
                {
                    throw new FallbackException();
                }
                #endregion

                #region identical pair or tractor
                Pattern fisrtpatt = firstOnlyShape.Pattern[0];
                if (firstOnlyShape.Pattern.Count == 1 && (fisrtpatt.IsPair() || fisrtpatt.IsTractor()))
                {
                    for (int i = 0; i < followerSameShape.Pattern.Count; i++)
                    {
                        Pattern patt = followerSameShape.Pattern[i];
                        // strict contains, can NOT found a subset
                        if (patt.Contains(hand[index]) && patt.PairCount >= fisrtpatt.PairCount)
                        {
                            // The first follower pattern that holds the clicked card and has at
                            // least as many pairs as the lead is used; if none qualifies, the
                            // fallback applies.
                            Range range = GetRange(hand, patt);
                            return MinimalTractorByRange(range,
                                fisrtpatt.PairCount, hand, index,
                                already_selected, SelectBehavior.PULL_DOWN);
                        }
                    }
                    throw new FallbackException();
                }
                #endregion

                throw new FallbackException();
            }
            #region catch fallback
            catch (FallbackException)
            {
                return Untouched(hand, index, already_selected);
            }
            #endregion
        }

        /// <summary>
        /// Searches from the front for the pattern's first card and from the back for its last, so
        /// for identical duplicates such as a pair the range spans both copies; a card not found
        /// throws UnreachableException.
        /// </summary>
        private static Range GetRange(List<Card> hand, Pattern patt)
        {
            Range rng;
            rng.lbb = -1;
            for (int j = 0; j < hand.Count; j++)
            {
                if (hand[j].IdenticalTo(patt.Card[0]))
                {
                    rng.lbb = j;
                    break;
                }
            }
            if (rng.lbb < 0)
            {
                throw new UnreachableException();
            }
            rng.ubb = -1;
            for (int j = hand.Count - 1; j >= 0; j--)
            {
                if (hand[j].IdenticalTo(patt.Card[patt.Card.Count - 1]))
                {
                    rng.ubb = j;
                    break;
                }
            }
            if (rng.ubb < 0)
            {
                throw new UnreachableException();
            }
            return rng;
        }

        /// <summary>
        /// Keeps cards whose flag differs from reversed: flagged cards by default, and unflagged
        /// ones when reversed is true. critiria must be at least as long as cards.
        /// </summary>
        private static List<Card> Filter(List<Card> cards, bool[] critiria, bool reversed = false)
        {
            List<Card> toRet = new List<Card>(cards.Count);
            for (int i = 0; i < cards.Count; i++)
            {
                if (critiria[i] ^ reversed)
                {
                    toRet.Add(cards[i]);
                }
            }
            return toRet;
        }

        /// <summary>
        /// Put other cards to the given behavior and toggle the index-nth card.
        /// </summary>
        /// <param name="hand"></param>
        /// <param name="index"></param>
        /// <param name="already_selected"></param>
        /// <exception cref="System.IndexOutOfRangeException"/>
        private static SelectBehavior[] Untouched(List<Card> hand, int index, bool[] already_selected,
            SelectBehavior unselected_behavior = SelectBehavior.LEAVE_UNTOUCHED)
        {
            SelectBehavior[] toRet = new SelectBehavior[hand.Count];
            for (int i = 0; i < toRet.Length; i++)
            {
                toRet[i] = unselected_behavior;
            }
            // The clicked card toggles: a selected card is pulled down and an unselected one
            // pushed up. An index outside the hand throws.
            toRet[index] = already_selected[index] ? SelectBehavior.PULL_DOWN : SelectBehavior.PUSH_UP;
            return toRet;
        }

        /// <summary>
        /// 在tractor中寻找与index-nth card最近的pairs对子
        /// </summary>
        /// <param name="range">需要穷尽的range</param>
        /// <param name="pairs_required">在tractor中的pairs需求</param>
        /// <param name="hand">所有的手牌</param>
        /// <param name="index">index-nth card</param>
        /// <param name="already_selected">手牌的选中情况</param>
        /// <param name="unselected_behavior">其他牌的behavior</param>
        /// <returns></returns>
        private static SelectBehavior[] MinimalTractorByRange(Range range,
            int pairs_required, List<Card> hand, int index, bool[] already_selected,
            SelectBehavior unselected_behavior = SelectBehavior.LEAVE_UNTOUCHED)
        {
            #region operate
            // distance counts the whole pairs before the clicked card in the range, and available
            // is how far a window of pairs_required pairs can move right and stay inside the
            // range; the window starts at the smaller of the two.
            int distance = (index - range.lbb) / 2;
            // sum up to pairs
            int available = (range.ubb - range.lbb + 1) / 2 - pairs_required;


            int leftShift = available < distance ? available : distance;
            Range rng;
            rng.lbb = range.lbb + leftShift * 2;
            // For example, range 4..11 (four pairs), two pairs required and index 9 give distance
            // 2, available 2 and window 8..11; index 5 gives distance 0 and window 4..7.
            rng.ubb = rng.lbb + pairs_required * 2 - 1;
            SelectBehavior[] toRet = new SelectBehavior[hand.Count];
            for (int i = 0; i < toRet.Length; i++)
            {
                toRet[i] = unselected_behavior;
            }
            // The whole tractor is pulled down first and the window is then pushed up, so the
            // window's cards end as PUSH_UP.
            for (int i = range.lbb; i <= range.ubb; i++)
            {
                toRet[i] = SelectBehavior.PULL_DOWN;
            }
            for (int i = rng.lbb; i <= rng.ubb; i++)
            {
                toRet[i] = SelectBehavior.PUSH_UP;
            }
            #endregion

            return toRet;
        }

        private static SelectBehavior[] ByPattern(
            Pattern patt, List<Card> hand, int index, bool[] already_selected,
            SelectBehavior unselected_behavior = SelectBehavior.LEAVE_UNTOUCHED)
        {
            SelectBehavior[] behavior = new SelectBehavior[hand.Count];
            SelectBehavior head_behavior;
            for (int j = 0; j < behavior.Length; j++)
            {
                behavior[j] = unselected_behavior;
            }
            // Every pattern card receives the clicked card's toggle behavior.
            head_behavior = already_selected[index] ? SelectBehavior.PULL_DOWN : SelectBehavior.PUSH_UP;
            for (int j = 0; j < patt.Card.Count; j++)
            {
                for (int k = 0; k < hand.Count; k++)
                {
                    // Only hand positions still at the default are taken, so two identical cards
                    // of a pair map to two different hand positions.
                    if (patt.Card[j].IdenticalTo(hand[k]) && behavior[k] == unselected_behavior)
                    {
                        behavior[k] = head_behavior;
                        break;
                    }
                }
            }
            return behavior;
        }

        private static bool ContainsSingle(List<Pattern> patts)
        {
            for (int i = 0; i < patts.Count; i++)
            {
                // Returns true as soon as one single is found; an empty list gives false.
                if (patts[i].IsSingle())
                {
                    return true;
                }
            }
            return false;
        }

        private static bool AllUnselected(bool[] already_selected)
        {
            for (int i = 0; i < already_selected.Length; i++)
            {
                // Returns false at the first selected flag; an empty array counts as all
                // unselected.
                if (already_selected[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
