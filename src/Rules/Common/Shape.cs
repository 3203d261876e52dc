using System;
using System.Collections.Generic;
using System.Linq;

namespace ValviDor.Rules.Common {
    /// <summary>
    /// Groups all cards of one abstract shape into patterns. The constructor copies a slice of the
    /// given cards, checks that they share one abstract shape, sorts them, and splits them into
    /// singles, pairs and tractors, which are then ordered by Util.PatternList.SortByHighhand.
    /// </summary>
    public class Shape { 
        public AShape AShape { get; private set; }
        public List<Card> Card;
        public List<Pattern> Pattern;
        public int CardCount { get { return Card.Count; } }

        public Shape(AShape shape) {
            AShape = shape;
            Card = new List<Card>();
            Pattern = new List<Pattern>();
        }
        public Shape(Shape s) {
            AShape = s.AShape;
            // GetRange gives new lists, but the Pattern objects inside are shared with s.
            Card = s.Card.GetRange(0, s.Card.Count);
            Pattern = s.Pattern.GetRange(0, s.Pattern.Count);
        }
        public Shape(List<Card> cards, int startFrom = 0,int selectCount = -1) {
            // A selectCount of -1 means everything from startFrom onward; for example, startFrom 2
            // on 5 cards selects 3.
            if (cards == null || cards.Count == 0 || selectCount==0) throw new ArgumentException("Card list is null");
            if (selectCount == -1) selectCount = cards.Count - startFrom;
            AShape? anyShape = null;
            Card = new List<Card>(selectCount);
            for (int i = startFrom; i < startFrom + selectCount; ++i) {
                Card c = cards[i];
                if (anyShape == null) {
                    anyShape = c.AShape;
                } else if (c.AShape != anyShape.Value) {
                    throw new ArgumentException("Card with same abstract shape required.");
                }
                Card.Add(c);
            }
            // Sorting must come first, because the grouping below compares only neighbouring
            // cards.
            Util.CardList.Sort(Card);
            AShape = anyShape.Value;
            CardListToPatternList();
        }
        /// <summary>
        /// Only the first matching card is removed from Card; the Pattern list is left as it was
        /// built.
        /// </summary>
        public void Remove(Card card) {
            int ic = Card.FindIndex(x => card == x);
            if (ic != -1) Card.RemoveAt(ic);
        }
        public void Remove(List<Card> cards) {
            for (int i = 0; i < cards.Count; ++i) {
                Remove(cards[i]);
            }            
        }
        public Pattern GetPatternWithCard(Card c) {
            for (int i = 0; i < Pattern.Count; ++i) {
                if (Pattern[i].Contains(c)) return Pattern[i];
            }
            // The first pattern containing c is returned; an absent card throws.
            throw new ArgumentException("No pattern contains specified card");
        }
        private void CardListToPatternList() {
            List<Pattern> pl = new List<Pattern>(Card.Count);
            int i = 0;
            Pattern curtPattern = new Pattern(), newPattern = new Pattern();
            while (i < Card.Count) {
                // Clear gives newPattern a fresh list instead of emptying the old one, which keeps
                // a list already handed to curtPattern through ReplaceWith intact.
                newPattern.Clear();
                newPattern.Card.Add(Card[i]);
                // Two neighbouring identical cards form a pair and both are consumed; otherwise
                // one card forms a single.
                if (i + 1 < Card.Count && Card[i].IdenticalTo(Card[i + 1])) {
                    newPattern.PairCount = 1;
                    newPattern.Card.Add(Card[i + 1]);
                    i += 2;
                } else {
                    newPattern.PairCount = 0;
                    ++i;
                }
                if (curtPattern.IsNone()) {
                    curtPattern.ReplaceWith(newPattern);
                } else if (newPattern.IsPair() && curtPattern.IsTractor() && newPattern.HeadPoint == curtPattern.TailPoint - 1) {
                    curtPattern.Card.Add(newPattern.Card[0]);
                    curtPattern.Card.Add(newPattern.Card[1]);
                    ++curtPattern.PairCount;
                } else if (newPattern.IsPair() && curtPattern.IsTractor() && newPattern.HeadPoint == curtPattern.TailPoint) {
                    pl.Add(newPattern);
                    newPattern = new Pattern();
                } else {
                    pl.Add(curtPattern);
                    curtPattern = new Pattern();
                    curtPattern.ReplaceWith(newPattern);
                }
            }
            // The last open run is stored here, since the loop only stores a run when a following
            // card ends it.
            if (!curtPattern.IsNone()) {
                pl.Add(curtPattern);
                curtPattern = null;
            }
            Util.PatternList.SortByHighhand(pl);
            Pattern = pl;
        }
    }
}
