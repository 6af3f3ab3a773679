using System.Collections.Generic;

/// <summary>
/// After the pennant result or the post-season's: the reward the server paid is shown with the
/// team's rank, its money is the user's at once. On its OK a team seeded for the post-season goes
/// on to it; otherwise the season is over, so it is closed on the server and the lobby's season
/// state comes back with the end reply.
/// </summary>
public class SeasonResultScene : SeasonSubScene
{
	public SeasonResultScene(SeasonScene root) : base(root, Type.SeasonResult, true, false)
	{
	}

	public override void Enter()
	{
		base.Enter();
		Season.ProvidedRewardInfo reward = seasonMgr.rewardInfo.providedRewardInfo;
		List<ItemUnitEx> items = new List<ItemUnitEx>();
		userBase.InitPrevExchange();
		foreach (ItemUnit item in reward.rewardItems)
		{
			ITEM_EFFECT_CATEGORY category = Manage.Utility.GetItemCategoryByID(item.itemID);
			if (category == ITEM_EFFECT_CATEGORY.GameMoney) userBase.Point_Add(item.itemCount);
			else if (category == ITEM_EFFECT_CATEGORY.Cash) userBase.Cash_Add(item.itemCount);
			items.Add(new ItemUnitEx(item.itemID, item.itemCount));
		}
		// taken: the items of a later result's reply are its own
		reward.rewardItems.Clear();
		MainTopUI.RefreshMyMoney();

		string title = Season.App.Utility.GetSeasonResultTitle(seasonMgr.seriesType, 0);
		string msg = Manage.Utility.GetStringFormat(911248, seasonMgr.isPennantRace ? reward.seasonRank : reward.seriesRank);
		if (MessageItemBoxUI.OpenDialog(items, null, null, MsgType.Ok, OnResultOk, NotiType.Notification, title, msg) == null)
			MessageBoxUI.Open(MsgType.Ok, OnResultOk, NotiType.Notification, title, msg);
	}

	void OnResultOk(MsgID id)
	{
		// The pennant result puts a seeded team into the post-season: its bracket is loaded.
		SeasonSeries next = seasonInfo.nextSeriesType;
		if (seasonMgr.isPennantRace && SeasonSeries.PostSeason_C <= next && next <= SeasonSeries.PostSeason_S)
		{
			seasonMgr.Reset(next, 0, SeasonMatchStatus.Waiting);
			seasonMgr.ApplyPostSeason();
			seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
			sceneMgr.ChangeState(Type.SeasonLoad, true);
			return;
		}
		seasonMgr.OnStatus(SeasonStatus.Result);
		sceneProtocol.OnSend_R_SEASON_END();
	}
}
