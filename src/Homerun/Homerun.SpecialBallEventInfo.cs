namespace Homerun
{
	/// <summary>
	/// The running special ball event of the homerun mode: the pitch group it uses, its text and
	/// the time it has left.
	/// </summary>
	public class SpecialBallEventInfo
	{
		public int specialBallGroupID { get; private set; }
		public string eventDesc { get; private set; }
		public ExpireTimer eventRemainTime;
		public bool isActiveEvent { get { return 0 < specialBallGroupID && !eventRemainTime.isExpire; } }

		public void SetGroupID(int groupID) { specialBallGroupID = groupID; }
		public void SetEventDesc(string desc) { eventDesc = desc; }
		public void SetEventRemainTime(int remainSeconds) { eventRemainTime.Active(remainSeconds); }
	}
}
