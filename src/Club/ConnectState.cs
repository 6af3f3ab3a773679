/*
 * Club connection modes, where None is 0 and the default, followed by Create 1 and Enter 2.
 */
namespace Club
{
	public enum ConnectState
	{
		None,
		Create,
		Enter
	}
}
