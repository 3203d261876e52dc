/*
 * Handles a touch on one hand card. Single copies the current bSelect flags, then passes them with
 * the lead, the hand and the touched index to Rules.Tip.Select.Single. The returned per-card
 * behaviours are applied back to the hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;

namespace ValviDor.Rules.Adapter.Tip {
    using SSelect = Rules.Tip.Select;
    public static class Select {
        public static void Single(int[] firstDeal, IUpCard[] myAllHandCard, int touchIndex, byte trumpShp, byte trumpPt) {
            List<Card> firstCards = Input.Int.CardList(firstDeal, trumpShp, trumpPt);
            List<Card> myCards = Input.UpCard.CardList(myAllHandCard, trumpShp, trumpPt);
            // A snapshot is taken so that the rule code sees the selection as it stood before any
            // flag changes.
            bool[] selected = new bool[myAllHandCard.Length];
            for (int i = 0; i < myAllHandCard.Length; ++i) {
                selected[i] = myAllHandCard[i].bSelect;
            }
            Rules.Tip.SelectBehavior[] behavs = SSelect.Single(firstCards, myCards, selected, touchIndex);
            // behavs[i] is applied to myAllHandCard[i]; PULL_DOWN clears a flag, PUSH_UP sets it,
            // and any other value leaves it unchanged.
            for (int i = 0; i < behavs.Length; ++i) {
                switch (behavs[i]) {
                    case Rules.Tip.SelectBehavior.PULL_DOWN:
                        myAllHandCard[i].bSelect = false;
                        break;
                    case Rules.Tip.SelectBehavior.PUSH_UP:
                        myAllHandCard[i].bSelect = true;
                        break;
                    default: break;
                }
            }
        }
    }
}
