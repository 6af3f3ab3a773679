using System.Collections.Generic;
using UnityEngine;
using Season;

/// <summary>
/// State of the running season: the season info (year, level, series, round), the teams and
/// their ranking, the schedules of the pennant race and the post-season, the match being played,
/// the play options chosen for it, the missions, rewards and the homerun derby and all-star data.
/// The protocol fills it from the server replies and the season screens read it.
/// </summary>
public class SeasonManager : Singleton<SeasonManager>
{
	public IConfig config { get; private set; }
	public SeasonInfo seasonInfo { get; private set; }
	public SeasonStatus status { get; private set; }

	public Match.DataManager matchDataMgr { get; private set; }
	public Season.TeamManager teamMgr { get; private set; }
	public TeamRanking teamRanking { get; private set; }
	public CreateInfo createInfo { get; private set; }
	public SeasonLobbyInfo lobbyInfo { get; private set; }

	public PennantRace pennantRace { get; private set; }
	public PostSeason postSeason { get; private set; }
	public MatchMission matchMission { get; private set; }
	public MissionManager missionMgr { get; private set; }
	public PlayerAwardManager playerAwardMgr { get; private set; }
	public PlayerRecRanking playerRecRanking { get; private set; }
	public HRDerbyManager hrDerbyMgr { get; private set; }
	public HomerunRankers homerunRankers { get; private set; }
	public AllStarFactory asFactory { get; private set; }
	public ResumeInfo resumeInfo { get; private set; }
	public Season.RewardInfo rewardInfo { get; private set; }

	// play options of the next match
	public int playRoster { get; private set; }
	public Match.PlayType playType { get; private set; }
	public Match.PlayStyle playStyle { get; private set; }
	public bool playQuick { get; private set; }
	public int passInning { get; private set; }
	public int quickCount { get; private set; }
	public int simulCount { get; private set; } = 1;   // the simulation slider starts at one game
	public int autoPlayCount { get; private set; }
	public bool isOpenRoster { get; set; }

	public int userAllStarTeamID { get; private set; }
	public bool isPlayBreakTime { get; private set; }

	// season info shortcuts
	public SeasonSetInfo seasonSetInfo { get { return seasonInfo.setInfo; } }
	public int seasonYear { get { return seasonInfo.seasonYear; } }
	public int seasonLevel { get { return seasonInfo.seasonLevel; } }
	public int userTeamID { get { return seasonInfo.userTeamID; } }
	public SeasonSeries seriesType { get { return seasonInfo.seriesType; } }
	public int roundNumber { get { return seasonInfo.roundNumber; } }
	public bool isValid { get { return seasonInfo.isValid; } }
	public bool isEvent { get { return seasonInfo.isEventSeason; } }
	public bool isPennantRace { get { return seasonInfo.isPennantRace; } }
	public bool isQuickPlay { get { return playQuick; } }
	public bool isPlayHRDerby { get { return 0 < seasonInfo.hrDerbyIndex; } }
	public bool isValidHRDerby { get { return isPlayHRDerby && hrDerbyMgr.isValid; } }
	public bool isPlayAllStar { get { return 0 < seasonInfo.allStarIndex; } }

	public Season.Team userTeam { get { return teamMgr.FindTeam(userTeamID); } }
	public int userTeamLeague { get { Season.Team t = userTeam; return (t != null) ? t.league : 0; } }

	//=================================================================================//
	public void Initialize(IConfig cfgSeason)
	{
		config = cfgSeason;
		seasonInfo = new SeasonInfo();
		matchDataMgr = new Match.DataManager(Match.GameMode.Season);
		teamMgr = new Season.TeamManager(32);
		teamRanking = new TeamRanking(32);
		createInfo = new CreateInfo();
		lobbyInfo = new SeasonLobbyInfo();
		pennantRace = new PennantRace();
		postSeason = new PostSeason();
		matchMission = new MatchMission();
		missionMgr = new MissionManager();
		playerAwardMgr = new PlayerAwardManager();
		playerRecRanking = new PlayerRecRanking();
		playerRecRanking.Init(5);
		hrDerbyMgr = new HRDerbyManager();
		homerunRankers = new HomerunRankers();
		asFactory = new AllStarFactory();
		resumeInfo = new ResumeInfo();
		rewardInfo = new Season.RewardInfo();

		playType = Match.PlayType.Play;
		passInning = 1;
		status = SeasonStatus.None;
	}

	/// <summary>
	/// Reads back the play options saved on this device.
	/// </summary>
	public void RegLoad()
	{
		playRoster = PlayerPrefs.GetInt("SEASON_PLAY_ROSTER", Roster.defRosterNo);
		playType = (Match.PlayType)PlayerPrefs.GetInt("SEASON_PLAY_TYPE", (int)Match.PlayType.Play);
		playStyle = (Match.PlayStyle)PlayerPrefs.GetInt("SEASON_PLAY_STYLE", 0);
		playQuick = PlayerPrefs.GetInt("SEASON_PLAY_QUICK", 0) == 1;
		passInning = Mathf.Max(1, PlayerPrefs.GetInt("SEASON_PASS_INNING", 1));
	}

	void RegSave()
	{
		PlayerPrefs.SetInt("SEASON_PLAY_ROSTER", playRoster);
		PlayerPrefs.SetInt("SEASON_PLAY_TYPE", (int)playType);
		PlayerPrefs.SetInt("SEASON_PLAY_STYLE", (int)playStyle);
		PlayerPrefs.SetInt("SEASON_PLAY_QUICK", playQuick ? 1 : 0);
		PlayerPrefs.SetInt("SEASON_PASS_INNING", passInning);
		PlayerPrefs.Save();
	}

	public void Destroy()
	{
		Cleanup();
		matchDataMgr = null;
	}

	/// <summary>
	/// Forgets the running season (teams, schedules, match data); the play options stay.
	/// </summary>
	public void Cleanup()
	{
		if (seasonInfo != null) seasonInfo.Clear();
		if (teamMgr != null) teamMgr.Clear();
		if (teamRanking != null) teamRanking.Clear();
		if (pennantRace != null) pennantRace.Clear();
		if (postSeason != null) postSeason.Clear();
		if (playerRecRanking != null) playerRecRanking.ClearPlayerRecRanking();
		if (resumeInfo != null) resumeInfo.Clear();
		if (rewardInfo != null) rewardInfo.Clear();
		if (asFactory != null) asFactory.Clear();
		missionMgr = new MissionManager();
		userAllStarTeamID = 0;
		isPlayBreakTime = false;
		status = SeasonStatus.None;
	}

	public void OnStatus(SeasonStatus st)
	{
		status = st;
	}

	//=================================================================================//
	// season state from the server
	public void Start(int year, int level, int teamID, int eventIndex, bool isNew)
	{
		if (isNew) Cleanup();
		seasonInfo.Start(new SeasonSetInfo(year, level, teamID, eventIndex));
		BuildTeams();
		BuildPennantSchedule();
		status = SeasonStatus.Playing;
	}

	/// <summary>
	/// The teams of the season level from the season spec table; the season team the user picked
	/// is played as the user's own team.
	/// </summary>
	void BuildTeams()
	{
		teamMgr.Clear();
		teamRanking.Clear();
		SeasonSpecData spec = SeasonSpecTBL.GetData(seasonLevel);
		if (spec == null) return;
		for (int i = 0; i < spec.teams.Count; ++i)
		{
			bool isUser = spec.teams[i] == seasonInfo.seasonTeamID;
			int tID = isUser ? userTeamID : spec.teams[i];
			TeamGroupData group = Manage.Utility.GetTeamGroupData(Manage.Utility.GetTeamNoFromTeamID(spec.teams[i]));
			int league = (group != null) ? group.teamLeague : 0;
			Season.Team team = new Season.Team(tID, i, league, (group != null) ? group.teamDivision : 0, isUser);
			teamMgr.AddTeam(team);
			teamRanking.Add(team.rankInfo);
		}
	}

	/// <summary>
	/// The pennant race schedule of the season level from the schedule table.
	/// </summary>
	void BuildPennantSchedule()
	{
		pennantRace.Clear();
		List<SeasonScheduleData> schedule = SeasonScheduleTBL.GetSchedule(seasonLevel);
		if (schedule == null) return;
		foreach (SeasonScheduleData s in schedule)
			pennantRace.matchSchedule.AddMatch(s.round, ConvertToUserTeamID(s.awayTeamID), ConvertToUserTeamID(s.homeTeamID));
	}

	public void Reset(SeasonSeries type, int round, SeasonMatchStatus matchStatus)
	{
		seasonInfo.Reset(type, round, matchStatus);
	}

	public void Next(SeasonSeries type, int round, bool isReset)
	{
		if (isReset) seasonInfo.Reset(type, round, SeasonMatchStatus.Waiting);
		else seasonInfo.Next(type, round);
	}

	/// <summary>
	/// Streak counts of the user team from the season info reply.
	/// </summary>
	public void Result(int consecutiveWin, int consecutiveNoWin, bool isDraw)
	{
		winContinue = consecutiveWin;
		noWinContinue = consecutiveNoWin;
		isDrawContinue = isDraw;
	}

	public int winContinue { get; private set; }
	public int noWinContinue { get; private set; }
	public bool isDrawContinue { get; private set; }

	/// <summary>
	/// Result of the user's last match (0 lose, 1 win, 2 draw as the server sends it).
	/// </summary>
	public void Result(byte playResult)
	{
		seasonInfo.OnMatchStatus(SeasonMatchStatus.Ending);
		MatchPlay play = GetUserMatchPlay();
		if (play != null && play.matchInfo != null && !play.matchInfo.isMatchEnd)
			play.matchInfo.Result(matchDataMgr.gameResult.awayScore, matchDataMgr.gameResult.homeScore);
	}

	public void SetHRDerby(int index) { seasonInfo.SetHRDerby(index); }
	public void SetAllStar(int index) { seasonInfo.SetAllStar(index); }
	public void SetActionPoint(int point) { seasonInfo.SetActionPoint(point); }
	public void SetEventTime(int remainSeconds) { seasonInfo.SetEventTime(remainSeconds); }
	public void SetUserAllStarTeamID(int teamID) { userAllStarTeamID = teamID; }

	public bool IsUserTeam(int teamID) { return seasonInfo.IsUserTeam(teamID); }
	public int ConvertToUserTeamID(int teamID) { return seasonInfo.ConvertToUserTeamID(teamID); }
	public int ConvertToSeasonTeamID(int teamID) { return seasonInfo.ConvertToSeasonTeamID(teamID); }

	//=================================================================================//
	// play options
	public void ApplyPlayRoster(int roster) { playRoster = roster; RegSave(); }

	public void ApplyPlayType(Match.PlayType type, Match.PlayStyle style, bool quick, bool save = true)
	{
		playType = type;
		playStyle = style;
		playQuick = quick;
		if (save) RegSave();
	}

	public void ApplyPassInning(int inning) { passInning = Mathf.Max(1, inning); RegSave(); }
	public void ApplyQuickCount(int count) { quickCount = Mathf.Max(0, count); autoPlayCount = quickCount; }
	public void ApplySimulCount(int count) { simulCount = Mathf.Max(0, count); autoPlayCount = simulCount; }

	public void OnPlayBreakTime(bool play) { isPlayBreakTime = play; }

	//=================================================================================//
	// matches
	public MatchPlaying GetMatchPlaying()
	{
		return isPennantRace ? pennantRace.matchPlaying : postSeason.matchPlaying;
	}

	public MatchPlay GetUserMatchPlay()
	{
		MatchPlaying playing = GetMatchPlaying();
		return (playing != null) ? playing.FindUserMatch() : null;
	}

	/// <summary>
	/// The user's match count in the pennant race, this round included.
	/// </summary>
	public int GetUserMatchNo()
	{
		Season.Team team = userTeam;
		return (team != null ? team.gameCount : 0) + 1;
	}

	public uint GetMatchPlayNo()
	{
		return (uint)(((int)seriesType + 1) * 1000 + roundNumber);
	}

	/// <summary>
	/// The round's user match is up (the main screen applies it on entering); the match itself is
	/// marked as playing when the server starts it (SeasonScene.OnMatchStart), so a match not yet
	/// begun stays waiting and opens the play selection.
	/// </summary>
	public void ApplyMatchStart()
	{
		// The two teams of the user's match, as the play scene and the start request read them.
		MatchPlay play = GetUserMatchPlay();
		if (play != null)
		{
			bool userHome = IsUserTeam(play.homeTeamID);
			matchDataMgr.Initialize();
			matchDataMgr.SetPlayRoster(playRoster);
			TeamFactory.BuildSeasonMyTeam(matchDataMgr, userHome ? FieldType.Home : FieldType.Away, userHome ? play.homeTeamID : play.awayTeamID, 0, true);
			TeamFactory.BuildSeasonAITeam(matchDataMgr, userHome ? FieldType.Away : FieldType.Home, userHome ? play.awayTeamID : play.homeTeamID, 0, seasonLevel, Season.Utility.GetSeasonDifficultEnchant(seasonLevel), false);
		}
		status = SeasonStatus.MatchStart;
		if (0 < autoPlayCount) --autoPlayCount;
	}

	/// <summary>
	/// The ranking is rebuilt from the team records after a round.
	/// </summary>
	public bool ApplyRoundResult()
	{
		if (isPennantRace)
		{
			teamRanking.ApplyRanking();
			teamRanking.ApplyGameBehind();
		}
		RefreshPlayerRecRanking();
		return true;
	}

	/// <summary>
	/// The round is over. With isNext the user has played his match: its result is taken from the
	/// match data; the round's other matches (all of them in a break or a series the user is not in)
	/// are simulated, so every match of the round has its result to report. In the post-season the
	/// results go to the series' schedule. isRandom is passed on from the finish screen and does
	/// not change it.
	/// </summary>
	public bool ApplyRoundFinish(bool isNext, bool isRandom = false)
	{
		seasonInfo.OnMatchStatus(SeasonMatchStatus.Waiting);
		status = SeasonStatus.MatchFinish;
		MatchPlaying playing = GetMatchPlaying();
		foreach (MatchPlay play in playing.roundMatches)
		{
			if (play.IsExitsResult()) continue;
			if (!play.isUserMatch || !isNext) SimulateMatch(play);
			else
			{
				play.SetTeams(matchDataMgr.teamMgr.awayTeam, matchDataMgr.teamMgr.homeTeam);
				matchDataMgr.gameResult.CopyTo(play.matchResult);
			}
			// the players' lines of the match go to their teams' season records (the ranking's source)
			foreach (TeamRecord rec in new TeamRecord[] { play.matchResult.awayTeamRecord, play.matchResult.homeTeamRecord })
			{
				Season.Team team = (rec == null) ? null : teamMgr.FindTeam(rec.teamID);
				if (team != null) (isPennantRace ? team.recordInfo : team.recordInfoPS).ApplyGameRecord(rec, team.isUserTeam);
			}
			if (isPennantRace || !play.IsExitsResult()) continue;
			play.matchInfo.Result(play.matchResult.awayScore, play.matchResult.homeScore);
			play.matchInfo.ResultEx(play.matchResult.awayPitcherUID, play.matchResult.homePitcherUID);
		}
		return playing.IsRoundEnd();
	}

	/// <summary>
	/// A match of two AI teams is played through by the match simulator, as the user's quick match
	/// is; the starters go round the teams' rotations by the games they have played.
	/// </summary>
	bool SimulateMatch(MatchPlay play)
	{
		Match.DataManager data = new Match.DataManager(Match.GameMode.Season);
		data.Initialize();
		data.SetPlayType(Match.PlayType.Simul);
		data.setInfo.gameNo = (int)GetMatchPlayNo();
		data.setInfo.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonLevel);
		data.setInfo.gameInning = Season.Utility.gamePlayInning;
		data.setInfo.stadiumID = Season.Utility.GetSeasonMatchStadiumID(play.homeTeamID, null);
		data.setInfo.isWithDH = Manage.Utility.IsWithDHFromTeamID(play.homeTeamID);
		int enchant = Season.Utility.GetSeasonDifficultEnchant(seasonLevel);
		if (!TeamFactory.BuildSeasonAITeam(data, FieldType.Away, play.awayTeamID, RotationStarter(play.awayTeamID, data.isWithDH), seasonLevel, enchant)
			|| !TeamFactory.BuildSeasonAITeam(data, FieldType.Home, play.homeTeamID, RotationStarter(play.homeTeamID, data.isWithDH), seasonLevel, enchant))
			return false;
		if (!Match.Instance.Initialize(data, null, true)) { Match.Instance.Destroy(); return false; }
		Match.Instance.Loading();
		Match.Instance.matchSimulator.Start();
		Match.Instance.Destroy();
		play.SetTeams(data.teamMgr.awayTeam, data.teamMgr.homeTeam);
		data.gameResult.CopyTo(play.matchResult);
		// the players' lines of the AI teams go to the league records (N_SEASON_MATCHEND)
		foreach (TeamRecord rec in new TeamRecord[] { play.matchResult.awayTeamRecord, play.matchResult.homeTeamRecord })
		{
			if (rec == null) continue;
			foreach (BatterRecord b in rec.batterRecords) GetMatchPlaying().AddAIRecord(b);
			foreach (PitcherRecord p in rec.pitcherRecords) GetMatchPlaying().AddAIRecord(p);
		}
		return play.IsExitsResult();
	}

	int RotationStarter(int teamID, bool isWithDH)
	{
		SeasonTeamLineupData lineup = SeasonTeamLineupTBL.GetData(teamID, isWithDH);
		Season.Team team = teamMgr.FindTeam(teamID);
		if (lineup == null) return 0;
		List<int> starters = new List<int>();
		for (int i = 0; i < lineup.startingPitcher.Length; ++i) if (0 < lineup.startingPitcher[i]) starters.Add(i);
		return starters.Count == 0 ? 0 : starters[(team != null ? team.gameCount : 0) % starters.Count];
	}

	public bool ApplyNextRound()
	{
		if (isPennantRace) return pennantRace.ApplyNextRound(this);
		return postSeason.ApplyNextRound(this);
	}

	public bool ApplyNextSeries(SeasonSeries type)
	{
		return postSeason.ApplyNextSeries(this, type);
	}

	public bool ApplyPostSeason()
	{
		return postSeason.Build(this);
	}

	public bool ApplyAllStarTeams()
	{
		return asFactory.Build(this);
	}

	public void RefreshPlayerRecRanking()
	{
		playerRecRanking.RefreshPlayerRecRanking(userTeamID, true);
	}

	public bool RefreshAwardPlayers(bool isFinal)
	{
		return playerAwardMgr.GatherAwardPlayers(this, isFinal);
	}

	//=================================================================================//
	// homerun derby
	public bool ApplyHomerunDerby()
	{
		return hrDerbyMgr.Build(this);
	}

	public bool ApplyHomerunRankers()
	{
		return homerunRankers.Build(this);
	}

	public void ClearHomerunDerby()
	{
		hrDerbyMgr.Clear();
		seasonInfo.SetHRDerby(0);
	}
}
