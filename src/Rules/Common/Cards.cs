/*
 * Groups a card list by shape and answers queries on it. The constructor sorts the given list in
 * place by descending Sequence. It then cuts the list into runs of equal AShape and stores one
 * Shape per run at index (int)AShape of a five-slot array, filling unused slots with empty Shapes.
 * LastNCards, MaxPointCard, Identical and ToString read the sorted Card list, while ShapeCount and
 * GetOnlyShape read the shape slots.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Util;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Common
{
    public class Cards
    {
        /// <summary>
        /// Indexed by (int)AShape with five entries, each non-null once the constructor has
        /// finished.
        /// </summary>
        public Shape[] Shape;
        /// <summary>
        /// The same list object the caller passed in, reordered in place by the constructor.
        /// </summary>
        public List<Card> Card;

        /// <summary>
        /// 牌中，包含的唯一花色数
        /// </summary>
        public int ShapeCount
        {
            get
            {
                int toRet = 0;
                for (int i = 0; i < 5; i++)
                {
                    if (Shape[i] != null && Shape[i].Card.Count > 0)
                    {
                        toRet++;
                    }
                }
                return toRet;
            }
        }

        public Cards(List<Card> cardList)
        {
            Card = cardList;
            // Sorting by Sequence must place each shape's cards next to each other, because the
            // loop below turns each contiguous run into one Shape.
            CardList.Sort(Card);
            Shape = new Shape[5];
            int i = 0;
            while (i < Card.Count)
            {
                int bb = i;
                int len;
                AShape sp = Card[i].AShape;
                // Moves i past every card sharing sp, so bb..i-1 is one run; for example, bb=3 and
                // i=6 give len=3.
                while (i < Card.Count && Card[i].AShape == sp)
                {
                    i++;
                }
                len = i - bb;
                Shape[(int)sp] = new Shape(Card, bb, len);
            }
            /*此处，对Shape数组进行空值填充*/
            for (int sp = 0; sp < 5; sp++)
            {
                // Shapes absent from the list get an empty Shape, so callers can index any slot
                // without a null check.
                if (Shape[sp] == null)
                {
                    Shape[sp] = new Shape((AShape)sp);
                }
            }
        }

        /// <summary>
        /// 按照先小后大的原则，获取最小的n个牌,必要时使用filter指定符合条件的牌，
        /// 如果可取的牌数小于n，将会抛出异常
        /// </summary>
        /// <param name="n">需要的牌数</param>
        /// <param name="filter">必要时使用filter指定符合条件的牌，如果没指定，符合条件的为所有牌</param>
        /// <returns>从小到大的n个牌</returns>
        public List<Card> LastNCards(int n, Filter filter = null)
        {
            if (n <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            List<Card> toRet = new List<Card>(n);
            // Card is in descending Sequence order, so walking from the end yields the lowest
            // cards first; for example, sequences [9,7,4,2] with n=2 return [2,4].
            int i = Card.Count - 1;
            while (i >= 0 && toRet.Count < n)
            {
                if (filter == null || filter(Card[i]))
                {
                    toRet.Add(Card[i]);
                }
                i--;
            }
            // Throws even when some cards matched, for example when only one card passes the
            // filter for n=2; no partial list is returned.
            if (toRet.Count < n)
            {
                throw new ArgumentException("Cards is not enough");
            }
            return toRet;
        }

        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < Card.Count; i++)
            {
                Card cd = Card[i];
                string str = string.Format("{0}={1}+{2}",
                    cd.ToString(),
                    Enum.GetName(typeof(AShape), cd.AShape).Substring(0, 1),
                    cd.APoint);
                // Appends the last decimal digit of Sequence when it is non-zero; for example,
                // Sequence 23 adds ".3" and Sequence 20 adds nothing.
                int addon = cd.Sequence % 10;
                if (addon % 10 != 0)
                {
                    str += string.Format(".{0}", addon);
                }
                str += "; ";
                sb.Append(str);
            }
            return sb.ToString();
        }

        #region basic trait
        public bool Identical(Cards cards)
        {
            if (cards == null)
            {
                return false;
            }
            if (Card.Count != cards.Card.Count)
            {
                return false;
            }
            // Compares position by position; since both lists were sorted by Sequence in their
            // constructors, input order does not matter for cards with distinct Sequence values.
            for (int i = 0; i < Card.Count; i++)
            {
                if (!Card[i].IdenticalTo(cards.Card[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取当前卡组中最大牌
        /// </summary>
        /// <param name="filter">指定牌是否为潜在最大牌</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">当
        /// 没有潜在牌满足条件时，会抛出异常</exception>
        public Card MaxPointCard(Filter filter = null)
        {
            Card maxPointCard = null;
            for (int i = 0; i < Card.Count; i++)
            {
                if (filter != null && !filter(Card[i]))
                {
                    continue;
                }
                // A higher APoint wins; on equal APoint, a card with a smaller AShape value
                // replaces the current one.
                if (maxPointCard == null || maxPointCard.APoint < Card[i].APoint ||
                    maxPointCard.APoint == Card[i].APoint && maxPointCard.AShape > Card[i].AShape)
                {
                    maxPointCard = Card[i];
                }
            }
            // Still null when the list is empty or the filter rejected every card.
            if (maxPointCard == null)
            {
                throw new ArgumentException("No card provided");
            }
            return maxPointCard;
        }

        /// <summary>
        /// 判断牌是不是同一花色。如果是，返回唯一的花色。
        /// 如果是空牌组，或是混合花色，将抛出异常
        /// </summary>
        /// <returns>唯一的花色</returns>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="System.InvalidOperationException"/>
        public Shape GetOnlyShape()
        {
            Shape frstshp = null;
            for (int i = 0; i < 5; i++)
            {
                // The first non-empty slot is kept; a second one throws InvalidOperationException,
                // and no non-empty slot at all throws ArgumentException below.
                if (Shape[i] != null && Shape[i].Card.Count != 0)
                {
                    if (frstshp == null)
                    {
                        frstshp = Shape[i];
                    }
                    else
                    {
                        throw new InvalidOperationException(ExceptionText.ARGUMENT_MULTI_SHAPE_CARDS);
                    }
                }
            }
            if (frstshp == null)
            {
                throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
            }
            return frstshp;
        }
        #endregion
    }
}
