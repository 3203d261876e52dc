/*
 * Play classification: unset, two mismatch results, or four play kinds.
 */
namespace ValviDor.Rules.Analyze
{
public enum DealType
{
	NOT_SPECIFIED = 0,
	SHAPE_NOT_MATCH = 1,
	PATTERNS_NOT_MATCH = 2,
	TRACTOR = 3,
	PAIR = 4,
	SINGLE = 5,
	SHUAI = 6
}
}
