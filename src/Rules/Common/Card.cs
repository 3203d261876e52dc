using System;
using ValviDor.Rules.Exception;
using ValviDor.Rules.Interfaces;

namespace ValviDor.Rules.Common
{
    /// <summary>
    /// To strip the unit from A.Card at client side.
    /// </summary>
    public sealed class Card
    {
        /// <summary>
        /// Appeal shape 0 is a joker. It is always trump.
        /// </summary>
        public const byte UPCARD_SHAPE_JOKER = 0;

        /// <summary>
        /// A trump shape of 0 means a game with no trump suit.
        /// </summary>
        public const byte GAME_SHAPE_NO_TRUMP = 0;

        /// <summary>
        /// Appeal shape of a card.
        /// </summary>
        public byte ApperalShape { get; private set; }

        /// <summary>
        /// Appeal point of the card.
        /// </summary>
        public byte ApperalPoint { get; private set; }

        /// <summary>
        /// Actual shape of a card.
        /// </summary>
        public AShape AShape;

        /// <summary>
        /// Actual point of the card.
        /// </summary>
        public byte APoint;

        /// <summary>
        /// Tie-breaker within one Weight, from 0 to 4, so it never carries into the Weight digit of
        /// Sequence.
        /// </summary>
        private byte sameWeightSequenceIncrement;

        /// <summary>
        /// Card weight represents maximum value only (only one) of two luned cards with same appeal.
        /// </summary>
        public byte Weight { get { return CalculateWeight(AShape, APoint); } }

        /// <summary>
        /// Card sequence represents maximum value of all cards.
        /// </summary>
        public int Sequence { get { return Weight * 10 + sameWeightSequenceIncrement; } }

        /// <summary>
        /// Two cards are identical if their a-seq is same.
        /// </summary>
        public bool IdenticalTo(Card c)
        {
            return Sequence == c.Sequence;
        }

        /// <summary>
        /// Candidate card is identical if its ApperalShape and ApperalPoint both equals to card to be compared.
        /// </summary>
        public bool IdenticalTo(IUpCard uc)
        {
            return ApperalShape == uc.m_Shape && ApperalPoint == uc.m_Number;
        }

        /// <summary>
        /// Candidate card is identical if its ApperalShape and ApperalPoint both equals to card to be compared.
        /// </summary>
        /// <param name="ic">
        /// 4 bits for shape as high bits.
        /// 4 bits for point as low bits.
        /// </param>
        public bool IdenticalTo(int ic)
        {
            // Example: ic 0x2C gives shape 2 and point 12.
            return
                ApperalShape == (byte)((ic >> 4) & 0xF) &&
                ApperalPoint == (byte)(ic & 0xF);
        }

        /// <summary>
        /// Output card as string
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            return ShapeToString(ApperalShape) + PointToString(ApperalPoint);
        }

        /// <summary>
        /// Calculate weight.
        /// </summary>
        public static byte CalculateWeight(AShape ashape, byte apoint)
        {
            // Each shape gets a band of 20. TRUMP gives 80+, SPADE 60+ and DIAMOND 0+. APoint
            // stays at or below 16, so the bands never overlap.
            return (byte)((4 - (byte)ashape) * 20 + apoint);
        }

        /// <summary>
        /// Constructor of card.
        /// </summary>
        /// <param name="apperalShape">Card appeal shape</param>
        /// <param name="apperalPoint">Card appeal point</param>
        /// <param name="trumpShp">Trump shape</param>
        /// <param name="trumpPt">Trump point</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Arguments are out of range</exception>
        public Card(byte apperalShape, byte apperalPoint, AShape trumpShp, byte trumpPt)
        {
            #region argument checking
            // A negative enum cast to byte becomes large, so it is rejected here too.
            if ((byte)trumpShp > 4)
            {
                throw new ArgumentOutOfRangeException("Trump shape out of range");
            }
            // The trump point is 1 to 13, so jokers (14, 15) can never be the trump point.
            if (trumpPt < 1 || trumpPt > 13)
            {
                throw new ArgumentOutOfRangeException("Trump point out of range");
            }
            #endregion

            ApperalShape = apperalShape;
            ApperalPoint = apperalPoint;

            /* Shape */
            #region judge shape
            if (ApperalShape == UPCARD_SHAPE_JOKER ||
                ApperalShape == (byte)trumpShp ||
                ApperalPoint == trumpPt)
            {
                AShape = AShape.TRUMP;
            }
            else
            {
                AShape = (AShape)ApperalShape;
            }
            #endregion

            /* Point */
            #region judge point
            if (ApperalPoint == 14 || ApperalPoint == 15)
            {
                //rr=>15, RR=>16
                APoint = (byte)(15 + (ApperalPoint - 14));
            }
            else if (ApperalPoint == trumpPt)
            {
                // Off-shape trump-point cards get 13, below the in-shape one at 14. With no trump
                // shape they all get 14, and only the sequence increment separates them.
                if (ApperalShape != (byte)trumpShp)
                {
                    // 1 
                    if ((byte)trumpShp == GAME_SHAPE_NO_TRUMP)
                    {
                        APoint = 14;
                    }
                    // 3
                    else
                    {
                        APoint = 13;
                    }
                }
                else
                {
                    //主花色的主牌
                    APoint = 14;
                }
            }
            else
            {
                // 11 ~ 0
                APoint = ApperalPoint == 1 ? (byte)12 : (byte)(ApperalPoint - 2);
                // Always 12 if trump is A.
                byte tm = trumpPt == 1 ? (byte)12 : (byte)(trumpPt - 2);
                // Cards ranked above the trump point move down one to close its gap. Example: with
                // trump point 5, a 7 maps 5 to 4, a 3 stays 1, and an A maps 12 to 11. The range
                // is 0 to 11.
                if (APoint < tm)
                {
                    // 12 ~ 1
                    APoint++;
                } // if eqauls, then A-value remains 0
                // 11 ~ 0
                APoint--;
            }
            #endregion

            #region calc seq increment
            // Off-shape trump-point cards break ties by appeal shape: spade 4, heart 3, club 2,
            // diamond 1.
            if (ApperalPoint == trumpPt && ApperalShape != (byte)trumpShp)
            {
                sameWeightSequenceIncrement = (byte)(4 - ApperalShape + 1);
            }
            else
            {
                sameWeightSequenceIncrement = 0;
            }
            #endregion
        }

        private static string ShapeToString(byte apperalShape)
        {
            switch (apperalShape)
            {
            // A joker prints only its point, "rr" or "RR".
            case UPCARD_SHAPE_JOKER: return "";
            case 1: return "S";
            case 2: return "H";
            case 3: return "C";
            case 4: return "D";
            default: throw new ArgumentOutOfRangeException(
                    ExceptionText.ARGUMENT_SHAPE_OUT_OF_RANGE,
                    "apperalShape");
            }
        }

        private static string PointToString(byte apperalPoint)
        {
            if (apperalPoint >= 2 && apperalPoint <= 9)
            {
                return apperalPoint.ToString();
            }
            switch (apperalPoint)
            {
            case 15: return "RR";
            case 14: return "rr";
            case 13: return "K";
            case 12: return "Q";
            case 11: return "J";
            case 10: return "T";
            case 1: return "A";
            default: throw new ArgumentOutOfRangeException(
                    ExceptionText.ARGUMENT_POINT_OUT_OF_RANGE,
                    "apperalPoint");
            }
        }
    }
}
