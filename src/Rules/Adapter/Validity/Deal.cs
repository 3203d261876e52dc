/*
 * Checks whether a lead or a follow is legal by delegating to Rules.Validity.Deal. The int
 * overloads take the played cards as an explicit array. The IUpCard overloads take the played
 * cards from the hand's bSelect flags, so callers pass only the hand.
 */
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;
using SInt = ValviDor.Rules.Adapter.Input.Int;
using SUpCard = ValviDor.Rules.Adapter.Input.UpCard;

namespace ValviDor.Rules.Adapter.Validity {
    using SDeal = Rules.Validity.Deal;
    public static class Deal {
        public static bool Lead(int[] mySelectedCards,
            byte trumpShp, byte trumpPt) {
            return SDeal.Lead(SInt.CardList(mySelectedCards, trumpShp, trumpPt));
        }
        public static bool Lead(IUpCard[] allMyCards,
            byte trumpShp, byte trumpPt) {
            // The selected cards are gathered in hand order before conversion.
            List<IUpCard> dealingCards = new List<IUpCard>(allMyCards.Length);
            for (int i = 0; i < allMyCards.Length; ++i) {
                if (allMyCards[i].bSelect) dealingCards.Add(allMyCards[i]);                
            }
            return SDeal.Lead(SUpCard.CardList(dealingCards.ToArray(), trumpShp, trumpPt));
        }
        public static bool Follow(int[] firstDeal, int[] allMyCards, int[] mySelectedCards,
            byte trumpShp, byte trumpPt) {
            // A follow is judged against the lead, the whole hand and the chosen cards, all three
            // converted under the same trump.
            List<Card> firstCards = SInt.CardList(firstDeal, trumpShp, trumpPt);
            List<Card> myCards = SInt.CardList(allMyCards, trumpShp, trumpPt);
            List<Card> dealingCards = SInt.CardList(mySelectedCards, trumpShp, trumpPt);
            return SDeal.Follow(firstCards, myCards, dealingCards);
        }
        public static bool Follow(IUpCard[] firstDeal, IUpCard[] allMyCards,
            byte trumpShp, byte trumpPt) {            
            List<IUpCard> dealingCards = new List<IUpCard>(allMyCards.Length);
            for (int i = 0; i < allMyCards.Length; ++i) {
                if (allMyCards[i].bSelect) dealingCards.Add(allMyCards[i]);                
            }
            // The whole hand, including the selected cards, is passed as myCards; the selected
            // cards are also passed on their own as dealingCardList.
            List<Card> firstCards = SUpCard.CardList(firstDeal, trumpShp, trumpPt);
            List<Card> myCards = SUpCard.CardList(allMyCards, trumpShp, trumpPt);
            List<Card> dealingCardList = SUpCard.CardList(dealingCards.ToArray(), trumpShp, trumpPt);
            return SDeal.Follow(firstCards, myCards, dealingCardList);
        }        
    }
}
