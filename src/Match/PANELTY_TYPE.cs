namespace Match
{
	/// <summary>The penalty state the server sends for a player of a network match (values of gameInterface.paneltyType).</summary>
	public enum PANELTY_TYPE
	{
		BM_PANELTY_NONE = 0,
		BM_PANELTY_BASE = 1,
		BM_PANELTY_PLAYER = 2,
		BM_PANELTY_OFFER = 3,
	}
}
