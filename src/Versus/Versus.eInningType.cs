namespace Versus
{
	/// <summary>
	/// Match length of a versus mode, sent to the server as a byte.
	/// </summary>
	public enum eInningType
	{
		Inning1 = 0,
		Inning4 = 1,
		Inning9 = 2,
	}
}
