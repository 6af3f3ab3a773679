using System;
using UnityEngine;

/// <summary>
/// Main tab of an integrated record mode: the mode's record line (games, wins, draws, losses),
/// and the mode's top players of each record kind (the season awards' batting kinds, then the
/// pitching kinds), a panel each; a player line opens the player's detail.
/// </summary>
public class IntegrationRecordMainStepUI : UIBase, IState
{
	[SerializeField] UILabel label_Record = null;
	[SerializeField] BestRecordRankPlayerInfoItemUI[] uiBestRecords = null;

	public Action onEnterEvent = null;
	public Action<int> onPlayerDetail = null;

	/// <summary>The top players a panel lists, as the mode's ranking keeps them (GProtocol's record load).</summary>
	const int TOP_PLAYERS = 5;

	public void Apply(Integration.Record.SetInfo setInfo)
	{
		Integration.Record.ModeRecordInfo mode = (setInfo != null) ? setInfo.GetModeRecordInfo() : null;
		if (mode == null || mode.otherRecord == null) { UIUtil.SetLabel(label_Record, "-"); return; }
		Integration.Record.OtherRecord rec = mode.otherRecord;
		UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(901022, rec.winCount, rec.loseCount, rec.drawCount));

		Season.RecordTopRankers top = (mode.recRanking != null) ? mode.recRanking.recTopRankers : null;
		int slot = 0;
		for (int i = 0; i < (int)SeasonBatterAwardType.B_MAX; ++i)
		{
			UnitEnum.PlayerRecord type = Season.Utility.TranslateBatterAwardRecordType((SeasonBatterAwardType)i);
			ApplyBest(slot++, setInfo, type, (top != null) ? top.GetTopRankBattersOfType(type, TOP_PLAYERS) : null);
		}
		for (int i = 0; i < (int)SeasonPitcherAwardType.P_MAX; ++i)
		{
			UnitEnum.PlayerRecord type = Season.Utility.TranslatePitcherAwardRecordType((SeasonPitcherAwardType)i);
			ApplyBest(slot++, setInfo, type, (top != null) ? top.GetTopRankPitchersOfType(type, TOP_PLAYERS) : null);
		}
	}

	void ApplyBest(int slot, Integration.Record.SetInfo setInfo, UnitEnum.PlayerRecord type, System.Collections.Generic.List<Season.TopRankerInfo> rankers)
	{
		if (uiBestRecords == null || slot >= uiBestRecords.Length || uiBestRecords[slot] == null) return;
		uiBestRecords[slot].onPlayerDetail = OnClickPlayer;
		uiBestRecords[slot].Apply(setInfo, type, rankers);
	}

	public void OnClickPlayer(int uniqueID)
	{
		if (onPlayerDetail != null) onPlayerDetail(uniqueID);
	}

	public void Enter()
	{
		SetActive(true);
		if (onEnterEvent != null) onEnterEvent();
	}

	public void Execute() { }

	public void Exit()
	{
		SetActive(false);
	}
}
