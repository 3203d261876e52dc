/*
 * Compares two seats, numbered 0 to 3, by their rank in the table row for the given first dealer.
 */
using System;
using ValviDor.Rules.Common;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Analyze {
    public static class Dealer {
        /// <summary>
        /// Row firstDealer, column seat gives that seat's rank; with firstDealer 1 the ranks are
        /// seat 1→0, 0→1, 3→2 and 2→3.
        /// </summary>
        static readonly int[,] SequenceByDealer = new int[,] { { 0, 3, 2, 1 }, { 1, 0, 3, 2 }, { 2, 1, 0, 3 }, { 3, 2, 1, 0 } };
        public static int CompareSequence(int a, int b, int firstDealer) {
            if (a < 0 || a > 3 || b < 0 || b > 3 || firstDealer < 0 || firstDealer > 3) {
                throw new ArgumentException("Dealer value is not in range.");
            }
            // For example, a=0, b=3 and firstDealer 1 compare rank 1 with rank 2, giving a
            // negative result.
            return SequenceByDealer[firstDealer, a].CompareTo(SequenceByDealer[firstDealer, b]);
        }
    }
}
