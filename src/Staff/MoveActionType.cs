/*
 * Names a staff move action: none (0) or Expup (1).
 */
namespace Staff
{
	public enum MoveActionType
	{
		None = 0,
		Expup,
	}
}
