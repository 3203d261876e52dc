/*
 * Tests the rule layer beneath the Facade directly. It covers trump classification and card order,
 * splitting a suit into pair-count patterns, and comparing and breaking down pattern lists. It
 * also covers the pattern a short follower must match, table ranking, and the branches of the tip
 * helpers. Patterns and HeartsOf build Shape objects from card text with trump suit spade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;
using ValviDor.Rules.Validity;
using Xunit;
using static ValviDor.Rules.Tests.Deck;

namespace ValviDor.Rules.Tests
{
    // The rules the jobs rest on; trump suit spade and trump rank 2 unless named.
    public class RulesTests
    {
        /// <summary>
        /// trumpPt lets a test move the trump rank, so that 2s act as plain cards and other ranks
        /// drop out.
        /// </summary>
        private static List<Pattern> Patterns(string cards, byte trumpPt = Two)
        {
            return new Shape(List(cards, Spade, trumpPt)).Pattern;
        }

        /// <summary>
        /// Picks the heart Shape out of a whole hand.
        /// </summary>
        private static Shape HeartsOf(string hand)
        {
            return new Common.Cards(List(hand)).Shape[(int)AShape.HEART];
        }

        [Fact]
        public void Card_ActualShapeAndPoint()
        {
            // Jokers are trump with APoint 16 for RR and 15 for rr. S2 (trump suit and trump rank)
            // is 14, an off-suit trump rank is 13, and plain points run from 0 for 3 up to 11 for
            // A.
            Card big = List("RR")[0], small = List("rr")[0];
            Assert.Equal((AShape.TRUMP, 16, AShape.TRUMP, 15), (big.AShape, (int)big.APoint, small.AShape, (int)small.APoint));
            Assert.Equal(14, List("S2")[0].APoint);
            Assert.Equal((AShape.TRUMP, 13), (List("H2")[0].AShape, (int)List("H2")[0].APoint));
            Assert.Equal((11, 0), (List("HA")[0].APoint, List("H3")[0].APoint));
            // Off-suit trump-rank cards share APoint 13 but still differ in Sequence.
            Assert.True(List("H2")[0].Sequence > List("C2")[0].Sequence);
            // Trump suit 0 means no trump suit: H2 becomes trump with APoint 14, and HA stays a
            // heart.
            List<Card> noTrumpSuit = List("H2 HA", 0, Two);
            Assert.Equal((AShape.TRUMP, 14, AShape.HEART), (noTrumpSuit[0].AShape, (int)noTrumpSuit[0].APoint, noTrumpSuit[1].AShape));
        }

        [Fact]
        public void Card_TrumpOutOfRangeThrows()
        {
            // Shape 5, trump rank 0 and trump rank 14 are all out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Card(2, 5, (AShape)5, Two));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Card(2, 5, AShape.SPADE, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Card(2, 5, AShape.SPADE, 14));
        }

        [Fact]
        public void Shape_Patterns()
        {
            Assert.Equal(new[] { 1 }, Patterns("H5 H5").Select(p => p.PairCount));
            // H9 stays a single (0), while H5H5 and H6H6 join into one two-pair tractor.
            Assert.Equal(new[] { 0, 2 }, Patterns("H5 H6 H9 H6 H5").Select(p => p.PairCount));
            // With trump rank 5, H4 and H6 become adjacent and form a tractor.
            Assert.Equal(new[] { 2 }, Patterns("H4 H4 H6 H6", 5).Select(p => p.PairCount));
            // The five trump pairs give a four-pair tractor and one lone pair. The next assertion
            // shows that off-suit trump-rank pairs H2H2 and C2C2 do not chain with each other.
            Assert.Equal(new[] { 4, 1 }, Patterns("C2 C2 H2 H2 S2 S2 rr rr RR RR").Select(p => p.PairCount));
            Assert.Equal(new[] { 1, 1 }, Patterns("H2 H2 C2 C2").Select(p => p.PairCount));
        }

        [Fact]
        public void PatternList_SurpassByLength()
        {
            // A two-pair tractor surpasses two separate pairs (C9 C9 C3 C3 is not a tractor), but
            // not the other way round. A pair surpasses two singles, but two singles don't surpass
            // a pair.
            Assert.True(PatternList.SurpassByLength(Patterns("H6 H6 H5 H5"), Patterns("C9 C9 C3 C3")));
            Assert.False(PatternList.SurpassByLength(Patterns("C9 C9 C3 C3"), Patterns("H6 H6 H5 H5")));
            Assert.False(PatternList.SurpassByLength(Patterns("H6 H7"), Patterns("C9 C9")));
            Assert.True(PatternList.SurpassByLength(Patterns("H6 H6"), Patterns("C9 CJ")));
        }

        [Fact]
        public void PatternList_Breakdown()
        {
            // The first list is cut to the second's shape of one pair and two singles: the tractor
            // splits into H6H6 and two H5 singles. H5 has APoint 2.
            List<Pattern> broken = PatternList.Breakdown(Patterns("H6 H6 H5 H5"), Patterns("C9 C9 C4 C3"));
            Assert.Equal(new[] { "Pair: [H6-H6] [AP:3-3] H6H6", "Sngl: [AP:2] H5", "Sngl: [AP:2] H5" }, broken.Select(p => p.ToString()));
            // A pair and two singles can't be rebuilt into a tractor, which throws
            // InvalidOperationException. Lists of different card counts throw ArgumentException.
            Assert.Throws<InvalidOperationException>(() => PatternList.Breakdown(Patterns("C9 C9 C4 C3"), Patterns("H6 H6 H5 H5")));
            Assert.Throws<ArgumentException>(() => PatternList.Breakdown(Patterns("H6 H6 H5 H5"), Patterns("C9 C9")));
        }

        [Fact]
        public void PatternList_CompareIdentical()
        {
            // Equal-shaped lists compare by point. C2C2 and H2H2 tie at 0 despite their different
            // Sequence, and mismatched shapes throw.
            Assert.True(PatternList.CompareIdentical(Patterns("H9 H9"), Patterns("H6 H6")) > 0);
            Assert.Equal(0, PatternList.CompareIdentical(Patterns("C2 C2"), Patterns("H2 H2")));
            Assert.Throws<ArgumentException>(() => PatternList.CompareIdentical(Patterns("H9 H9"), Patterns("H6 H7")));
        }

        [Fact]
        public void RequiredPattern_WhenShortOfTheSuit()
        {
            // The follower holds HK HK and H9 H8 against a tractor lead. The follower owes one
            // pair and two more hearts, with no off-suit cards.
            Shape tractor = HeartsOf("H5 H5 H4 H4");
            RequiredPattern onePair = new RequiredPattern(tractor, HeartsOf("HK HK H9 H8 CA"));
            Assert.Equal((1, 2, 0), (onePair.Pattern.Single().PairCount, onePair.SameShapeSingles, onePair.DiffShapeSingles));
            // With one heart, no pattern is owed: that heart plus three off-suit singles.
            RequiredPattern oneCard = new RequiredPattern(tractor, HeartsOf("HK CA C5 C4"));
            Assert.Equal((0, 1, 3), (oneCard.Pattern.Count, oneCard.SameShapeSingles, oneCard.DiffShapeSingles));
            // A full heart tractor is owed as a two-pair pattern.
            RequiredPattern enough = new RequiredPattern(tractor, HeartsOf("HK HK HQ HQ H9"));
            Assert.Equal((2, 0, 0), (enough.Pattern.Single().PairCount, enough.SameShapeSingles, enough.DiffShapeSingles));
        }

        [Fact]
        public void Table_SurpassOverkillAndMismatch()
        {
            // H9 H9 surpasses seat 0 and S10 S10 kills it. The lower trump pair S3 S3 is then
            // reported as SHAPE_NOT_MATCH.
            Assert.Equal("Highest: 2\n#0: PAIR (HEART)\n#1: PAIR (HEART) Surpassing #0\n#2: PAIR (TRUMP) Killing #1\n#3: SHAPE_NOT_MATCH (TRUMP)",
                Facade.Table.Deals(new[] { Ints("H5 H5"), Ints("H9 H9"), Ints("S10 S10"), Ints("S3 S3") }, Spade, Two).ToString());
            // HQ HJ fails the SHUAI's patterns, and H9 C9 mixes suits.
            Assert.Equal("Highest: 0\n#0: SHUAI (HEART)\n#1: PATTERNS_NOT_MATCH (HEART)\n#2: SHAPE_NOT_MATCH (MIXED)",
                Facade.Table.Deals(new[] { Ints("HA HK"), Ints("HQ HJ"), Ints("H9 C9") }, Spade, Two).ToString());
        }

        [Fact]
        public void TipForce_Branches()
        {
            // Short of the tractor, both hearts are forced. With a single heart, C5 is forced to
            // fill the pair.
            Assert.Equal("HKH9", CardList.ToString(Tip.Deal.Force(List("H5 H5 H4 H4"), List("HK CA H9 C5 D3"))));
            Assert.Equal("HKC5", CardList.ToString(Tip.Deal.Force(List("H5 H5"), List("HK C5"))));
            // Two heart pairs against one pair leave a choice, so nothing is forced. Against a
            // tractor, both pairs are forced.
            Assert.Empty(Tip.Deal.Force(List("H5 H5"), List("HK HK H9 H9 H7")));
            Assert.Equal("HKHKH9H9", CardList.ToString(Tip.Deal.Force(List("H5 H5 H4 H4"), List("HK HK H9 H9 H7"))));
            // An existing selection is kept as it is, while count still reports the two forced
            // cards.
            TestCard[] hand = Hand("HK HK H9 H6", 0, 1, 2);
            Facade.Deal.Tip.Force(Hand("H5 H5"), hand, Spade, Two, out int count);
            Assert.Equal(2, count);
            Assert.Equal(new[] { 0, 1, 2 }, Selected(hand));
        }

        [Fact]
        public void TipSelect_Branches()
        {
            int[] pair = Ints("H5 H5");
            TestCard[] hand = Hand("HK HK HQ HQ H6 CA", 0, 1);
            // Touching the selected HK at 0 deselects only that card.
            Facade.Deal.Tip.Select(pair, hand, 0, Spade, Two);
            Assert.Equal(new[] { 1 }, Selected(hand));
            // Touching CA and then H6 adds each of them to the selection.
            Facade.Deal.Tip.Select(pair, hand, 5, Spade, Two);
            Facade.Deal.Tip.Select(pair, hand, 4, Spade, Two);
            Assert.Equal(new[] { 1, 4, 5 }, Selected(hand));
            // Touching HQ replaces the selection with the HQ HQ pair.
            Facade.Deal.Tip.Select(pair, hand, 2, Spade, Two);
            Assert.Equal(new[] { 2, 3 }, Selected(hand));
            hand = Hand("HK HK HQ HQ HJ HJ CA", 0, 6);
            // Touching HJ under a tractor lead selects the HQ HQ HJ HJ tractor and drops HK and
            // CA.
            Facade.Deal.Tip.Select(Ints("H5 H5 H4 H4"), hand, 5, Spade, Two);
            Assert.Equal(new[] { 2, 3, 4, 5 }, Selected(hand));
        }
    }
}
