using System;
using UnityEngine;

/// <summary>
/// Pitcher tab of an integrated record mode: how many pitchers have a record.
/// </summary>
public class IntegrationRecordPitcherStepUI : UIBase, IState
{
	[SerializeField] UILabel label_Count = null;

	public Action onEnterEvent = null;

	public void Apply(Integration.Record.SetInfo setInfo)
	{
		Integration.Record.ModeRecordInfo mode = (setInfo != null) ? setInfo.GetModeRecordInfo() : null;
		UIUtil.SetLabel(label_Count, (mode != null && mode.pitcherRecords != null) ? mode.pitcherRecords.Count.ToString() : "0");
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
