/*
 * Card selection roles, where None is 0 and the default, followed by Dest 1 and Src 2.
 */
namespace Card
{
	public enum SelectType
	{
		None,
		Dest,
		Src
	}
}
