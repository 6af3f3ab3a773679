using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the season mode. It owns the protocol handler, the sub-scene manager and
/// the scene UI, and asks the server for the season state on start.
/// </summary>
public class SeasonScene : MonoBehaviour, IScene
{
	public SeasonSceneProtocol sceneProtocol { get; private set; }
	public SeasonSceneManager sceneMgr { get; private set; }
	public SeasonSceneUI sceneUI { get; private set; }

	public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }
		if (sceneUI != null) { sceneUI = null; MainUI.CleanUIs(); }
	}

	void Update()
	{
		if (sceneMgr != null) sceneMgr.Update();
	}

	bool Initialize()
	{
		sceneProtocol = new SeasonSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new SeasonSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<SeasonSceneUI>(UI.SeasonScene, new UIResc("Season/SeasonSceneUI"));

		MainTopUI.Active();

		// Back from a match played in the play scene the round is finished; otherwise the season
		// state decides the first sub-scene (load, create or main).
		switch (seasonMgr.status)
		{
			case SeasonStatus.MatchFinish: sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true); break;
			case SeasonStatus.HRDerbyFinish: sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish, true); break;
			default: sceneProtocol.OnSend_R_SEASON_INFO(); break;
		}
		return true;
	}

	public bool OnBack()
	{
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		return sceneMgr != null;
	}

	/// <summary>
	/// Sets up the next round and shows the season main screen; without force, a season that is not
	/// loaded is asked for again.
	/// </summary>
	public void OnNextRound(bool force)
	{
		if (sceneProtocol == null) return;
		if (!force && !seasonMgr.isValid) { sceneProtocol.OnSend_R_SEASON_INFO(); return; }
		if (!seasonMgr.isPennantRace && !OnPostSeasonRound(force)) return;
		if (force)
		{
			// After a match or a break the pennant is loaded again, as on entering the season: the
			// server's answer brings the day's derby or all-star game and the standings.
			seasonMgr.OnStatus(SeasonStatus.Load_Info);
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
			return;
		}
		// The round is set up from the schedule the client holds; the results so far are asked for
		// when the person opens the schedule (SeasonMainScene.OnSeasonProgressInfo).
		if (seasonMgr.ApplyNextRound()) seasonMgr.OnStatus(SeasonStatus.Playing);
		if (sceneMgr != null) sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, force);
	}

	/// <summary>
	/// The post-season goes by the server's state: after a match or a simulated series the season
	/// is loaded again (its info, then the bracket). With the bracket in hand, a series the user's
	/// team is not in is simulated here and reported; once the user's series is over (lost, or the
	/// final played) the rest of the post-season is finished (SeasonFinish). True when the user's
	/// next match is up.
	/// </summary>
	bool OnPostSeasonRound(bool reload)
	{
		if (reload)
		{
			seasonMgr.OnStatus(SeasonStatus.Load_Info);
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
			return false;
		}
		SeasonSeries type = seasonMgr.seriesType;
		Season.PostSeasonSchedule schedule = seasonMgr.postSeason.FindSchedule(type);
		if (schedule != null && !schedule.isUserMatch && !schedule.isSeriesEnding)
		{
			for (int round = 0; !schedule.isSeriesEnding; )
			{
				seasonMgr.Reset(type, round++, SeasonMatchStatus.Waiting);
				if (!seasonMgr.ApplyNextRound() || !seasonMgr.ApplyRoundFinish(false)) break;
			}
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(type, 0);
			return false;
		}
		if (schedule != null && !schedule.isSeriesEnding) return true;
		// the final's rank: won (PostSeason_S) or runner-up (SeriesResult)
		if (type == SeasonSeries.PostSeason_S && schedule != null)
			seasonMgr.seasonInfo.Result((int)(seasonMgr.IsUserTeam(schedule.GetTeamIDByResult(1)) ? SeasonSeries.PostSeason_S : SeasonSeries.SeriesResult));
		sceneMgr.ChangeState(SeasonSubScene.Type.SeasonFinish, true);
		return false;
	}

	/// <summary>
	/// Shows the other matches of the round that has just been played.
	/// </summary>
	public void OnOpenMatchesResultBox()
	{
		Season.MatchPlaying matchPlaying = seasonMgr.GetMatchPlaying();
		if (matchPlaying == null) return;

		List<SeasonMatchOtherRecordBoxUI.Result> lResult = new List<SeasonMatchOtherRecordBoxUI.Result>();
		foreach (Season.MatchPlay mp in matchPlaying.roundMatches)
		{
			if (mp.isUserMatch || !mp.IsExitsResult()) continue;
			SeasonMatchOtherRecordBoxUI.Result result = new SeasonMatchOtherRecordBoxUI.Result();
			result.awayTeamNo = Manage.Utility.GetTeamNoFromTeamID(mp.awayTeamID);
			result.homeTeamNo = Manage.Utility.GetTeamNoFromTeamID(mp.homeTeamID);
			result.awayScore = mp.matchResult.awayScore;
			result.homeScore = mp.matchResult.homeScore;
			result.winPitcherID = mp.matchResult.winPitcherUID;
			result.losePitcherID = mp.matchResult.losePitcherUID;
			lResult.Add(result);
		}
		if (lResult.Count > 0) SeasonMatchOtherRecordBoxUI.Open(lResult, seasonMgr.roundNumber);
	}

	public void OnSendPlayerRecharter(List<int> uIDs)
	{
		if (sceneProtocol != null) sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}
	/// <summary>
	/// The match is played in the play scene, or a quick play is simulated at once (as the club
	/// occupy match does); either way the round is then finished and its result reported.
	/// </summary>
	public void OnMatchStart()
	{
		seasonMgr.seasonInfo.OnMatchStatus(SeasonMatchStatus.Playing);
		if (seasonMgr.matchDataMgr.isQuickPlay)
		{
			GameData.OnMatchMode(Match.GameMode.Season);
			MessageUI.Active(970740, 2f, true, false, () => { if (sceneMgr != null) sceneMgr.ChangeState(SeasonSubScene.Type.MatchSimul, true); }, true);
			return;
		}
		Singleton<AppScene>.Inst.ChangeSubSceneType((int)SeasonSubScene.Type.SeasonMain);
		GameData.OnMatchMode(Match.GameMode.Season);
		AppScene.Load(SceneType.GamePlayScene, false);
		AppSound.StopBGMSound();
	}

	/// <summary>
	/// The derby of this season is open: its bracket is shown; on its OK the user's match is
	/// played (a match the server holds in play is loaded first).
	/// </summary>
	public void OnHRDerbyOpen()
	{
		SeasonHRDerbyResultBoxUI.Open(id =>
		{
			Match.HRDerbyRound round = seasonMgr.hrDerbyMgr.GetUserPlayRound();
			if (round != null && round.isPlaying) sceneProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
			else OnHRDerbyStart();
		}, false);
	}

	/// <summary>
	/// The derby round is loaded: it is played in the play scene as a homerun derby.
	/// </summary>
	public void OnHRDerbyStart()
	{
		if (!seasonMgr.hrDerbyMgr.BuildMatch(seasonMgr)) return;
		seasonMgr.hrDerbyMgr.ApplyStatus(Season.HRDerbyStatus.Playing);
		Singleton<AppScene>.Inst.ChangeSubSceneType((int)SeasonSubScene.Type.HRDerbyFinish);
		GameData.OnMatchMode(Match.GameMode.Season);
		AppScene.Load(SceneType.GamePlayScene, false);
	}

	/// <summary>
	/// The all-star game could not start: the season goes on from the main screen.
	/// </summary>
	public void OnAllStarBreak()
	{
		if (sceneProtocol != null) sceneProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
		seasonMgr.SetAllStar(0);
		if (sceneMgr != null) sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
	}

	/// <summary>
	/// Answer to the question whether to go back to the season result: the season is ended and
	/// the season info asked for again.
	/// </summary>
	public void OnNextSeason(MsgID msgID)
	{
		if (msgID != MsgID.Ok || sceneProtocol == null) return;
		seasonMgr.Cleanup();
		sceneProtocol.OnSend_R_SEASON_INFO();
	}
}
