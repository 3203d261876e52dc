/*
 * Throws ArgumentException with the shared empty-list message when a card list is null or has no
 * cards.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Common {
    public static class Validate {
        public static void NotEmpty(List<Card> cl) {
            if (cl == null || cl.Count == 0) throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
        }
    }
}
