namespace Match
{
	/// <summary>The game level each season AI sensitivity step plays at (LV0 the most lenient).</summary>
	public static class SeasonDifficultAISensitive
	{
		public const GameLevel LV0 = GameLevel.VeryEasy;
		public const GameLevel LV1 = GameLevel.Easy;
		public const GameLevel LV2 = GameLevel.Normal;
		public const GameLevel LV3 = GameLevel.Hard;
		public const GameLevel LV4 = GameLevel.VeryHard;
	}
}
