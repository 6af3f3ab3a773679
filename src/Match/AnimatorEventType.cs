/*
 * Animator events Throw 0 and Hit 1, with Max 2 as their count.
 */
namespace Match
{
	public enum AnimatorEventType
	{
		Throw,
		Hit,
		Max
	}
}
