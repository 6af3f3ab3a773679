/*
 * Builds the top title of the match result screens and refreshes it for each page. Init creates
 * the title from the prefab under root_title, Clear drops it, and both title setters return early
 * while it is null. ResultGrow gets the growth title and every other page gets the result title.
 * Each subtitle ends with a play type string.
 */
using UnityEngine;

public class SeasonMatchTopTitleUI : UIBase
{
	public MatchTopTitleUI uiTitle	{ get; private set; }

	// [ static define ]
	// ---------------------------------------------
	[SerializeField] private GameObject root_title;
	[SerializeField] private MatchTopTitleUI prefab_title;

	// [ override define ]
	// ---------------------------------------------
	public override void Init()
	{
		base.Init();

		uiTitle = MakeUI<MatchTopTitleUI>(root_title, new UIResc("Match/MatchTopTitleUI", prefab_title));
	}

	public override void Clear()
	{
		uiTitle = null;

		base.Clear();
	}

	// [ define function ]
	// ---------------------------------------------
	// 타이틀 업데이트
	public void Apply(SeasonManager sMgr, SeasonMatchResultScene.Page page)
	{
		switch (page)
		{
			case SeasonMatchResultScene.Page.ResultView:				SetResultTitle(sMgr);			break;
			case SeasonMatchResultScene.Page.RewardPick:				SetResultTitle(sMgr);			break;
			case SeasonMatchResultScene.Page.RewardView:				SetResultTitle(sMgr);			break;
			case SeasonMatchResultScene.Page.ResultGrow:				SetGrowthTitle(sMgr);			break;

			default:													SetResultTitle(sMgr);			break;
		}
	}

	private void SetResultTitle(SeasonManager sMgr)
	{
		if (null == uiTitle) return;

		if (sMgr.isPennantRace)
		{
			string currentRound = string.Empty;
			Season.MatchPlay matchPlay = sMgr.GetUserMatchPlay();
			// An all star match replaces the round name that would come from the match number.
			if (null != matchPlay && true == matchPlay.isAllStar)
				currentRound = Manage.Utility.GetString(911810);
			else
				currentRound = Season.App.Utility.GetSeasonRoundName(sMgr.GetUserMatchNo());

			uiTitle.ApplyMainTitle(currentRound);
			uiTitle.ApplySubTitle(Manage.Utility.GetString(900422), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
		}
		else
		{
			uiTitle.ApplyMainTitle(Season.App.Utility.GetSeasonSeriesName(sMgr.seriesType));
			uiTitle.ApplySubTitle(Manage.Utility.GetString(900423), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
		}
	}

	private void SetGrowthTitle(SeasonManager sMgr)
	{
		if (null == uiTitle) return;

		uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924));
		uiTitle.ApplySubTitle(Manage.Utility.GetString(
			(1 == sMgr.playRoster) ? 910926 : 910927), Manage.Utility.GetString(GetStringIDByPlayType(sMgr)));
	}

	private int GetStringIDByPlayType(SeasonManager sMgr)
	{
		// Quick play takes precedence over the play type, and any type other than Challenge or
		// Simul falls back to the Challenge string.
		if (true == sMgr.playQuick)
			return (910950);

		if (Match.PlayType.Challenge == sMgr.playType)
			return (910951);
		else if (Match.PlayType.Simul == sMgr.playType)
			return (910952);

		return 910951;
	}
}
