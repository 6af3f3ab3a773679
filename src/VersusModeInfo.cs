/// <summary>
/// 대결 전적
/// </summary>
public class VersusModeInfo : Match.GameModeInfo
{
	public Versus.eModeType modeType;

	public override Match.GameMode GetGameMode()
	{
		return Match.GameMode.Versus;
	}

	public override string GetModeString()
	{
		string modeString = string.Empty;

		// Action and Simulation share one string ID, Friendly has its own, and every other mode,
		// Survival included, gets the default string.
		switch(modeType)
		{
		case Versus.eModeType.Action:
		case Versus.eModeType.Simulation:
			modeString = Manage.Utility.GetString(910075);
			break;
		case Versus.eModeType.Friendly:
			modeString = Manage.Utility.GetString(910076);
			break;
		default:
			modeString = Manage.Utility.GetString(910053);
			break;
		}
		return modeString;
	}

	public override string GetValueString(bool isAway)
	{
		// Survival shows an empty value; other modes format the away or home value, which
		// MakeModeInfo fills from each team's current ranking points.
		return modeType != Versus.eModeType.Survival ? Manage.Utility.GetStringFormat(910090, new object[]{ isAway ? awayValue : homeValue }) : string.Empty;
	}

	public static VersusModeInfo MakeModeInfo(VersusManager versusMgr)
	{
		// Needs matchDataMgr with both teams and their userInfo set; modeType comes from the mode
		// currently selected in VersusManager.
		VersusModeInfo infoMode = new VersusModeInfo()
												{
													modeType	= versusMgr.curModeType,
													awayValue	= versusMgr.matchDataMgr.teamMgr.awayTeam.userInfo.nowRankingPoint,
													homeValue	= versusMgr.matchDataMgr.teamMgr.homeTeam.userInfo.nowRankingPoint,
												};

		return infoMode;
	}
}
