/*
 * Represents one run of cards of a single abstract shape. PairCount encodes the kind: -1 none, 0
 * single, 1 pair and n > 1 a tractor of n consecutive pairs. Cards run from head to tail; AShape
 * and HeadPoint come from the first card and TailPoint from the last. Shape builds these by adding
 * pairs in point order, and ShrinkHead or ShrinkTail trims them while keeping PairCount in step
 * with the card count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ValviDor.Rules.Common {
    public class Pattern {
        public List<Card> Card;
        public int PairCount;
        /// <summary>
        /// All three accessors throw on an empty pattern, including one in the None state.
        /// </summary>
        public AShape AShape { get { if (Card == null || Card.Count == 0) throw new InvalidOperationException();  return Card[0].AShape; } }
        public int HeadPoint { get { if (Card == null || Card.Count == 0) throw new InvalidOperationException();  return Card[0].APoint; } }
        public int TailPoint { get { if (Card == null || Card.Count == 0) throw new InvalidOperationException();  return Card[Card.Count - 1].APoint; } }
        public Pattern() {
            Clear();
        }
        public Pattern(Pattern p) {
            PairCount = p.PairCount;
            // A new list is made, so later adds or removes on either pattern do not affect the
            // other.
            Card = new List<Card>(p.Card);
        }
        public Pattern(Card c) {
            Clear();
            PairCount = 0;
            Card.Add(c);
        }
        public Pattern(Card c1, Card c2) {
            if (!c1.IdenticalTo(c2)) throw new ArgumentException();
            Clear();
            Extend(c1, c2);
        }
        public Pattern(int pairCount, List<Card> cardList) {
            if (pairCount < 1) throw new ArgumentOutOfRangeException();
            Clear();
            PairCount = pairCount;
            Card = new List<Card>(cardList);
        }
        public bool IsNone() { return PairCount < 0; }
        public bool IsSingle() { return PairCount == 0; }
        public bool IsPair() { return PairCount == 1; }
        /// <summary>
        /// A single pair also counts as a tractor, since only PairCount &gt; 0 is tested.
        /// </summary>
        public bool IsTractor() { return PairCount > 0; }
        public void Clear() {
            Card = new List<Card>(25);
            PairCount = -1;
        }
        /// <summary>
        /// The list reference is shared, not copied, so later changes to either pattern's Card list
        /// show in both until one of them calls Clear.
        /// </summary>
        public void ReplaceWith(Pattern p) {
            Card = p.Card;
            PairCount = p.PairCount;
        }
        public bool Contains(Card c) {
            return !(Card.FindIndex(x => c == x) == -1);
        }
        public void Extend(Card c1, Card c2) {
            if (!c1.IdenticalTo(c2)) throw new ArgumentException();
            // A single cannot grow into a pair; only a None pattern or an existing pair or tractor
            // accepts another pair.
            if (IsSingle()) throw new InvalidOperationException();
            if (IsNone()) {
                PairCount = 1;
            } else {
                ++PairCount;
            }
            Card.Add(c1);
            Card.Add(c2);
        }
        public void ShrinkHead(int n) {
            if (IsNone()) throw new InvalidOperationException();
            if (n < 1 || n > Card.Count) throw new ArgumentOutOfRangeException();
            // A multi-pair pattern may only lose an even number of cards so that its pairs stay
            // whole; a pair may lose one card and become a single.
            if (IsTractor() && PairCount > 1 && n % 2 == 1) throw new InvalidOperationException();
            Card.RemoveRange(0, n);
            // PairCount is recomputed from what remains: 0 cards give None, 1 gives single,
            // otherwise count/2; for example, a T3 of 6 cards after ShrinkHead(2) leaves 4 cards
            // and PairCount 2.
            PairCount = Card.Count > 0 ? (Card.Count == 1 ? 0 : Card.Count / 2) : -1;
        }
        public void ShrinkTail(int n) {
            if (IsNone()) throw new InvalidOperationException();
            if (n < 1 || n > Card.Count) throw new ArgumentOutOfRangeException();
            if (IsTractor() && PairCount > 1 && n % 2 == 1) throw new InvalidOperationException();
            Card.RemoveRange(Card.Count - n, n);
            PairCount = Card.Count > 0 ? (Card.Count == 1 ? 0 : Card.Count / 2) : -1;
        }
        public List<Card> GetLeastNCards(int n) {
            if (n < 0) throw new ArgumentOutOfRangeException();
            if (n > Card.Count) throw new ArgumentException();
            // The cards come from the tail end; n = 0 returns an empty list.
            return Card.GetRange(Card.Count - n, n);
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            switch (PairCount) {
                case -1: sb.Append("None"); break;
                case 0: sb.Append("Sngl"); break;
                case 1: sb.Append("Pair"); break;
                default: sb.AppendFormat("T{0}", PairCount); break;
            }
            if (!IsNone()) {
                sb.Append(": ");
                if (!IsSingle()) {
                    sb.AppendFormat("[{0}-{1}] ", Card[0].ToString(), Card[Card.Count - 1].ToString());
                    sb.AppendFormat("[AP:{0}-{1}] ", HeadPoint, TailPoint);
                } else {
                    sb.AppendFormat("[AP:{0}] ", HeadPoint);
                }
                sb.Append(Util.CardList.ToString(Card));
            }
            return sb.ToString();
        }
    }

}
