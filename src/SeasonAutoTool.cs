using System.Collections.Generic;
using UnityEngine;
using Season.Auto;

/// <summary>
/// Season auto play: a quick match is played as one of the auto play run the user chose. It
/// lives on the app object; isTest stays off outside the test build. While the run lasts it
/// starts each round's match from the season main screen with the options the user chose (the
/// request a single auto match sends), lets it play, and pages through its result (the reward is
/// picked by itself) to the next round; a round the team sits out is passed as its break. The
/// derby, the all-star game and the pennant's result end the run, as does its last game once its
/// result is paged through: the run ends on the season main screen.
/// </summary>
public class SeasonAutoTool : MonoBehaviour
{
	public static SeasonAutoTool inst { get; private set; }
	public static bool isTest { get { return false; } }

	/// <summary>Seconds between two steps of the run, so each screen is shown.</summary>
	const float STEP_DELAY = 1f;

	Step step = Step.None;
	float nextTime;

	public static void Active(GameObject go)
	{
		if (inst == null && go != null) inst = go.AddComponent<SeasonAutoTool>();
	}

	/// <summary>
	/// One more game of the auto play run; false once the count the user chose is used up.
	/// </summary>
	public static bool AutoPlaying(int remainCount)
	{
		Season.AutoPlayer player = Singleton<Season.AutoPlayer>.Inst;
		if (remainCount <= 0 || inst == null) { player.Break(); return false; }
		if (!player.isPlaying) player.Play(remainCount);
		inst.OnStep(Step.MatchStart);
		return true;
	}

	void OnStep(Step next)
	{
		step = next;
		nextTime = Time.time + STEP_DELAY;
	}

	void Update()
	{
		Season.AutoPlayer player = Singleton<Season.AutoPlayer>.Inst;
		if (!player.isPlaying) { step = Step.None; return; }
		// The match itself may play in the play scene; the run goes on back in the season scene.
		SeasonScene scene = AppScene.scene as SeasonScene;
		// the person who leaves the season for another screen ends the run there
		if (AppScene.scene != null && scene == null && !(AppScene.scene is GamePlayScene)) { player.Break(); return; }
		if (scene == null || scene.sceneMgr == null || Time.time < nextTime) return;
		SeasonManager seasonMgr = scene.seasonMgr;
		SeasonSubScene.Type sub = scene.sceneMgr.currentScene;
		switch (step)
		{
			case Step.MatchStart:
				if (sub != SeasonSubScene.Type.SeasonMain) return;
				if (seasonMgr.isPlayHRDerby || seasonMgr.isPlayAllStar || seasonMgr.seriesType == SeasonSeries.PennantResult)
				{
					player.Break();
				}
				else if (seasonMgr.GetUserMatchPlay() == null)
				{
					// the team sits this round out: its break is played as the user's OK does
					if (!seasonMgr.isPennantRace) { player.Break(); return; }
					seasonMgr.OnPlayBreakTime(true);
					OnStep(Step.NextRound);
				}
				else if (seasonMgr.seasonInfo.isMatchWaiting)
				{
					if (OnSendMatchStart(scene)) OnStep(Step.MatchDoing);
					else player.Break();
				}
				break;
			case Step.MatchDoing:
				if (sub == SeasonSubScene.Type.MatchResult) OnStep(Step.MatchResult);
				break;
			case Step.MatchResult:
				// the game's result is paged through: the last one ends the run on the main screen
				if (sub == SeasonSubScene.Type.SeasonMain) { if (player.Next()) OnStep(Step.MatchStart); return; }
				// the user's post-season over: the season's result ends the run
				if (sub == SeasonSubScene.Type.SeasonFinish || sub == SeasonSubScene.Type.SeasonResult) { player.Break(); return; }
				SeasonMatchResultScene result = scene.sceneMgr.currentObject as SeasonMatchResultScene;
				if (result == null) return;
				// the pick page waits for the reward picked by itself
				if (result.resultPage == SeasonMatchResultScene.Page.RewardPick && seasonMgr.status != SeasonStatus.MatchResultEx) return;
				result.OnNextPage();
				nextTime = Time.time + STEP_DELAY;
				break;
			case Step.NextRound:
				if (sub == SeasonSubScene.Type.SeasonMain && !seasonMgr.isPlayBreakTime) OnStep(Step.MatchStart);
				break;
		}
	}

	/// <summary>
	/// The round's match is started as SeasonMatchStart starts a single auto match: a quick play
	/// takes the first quick ticket owned and stops the run with its message when there is none.
	/// </summary>
	bool OnSendMatchStart(SeasonScene scene)
	{
		SeasonManager seasonMgr = scene.seasonMgr;
		Match.DataManager dataMgr = seasonMgr.matchDataMgr;
		int nItemUniqueID = 0;
		if (isTest == false && true == seasonMgr.playQuick)
		{
			List<ItemData> lstMyItem = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
			if (0 < lstMyItem.Count)
			{
				nItemUniqueID = lstMyItem[0].nUniqueID;
			}
			else
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 911066, 911068);
				return false;
			}
		}
		if (true == seasonMgr.isPennantRace)
		{
			scene.sceneProtocol.OnSend_R_SEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, nItemUniqueID);
		}
		else
		{
			scene.sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, nItemUniqueID);
		}
		return true;
	}
}
