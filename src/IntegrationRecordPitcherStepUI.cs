/*
 * Shows how many pitchers have a record and fills the inherited list with pitcher rows. Apply
 * stores the mode info, sets the count and the column titles, then sorts. RefreshRecordList
 * rebuilds the rows from the mode's ranking in sortType order.
 */
using System;
using UnityEngine;

/// <summary>
/// Pitcher tab of an integrated record mode: how many pitchers have a record, and their lines in
/// the order of the column chosen (the batter tab's list, for pitchers).
/// </summary>
public class IntegrationRecordPitcherStepUI : IntegrationPlayerRecordListGroupUI, IState
{
	[SerializeField] UILabel label_Count = null;

	public Action onEnterEvent = null;

	/// <summary>
	/// Kept from the last Apply for RefreshRecordList. It is null when no set info was given.
	/// </summary>
	Integration.Record.ModeRecordInfo modeInfo;

	public void Apply(Integration.Record.SetInfo setInfo)
	{
		modeInfo = (setInfo != null) ? setInfo.GetModeRecordInfo() : null;
		UIUtil.SetLabel(label_Count, (modeInfo != null && modeInfo.pitcherRecords != null) ? modeInfo.pitcherRecords.Count.ToString() : "0");
		RefreshRecordTitle();
	}

	protected override void RefreshRecordTitle()
	{
		SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Manage.Utility.GetString(900143));
		SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Manage.Utility.GetString(900146));
		SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Manage.Utility.GetString(900121));
		SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Manage.Utility.GetString(900123));
		SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Manage.Utility.GetString(900124));
		SetSortTag(5, UnitEnum.PlayerRecord.P_Inning, Manage.Utility.GetString(900133));
		SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut, Manage.Utility.GetString(900129));
		SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Manage.Utility.GetString(900137));
		// With no column chosen yet, the list starts on the games column with sortLesser off, so
		// the ranking is shown unreversed.
		if (sortType == UnitEnum.PlayerRecord.None)
		{
			sortType = UnitEnum.PlayerRecord.P_Game;
			sortLesser = false;
		}
		SortList(sortType, sortLesser);
	}

	protected override void RefreshRecordList()
	{
		ClearRecords();
		// Rows are cleared first, so with no mode or no ranking the list stays empty.
		if (modeInfo == null || modeInfo.recRanking == null) return;
		System.Collections.Generic.List<PitcherRecord> records = modeInfo.recRanking.GetPitcherRecordRanking(sortType, false, true);
		if (records == null) return;
		// With sortLesser on, the ranking is shown reversed. After that, index numbers the rows
		// from 1.
		if (sortLesser) records.Reverse();
		int index = 0;
		foreach (PitcherRecord record in records)
		{
			ApplyRecord(++index, record, true);
		}
		RefreshUI();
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
