/*
 * Names when to disable: after reverse (-1), not at all (0), or after forward (1).
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
