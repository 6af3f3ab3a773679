/*
 * Builds one CSV row for each finished match and appends it to a file named for the user's team
 * and the match kind. SeasonMatchLogData and VersusMatchLogData collect all their values in their
 * constructors. They hand them out through IMatchLogData as three strings: a file-name suffix, a
 * header row and a data row. Both inherit MatchLogUtil, whose Append overloads put a comma before
 * every value, so each row is seeded with one bare first value and then grows column by column.
 * MatchLogger.Output resolves the path, writes the header only for a new file, then appends the
 * data row.
 */
using System;
using System.IO;
using System.Text;
using Match;
using Season;
using UnitEnum;

/// <summary>
/// Snapshot of either one played season match or a season reward settlement. Fields are set once by
/// the constructor and only read afterwards by the row builders.
/// </summary>
public class SeasonMatchLogData : MatchLogUtil, IMatchLogData
{
	MatchMode matchType;
	int		seasonLevel;
	int		matchRound;
	int		myScore;
	/// <summary>
	/// Team totals for the user's side; they stay null when the team record is missing or no match
	/// was played, and such cells print as "-".
	/// </summary>
	BatterRecord	myBatterRec;
	PitcherRecord	myPitcherRec;
	int		aiScore;
	BatterRecord	aiBatterRec;
	PitcherRecord	aiPitcherRec;
	double	eventGoldRate;
	/// <summary>
	/// 0, 1 and 2 map to Lose, Win and Draw in matchResultString; 3 or more sends the constructor
	/// down the settlement path.
	/// </summary>
	byte	matchResult;
	int		matchPoint;
	int		activePoint;
	int		additionPoint;
	/// <summary>
	/// Per-match points come from the match's GameReward, while the six series fields below come
	/// from the season's ProvidedRewardInfo.
	/// </summary>
	int		missionPoint;
	int		mvpPoint;
	int		seasonMVP;
	int		seasonRank;
	int		goldenGlove;
	int		playerRecord;
	int		seriesMVP;
	int		seriesRank;

	/// <summary>
	/// The default of 3 means no played match is read: only the season reward info is used, so
	/// scores stay 0, records stay null and the result column is empty.
	/// </summary>
	public SeasonMatchLogData(MatchMode mode, byte matchResult = 3)
	{
		// Zeroes scores, records and all reward points first, so the SetGameReward overload that
		// is skipped leaves its columns at 0.
		Clear();

		SeasonManager mgr = Singleton<SeasonManager>.Inst;

		this.matchType = mode;
		this.seasonLevel = mgr.seasonLevel;
		this.matchRound = mgr.roundNumber;
		this.matchResult = matchResult;


		// Below 3, the user's match play supplies the per-match points plus score and team
		// records, and the series fields stay 0.
		if (matchResult < 3)
		{
			Season.MatchPlay matchPlay = mgr.GetUserMatchPlay();
			SetGameReward(matchPlay);
			// Whether the user owns the away team decides which side counts as MY; for a user
			// playing away, awayScore becomes myScore.
			SetGameResult(matchPlay, mgr.IsUserTeam(matchPlay.awayTeamID));
		}
		else
		{
			SetGameReward(mgr.rewardInfo);
		}
	}

	/// <summary>
	/// Maps levels 1 to 8 to the label used both in the file name and in the row; any other level
	/// gives an empty string, so the file becomes "season_".
	/// </summary>
	public string seasonLevelString
	{
		get
		{
			string levelName = string.Empty;
			switch (seasonLevel)
			{
			case 1: levelName = "스프링 캠프"; break;
			case 2: levelName = "비기너"; break;
			case 3: levelName = "아마추어"; break;
			case 4: levelName = "프로"; break;
			case 5: levelName = "올스타"; break;
			case 6: levelName = "월드 클래스"; break;
			case 7: levelName = "스페셜"; break;
			case 8: levelName = "마스터"; break;
			}
			return levelName;
		}
	}
	string matchResultString { get {
			switch(matchResult)
			{
			case 0:		return "Lose";
			case 1:		return "Win";
			case 2:		return "Draw";
			default:	return string.Empty;
			}
		}
	}
	/// <summary>
	/// Sum of per-match points, e.g. 100 + 20 + 10 + 0 + 5 = 135; it is 0 on the settlement path.
	/// </summary>
	int matchTotal { get { return matchPoint + activePoint + additionPoint + missionPoint + mvpPoint; } }
	/// <summary>
	/// Sum of series rewards; it is 0 on the played-match path, because only one SetGameReward
	/// overload runs per instance.
	/// </summary>
	int seriesTotal { get { return seasonMVP + seasonRank + goldenGlove + playerRecord + seriesMVP + seriesRank; } }
	/// <summary>
	/// Since the constructor fills only one of the two groups, this equals whichever subtotal was
	/// filled.
	/// </summary>
	int total { get { return matchTotal + seriesTotal; } }

	/// <summary>
	/// Splits the home and away result into MY and AI by the user's side, then pulls team-level
	/// batter and pitcher totals from each side's record.
	/// </summary>
	void SetGameResult(Season.MatchPlay matchPlay, bool isUserAwayTeam)
	{
		TeamRecord myTeamRecord = null;
		TeamRecord aiTeamRecord = null;

		if(isUserAwayTeam)
		{
			this.myScore = matchPlay.matchResult.awayScore;
			myTeamRecord = matchPlay.matchResult.awayTeamRecord;
			this.aiScore = matchPlay.matchResult.homeScore;
			aiTeamRecord = matchPlay.matchResult.homeTeamRecord;
		}
		else
		{
			this.myScore = matchPlay.matchResult.homeScore;
			myTeamRecord = matchPlay.matchResult.homeTeamRecord;
			this.aiScore = matchPlay.matchResult.awayScore; 
			aiTeamRecord = matchPlay.matchResult.awayTeamRecord;
		}

		// A missing team record leaves that side's records null, which the stat columns turn into
		// "-".
		if (myTeamRecord != null)
		{
			this.myBatterRec = myTeamRecord.GetTeamBatterRecord();
			this.myPitcherRec = myTeamRecord.GetTeamPitcherRecord();
		}
		if (aiTeamRecord != null)
		{
			this.aiBatterRec = aiTeamRecord.GetTeamBatterRecord();
			this.aiPitcherRec = aiTeamRecord.GetTeamPitcherRecord();
		}
	}

	void SetGameReward(Season.MatchPlay matchPlay)
	{
		Match.GameReward rwd = matchPlay.matchReward;

		this.eventGoldRate = rwd.eventGoldRate;
		this.matchPoint = rwd.matchPoint;
		this.activePoint = rwd.activePoint;
		this.additionPoint = rwd.additionPoint;
		this.missionPoint = rwd.missionPoint;
		this.mvpPoint = rwd.mvpPoint;
	}

	void SetGameReward(Season.RewardInfo rewardInfo)
	{
		Season.ProvidedRewardInfo prwd = rewardInfo.providedRewardInfo;

		this.seasonMVP = prwd.seasonMVP;
		this.seasonRank = prwd.seasonRank;
		this.goldenGlove = prwd.goldenGlove;
		this.playerRecord = prwd.playerRecord;
		this.seriesMVP = prwd.seriesMVP;
		this.seriesRank = prwd.seriesRank;
	}

	/// <summary>
	/// matchType, seasonLevel and matchResult are not reset here because the constructor assigns
	/// them right after this call.
	/// </summary>
	void Clear()
	{
		this.myScore = 0;
		this.myBatterRec = null;
		this.myPitcherRec = null;
		this.aiScore = 0;
		this.aiBatterRec = null;
		this.aiPitcherRec = null;

		this.matchRound = 0;
		this.eventGoldRate = 0;
		this.matchPoint = 0;
		this.activePoint = 0;
		this.additionPoint = 0;
		this.missionPoint = 0;
		this.mvpPoint = 0;
		this.seasonMVP = 0;
		this.seasonRank = 0;
		this.goldenGlove = 0;
		this.playerRecord = 0;
		this.seriesMVP = 0;
		this.seriesRank = 0;
	}

	/// <summary>
	/// Each season level gets its own CSV; MatchLogger prefixes the team name and adds ".csv".
	/// </summary>
	public string GetFileNameString()
	{
		return string.Format("season_{0}", seasonLevelString);
	}

	/// <summary>
	/// Must match GetMatchDataString one for one: 6 plain columns, 15 stats as MY and AI pairs (30
	/// columns), 5 reward columns and 3 totals, 44 in all.
	/// </summary>
	public string GetFieldNameString()
	{
		// The first column goes into the constructor because every Append writes a leading comma.
		StringBuilder sb = new StringBuilder("경기모드");
		Append(sb, "난이도");
		Append(sb, "라운드");
		Append(sb, "경기 결과");
		Append(sb, "점수(MY)");
		Append(sb, "점수(AI)");
		// Writes the stat label twice, each followed by its tag, as label(MY),label(AI).
		Append(sb, PlayerRecord.B_HIT, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_Hit1, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_Hit2, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_Hit3, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_Homerun, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_Balls, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_BallD, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_StealSuccess, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_AVG, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_OBP, "(MY)", "(AI)");
		Append(sb, PlayerRecord.B_SLG, "(MY)", "(AI)");
		Append(sb, PlayerRecord.P_PStrikeOut, "(MY)", "(AI)");
		Append(sb, PlayerRecord.P_ERA, "(MY)", "(AI)");
		Append(sb, PlayerRecord.P_OBA, "(MY)", "(AI)");
		Append(sb, PlayerRecord.P_WHIP, "(MY)", "(AI)");
		Append(sb, PlayerRecord.P_QS, "(MY)", "(AI)");
		Append(sb, "승/패 보상");
		Append(sb, "경기 내용 보상");
		Append(sb, "추가 보상");
		Append(sb, "미션 보상");
		Append(sb, "MVP 보상");
		Append(sb, "matchTotal");
		Append(sb, "seriesTotal");
		Append(sb, "총 획득 골드");
		return sb.ToString();
	}
	public string GetMatchDataString()
	{
		// Same 44-column order as the header, starting with the mode's enum name.
		StringBuilder sb = new StringBuilder(matchType.ToString());
		Append(sb, seasonLevelString);
		Append(sb, matchRound.ToString());
		Append(sb, matchResultString);
		Append(sb, myScore.ToString());
		Append(sb, aiScore.ToString());
		// Each stat writes the MY value, then the AI value; a null record yields "-" for that
		// cell.
		Append(sb, PlayerRecord.B_HIT,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_Hit1,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_Hit2,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_Hit3,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_Homerun,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_Balls,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_BallD,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_StealSuccess, myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_AVG,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_OBP,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.B_SLG,	myBatterRec, aiBatterRec);
		Append(sb, PlayerRecord.P_PStrikeOut, myPitcherRec, aiPitcherRec);
		Append(sb, PlayerRecord.P_ERA,	myPitcherRec, aiPitcherRec);
		Append(sb, PlayerRecord.P_OBA,	myPitcherRec, aiPitcherRec);
		Append(sb, PlayerRecord.P_WHIP,	myPitcherRec, aiPitcherRec);
		Append(sb, PlayerRecord.P_QS,	myPitcherRec, aiPitcherRec);
		Append(sb, matchPoint.ToString());
		Append(sb, activePoint.ToString());
		Append(sb, additionPoint.ToString());
		Append(sb, missionPoint.ToString());
		Append(sb, mvpPoint.ToString());
		Append(sb, matchTotal.ToString());
		Append(sb, seriesTotal.ToString());
		Append(sb, total.ToString());
		return sb.ToString();
	}
}

/// <summary>
/// Snapshot of a versus match taken from the match data manager: team names, lineup overalls,
/// scores, team stat totals and the inning scoreboard.
/// </summary>
public class VersusMatchLogData : MatchLogUtil, IMatchLogData
{
	VersusInfo vsInfo;
	string awayName;
	int		awayTeamOvrP;
	int		awayTeamOvrB;
	int		awayScore;
	BatterRecord	awayBatterRec;
	PitcherRecord	awayPitcherRec;
	string homeName;
	int		homeTeamOvrP;
	int		homeTeamOvrB;
	int		homeScore;
	BatterRecord	homeBatterRec;
	PitcherRecord	homePitcherRec;
	Match.GameScore gameScore;

	/// <summary>
	/// Dereferences mMgr.teamMgr and mMgr.gameResult, so both must be set before the log is built.
	/// </summary>
	public VersusMatchLogData(VersusInfo vsInfo, Match.DataManager mMgr)
	{
		this.vsInfo = vsInfo;
		SetGameInfo(mMgr.teamMgr);
		SetGameResult(mMgr.gameResult);
	}

	string vsModeString { get { return vsInfo.modeType.ToString(); } }
	string playTypeString { get { return vsInfo.playType.ToString(); } }

	void SetGameInfo(Match.TeamManager teamMgr)
	{
		Match.TeamInfo away = teamMgr.GetTeam(FieldType.Away);
		this.awayName = away.teamName;
		// The true argument feeds the P.OVR column and false feeds B.OVR, for each team.
		this.awayTeamOvrP = away.GetLineupTotalOverall(true);
		this.awayTeamOvrB = away.GetLineupTotalOverall(false);

		Match.TeamInfo home = teamMgr.GetTeam(FieldType.Home);
		this.homeName = home.teamName;
		this.homeTeamOvrP = home.GetLineupTotalOverall(true);
		this.homeTeamOvrB = home.GetLineupTotalOverall(false);
	}

	void SetGameResult(Match.GameResult result)
	{
		// result.gameScore is dereferenced, so the game result must carry a scoreboard; the inning
		// cells are later read from this Clone() result.
		this.gameScore = result.gameScore.Clone();
		this.awayScore = result.awayScore;
		this.homeScore = result.homeScore;

		TeamRecord awayTeamRecord = result.awayTeamRecord;
		TeamRecord homeTeamRecord = result.homeTeamRecord;

		// As in the season log, a missing team record leaves that side's records null and its
		// cells "-".
		if (awayTeamRecord != null)
		{
			this.awayBatterRec = awayTeamRecord.GetTeamBatterRecord();
			this.awayPitcherRec = awayTeamRecord.GetTeamPitcherRecord();
		}
		if (homeTeamRecord != null)
		{
			this.homeBatterRec = homeTeamRecord.GetTeamBatterRecord();
			this.homePitcherRec = homeTeamRecord.GetTeamPitcherRecord();

		}
	}

	/// <summary>
	/// One file per versus mode, e.g. modeType X gives versus_X_v01.
	/// </summary>
	public string GetFileNameString()
	{
		return string.Format("versus_{0}_v01", vsModeString);
	}

	/// <summary>
	/// 10 plain columns, 15 stats as away and home pairs (30 columns), then 24 inning columns, 64
	/// in all, matching GetMatchDataString.
	/// </summary>
	public string GetFieldNameString()
	{
		StringBuilder sb = new StringBuilder("대전모드");
		Append(sb, "경기모드");
		Append(sb, "구단명(A)");
		Append(sb, "구단명(H)");
		Append(sb, "P.OVR(A)");
		Append(sb, "P.OVR(H)");
		Append(sb, "B.OVR(A)");
		Append(sb, "B.OVR(H)");
		Append(sb, "점수(A)");
		Append(sb, "점수(H)");
		Append(sb, PlayerRecord.B_HIT, "(A)", "(H)");
		Append(sb, PlayerRecord.B_Hit1, "(A)", "(H)");
		Append(sb, PlayerRecord.B_Hit2, "(A)", "(H)");
		Append(sb, PlayerRecord.B_Hit3, "(A)", "(H)");
		Append(sb, PlayerRecord.B_Homerun, "(A)", "(H)");
		Append(sb, PlayerRecord.B_Balls, "(A)", "(H)");
		Append(sb, PlayerRecord.B_BallD, "(A)", "(H)");
		Append(sb, PlayerRecord.B_StealSuccess, "(A)", "(H)");
		Append(sb, PlayerRecord.B_AVG, "(A)", "(H)");
		Append(sb, PlayerRecord.B_OBP, "(A)", "(H)");
		Append(sb, PlayerRecord.B_SLG, "(A)", "(H)");
		Append(sb, PlayerRecord.P_PStrikeOut, "(A)", "(H)");
		Append(sb, PlayerRecord.P_ERA, "(A)", "(H)");
		Append(sb, PlayerRecord.P_OBA, "(A)", "(H)");
		Append(sb, PlayerRecord.P_WHIP, "(A)", "(H)");
		Append(sb, PlayerRecord.P_QS, "(A)", "(H)");
		// Inning headers for innings 1 to 12, interleaved as 1(A),1(H),2(A),2(H) through 12(H).
		Append(sb, 12, "(A)", "(H)");
		return sb.ToString();
	}
	public string GetMatchDataString()
	{
		StringBuilder sb = new StringBuilder(vsModeString);
		Append(sb, playTypeString);
		Append(sb, awayName);
		Append(sb, homeName);
		Append(sb, awayTeamOvrP.ToString());
		Append(sb, homeTeamOvrP.ToString());
		Append(sb, awayTeamOvrB.ToString());
		Append(sb, homeTeamOvrB.ToString());
		Append(sb, awayScore.ToString());
		Append(sb, homeScore.ToString());
		Append(sb, PlayerRecord.B_HIT,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_Hit1,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_Hit2,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_Hit3,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_Homerun,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_Balls,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_BallD,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_StealSuccess, awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_AVG,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_OBP,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.B_SLG,	awayBatterRec, homeBatterRec);
		Append(sb, PlayerRecord.P_PStrikeOut, awayPitcherRec, homePitcherRec);
		Append(sb, PlayerRecord.P_ERA,	awayPitcherRec, homePitcherRec);
		Append(sb, PlayerRecord.P_OBA,	awayPitcherRec, homePitcherRec);
		Append(sb, PlayerRecord.P_WHIP,	awayPitcherRec, homePitcherRec);
		Append(sb, PlayerRecord.P_QS,	awayPitcherRec, homePitcherRec);
		// Away then home score for each inning from 1 to 12, matching the header's interleave;
		// GetScore is asked for all 12 innings whatever the game length.
		Append(sb, 12, gameScore.awayInningScore, gameScore.homeInningScore);
		return sb.ToString();
	}
}

/// <summary>
/// Shared CSV helpers. Every overload ends in the first one, which writes a comma and then the
/// value, so callers seed the builder with the first column.
/// </summary>
public class MatchLogUtil
{

	/// <summary>
	/// A null builder makes this a no-op. The value and optional suffix are written with no quoting
	/// or escaping.
	/// </summary>
	protected void Append(StringBuilder sb, string strAppend, string strAppendEx = null)
	{
		if (sb == null)
			return;

		sb.Append(",");
		sb.Append(strAppend);
		if (strAppendEx != null)
			sb.Append(strAppendEx);
	}

	/// <summary>
	/// Header label for a stat; types with no case keep "-". The tag is placed right after the
	/// label, with no separator.
	/// </summary>
	protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, string tag)
	{
		string strAppend = "-";
		switch (type)
		{
		case PlayerRecord.B_Game:			strAppend = "경기수";		break;
		case PlayerRecord.B_Bat:			strAppend = "타석";		break;
		case PlayerRecord.B_SacrificeHit:	strAppend = "희생타";	break;
		case PlayerRecord.B_Hit1:			strAppend = "1루타";		break;
		case PlayerRecord.B_Hit2:			strAppend = "2루타";		break;
		case PlayerRecord.B_Hit3:			strAppend = "3루타";		break;
		case PlayerRecord.B_Homerun:		strAppend = "홈런"; 	break;
		case PlayerRecord.B_RBI:			strAppend = "타점";		break;
		case PlayerRecord.B_Runs:			strAppend = "득점"; 	break;
		case PlayerRecord.B_StrikeOut:		strAppend = "삼진";		break;
		case PlayerRecord.B_Balls:			strAppend = "볼넷";		break;
		case PlayerRecord.B_BallD:			strAppend = "사구"; 	break;
		case PlayerRecord.B_StealTry:		strAppend = "도루 시도";	break;
		case PlayerRecord.B_StealSuccess:	strAppend = "도루 성공";	break;
		case PlayerRecord.B_AB:	strAppend = "타수";	break;
		case PlayerRecord.B_HIT:	strAppend = "안타수";	break;
		case PlayerRecord.B_AVG:	strAppend = "타율";	break;
		case PlayerRecord.B_OBP:	strAppend = "출루율";	break;
		case PlayerRecord.B_SLG:	strAppend = "장타율";	break;
		case PlayerRecord.B_OPS:	strAppend = "OPS";	break;

		case PlayerRecord.P_Game:			strAppend = "출장수";	break;
		case PlayerRecord.P_Outs:			strAppend = "아웃카운트";	break;
		case PlayerRecord.P_Win:			strAppend = "승리";	break;
		case PlayerRecord.P_Lose:			strAppend = "패배"; 	break;
		case PlayerRecord.P_Hold:			strAppend = "홀드"; 	break;
		case PlayerRecord.P_Save:			strAppend = "세이브";	break;
		case PlayerRecord.P_OpponentBat:	strAppend = "상대타석";	break;
		case PlayerRecord.P_SacrificeHit:	strAppend = "희생타";	break;
		case PlayerRecord.P_PHit:			strAppend = "피안타";	break;
		case PlayerRecord.P_PHomerun:		strAppend = "피홈런";	break;
		case PlayerRecord.P_PRuns:			strAppend = "자책점";	break;
		case PlayerRecord.P_PStrikeOut:		strAppend = "탈삼진";	break;
		case PlayerRecord.P_Balls:			strAppend = "볼넷"; 	break;
		case PlayerRecord.P_BallD:			strAppend = "사구"; 	break;
		case PlayerRecord.P_QS:				strAppend = "QS";	break;
		case PlayerRecord.P_CG:				strAppend = "완투"; 	break;
		case PlayerRecord.P_SHO:			strAppend = "완봉"; 	break;
		case PlayerRecord.P_Inning:			strAppend = "이닝수";	break;
		case PlayerRecord.P_BSD:			strAppend = "사사구";	break;
		case PlayerRecord.P_ERA:			strAppend = "방어율";	break;
		case PlayerRecord.P_OBA:			strAppend = "피안타율";	break;
		case PlayerRecord.P_WHIP:			strAppend = "WHIP";	break;
		}
		Append(sb, strAppend, tag);
	}
	/// <summary>
	/// Value cell for a stat. A null record, a record whose cast fails, or a stat from the other
	/// family (e.g. P_ERA with a batter record) all leave "-".
	/// </summary>
	protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, IRecord record)
	{
		string strAppend = "-";
		if (record != null)
		{
			switch (record.recordType)
			{
			case RecordType.Batter:
			{
				BatterRecord batRec = record as BatterRecord;
				if (batRec == null)	break;
				switch (type)
				{
				case PlayerRecord.B_Game:			strAppend = batRec.GetRecord(BatterRecord.Type.Game).ToString();	break;
				case PlayerRecord.B_Bat:			strAppend = batRec.GetRecord(BatterRecord.Type.Bat).ToString();		break;
				case PlayerRecord.B_SacrificeHit:	strAppend = batRec.GetRecord(BatterRecord.Type.SacrificeHit).ToString();	break;
				case PlayerRecord.B_Hit1:			strAppend = batRec.GetRecord(BatterRecord.Type.Hit1).ToString();			break;
				case PlayerRecord.B_Hit2:			strAppend = batRec.GetRecord(BatterRecord.Type.Hit2).ToString();			break;
				case PlayerRecord.B_Hit3:			strAppend = batRec.GetRecord(BatterRecord.Type.Hit3).ToString();			break;
				case PlayerRecord.B_Homerun:		strAppend = batRec.GetRecord(BatterRecord.Type.Homerun).ToString(); 		break;
				case PlayerRecord.B_RBI:			strAppend = batRec.GetRecord(BatterRecord.Type.RBI).ToString();		break;
				case PlayerRecord.B_Runs:			strAppend = batRec.GetRecord(BatterRecord.Type.Runs).ToString(); 		break;
				case PlayerRecord.B_StrikeOut:		strAppend = batRec.GetRecord(BatterRecord.Type.StrikeOut).ToString();		break;
				case PlayerRecord.B_Balls:			strAppend = batRec.GetRecord(BatterRecord.Type.Balls).ToString();			break;
				case PlayerRecord.B_BallD:			strAppend = batRec.GetRecord(BatterRecord.Type.BallD).ToString(); 		break;
				case PlayerRecord.B_StealTry:		strAppend = batRec.GetRecord(BatterRecord.Type.StealTry).ToString();		break;
				case PlayerRecord.B_StealSuccess:	strAppend = batRec.GetRecord(BatterRecord.Type.StealSuccess).ToString();	break;
				case PlayerRecord.B_AB:	strAppend = batRec.AB.ToString();	break;
				case PlayerRecord.B_HIT:	strAppend = batRec.HIT.ToString();	break;
				// Batting rates use three decimals; ERA and WHIP below use two and OBA uses three.
				case PlayerRecord.B_AVG:	strAppend = batRec.AVG.ToString( "0.000" );	break;
				case PlayerRecord.B_OBP:	strAppend = batRec.OBP.ToString( "0.000" );	break;
				case PlayerRecord.B_SLG:	strAppend = batRec.SLG.ToString( "0.000" );	break;
				case PlayerRecord.B_OPS:	strAppend = batRec.OPS.ToString( "0.000" );	break;
				}
				break;
			}
			case RecordType.Pitcher:
			{
				PitcherRecord pitRec = record as PitcherRecord;
				if (pitRec == null)	break;
				switch (type)
				{
				case PlayerRecord.P_Game:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Game).ToString();			break;
				case PlayerRecord.P_Outs:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Outs).ToString();			break;
				case PlayerRecord.P_Win:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Win).ToString();			break;
				case PlayerRecord.P_Lose:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Lose).ToString(); 		break;
				case PlayerRecord.P_Hold:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Hold).ToString(); 		break;
				case PlayerRecord.P_Save:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Save).ToString();			break;
				case PlayerRecord.P_OpponentBat:	strAppend = pitRec.GetRecord(PitcherRecord.Type.OpponentBat).ToString();	break;
				case PlayerRecord.P_SacrificeHit:	strAppend = pitRec.GetRecord(PitcherRecord.Type.SacrificeHit).ToString();	break;
				case PlayerRecord.P_PHit:			strAppend = pitRec.GetRecord(PitcherRecord.Type.PHit).ToString(); 		break;
				case PlayerRecord.P_PHomerun:		strAppend = pitRec.GetRecord(PitcherRecord.Type.PHomerun).ToString(); 	break;
				case PlayerRecord.P_PRuns:			strAppend = pitRec.GetRecord(PitcherRecord.Type.PRuns).ToString();		break;
				case PlayerRecord.P_PStrikeOut:		strAppend = pitRec.GetRecord(PitcherRecord.Type.PStrikeOut).ToString();	break;
				case PlayerRecord.P_Balls:			strAppend = pitRec.GetRecord(PitcherRecord.Type.Balls).ToString(); 		break;
				case PlayerRecord.P_BallD:			strAppend = pitRec.GetRecord(PitcherRecord.Type.BallD).ToString();		break;
				case PlayerRecord.P_QS:				strAppend = pitRec.GetRecord(PitcherRecord.Type.QS).ToString();	 		break;
				case PlayerRecord.P_CG:				strAppend = pitRec.GetRecord(PitcherRecord.Type.CG).ToString();	 		break;
				case PlayerRecord.P_SHO:			strAppend = pitRec.GetRecord(PitcherRecord.Type.SHO).ToString(); 			break;
				// Innings come as the record's own string rather than a number.
				case PlayerRecord.P_Inning:			strAppend = pitRec.InningString; 	break;
				case PlayerRecord.P_BSD:			strAppend = pitRec.BSD.ToString();	break;
				case PlayerRecord.P_ERA:			strAppend = pitRec.ERA.ToString("0.00");	break;
				case PlayerRecord.P_OBA:			strAppend = pitRec.OBA.ToString("0.000");	break;
				case PlayerRecord.P_WHIP:			strAppend = pitRec.WHIP.ToString("0.00");	break;
				}
				break;
			}
			}
		}
		Append(sb, strAppend);
	}
	/// <summary>
	/// Header pair: the same label tagged once per team, team1 first.
	/// </summary>
	protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, string tag_team1, string tag_team2)
	{
		Append(sb, type, tag_team1);
		Append(sb, type, tag_team2);
	}
	/// <summary>
	/// Data pair in the same team order as the header pair, so the two methods must be called with
	/// matching sides.
	/// </summary>
	protected void Append(StringBuilder sb, UnitEnum.PlayerRecord type, IRecord rec_team1, IRecord rec_team2)
	{
		Append(sb, type, rec_team1);
		Append(sb, type, rec_team2);
	}
	/// <summary>
	/// Single-team inning headers, e.g. maxInning 3 with "(A)" gives ,1(A),2(A),3(A).
	/// </summary>
	protected void Append(StringBuilder sb, int maxInning, string tag)
	{
		for (int i = 1; i <= maxInning; ++i)
		{
			Append(sb, i.ToString(), tag);
		}
	}
	/// <summary>
	/// Single-team inning scores, inning 1 through maxInning.
	/// </summary>
	protected void Append(StringBuilder sb, int maxInning, Match.ScoreBoard score)
	{
		for (int i = 1; i <= maxInning; ++i)
		{
			Append(sb, score.GetScore(i).ToString());
		}
	}
	/// <summary>
	/// Interleaved headers: for each inning, team1's tag and then team2's.
	/// </summary>
	protected void Append(StringBuilder sb, int maxInning, string tag_team1, string tag_team2)
	{
		for (int i = 1; i <= maxInning; ++i)
		{
			Append(sb, i.ToString(), tag_team1);
			Append(sb, i.ToString(), tag_team2);
		}
	}
	/// <summary>
	/// Interleaved scores in the same order as the header overload above.
	/// </summary>
	protected void Append(StringBuilder sb, int maxInning, Match.ScoreBoard score_team1, Match.ScoreBoard score_team2)
	{
		for (int i = 1; i <= maxInning; ++i)
		{
			Append(sb, score_team1.GetScore(i).ToString());
			Append(sb, score_team2.GetScore(i).ToString());
		}
	}
}

/// <summary>
/// Singleton that turns IMatchLogData objects into CSV lines on disk.
/// </summary>
public class MatchLogger : Singleton<MatchLogger>
{
	/// <summary>
	/// Relative default folder, so it resolves against the process's current directory.
	/// </summary>
	string defFilePath { get { return "[ExportFiles]/[MatchLog]"; } }

	/// <summary>
	/// Creates the folder if needed and builds "&lt;folder&gt;/&lt;team&gt;_&lt;name&gt;.csv", e.g.
	/// "logs", "TeamA", "season_X" gives logs/TeamA_season_X.csv.
	/// </summary>
	string GetFullPath(string filePath, string fileName)
	{
		if (string.IsNullOrEmpty(filePath))
		{
			filePath = defFilePath;
		}
		DirectoryInfo dir = new DirectoryInfo(filePath);
		if (!dir.Exists)
		{
			dir.Create();
		}


		string userTeamName = Singleton<UserBase>.Inst.TeamName;
		// Without a team name, all logs go to files prefixed "NonUser".
		if (string.IsNullOrEmpty(userTeamName))
		{
			userTeamName = "NonUser";
		}

		return string.Format("{0}/{1}_{2}.csv", filePath, userTeamName, fileName);
	}

	bool OutputFile(IMatchLogData data, string filePath = null)
	{
		if (data == null)
			return false;

		
		FileInfo fileInfo = new FileInfo(GetFullPath(filePath, data.GetFileNameString()));
		// The header goes in only when the file does not exist yet; an existing file keeps its
		// first header even if the column layout changes.
		if (!fileInfo.Exists)
		{
			// The stream from CreateText is rewrapped in a UTF-8 writer, which writes a byte-order
			// mark; disposing it closes the stream before AppendText reopens the file.
			using (StreamWriter sw = new StreamWriter(fileInfo.CreateText().BaseStream, Encoding.UTF8))
			{
				sw.WriteLine(data.GetFieldNameString());
			}
		}

		// Each call appends exactly one data row after whatever is already in the file.
		using (StreamWriter sw = fileInfo.AppendText())
		{
			sw.WriteLine(data.GetMatchDataString());
		}

		return true;
	}

	/// <summary>
	/// Static entry point. The bool from OutputFile is discarded, so null data is silently skipped,
	/// and IO exceptions from creating the folder or file reach the caller.
	/// </summary>
	public static void Output(IMatchLogData data, string filePath = null)
	{
		Singleton<MatchLogger>.Inst.OutputFile(data, filePath);
	}
}
