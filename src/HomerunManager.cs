using System.Collections.Generic;
using Homerun;

/// <summary>
/// State of the homerun mode: the weekly info and tickets, the ranking, the game set chosen for
/// the next run (batter, pitcher, buffs), the special ball event, and the result and rewards of
/// the last run.
/// </summary>
public class HomerunManager : Singleton<HomerunManager>
{
	public Match.DataManager matchDataMgr { get; private set; }
	public HomerunState status { get; private set; }

	BaseInfo baseInfo;
	RankListInfo rankInfo;
	GameSetInfo gameSetInfo;
	ResultInfo resultInfo;
	Homerun.RewardInfo rewardInfo;
	SpecialBallEventInfo specialBallInfo;
	WeeklyRewardInfo weeklyRewardInfo;
	List<RankRecordInfo> recordInfos = new List<RankRecordInfo>();
	List<RankListInfo> rankInfos = new List<RankListInfo>();

	public void Initialize()
	{
		matchDataMgr = new Match.DataManager(Match.GameMode.HomerunMode);
		baseInfo = new BaseInfo();
		rankInfo = new RankListInfo();
		gameSetInfo = new GameSetInfo();
		resultInfo = new ResultInfo(0, 0, 0, 0f, new int[0]);
		rewardInfo = new Homerun.RewardInfo();
		specialBallInfo = new SpecialBallEventInfo();
		weeklyRewardInfo = new WeeklyRewardInfo();
		status = HomerunState.Main;
	}

	public void Destroy()
	{
		Cleanup();
		matchDataMgr = null;
	}

	/// <summary>
	/// Leaving the mode forgets the choices made for the next run.
	/// </summary>
	public void Cleanup()
	{
		if (gameSetInfo != null) gameSetInfo.Clear();
		status = HomerunState.Main;
	}

	public void OnStatus(HomerunState st) { status = st; }

	public BaseInfo GetBaseInfo() { return baseInfo; }
	public GameSetInfo GetGameSetInfo() { return gameSetInfo; }
	public ResultInfo GetResult() { return resultInfo; }
	public Homerun.RewardInfo GetRewardInfo() { return rewardInfo; }
	public SpecialBallEventInfo GetSpecialBallInfo() { return specialBallInfo; }
	public WeeklyRewardInfo GetWeeklyRewardInfo() { return weeklyRewardInfo; }
	public RankListInfo GetRankInfo() { return rankInfo; }

	public RankRecordInfo GetMyRankInfo() { return (rankInfo != null) ? rankInfo.myRankInfo : null; }

	public void ResetRankInfo()
	{
		rankInfo = new RankListInfo();
		recordInfos.Clear();
		rankInfos.Clear();
	}

	public void AddRecordInfo(RankRecordInfo info) { if (info != null) recordInfos.Add(info); }
	public void AddRankInfo(RankListInfo info) { if (info != null) { rankInfos.Add(info); rankInfo = info; } }

	public void SetSpecialBallGroupID(int groupID) { specialBallInfo.SetGroupID(groupID); }

	public void SetSelectBatterUID(int uniqueID) { gameSetInfo.SetBatterUniqueID(uniqueID); }

	/// <summary>
	/// What the chosen buffs cost in one currency, from the buff table.
	/// </summary>
	public int GetBuffItemCost(E_GAME_MONEY money)
	{
		int cost = 0;
		BuffItemInfo buffs = gameSetInfo.selectBuffItemInfo;
		if (buffs == null) return 0;
		for (int i = 0; i < (int)BuffItemEffectType.e_MAX; ++i)
		{
			if (!buffs.GetBuffItemState((BuffItemEffectType)i)) continue;
			HomerunBuffItemData data = HomerunBuffItemTBL.GetData(i);
			if (data == null) continue;
			cost += (money == E_GAME_MONEY.eGM_CASH) ? data.buffCash : data.buffMoney;
		}
		return cost;
	}
}
