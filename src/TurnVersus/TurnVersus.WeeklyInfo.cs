namespace TurnVersus
{
	/// <summary>
	/// The user's turn versus week: its number, the active point and the counts of each record kind.
	/// </summary>
	public class WeeklyInfo
	{
		public enum RecordType
		{
			_Hit = 0,
			_Homerun,
			_Stealing,
			_Drag,
			_RBI,
			_Defense,
			_StrikeOut,
			_DeltaDef,

			Max,
		}

		public int weeklyNo;
		public int activePoint;
		public int[] weeklyRecord = new int[(int)RecordType.Max];
		public ExpireTimer remainTime;

		public void SetRemainTime(int seconds) { remainTime.Active(seconds); }
	}
}
