/*
 * Card suits after trump resolution, plus a predicate delegate over cards.
 */
namespace ValviDor.Rules.Common
{
public enum AShape
{
	NOT_SPECIFIED = -2,
	MIXED = -1,
	TRUMP = 0,
	SPADE = 1,
	HEART = 2,
	CLUB = 3,
	DIAMOND = 4
}
public delegate bool Filter(Card c);
}
