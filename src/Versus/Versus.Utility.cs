namespace Versus
{
	/// <summary>
	/// Versus helpers over the versus tables.
	/// </summary>
	public static class Utility
	{
	}

}
