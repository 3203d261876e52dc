/*
 * Asks Rules.Tip.Deal.Force which hand cards must be played against the lead, then maps each
 * returned card back to a position in the caller's hand array. The int overload returns those
 * positions as flags. The IUpCard overload writes them into bSelect, reports how many cards were
 * forced, and may leave the current selection as it is.
 */
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;

namespace ValviDor.Rules.Adapter.Tip {
    using SDeal = Rules.Tip.Deal;
    using SInt = Int;
    using SUpCard = UpCard;
    public static class Deal {
        public static bool[] Force(int[] firstDeal, int[] myAllHandCard, byte trumpShp, byte trumpPt) {
            List<Card> firstCards = SInt.CardList(firstDeal, trumpShp, trumpPt);
            List<Card> myCards = SInt.CardList(myAllHandCard, trumpShp, trumpPt);
            List<Card> forceCards = SDeal.Force(firstCards, myCards);
            // The flags follow raw hand positions, including any zero codes that CardList dropped.
            bool[] forceCardUsage = new bool[myAllHandCard.Length];
            for (int f = 0; f < forceCards.Count; f++) {
                for (int i = 0; i < myAllHandCard.Length; ++i) {
                    // Positions already claimed are passed over, so two forced identical cards
                    // mark two different hand slots instead of the same one twice.
                    if (!forceCardUsage[i] && forceCards[f].IdenticalTo(myAllHandCard[i])) {
                        forceCardUsage[i] = true;
                        break;
                    }
                }
            }
            return forceCardUsage;
        }
        public static void Force(IUpCard[] firstDeal, IUpCard[] myAllHandCard,
            byte trumpShp, byte trumpPt, out int Count) {
            List<Card> firstCards = SUpCard.CardList(firstDeal, trumpShp, trumpPt);
            List<Card> myCards = SUpCard.CardList(myAllHandCard, trumpShp, trumpPt);
            List<Card> forceCards = SDeal.Force(firstCards, myCards);
            bool[] forceCardUsage = new bool[myAllHandCard.Length];
            for (int f = 0; f < forceCards.Count; f++) {
                for (int i = 0; i < myAllHandCard.Length; ++i) {
                    if (!forceCardUsage[i] && forceCards[f].IdenticalTo(myAllHandCard[i])) {
                        forceCardUsage[i] = true;                        
                        break;
                    }
                }
            }
            // If every forced position is already selected, the selection is left alone, extra
            // selected cards included; otherwise the whole selection is replaced by exactly the
            // forced cards.
            bool newAssign = true;
            for (int i = 0; i < myAllHandCard.Length; ++i) {
                if (forceCardUsage[i] && !myAllHandCard[i].bSelect) {
                    newAssign = false;
                    break;
                }
            }
            if (!newAssign) {
                for (int i = 0; i < myAllHandCard.Length; ++i) {
                    myAllHandCard[i].bSelect = forceCardUsage[i];
                }
            }
            // Count is the number of cards Force returned, whether or not each one was matched to
            // a hand slot.
            Count = forceCards.Count;
        }
    }
}
