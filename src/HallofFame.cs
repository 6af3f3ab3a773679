using System.Collections.Generic;

/// <summary>
/// Hall of fame sub-scene of the mission scene: asks for the leaders on entry, then for the
/// ranking of the record kind the user opens.
/// </summary>
public class HallofFame : MissionSubScene
{
	HallofFameUI hofUI;

	public HallofFame(MissionScene root, bool bRootScene, bool bBackScene)
		: base(root, MissionSubScene.Type.HallofFame, bRootScene, bBackScene)
	{
	}

	HallofFameManager hofMgr { get { return Singleton<HallofFameManager>.Inst; } }

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(901043), null, -1, false);
		hofUI = sceneUI.ActiveUI(MissionSubScene.Type.HallofFame) as HallofFameUI;
		if (hofUI != null) hofUI.onClickRank = OnClickRank;
		sceneProtocol.OnSend_R_HALLOFFAME_LIST();
	}

	public override void Exit()
	{
		hofUI = null;
		sceneUI.InActiveUI(MissionSubScene.Type.HallofFame);
		base.Exit();
	}

	void OnClickRank(HallofFameManager.TYPE type, int subType)
	{
		sceneProtocol.OnSend_R_HALLOFFAME_RANK((byte)type, subType, hofMgr.Weekly);
	}

	/// <summary>
	/// The leaders arrived: the list of record kinds is drawn again.
	/// </summary>
	public void RefreshTotalRank()
	{
		if (hofUI != null) hofUI.ApplyList(hofMgr);
	}

	public void RefreshRankingList(HallofFameManager.TYPE type, int subType)
	{
		if (hofUI != null) hofUI.ApplyRanking(hofMgr.GetData(subType), type);
		// the week's ranking of the kind opens in its own box
		if (type == HallofFameManager.TYPE.WEEKLY && hofMgr.GetData(subType) != null)
			HallofFameWeeklyRankingBox.Open(subType, hofMgr.GetData(subType).weeklyRanking, null);
	}

	/// <summary>
	/// The weekly rewards were handed out: the total is shown, named as the hall of fame's weekly
	/// ranking rewards.
	/// </summary>
	public void RecvReward(int total, List<HallofFameRankingData> ranks)
	{
		if (0 < total) MessageUI.Active(string.Format("{0} - {1}: {2}", Manage.Utility.GetString(901043), Manage.Utility.GetString(914042), Manage.Utility.GetMoneyText(total)));
		RefreshTotalRank();
	}
}
