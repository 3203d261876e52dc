/*
 * Builds one Card list per seat from packed ints or IUpCard arrays under the given trump, then
 * passes the seat lists to Rules.Analyze.Table.Deals for the comparison.
 */
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;
using SUpCard = ValviDor.Rules.Adapter.Input.UpCard;
using SInt = ValviDor.Rules.Adapter.Input.Int;

namespace ValviDor.Rules.Adapter.Analyze {
    using STable = Rules.Analyze.Table;
    public static class Table {
        public static Rules.Analyze.DealsInfo Deals(int[][] cards, byte trumpShp, byte trumpPt) {
            List<List<Card>> playerCards = new List<List<Card>>();
            for (int i = 0; i < cards.Length; ++i) {
                // The first null entry ends the input, so later non-null entries are ignored;
                // IsKill in Analyze/Deal instead skips nulls and continues.
                if (cards[i] == null) break;
                playerCards.Add(SInt.CardList(cards[i], trumpShp, trumpPt));
            }
            return STable.Deals(playerCards);
        }
        public static Rules.Analyze.DealsInfo Deals(IUpCard[][] cards, byte trumpShp, byte trumpPt) {
            List<List<Card>> playerCards = new List<List<Card>>();
            for (int i = 0; i < cards.Length; ++i) {
                if (cards[i] == null) break;
                playerCards.Add(SUpCard.CardList(cards[i], trumpShp, trumpPt));
            }
            return STable.Deals(playerCards);
        }
    }
}
