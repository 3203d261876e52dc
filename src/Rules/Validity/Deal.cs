using System;
using System.Collections.Generic;
using ValviDor.Rules.Exception;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;

namespace ValviDor.Rules.Validity
{
    /// <summary>
    /// Card deal methods.
    /// </summary>
    public static class Deal
    {
        /// <summary>
        /// Check if specified card list is in one and only one shape.
        /// </summary>
        /// <param name="selected">Specified card list</param>
        /// <returns>True if all cards are in same shape.</returns>
        public static bool Lead(List<Card> selected)
        {
            Cards selectedCards = new Cards(selected);
            return selectedCards.ShapeCount == 1;
        }

        /// <summary>
        /// Check if specified card list meets the follow requirement.
        /// </summary>
        /// <param name="first">First card list</param>
        /// <param name="hand">Follower's hand card</param>
        /// <param name="selected">Follower's selected card</param>
        /// <returns>True if selected is legal.</returns>
        public static bool Follow(List<Card> first, List<Card> hand, List<Card> selected)
        {
            Validate.NotEmpty(first);
            Validate.NotEmpty(hand);
            // A missing selection or a wrong card count is simply illegal. Empty lead or hand is
            // left to Validate.NotEmpty.
            if (selected == null || selected.Count != first.Count)
            {
                return false;
            }

            Cards firstCards = new Cards(first);
            Cards handCards = new Cards(hand);
            Cards chosenCards = new Cards(selected);

            //获取首家牌中唯一花色
            Shape firstOnlyShape = firstCards.GetOnlyShape();

            //获取跟家手中该花色的牌
            Shape followerSameShape = handCards.Shape[(int)firstOnlyShape.AShape];

            //手上该花色选中牌
            Shape chosenSameShape = chosenCards.Shape[(int)firstOnlyShape.AShape];

            //跟牌必须具有的花型特征
            RequiredPattern followerRequiredPattern = new RequiredPattern(firstOnlyShape, followerSameShape);

            //手上必须甩出足够的花型出来
            if (!PatternList.SurpassByLength(chosenSameShape.Pattern, followerRequiredPattern.Pattern))
            {
                return false;
            }

            //检测花型构成的牌数是否与手上同花色选中的牌数一致
            if (chosenSameShape.Card.Count != followerRequiredPattern.PatternCardCount + followerRequiredPattern.SameShapeSingles)
            {
                return false;
            }

            //检测其他花色选中的牌数
            if (selected.Count - chosenSameShape.Card.Count != followerRequiredPattern.DiffShapeSingles)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Pattern information required.
    /// </summary>
    public class RequiredPattern
    {
        /// <summary>
        /// Required patterns.
        /// </summary>
        public List<Pattern> Pattern { get; private set; }

        /// <summary>
        /// Single's card count from same shape cards.
        /// </summary>
        public int SameShapeSingles { get; private set; }

        /// <summary>
        /// Single's card count from different shape cards.
        /// </summary>
        public int DiffShapeSingles { get; private set; }

        /// <summary>
        /// Card count of all patterns.
        /// </summary>
        public int PatternCardCount { get { return PatternList.CardCount(this.Pattern); } }

        /// <summary>
        /// The constructor of this class.
        /// </summary>
        /// <param name="first">First player's shape</param>
        /// <param name="mySameShape">
        /// The follower's same shape cards.
        /// If it has none, it's an empty object not null.
        /// </param>
        public RequiredPattern(Shape first, Shape mySameShape)
        {
            //解析出首家牌型的花色和数量
            List<Pattern> firstPatterns = PatternList.DeepCopy(first.Pattern);
            // Both lists are copied because the loop below shrinks and removes patterns.
            List<Pattern> mySPP = PatternList.DeepCopy(mySameShape.Pattern);

            //按长度排序，相等时按高分在前的顺序排
            PatternList.SortByLength(firstPatterns);
            PatternList.SortByLength(mySPP);

            //统计并移除单张
            int firstSingles = 0;
            for (int i = 0; i < firstPatterns.Count; i++)
            {
                if (firstPatterns[i].IsSingle())
                {
                    firstSingles++;
                }
            }
            // Singles are counted before removal, because they only matter for the leftover card
            // count.
            firstPatterns.RemoveAll((x) => x.IsSingle());

            //统计并移除单张
            int mySingles = 0;
            for (int i = 0; i < mySPP.Count; i++)
            {
                if (mySPP[i].IsSingle())
                {
                    mySingles++;
                }
            }
            mySPP.RemoveAll((x) => x.IsSingle());

            //生成最小必须甩出
            this.Pattern = new List<Pattern>(25);
            // Pairs off the longest remaining lead and follower patterns, taking the shorter
            // length each time. Example: a 6-card lead pattern against a 4-card follower pattern
            // needs a 2-pair pattern, which leaves 2 lead cards and removes the follower pattern.
            while (firstPatterns.Count > 0 && mySPP.Count > 0)
            {
                int count = Math.Min(firstPatterns[0].Card.Count, mySPP[0].Card.Count);
                // The pair count is count / 2, and the cards are the head of the follower's
                // pattern.
                Pattern.Add(new Pattern(count / 2, mySPP[0].Card.GetRange(0, count)));
                firstPatterns[0].ShrinkHead(count);
                if (firstPatterns[0].IsNone())
                {
                    firstPatterns.RemoveAt(0);
                }
                mySPP[0].ShrinkHead(count);
                if (mySPP[0].IsNone())
                {
                    mySPP.RemoveAt(0);
                }
                // Shrinking can change which pattern is longest, so both lists are re-sorted
                // before the next match.
                PatternList.SortByLength(firstPatterns);
                PatternList.SortByLength(mySPP);
            }

            //计算出上家和自己手牌中该花色剩余牌数
            int remainingFirstPattCards = PatternList.CardCount(firstPatterns);
            int remainingMyPattCards = PatternList.CardCount(mySPP);

            //计算出上家跟自己手中的该花色的剩余牌
            int remainingFirstCards = firstSingles + remainingFirstPattCards;
            int remainingMyCards = mySingles + remainingMyPattCards;

            //自己不够跟时，必须带出其他花色的牌，否则只需带出本花色
            if (remainingMyCards > remainingFirstCards)
            {
                SameShapeSingles = remainingFirstCards;
                DiffShapeSingles = 0;
            }
            else
            {
                SameShapeSingles = remainingMyCards;
                DiffShapeSingles = remainingFirstCards - remainingMyCards;
            }
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("Patterns:\n{0}\n", PatternList.ToString(Pattern));
            sb.AppendFormat("({0} cards in all patterns)\n", PatternCardCount);
            sb.AppendFormat("With same shape singles x {0}\n", SameShapeSingles);
            sb.AppendFormat("With diff shape singles x {0}\n", DiffShapeSingles);
            return sb.ToString();
        }
    }
}
