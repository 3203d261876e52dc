/*
 * Decodes packed int card codes into Card objects. Bits 4–7 hold the apparent shape and bits 0–3
 * the apparent point; for example, 0x2B decodes to shape 2, point 11.
 */
using System.Collections.Generic;
using ValviDor.Rules.Common;

namespace ValviDor.Rules.Adapter.Input {
    public static class Int {
        public static Shape Shape(int[] ics,  byte trumpShp, byte trumpPt) {
            return new Shape(CardList(ics, trumpShp, trumpPt));
        }
        public static Cards Cards(int[] ics, byte trumpShp, byte trumpPt) {
            return new Cards(CardList(ics, trumpShp, trumpPt));
        }
        public static List<Card> CardList(int[] ics,  byte trumpShp, byte trumpPt) {
            if (ics==null || ics.Length == 0) return new List<Card>();
            List<Card> cl = new List<Card>(ics.Length);
            for (int i = 0; i < ics.Length; ++i) {
                int ic = ics[i];
                // A code of 0 is skipped, so the result can be shorter than the input and
                // zero-padded arrays are accepted.
                if (ic == 0) continue;
                cl.Add(Card(ic, trumpShp, trumpPt));
            }
            return cl;
        }
        public static Card Card(int ic, byte trumpShp, byte trumpPt) {
            return new Card(Shape(ic), Point(ic), (AShape)trumpShp, trumpPt);
        }
        public static bool Equals(Card c, int ic) {
            // Only apparent shape and point are compared; the trump context of c plays no part.
            return c.ApperalShape == Shape(ic) && c.ApperalPoint == Point(ic);
        }
        public static bool Equals(int ic, Card c) {
            return Equals(c, ic);
        }
        private static byte Shape(int ic) {
            // Bits above bit 7 are discarded by the mask.
            return  (byte)((ic >> 4) & 0xf);
        }
        private static byte Point(int ic) {
            return (byte)(ic & 0xf);
        }
    }
}
