/*
 * Wraps Rules.Analyze.Info so that callers can pass packed int codes or IUpCard arrays. Each call
 * builds a Card list with the given trump shape and point, then forwards the Shape or Include
 * query unchanged.
 */
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Adapter.Input;
using SUpCard = ValviDor.Rules.Adapter.Input.UpCard;
using SInt = ValviDor.Rules.Adapter.Input.Int;

namespace ValviDor.Rules.Adapter.Analyze {
    using SInfo = Rules.Analyze.Info;
    public static class Info {
        public static AShape Shape(int[] cards, byte trumpShp, byte trumpPt) {
            return SInfo.Shape(SInt.CardList(cards, trumpShp, trumpPt));
        }
        public static AShape Shape(IUpCard[] cards, byte trumpShp, byte trumpPt) {
            return SInfo.Shape(SUpCard.CardList(cards, trumpShp, trumpPt));
        }
        /// <summary>
        /// The trump arguments matter even here, because the conversion decides each card's
        /// abstract shape before Include tests ashape.
        /// </summary>
        public static bool Include(int[] cards, byte trumpShp, byte trumpPt, AShape ashape) {
            return SInfo.Include(SInt.CardList(cards, trumpShp, trumpPt), ashape);
        }
        public static bool Include(IUpCard[] cards, byte trumpShp, byte trumpPt, AShape ashape) {
            return SInfo.Include(SUpCard.CardList(cards, trumpShp, trumpPt), ashape);
        }
    }
}
