namespace Versus
{
	/// <summary>
	/// 순간순간 변하는 데이터, 매치 중 사용
	/// </summary>
	public class MatchTeam
	{
		public int userKey;						// 계정번호
		public int userDevision;				// 계정 디비전
		public int teamID;						// 팀번호
		public string teamName;					// 팀이름
		public int vsRanking;					// 대결 팀 랭킹
		public int roster;						// 대결 로스터번호
		public TeamDeck.IDs teamDeckIDs;		// 팀덱 ID
		public int teamUniformID;				// 서버에서 따로 내리지 않음
		public int starter;
		public PlayerBase pitcher = null;
		public bool isPlayTeam = false;			// 선택한 팀
		public int nation = 0;

		/// <summary>
		/// Write-only, so byte roster fields from the server can be assigned directly.
		/// </summary>
		public byte btRoster
		{
			set {roster = value;}
		}
	}

	/// <summary>
	/// 매치의 정보
	/// </summary>
	public class MatchInfo
	{
		public MatchTeam awayTeam = new MatchTeam();
		public MatchTeam homeTeam = new MatchTeam();

		// 팀번호로 팀 MatchTeam 구하기
		public MatchTeam GetMatchTeam(int teamID)
		{
			// Away is checked first, so if both sides share a teamID the away team is returned.
			if(null == awayTeam || null == homeTeam)
			{
				return null;
			}

			if(teamID == awayTeam.teamID)
			{
				return awayTeam;
			}
			else if(teamID == homeTeam.teamID)
			{
				return homeTeam;
			}

			return null;
		}

		/// <summary>
		/// True means watching: neither side is the user's team. A null match info also counts as
		/// watching.
		/// </summary>
		public static bool IsWatch(MatchInfo matInfo)
		{
			if(null != matInfo)
			{
				// 왼쪽팀 이여도 시청중인 경우 판단
				if(matInfo.awayTeam.teamID.Equals(Singleton<UserBase>.Inst.TeamID))
				{
					return false;
				}
				// 오른쪽 팀 이여도 시청중인 경우 판단
				if(matInfo.homeTeam.teamID.Equals(Singleton<UserBase>.Inst.TeamID))
				{
					return false;
				}
			}
			return true;
		}
	}
}
