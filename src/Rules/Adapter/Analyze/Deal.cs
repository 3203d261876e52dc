/*
 * Turns lead and follow cards, given as packed ints or IUpCard objects, into Card lists under the
 * given trump shape and point, then hands them to Rules.Analyze.Deal or Rules.Analyze.Table. The
 * Type overloads classify a lead alone or a lead together with a follow. IsKill collects the
 * earlier deals, appends the player's own deal last, runs the table analysis and reads back that
 * last entry. IsSelectedAllFuzhu checks the selected hand cards against one abstract point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;
using SUpCard = ValviDor.Rules.Adapter.Input.UpCard;
using SInt = ValviDor.Rules.Adapter.Input.Int;

namespace ValviDor.Rules.Adapter.Analyze {
    using SDeal = Rules.Analyze.Deal;
    public static class Deal {
        public static Rules.Analyze.DealType Type(int[] first, byte trumpShp, byte trumpPt) {
            return SDeal.Type(SInt.CardList(first, trumpShp, trumpPt));
        }
        public static Rules.Analyze.DealType Type(IUpCard[] first, byte trumpShp, byte trumpPt) {
            return SDeal.Type(SUpCard.CardList(first, trumpShp, trumpPt));
        }
        public static Rules.Analyze.DealType Type(int[] first, int[] follow, byte trumpShp, byte trumpPt) {
            List<Card> firstCards = SInt.CardList(first, trumpShp, trumpPt);
            List<Card> followCards = SInt.CardList(follow, trumpShp, trumpPt);
            return SDeal.Type(firstCards, followCards);
        }
        public static Rules.Analyze.DealType Type(IUpCard[] first, IUpCard[] follow, byte trumpShp, byte trumpPt) {
            List<Card> firstCards = SUpCard.CardList(first, trumpShp, trumpPt);
            List<Card> followCards = SUpCard.CardList(follow, trumpShp, trumpPt);
            return SDeal.Type(firstCards, followCards);
        }
        public static bool IsKill(int[][] previousDeals, int[] mySelectedCards, byte trumpShp, byte trumpPt) {
            // With no earlier deals, false is returned without running the table analysis.
            if (previousDeals.Length == 0) return false;
            // The first deal's raw array length sets the size that every other non-null deal, and
            // the player's own deal, must match.
            int numberOfCards = previousDeals[0].Length;
            List<List<Card>> playerCards = new List<List<Card>>();
            for (int i = 0; i < previousDeals.Length; ++i) {
                // Null entries are skipped and do not stop the loop, so the player's list is still
                // appended directly after the last real deal.
                if (previousDeals[i] != null) {
                    if (previousDeals[i].Length != numberOfCards) throw new ArgumentException();
                    playerCards.Add(SInt.CardList(previousDeals[i], trumpShp, trumpPt));
                }                
            }
            if (mySelectedCards == null) throw new ArgumentException();
            // A selection of the wrong size yields false instead of an exception.
            if (mySelectedCards.Length != numberOfCards) return false;
            playerCards.Add(SInt.CardList(mySelectedCards, trumpShp, trumpPt));

            // Count is taken after appending, so selfIndex - 1 is the player's entry; for example,
            // two real deals plus one null entry give Count 3 and the player at index 2.
            int selfIndex = playerCards.Count;
            Rules.Analyze.DealsInfo di = Rules.Analyze.Table.Deals(playerCards);
            // Either flag counts: a re-kill is reported as a kill too.
            return di.Deal[selfIndex - 1].IsKill || di.Deal[selfIndex-1].IsReKill;
        }
        public static bool IsKill(int[][] previousDeals, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt) {
            if (previousDeals.Length == 0) return false;
            int numberOfCards = previousDeals[0].Length;
            List<List<Card>> playerCards = new List<List<Card>>();
            for (int i = 0; i < previousDeals.Length; ++i) {
                if (previousDeals[i] != null) {
                    if (previousDeals[i].Length != numberOfCards) throw new ArgumentException();
                    playerCards.Add(SInt.CardList(previousDeals[i], trumpShp, trumpPt));
                }
            }
            if (myAllHandCard == null) throw new ArgumentException();
            // Only cards with bSelect set form the player's deal; unselected hand cards are
            // ignored.
            List<IUpCard> mySelCards = new List<IUpCard>();
            for (int i = 0; i < myAllHandCard.Length; ++i) {
                if (myAllHandCard[i].bSelect) mySelCards.Add(myAllHandCard[i]);
            }
            IUpCard[] mySelectedCards = mySelCards.ToArray();
            if (mySelectedCards.Length != numberOfCards) return false;
            playerCards.Add(SUpCard.CardList(mySelectedCards, trumpShp, trumpPt));

            int selfIndex = playerCards.Count;
            Rules.Analyze.DealsInfo di = Rules.Analyze.Table.Deals(playerCards);
            return di.Deal[selfIndex - 1].IsKill || di.Deal[selfIndex - 1].IsReKill;
        }
        public static bool IsKill(IUpCard[][] previousDeals, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt) {
            if (previousDeals.Length == 0) return false;
            int numberOfCards = previousDeals[0].Length;
            List<List<Card>> playerCards = new List<List<Card>>();
            for (int i = 0; i < previousDeals.Length; ++i) {
                if (previousDeals[i] != null) {
                    if (previousDeals[i].Length != numberOfCards) throw new ArgumentException();
                    playerCards.Add(SUpCard.CardList(previousDeals[i], trumpShp, trumpPt));
                }
            }
            if (myAllHandCard == null) throw new ArgumentException();
            List<IUpCard> mySelCards = new List<IUpCard>();
            for (int i = 0; i < myAllHandCard.Length; ++i) {
                if (myAllHandCard[i].bSelect) mySelCards.Add(myAllHandCard[i]);
            }
            IUpCard[] mySelectedCards = mySelCards.ToArray();            
            if (mySelectedCards.Length != numberOfCards) return false;

            playerCards.Add(SUpCard.CardList(mySelectedCards, trumpShp, trumpPt));

            int selfIndex = playerCards.Count;
            Rules.Analyze.DealsInfo di = Rules.Analyze.Table.Deals(playerCards);
            return di.Deal[selfIndex-1].IsKill || di.Deal[selfIndex-1].IsReKill;
        }
        public static bool IsSelectedAllFuzhu(IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt) {
            // A null or empty hand throws, while a hand with nothing selected only returns false.
            if (myAllHandCard == null || myAllHandCard.Length == 0) throw new ArgumentException();
            List<IUpCard> mySelCards = new List<IUpCard>();
            for (int i = 0; i < myAllHandCard.Length; ++i) {
                if (myAllHandCard[i].bSelect) mySelCards.Add(myAllHandCard[i]);
            }
            if (mySelCards.Count == 0) return false;
            List<Card> cardList = SUpCard.CardList(mySelCards.ToArray(), trumpShp, trumpPt);
            // Every selected card must convert to abstract point 13 under the given trump; one
            // exception is enough to return false.
            for (int i = 0; i < cardList.Count; ++i) { if (cardList[i].APoint != 13) return false; }
            return true;
        }
    }
}
