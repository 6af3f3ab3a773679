namespace Match
{
	/// <summary>How sharply the AI plays (season difficulty), from the most lenient up.</summary>
	public enum AISensitive
	{
		Infantile = 0,
		Easy,
		Normal,
		Hard,
		Expert,
	}
}
