namespace Match
{
	public static partial class Utility
	{
	}
}
