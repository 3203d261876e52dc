/*
 * Classifies a lead play, or checks a follow play against a lead, for cards already resolved to
 * trump or a plain suit. Both Type overloads wrap the lists in Cards, require a single suit, and
 * pass its Shape to TypeFromShape. TypeFromShape maps several patterns to SHUAI and one pattern to
 * SINGLE, PAIR or TRACTOR through TypeFromPattern.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Analyze
{
public static class Deal
{
	public static DealType Type(List<Card> first)
	{
		// Null or empty input throws rather than returning NOT_SPECIFIED.
		if(first == null || first.Count == 0) {
			throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
		}
		Cards cs = new Cards(first);
		if(cs.ShapeCount > 1) {
			throw new ArgumentException(ExceptionText.ARGUMENT_MULTI_SHAPE_CARDS);
		}
		else {
			return TypeFromShape(cs.GetOnlyShape());
		}
	}
	[Obsolete("Analyze.Deal.Type for following is deprecated. Use Analyze.Table.Deals Instead.")]
	public static DealType Type(List<Card> first, List<Card> follow)
	{
		if(first == null || follow == null
		   || first.Count == 0 || follow.Count == 0) {
			throw new ArgumentException(ExceptionText.ARGUMENT_CARD_LIST_EMPTY);
		}
		if(first.Count != follow.Count) {
			throw new ArgumentException(ExceptionText.ARGUMENT_CARD_COUNT_NOT_SAME);
		}
		//cards
		Cards firstCards = new Cards(first);
		if(firstCards.ShapeCount > 1) {
			throw new ArgumentException(ExceptionText.ARGUMENT_MULTI_SHAPE_CARDS);
		}
		Shape firstShape = firstCards.GetOnlyShape();
		Cards followCards = new Cards(follow);
		// A mixed-suit follow is returned as a result, while a mixed-suit lead throws.
		if(followCards.ShapeCount > 1) {
			return DealType.SHAPE_NOT_MATCH;
		}
		Shape followShape = followCards.GetOnlyShape();
		// An all-trump follow passes the suit test even when the lead is off-trump.
		if(followShape.AShape != firstShape.AShape && followShape.AShape != AShape.TRUMP) {
			return DealType.SHAPE_NOT_MATCH;
		}

		// On success the lead's type is returned, not a type derived from the follow.
		if(PatternList.SurpassByLength(followShape.Pattern, firstShape.Pattern)) {
			return TypeFromShape(firstShape);
		}
		else {
			return DealType.PATTERNS_NOT_MATCH;
		}
	}

	private static DealType TypeFromShape(Shape s)
	{
		if(s == null || s.Pattern.Count == 0) {
			throw new ArgumentException(ExceptionText.ARGUMENT_SHAPE_EMPTY);
		}
		if(s.Pattern.Count > 1) {
			return DealType.SHUAI;
		}
		else {
			return TypeFromPattern(s.Pattern[0]);
		}
	}

	private static DealType TypeFromPattern(Pattern p)
	{
		if(p.IsSingle()) {
			return DealType.SINGLE;
		}
		if(p.IsPair()) {
			return DealType.PAIR;
		}
		// A tractor needs more than one pair, and any other pattern ends in UnreachableException.
		if(p.IsTractor() && p.PairCount > 1) {
			return DealType.TRACTOR;
		}
		throw new UnreachableException();
	}
}
}
