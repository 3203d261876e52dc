using System;
using System.Collections.Generic;
using ValviDor.Rules.Exception;
using ValviDor.Rules.Common;

namespace ValviDor.Rules.Util
{
    public static class PatternList
    {
        /// <summary>
        /// Break down target patterns to required patterns as minimized as possible.
        /// </summary>
        /// <param name="aInput">Target patterns</param>
        /// <param name="bInput">Required patterns</param>
        /// <returns>
        /// New generated patterns. Total pattern length is same as source.
        /// Returned patters always have minimum total card count and largest high-hand.
        /// </returns>
        public static List<Pattern> Breakdown(List<Pattern> aInput, List<Pattern> bInput)
        {
            //如果A patterns没有足够大
            if (!SurpassByLength(aInput, bInput))
            {
                // A that cannot cover B is an invalid call, not a false result. A card-total
                // mismatch gives ArgumentException instead.
                throw new InvalidOperationException();
            }

            //如果A的总牌数不等于B的总牌数
            if (CardCount(aInput) != CardCount(bInput))
            {
                throw new ArgumentException();
            }

            //复制A patterns
            List<Pattern> a = DeepCopy(aInput);

            //复制B patterns
            List<Pattern> b = DeepCopy(bInput);

            //A patterns需要按长度从大到小排序，对于长度相等的情况，按照高分的高低来排序
            PatternList.SortByLength(a);

            //B patterns需要按长度从大到小排序，
            PatternList.SortByLength(b);

            //统计出B patterns中包含了多少散牌
            int bSinglesCount = 0;
            for (int bi = 0; bi < b.Count; bi++)
            {
                if (b[bi].IsSingle())
                {
                    bSinglesCount++;
                }
            }

            //简化B patterns，移除B patterns中的singles
            b.RemoveAll(delegate(Pattern x) { return x.IsSingle(); });

            //降级的pattern
            List<Pattern> breakedDown = new List<Pattern>(bInput.Count);

            //遍历简化后的B patterns
            for (int bi = 0; bi < b.Count; bi++)
            {
                // First fit over A sorted by pair count, largest first. The chosen A gives up its
                // head cards to form a pattern shaped like B.
                bool foundTarget = false;
                //找出合适的patterns来裂解.裂解器为A，裂解对象为B
                for (int ai = 0; ai < a.Count; ai++)
                {
                    //A的对子数量不小于B的对子数量
                    if (a[ai].PairCount >= b[bi].PairCount)
                    {
                        //从A中获取B的num个牌
                        List<Card> cards = a[ai].Card.GetRange(0, b[bi].Card.Count);

                        //组合为一个新的pattern，添加到结果当中
                        Pattern newPattern = new Pattern(b[bi].PairCount, cards);
                        breakedDown.Add(newPattern);

                        //根据num收缩A，直到消耗完成所有A的牌，所有需要的B
                        a[ai].ShrinkHead(b[bi].Card.Count);

                        //如果该A已经为空，移除
                        if (a[ai].IsNone())
                        {
                            a.RemoveAt(ai);
                        }

                        //重新排序
                        PatternList.SortByLength(a);
                        foundTarget = true;
                        break;
                    }
                }
                //跳出条件足够，此处到达不顶
                if (!foundTarget)
                {
                    throw new UnreachableException();
                }
            }

            //处理剩余的A
            //判断是不是只剩下了散牌
            if (PatternList.CardCount(a) != bSinglesCount)
            {
                throw new UnreachableException();
            }

            //遍历剩余的A，每张牌都生成一个one散牌
            for (int remainedAi = 0; remainedAi < a.Count; remainedAi++)
            {
                for (int j = 0; j < a[remainedAi].Card.Count; j++)
                {
                    Pattern p = new Pattern(a[remainedAi].Card[j]);
                    breakedDown.Add(p);
                }
            }
            return breakedDown;
        }

        /// <summary>
        /// Check if patterns aInput has equal or greater size as bInput.
        /// Comparison condition:
        /// < By length > a.length >= b.length or
        /// < By pairCount > for both a and b has len.
        /// <example>
        /// Example:
        /// a: {4}{2}{1}
        /// b: {3}{2}{1}{1}{1}
        /// Result: true
        /// </example>
        /// </summary>
        /// <param name="aInput">Input pattern a</param>
        /// <param name="bInput">Input pattern b</param>
        /// <returns>True if input pattern a is greater.</returns>
        public static bool SurpassByLength(List<Pattern> aInput, List<Pattern> bInput)
        {
            // Null and empty are treated alike. An empty B is always surpassed, and an empty A
            // never surpasses a non-empty B.
            bool aemp = (aInput == null || aInput.Count == 0);
            bool bemp = (bInput == null || bInput.Count == 0);
            if (aemp && bemp)
            {
                return true;
            }
            if (aemp && !bemp)
            {
                return false;
            }
            if (!aemp && bemp)
            {
                return true;
            }

            //复制A
            List<Pattern> a = DeepCopy(aInput);

            //复制B
            List<Pattern> b = DeepCopy(bInput);

            //按长度从大到小排序
            PatternList.SortByLength(a);

            //按长度从大到小排序
            PatternList.SortByLength(b);

            //只比较对子。剔除b的单牌
            b.RemoveAll(delegate(Pattern x) { return x.IsSingle(); });

            //遍历除去单牌后的B
            for (int bi = 0; bi < b.Count; bi++)
            {
                //裂解器标识
                bool foundTarget = false;
                //尝试从A中寻找合适的裂解器
                for (int ai = 0; ai < a.Count; ai++)
                {
                    // Same first-fit rule as Breakdown, so a true result here means Breakdown
                    // finds a target for every B.
                    if (a[ai].PairCount >= b[bi].PairCount)
                    {
                        //如果能裂解，根据num收缩A，直到消耗完成所有A的牌，所有需要的B
                        //查看该裂解后A的截面还包含牌数
                        a[ai].ShrinkHead(b[bi].Card.Count);
                        //如果该A已经为空，移除
                        if (a[ai].IsNone())
                        {
                            a.RemoveAt(ai);
                        }
                        //重新排序
                        PatternList.SortByLength(a);
                        foundTarget = true;
                        break;
                    }
                }
                //说明A无法裂解一个B，返回false
                if (!foundTarget)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断两个patterns list是否一致
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static bool IdenticalByLength(List<Pattern> p1, List<Pattern> p2)
        {
            // Null or empty input throws instead of returning false.
            if (p1 == null || p2 == null || p1.Count == 0 || p2.Count == 0)
            {
                throw new ArgumentException();
            }
            if (p1.Count != p2.Count)
            {
                return false;
            }
            // New lists so sorting does not reorder the caller's lists. The Pattern objects
            // themselves are shared.
            List<Pattern> p1c = new List<Pattern>(p1);
            List<Pattern> p2c = new List<Pattern>(p2);
            SortByLength(p1c);
            SortByLength(p2c);
            // Only pair counts are compared, position by position after sorting, never card
            // values.
            for (int i = 0; i < p1c.Count; i++)
            {
                if (p1c[i].PairCount != p2c[i].PairCount)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compare if two patterns are same.
        /// </summary>
        /// <param name="aInput"></param>
        /// <param name="bInput"></param>
        /// <returns></returns>
        public static int CompareIdentical(List<Pattern> aInput, List<Pattern> bInput)
        {
            if (!IdenticalByLength(aInput, bInput))
            {
                throw new ArgumentException();
            }

            List<Pattern> aen = new List<Pattern>(aInput);
            List<Pattern> ben = new List<Pattern>(bInput);
            SortByLength(aen);
            SortByLength(ben);
            // Only the Weight of the first card in the largest pattern decides. Lists that differ
            // in pair counts throw ArgumentException.
            return aen[0].Card[0].Weight.CompareTo(ben[0].Card[0].Weight);
        }

        /// <summary>
        /// Sort pattern list by pattern's pair count, if pair counts are equal then 
        /// sort patterns by first card sequence
        /// </summary>
        /// <param name="patts"></param>
        public static void SortByLength(List<Pattern> patts)
        {
            if(patts == null)
            {
                throw new ArgumentException();
            }
            if (patts.Count == 0)
            {
                return;
            }
            // The swapped parameters give descending pair count, with ties broken by descending
            // first-card Sequence. Every pattern must hold at least one card, because Card[0] is
            // read.
            patts.Sort(delegate(Pattern b, Pattern a)
            {
                if (a.PairCount != b.PairCount)
                {
                    return a.PairCount.CompareTo(b.PairCount);
                }
                return a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
            });
        }

        public static void SortByHighhand(List<Pattern> patts)
        {
            if (patts == null)
            {
                throw new ArgumentException();
            }
            // Descending by first-card Sequence, ignoring pair count.
            patts.Sort(delegate(Pattern b, Pattern a)
            {
                return a.Card[0].Sequence.CompareTo(b.Card[0].Sequence);
            });
        }

        public static int CardCount(List<Pattern> patts)
        {
            int toRet = 0;
            for (int i = 0; i < patts.Count; i++)
            {
                toRet += patts[i].Card.Count;
            }
            return toRet;
        }

        public static string ToString(List<Pattern> patts)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int count = 0;
            foreach (Pattern patt in patts)
            {
                // Produces entries like "#0)<pattern> , ", including a trailing separator.
                sb.AppendFormat("#{0}){1} , ", count++, patt.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Copy patterns
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static List<Pattern> DeepCopy(List<Pattern> p)
        {
            List<Pattern> replica = new List<Pattern>(p.Count);
            for (int i = 0; i < p.Count; i++)
            {
                // Each entry is rebuilt through the Pattern(Pattern) constructor. Callers here
                // rely on this when they ShrinkHead the copies without touching the input.
                replica.Add(new Pattern(p[i]));
            }
            return replica;
        }
    }
}
