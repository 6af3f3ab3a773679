namespace Match
{
	/// <summary>Which cursor the match interface shows: the base cursor, or the player cursor of a penalty (2).</summary>
	public enum CastingType
	{
		CURSOR_TYPE_NONE = 0,
		CURSOR_TYPE_BASE = 1,
		CURSOR_TYPE_PLAYER = 2,
	}
}
