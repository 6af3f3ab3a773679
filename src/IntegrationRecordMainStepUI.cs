using System;
using UnityEngine;

/// <summary>
/// Main tab of an integrated record mode: the mode's record line (games, wins, draws, losses);
/// a player line opens the player's detail.
/// </summary>
public class IntegrationRecordMainStepUI : UIBase, IState
{
	[SerializeField] UILabel label_Record = null;

	public Action onEnterEvent = null;
	public Action<int> onPlayerDetail = null;

	public void Apply(Integration.Record.SetInfo setInfo)
	{
		Integration.Record.ModeRecordInfo mode = (setInfo != null) ? setInfo.GetModeRecordInfo() : null;
		if (mode == null || mode.otherRecord == null) { UIUtil.SetLabel(label_Record, "-"); return; }
		Integration.Record.OtherRecord rec = mode.otherRecord;
		UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(901022, rec.winCount, rec.loseCount, rec.drawCount));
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
