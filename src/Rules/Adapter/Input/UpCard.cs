/*
 * Converts IUpCard objects into Card objects by reading m_Shape and m_Number and attaching the
 * trump shape and point. Shape and Cards wrap the converted list.
 */
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;

namespace ValviDor.Rules.Adapter.Input {
    public static class UpCard {
        public static Shape Shape(IUpCard[] ucs, byte trumpShp, byte trumpPt) {
            return new Shape(CardList(ucs, trumpShp, trumpPt));
        }
        public static Cards Cards(IUpCard[] ucs, byte trumpShp, byte trumpPt) {
            return new Cards(CardList(ucs, trumpShp, trumpPt));
        }
        public static List<Card> CardList(IUpCard[] ucs, byte trumpShp, byte trumpPt) {
            if (ucs == null || ucs.Length == 0) return new List<Card>();
            List<Card> cl = new List<Card>(ucs.Length);
            // Unlike the int decoder, no entry is skipped, so the output count equals the input
            // length.
            for (int i = 0; i < ucs.Length; ++i) {
                cl.Add(Card(ucs[i], trumpShp, trumpPt));
            }
            return cl;
        }
        public static Card Card(IUpCard uc, byte trumpShp, byte trumpPt) {
            return new Card(uc.m_Shape, uc.m_Number, (AShape)trumpShp, trumpPt);
        }
        public static bool Equals(Card c, IUpCard uc) {
            // Compares apparent shape and number only; the bSelect state is ignored.
            return c.ApperalShape == uc.m_Shape && c.ApperalPoint == uc.m_Number;
        }
        public static bool Equals(IUpCard uc, Card c) {
            return Equals(c, uc);
        }
    }
}
