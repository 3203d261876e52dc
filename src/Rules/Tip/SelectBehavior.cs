/*
 * Signed three-state touch action: -1 down, 0 unchanged, +1 up.
 */
namespace ValviDor.Rules.Tip
{
public enum SelectBehavior
{
	PULL_DOWN = -1,
	LEAVE_UNTOUCHED = 0,
	PUSH_UP = 1
}
}
