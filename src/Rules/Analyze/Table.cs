/*
 * Resolves a trick of up to four equal-length plays, with index 0 as the lead. Each play is first
 * wrapped in Cards, and when it holds one suit its Shape and patterns are cached. The plays are
 * then scanned in order while h tracks the current winner and max holds that winner's patterns
 * broken down against the lead's. Each DealInfo gets a type, a suit, kill flags and the index it
 * overtook, and HighestIndex reports the final winner.
 */
using System;
using System.Collections.Generic;
using ValviDor.Rules.Common;
using ValviDor.Rules.Util;
using ValviDor.Rules.Exception;

namespace ValviDor.Rules.Analyze
{
public static class Table
{
	//for the first, it doesn't matter whether others dealt
	public static DealsInfo Deals(List<List<Card>> dealcard)
	{
		if(dealcard == null) throw new ArgumentException();
		// The cache arrays below have four slots, so more plays are rejected. An empty outer list
		// passes and yields no entries with HighestIndex 0.
		if(dealcard.Count > 4) throw new ArgumentException();

		for(int i = 1; i < dealcard.Count; ++i) {
			if(dealcard[i].Count != dealcard[0].Count) throw new ArgumentException();
		}

		DealsInfo result = new DealsInfo();
		result.Deal = new DealInfo[dealcard.Count];
		for(int i = 0; i < dealcard.Count; ++i) {
			result.Deal[i].Type = DealType.NOT_SPECIFIED;
			result.Deal[i].Shape = AShape.NOT_SPECIFIED;
			result.Deal[i].IsKill = false;
			result.Deal[i].IsReKill = false;
			// -1 means this play overtook no one.
			result.Deal[i].Surpassing = -1;
		}

		Cards[] cardArray = new Cards[4];
		Shape[] shapeArray = new Shape[4];
		List<Pattern>[] patterns = new List<Pattern>[4];
		for(int i = 0; i < dealcard.Count; ++i) {
			cardArray[i] = new Cards(dealcard[i]);
			if(cardArray[i].ShapeCount == 1) {
				shapeArray[i] = cardArray[i].GetOnlyShape();
				patterns[i] = shapeArray[i].Pattern;
			}
			else {
				shapeArray[i] = null;
				patterns[i] = null;
			}
		}

		int h = 0;  //index of the max
		List<Pattern> max = patterns[0]; //shall be clone if any modification needed

		for(int i = 0; i < dealcard.Count; ++i) {
			Cards cs = cardArray[i];
			Shape s = shapeArray[i];
			List<Pattern> thisPatterns = patterns[i];
			if(i == 0) {
				// A mixed-suit lead has a null Shape, so TypeFromShape throws ArgumentException.
				result.Deal[i].Type = TypeFromShape(s);
				result.Deal[i].Shape = s.AShape;
			}
			else {
				if(cs.ShapeCount > 1) {
					result.Deal[i].Type = DealType.SHAPE_NOT_MATCH;
					result.Deal[i].Shape = AShape.MIXED;
					continue;
				}
				result.Deal[i].Shape = s.AShape;
				// Kill: with an off-trump lead and no trump winner yet, an all-trump play that
				// passes the length test wins without being compared to max. For example, with a
				// spade lead at 0, a higher spade pair at 1 (h=1) and a trump pair at 2, the trump
				// pair gets Surpassing=1 and h becomes 2.
				if((result.Deal[0].Shape != AShape.TRUMP) && (result.Deal[h].Shape != AShape.TRUMP)
				   && (s.AShape == AShape.TRUMP) && PatternList.SurpassByLength(thisPatterns, patterns[0])) //kill
				{
					result.Deal[i].Type = result.Deal[0].Type;
					result.Deal[i].IsKill = true;
					result.Deal[i].IsReKill = false;
					result.Deal[i].Surpassing = h;
					h = i;
					max = PatternList.Breakdown(thisPatterns, patterns[0]);
				}
				else if((result.Deal[0].Shape != AShape.TRUMP) && (result.Deal[h].Shape == AShape.TRUMP)
				        && (s.AShape == AShape.TRUMP) && PatternList.SurpassByLength(thisPatterns, patterns[0]) && PatternList.CompareIdentical(PatternList.Breakdown(thisPatterns, patterns[0]), max) > 0) //rekill
				{
					// Re-kill: once a kill has happened, a later trump play must also out-rank max
					// to take over.
					result.Deal[i].Type = result.Deal[0].Type;
					result.Deal[i].IsKill = true;
					result.Deal[i].IsReKill = true;
					result.Deal[i].Surpassing = h;
					h = i;
					max = PatternList.Breakdown(thisPatterns, patterns[0]);
				}
				else if(s.AShape == result.Deal[0].Shape && PatternList.SurpassByLength(thisPatterns, patterns[0])) {
					result.Deal[i].Type = result.Deal[0].Type;
					// Only a strictly higher breakdown wins, so a tie keeps the earlier play.
					if(PatternList.CompareIdentical(PatternList.Breakdown(thisPatterns, patterns[0]), max) > 0) {
						result.Deal[i].Surpassing = h;
						h = i;
						max = PatternList.Breakdown(thisPatterns, patterns[0]);
					}
					else if(result.Deal[0].Type == DealType.SHUAI) {
						result.Deal[i].Type = DealType.PATTERNS_NOT_MATCH;
					}
				}
				else if(s.AShape == result.Deal[0].Shape) {
					result.Deal[i].Type = DealType.PATTERNS_NOT_MATCH;
				}
				else {
					// Reached by other suits, and by trump plays that fail the kill or re-kill
					// tests.
					result.Deal[i].Type = DealType.SHAPE_NOT_MATCH;
				}
			}
		}
		result.HighestIndex = h;
		return result;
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
		if(p.IsTractor() && p.PairCount > 1) {
			return DealType.TRACTOR;
		}
		throw new UnreachableException();
	}
}
}
