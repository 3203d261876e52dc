/*
 * Runs each public Facade entry point as a caller would, with trump suit spade and trump rank 2.
 * Calls alternate between int code arrays from Ints and TestCard hands from Hand, so both caller
 * forms are covered. For the TestCard overloads, the selected cards are the ones that count. The
 * tip tests check the selection flags the Facade writes back into the hand.
 */
using System;
using ValviDor.Rules.Analyze;
using ValviDor.Rules.Common;
using Xunit;
using static ValviDor.Rules.Tests.Deck;

namespace ValviDor.Rules.Tests
{
    // One test for each job in JOBS.md, through the Facade as a caller uses it.
    public class JobTests
    {
        [Fact]
        public void TableDeals_KillAndReKill()
        {
            // H7 H8 breaks the pair pattern. S3 S3 kills the heart pair, and the jokers rr rr
            // re-kill it, so seat 3 ends highest.
            const string expected = "Highest: 3\n#0: PAIR (HEART)\n#1: PATTERNS_NOT_MATCH (HEART)\n"
                + "#2: PAIR (TRUMP) Killing #0\n#3: PAIR (TRUMP) Re-Killing #2";
            // The int and TestCard forms must give the identical report.
            Assert.Equal(expected, Facade.Table.Deals(new[] { Ints("H5 H5"), Ints("H7 H8"), Ints("S3 S3"), Ints("rr rr") }, Spade, Two).ToString());
            Assert.Equal(expected, Facade.Table.Deals(new[] { Hand("H5 H5"), Hand("H7 H8"), Hand("S3 S3"), Hand("rr rr") }, Spade, Two).ToString());
            // Four deals are accepted above, but five single-card deals throw.
            Assert.Throws<ArgumentException>(() => Facade.Table.Deals(new[] { Ints("H5"), Ints("H6"), Ints("H7"), Ints("H8"), Ints("H9") }, Spade, Two));
            // Deals of different card counts throw.
            Assert.Throws<ArgumentException>(() => Facade.Table.Deals(new[] { Ints("H5 H5"), Ints("H6") }, Spade, Two));
        }

        [Fact]
        public void InfoShape_OfOneShapeOrThrows()
        {
            // S3 is in the trump suit, H2 has the trump rank and rr is a joker, so all three count
            // as TRUMP.
            Assert.Equal(AShape.TRUMP, Facade.Info.Shape(Ints("S3 H2 rr"), Spade, Two));
            Assert.Equal(AShape.HEART, Facade.Info.Shape(Hand("H5 HK"), Spade, Two));
            // A heart with a trump card mixes two actual shapes, which throws.
            Assert.Throws<ArgumentException>(() => Facade.Info.Shape(Ints("H5 S2"), Spade, Two));
        }

        [Fact]
        public void InfoInclude_FindsActualShape()
        {
            // S2 is trump, so TRUMP is found although no card is H or in the club suit.
            Assert.True(Facade.Info.Include(Ints("H5 S2"), Spade, Two, AShape.TRUMP));
            Assert.False(Facade.Info.Include(Hand("H5 SA"), Spade, Two, AShape.CLUB));
        }

        [Fact]
        public void DealType_OfLead()
        {
            Assert.Equal(DealType.SINGLE, Facade.Deal.Type(Ints("H5"), Spade, Two));
            Assert.Equal(DealType.PAIR, Facade.Deal.Type(Hand("H5 H5"), Spade, Two));
            Assert.Equal(DealType.TRACTOR, Facade.Deal.Type(Ints("H5 H5 H6 H6"), Spade, Two));
            // Two single hearts that are neither a pair nor a tractor make a SHUAI lead.
            Assert.Equal(DealType.SHUAI, Facade.Deal.Type(Ints("HA HK"), Spade, Two));
            // An empty lead and a lead across two suits both throw.
            Assert.Throws<ArgumentException>(() => Facade.Deal.Type(Ints(""), Spade, Two));
            Assert.Throws<ArgumentException>(() => Facade.Deal.Type(Ints("H5 C5"), Spade, Two));
        }

        [Fact]
        public void DealType_OfFollow()
        {
            // The follow overload types the follower's cards against the lead.
            Assert.Equal(DealType.PAIR, Facade.Deal.Type(Ints("H5 H5"), Ints("H6 H6"), Spade, Two));
            Assert.Equal(DealType.PATTERNS_NOT_MATCH, Facade.Deal.Type(Hand("H5 H5"), Hand("H6 H7"), Spade, Two));
            // A half-heart follow and an all-club follow are both SHAPE_NOT_MATCH.
            Assert.Equal(DealType.SHAPE_NOT_MATCH, Facade.Deal.Type(Ints("H5 H5"), Ints("H6 C6"), Spade, Two));
            Assert.Equal(DealType.SHAPE_NOT_MATCH, Facade.Deal.Type(Ints("H5 H5"), Ints("C6 C6"), Spade, Two));
            // A trump pair following a heart pair is typed PAIR.
            Assert.Equal(DealType.PAIR, Facade.Deal.Type(Ints("H5 H5"), Ints("S3 S3"), Spade, Two));
            // A follow of a different length than the lead throws.
            Assert.Throws<ArgumentException>(() => Facade.Deal.Type(Ints("H5 H5"), Ints("H6"), Spade, Two));
        }

        [Fact]
        public void Valid_Lead()
        {
            // The int form judges every card, while the TestCard form judges only the selected
            // ones. No selection is invalid, and so is a selection over two suits.
            Assert.True(Facade.Deal.Valid(Ints("H5 H6"), Spade, Two));
            Assert.False(Facade.Deal.Valid(Hand("H5 C6", 0, 1), Spade, Two));
            Assert.False(Facade.Deal.Valid(Hand("H5 H6"), Spade, Two));
        }

        [Fact]
        public void Valid_Follow()
        {
            // This overload gives the lead, the whole hand and the play. The hand holds the heart
            // pair H6 H6, so H6 H7 is not a legal answer to H5 H5.
            Assert.True(Facade.Deal.Valid(Ints("H5 H5"), Ints("H6 H6 H7 CA"), Ints("H6 H6"), Spade, Two));
            Assert.False(Facade.Deal.Valid(Ints("H5 H5"), Ints("H6 H6 H7 CA"), Ints("H6 H7"), Spade, Two));
            // With only one heart, H6 plus any one card is legal. Leaving H6 out, or selecting a
            // single card, is not.
            Assert.True(Facade.Deal.Valid(Hand("H5 H5"), Hand("H6 CA C3", 0, 1), Spade, Two));
            Assert.False(Facade.Deal.Valid(Hand("H5 H5"), Hand("H6 CA C3", 1, 2), Spade, Two));
            Assert.False(Facade.Deal.Valid(Hand("H5 H5"), Hand("H6 CA C3", 0), Spade, Two));
            // An empty lead throws.
            Assert.Throws<ArgumentException>(() => Facade.Deal.Valid(Ints(""), Ints("H6 CA"), Ints("H6 CA"), Spade, Two));
        }

        [Fact]
        public void IsKill_ByTrumpAndReKill()
        {
            // The first argument holds the deals already on the table.
            int[][] lead = { Ints("H5 H5") };
            Assert.True(Facade.Deal.IsKill(lead, Ints("S3 S3"), Spade, Two));
            Assert.False(Facade.Deal.IsKill(lead, Ints("S3 S4"), Spade, Two));
            // Selected S10 S10 outranks the earlier trump kill S3 S3, so it still kills. S3 S3
            // below an earlier S10 S10 does not.
            Assert.True(Facade.Deal.IsKill(new[] { Ints("H5 H5"), Ints("S3 S3") }, Hand("S10 H6 S10", 0, 2), Spade, Two));
            Assert.False(Facade.Deal.IsKill(new[] { Hand("H5 H5"), Hand("S10 S10") }, Hand("S3 S3", 0, 1), Spade, Two));
            // Selecting one card of the pair fails to match the lead and is no kill.
            Assert.False(Facade.Deal.IsKill(lead, Hand("S3 S3", 0), Spade, Two));
            // Earlier deals of unequal length throw.
            Assert.Throws<ArgumentException>(() => Facade.Deal.IsKill(new[] { Ints("H5 H5"), Ints("H6") }, Ints("S3 S3"), Spade, Two));
        }

        [Fact]
        public void IsSelectedAllFuzhu_OffSuitTrumpRank()
        {
            // H2 has the trump rank outside the trump suit, so only H2 H2 passes. Adding S2, which
            // is in the trump suit, fails, as does no selection.
            Assert.True(Facade.Deal.IsSelectedAllFuzhu(Hand("H2 H2 S2", 0, 1), Spade, Two));
            Assert.False(Facade.Deal.IsSelectedAllFuzhu(Hand("H2 H2 S2", 0, 2), Spade, Two));
            Assert.False(Facade.Deal.IsSelectedAllFuzhu(Hand("H2 H2"), Spade, Two));
            // An empty hand throws.
            Assert.Throws<ArgumentException>(() => Facade.Deal.IsSelectedAllFuzhu(Hand(""), Spade, Two));
        }

        [Fact]
        public void TipForce_SelectsForcedPair()
        {
            TestCard[] hand = Hand("HK HK H9 H6 CA C5");
            // HK HK is the only heart pair and is forced, so positions 0 and 1 are selected and
            // count is 2.
            Facade.Deal.Tip.Force(Hand("H5 H5"), hand, Spade, Two, out int count);
            Assert.Equal(2, count);
            Assert.Equal(new[] { 0, 1 }, Selected(hand));
            // The int adapter returns a bool mask in the hand's own order: HK sits at positions 1
            // and 4.
            Assert.Equal(new[] { false, true, false, false, true, false },
                Adapter.Tip.Deal.Force(Ints("H5 H5"), Ints("H9 HK CA H6 HK C5"), Spade, Two));
        }

        [Fact]
        public void TipSelect_OnTouch()
        {
            TestCard[] hand = Hand("HK HK HQ HQ H6 CA");
            // Touching HQ at position 3 under a tractor lead selects the whole HK HK HQ HQ
            // tractor.
            Facade.Deal.Tip.Select(Ints("H5 H5 H4 H4"), hand, 3, Spade, Two);
            Assert.Equal(new[] { 0, 1, 2, 3 }, Selected(hand));
            // Under a single lead, touching H6 replaces the earlier selection with just that card.
            Facade.Deal.Tip.Select(Ints("H5"), hand, 4, Spade, Two);
            Assert.Equal(new[] { 4 }, Selected(hand));
            // A null lead clears every selection.
            Facade.Deal.Tip.Select(null, hand, 4, Spade, Two);
            Assert.Empty(Selected(hand));
        }

        [Fact]
        public void DealerCompareSequence()
        {
            Assert.Equal(1, Facade.Dealer.CompareSequence(1, 2, 0));
            Assert.Equal(-1, Facade.Dealer.CompareSequence(0, 3, 1));
            // A first argument of 4 is rejected.
            Assert.Throws<ArgumentException>(() => Facade.Dealer.CompareSequence(4, 0, 0));
        }
    }
}
