namespace Match
{
	/// <summary>
	/// A row of the in-game direction table: when a direction plays (situation, up to three
	/// condition/value pairs, probability), what it shows (camera, target, motion, time) and the
	/// direction that follows it (directionLink / nextDirection).
	/// </summary>
	public class IngameDirectionConditionData
	{
		public int					uID;
		public IngameDirectionType	directionType;
		public int					situationID;
		public int[]				condition = new int[3];
		public int[]				conditionValue = new int[3];
		public int					probability;
		public int					directionLink;
		public float				directionTime;
		public string				camType = "";
		public int					camTarget;
		public int					motionPlayer;
		public string				motion = "";
		public int					motionMin;
		public int					motionMax;
		public IngameDirectionType	nextDirection = IngameDirectionType.Max;
	}
}
