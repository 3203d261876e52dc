using System;
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Analyze
{
public static class Info
{
	//get the unique shape of the card array. Throw exception if the card array contains multi ashape.
	public static AShape Shape(List<Card> cards)
	{
		// Null until the first card is seen, so an empty list falls through and throws after the
		// loop.
		AShape? shape = null;
		for(int i = 0; i < cards.Count; ++i) {
			if(shape == null) {
				shape = cards[i].AShape;
			}
			else {
				if(shape.Value != cards[i].AShape) {
					throw new ArgumentException(ExceptionText.ARGUMENT_MULTI_SHAPE_CARDS);
				}
			}
		}
		if(shape == null) {
			throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
		}
		return shape.Value;
	}

	//test whether the cards array include certain ashape
	public static bool Include(List<Card> cards, AShape ashape)
	{
		// An empty list returns false.
		for(int i = 0; i < cards.Count; ++i) {
			if(cards[i].AShape == ashape) {
				return true;
			}
		}
		return false;
	}
}
}
