namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// A club occupy match as the log keeps it, taken from the club's occupy state: the field played,
		/// the other club and the user of the same field slot there, the round, the user's occupy point,
		/// the overall of the lineup played, the buffs chosen, and the club's submitted stadium.
		/// </summary>
		public class LogOccupyMatchInfo
		{
			public int stadiumAreaNo;
			public int matchClubKey;
			public int matchUserkey;
			public int matchRound;
			public long remainOccupyPoint;
			public int matchTeamOverall;
			public string useBuff = string.Empty;
			public int clubKey;
			public int submitStadiumID;
			public int submitTurnCount;

			public LogOccupyMatchInfo(ClubManager clubMgr)
			{
				if (null == clubMgr) return;
				Club.OccupyManager occupyMgr = clubMgr.occupyMgr;
				if (null != clubMgr.mainInfo && null != clubMgr.mainInfo.currOccupy) stadiumAreaNo = clubMgr.mainInfo.currOccupy.fieldID;
				clubKey = clubMgr.clubKey;
				if (null == occupyMgr) return;
				submitStadiumID = occupyMgr.submitStadiumID;
				submitTurnCount = occupyMgr.submitTurnCount;
				matchTeamOverall = Manage.Utility.GetLineupTotalOverall(occupyMgr.playRoster);
				if (null != occupyMgr.buff) useBuff = string.Join(",", occupyMgr.buff.lstBuffs);

				Club.OccupyUser user = occupyMgr.myUser;
				if (null != user && null != user.point) remainOccupyPoint = user.point.point;
				Club.OccupyMatchClub other = null != occupyMgr.matchInfo ? occupyMgr.matchInfo.otherClub : null;
				if (null == other) return;
				if (null != other.clubBase) matchClubKey = other.clubBase.clubKey;
				if (null != other.party)
				{
					matchRound = other.party.matchIdx;
					Club.OccupyUser rival = null != user ? other.party.At(user.fieldIdx, user.slotIdx) : null;
					if (null != rival) matchUserkey = rival.userKey;
				}
			}
		}
	}
}
