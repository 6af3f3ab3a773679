/// <summary>
/// Holds versus-mode ranking results. VsModeRankInfo carries one mode's points, results, best
/// streak and final ranking, and UserVsRankInfo groups them per user. GetMyVsRankInfo builds the
/// local user's set from VersusManager.
/// </summary>
public class VsModeRankInfo
{
	public Versus.eModeType modeType;
	public int		rankPoint;			// 랭크 포인트
	public int		winCount;			// 이긴 횟수
	public int		loseCount;			// 진 횟수
	public int		drawCount;			// 비긴 횟수
	public int		maxWinContinue;		// 최대 연승
	public int		lastRanking;		// 시즌 종료시 등수.

	public float		winRate				// 승률
	{
		get
		{
			// Draws are left out: 6 wins, 3 losses and 1 draw give 6 / 9 ≈ 0.667. With no wins or
			// losses the rate is 0, which avoids dividing by zero.
			int nFight = winCount + loseCount;
			if( nFight <= 0 )
				return 0f;

			return (float)winCount / (float)nFight;
		}
	}
}

public class UserVsRankInfo
{
	public int	userIndex { get; private set; }
	public string	userName { get; private set; }
	public System.Collections.Generic.List< VsModeRankInfo >		vsModeList { get; private set; }
	public int	vsModeCount { get { return vsModeList.Count; } }
	
	public UserVsRankInfo( int _userIndex, string _userName )
	{
		userIndex = _userIndex;
		userName = _userName;
		vsModeList = new System.Collections.Generic.List< VsModeRankInfo >( 2 );
	}

	/// <summary> 유저 정보에 모드별 랭킹 정보를 추가한다. </summary>
	public bool AddModeRankInfo( VsModeRankInfo info, bool isOverwrite )
	{
		if( null == info ) return false;

		// An existing entry for the same mode blocks the add and returns false. With isOverwrite
		// it is removed first, so the new entry goes to the end of the list.
		if( null != GetModeRankInfo( info.modeType ) )
		{
			if( !isOverwrite ) return false;

			RemoveModeRankInfo( info.modeType );
		}

		vsModeList.Add( info );
		return true;
	}
	
	/// <summary> 랭킹 정보가 있다면 지운다. </summary>
	public bool RemoveModeRankInfo( Versus.eModeType modeType )
	{
		foreach( VsModeRankInfo info in vsModeList )
		{
			if( info.modeType == modeType )
			{
				// Returning right after Remove is needed, because continuing the foreach over the
				// changed list would throw.
				vsModeList.Remove( info );
				return true;
			}
		}

		return false;
	}

	/// <summary> 모드별 랭킹 정보를 꺼낸다. </summary>
	public VsModeRankInfo GetModeRankInfo( Versus.eModeType modeType )
	{
		foreach( VsModeRankInfo info in vsModeList )
		{
			if( info.modeType == modeType )
			{
				return info;
			}
		}

		return null;
	}

	/// <summary> 나의 정보만 꺼낸다. </summary>
	public static UserVsRankInfo GetMyVsRankInfo( string name, VersusManager vsMgr )
	{
		UserVsRankInfo newUserInfo = new UserVsRankInfo( 0, name );

		// Steps the enum value by one from Action to Team inclusive, so each mode appears once and
		// no overwrite is needed.
		for( Versus.eModeType modeType = Versus.eModeType.Action; modeType <= Versus.eModeType.Team; ++modeType )
		{
			VsModeRankInfo modeInfo = new VsModeRankInfo();
			
			VersusInfo vsInfo = vsMgr.GetVersusInfo( modeType );
			modeInfo.modeType = modeType;
			modeInfo.rankPoint = vsInfo.rateInfo.currSeasonCurrPoint;
			modeInfo.winCount = vsInfo.rateInfo.nWinCount;
			modeInfo.loseCount = vsInfo.rateInfo.nLoseCount;
			modeInfo.drawCount = vsInfo.rateInfo.nDrawCount;
			modeInfo.maxWinContinue = vsInfo.rateInfo.nMaxSuccessiveCount;
			modeInfo.lastRanking = vsInfo.rateInfo.prevRankUser;

			newUserInfo.AddModeRankInfo( modeInfo, false );
		}

		return newUserInfo;
	}
}
