/*
 * Shows one team's batter records as a sortable, numbered list inside a history record group, and
 * works as a state that a state manager shows on entry and hides on exit. Apply stores the team's
 * batter list, and RefreshRecordTitle sets the sort column headers and picks the sort.
 * RefreshRecordList rebuilds the rows: it sorts the stored list in place, reverses it when
 * sortLesser is set, and adds one numbered row per record. Because records refers to the team
 * record's own list, sorting here also changes the order of that list for anyone else who holds
 * it.
 */
using System.Collections.Generic;

public class ClubOccupyBatterInfoUI : VersusHistoryRecordGroupUI, IState
{
	public dgOnUIEvent onEnterEvent;

	/// <summary>
	/// Activates the panel before raising onEnterEvent, so the handler fills a panel that is
	/// already visible.
	/// </summary>
	public void Enter()
	{
		this.SetActive(isActive: true);
		if (this.onEnterEvent != null)
		{
			this.onEnterEvent();
		}
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		this.SetActive(isActive: false);
	}

	public List<BatterRecord> records
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// With a null team record or a null batter list, only the headers and sort are refreshed, and
	/// records keeps whatever it held before.
	/// </summary>
	public void Apply(TeamRecord teamRecord)
	{
		this.SetTitle(912102);
		if (teamRecord == null || teamRecord.batterRecords == null)
		{
			this.RefreshRecordTitle();
		}
		else
		{
			this.records = teamRecord.batterRecords;
			this.RefreshRecordTitle();
			this.RefreshRecordList();
		}
	}

	/// <summary>
	/// Binds header slots 0 to 7 to their sort keys. On the first call sortType is None, so it
	/// falls back to B_AVG with sortLesser false, which keeps the comparer's order without
	/// reversing it.
	/// </summary>
	protected override void RefreshRecordTitle()
	{
		SetSortTag(0, UnitEnum.PlayerRecord.B_AVG, Manage.Utility.GetString(900115));
		SetSortTag(1, UnitEnum.PlayerRecord.B_HIT, Manage.Utility.GetString(900114));
		SetSortTag(2, UnitEnum.PlayerRecord.B_Homerun, Manage.Utility.GetString(900106));
		SetSortTag(3, UnitEnum.PlayerRecord.B_RBI, Manage.Utility.GetString(900107));
		SetSortTag(4, UnitEnum.PlayerRecord.B_Runs, Manage.Utility.GetString(900108));
		SetSortTag(5, UnitEnum.PlayerRecord.B_StealSuccess, Manage.Utility.GetString(900112));
		SetSortTag(6, UnitEnum.PlayerRecord.B_SLG, Manage.Utility.GetString(900117));
		SetSortTag(7, UnitEnum.PlayerRecord.B_OBP, Manage.Utility.GetString(900116));
		if (this.sortType == UnitEnum.PlayerRecord.None)
		{
			this.sortType = UnitEnum.PlayerRecord.B_AVG;
			this.sortLesser = false;
		}
		this.SortList(this.sortType, this.sortLesser);
	}

	/// <summary>
	/// Old rows are always removed first, so a null list shows an empty grid. Row numbers start at
	/// 1: with three records the rows are 1, 2, 3 in sorted order.
	/// </summary>
	protected override void RefreshRecordList()
	{
		this.ClearRecords();
		if (this.records == null)
		{
			return;
		}
		this.SortRecordList();
		if (this.sortLesser)
		{
			// Reversing after an ascending or descending comparer is what gives the opposite order
			// for the same column.
			this.records.Reverse();
		}
		int row = 0;
		foreach (BatterRecord record in this.records)
		{
			this.ApplyRecord(++row, record);
		}
		this.RefreshUI();
		// Scrolling is enabled only from eight records up; with seven or fewer the rows stay
		// fixed.
		this.SetEnableByScrollView(7 < this.records.Count);
	}

	/// <summary>
	/// Sorts records in place with the comparer that matches sortType. A sort type with no case
	/// here, such as None, leaves the current order unchanged. List.Sort is unstable, so records
	/// that compare equal can swap places between refreshes.
	/// </summary>
	private void SortRecordList()
	{
		switch (this.sortType)
		{
		case UnitEnum.PlayerRecord.B_Game:
			this.records.Sort(BatterRecord.CompareByGame);
			break;
		case UnitEnum.PlayerRecord.B_Bat:
			this.records.Sort(BatterRecord.CompareByBat);
			break;
		case UnitEnum.PlayerRecord.B_SacrificeHit:
			this.records.Sort(BatterRecord.CompareBySacrificeHit);
			break;
		case UnitEnum.PlayerRecord.B_Hit1:
			this.records.Sort(BatterRecord.CompareByHit1);
			break;
		case UnitEnum.PlayerRecord.B_Hit2:
			this.records.Sort(BatterRecord.CompareByHit2);
			break;
		case UnitEnum.PlayerRecord.B_Hit3:
			this.records.Sort(BatterRecord.CompareByHit3);
			break;
		case UnitEnum.PlayerRecord.B_Homerun:
			this.records.Sort(BatterRecord.CompareByHomerun);
			break;
		case UnitEnum.PlayerRecord.B_RBI:
			this.records.Sort(BatterRecord.CompareByRBI);
			break;
		case UnitEnum.PlayerRecord.B_Runs:
			this.records.Sort(BatterRecord.CompareByRuns);
			break;
		case UnitEnum.PlayerRecord.B_StrikeOut:
			this.records.Sort(BatterRecord.CompareByStrikeOut);
			break;
		case UnitEnum.PlayerRecord.B_Balls:
			this.records.Sort(BatterRecord.CompareByBalls);
			break;
		case UnitEnum.PlayerRecord.B_BallD:
			this.records.Sort(BatterRecord.CompareByBallD);
			break;
		case UnitEnum.PlayerRecord.B_StealTry:
			this.records.Sort(BatterRecord.CompareByStealTry);
			break;
		case UnitEnum.PlayerRecord.B_StealSuccess:
			this.records.Sort(BatterRecord.CompareByStealSuccess);
			break;
		case UnitEnum.PlayerRecord.B_AB:
			this.records.Sort(BatterRecord.CompareByAB);
			break;
		case UnitEnum.PlayerRecord.B_HIT:
			this.records.Sort(BatterRecord.CompareByHIT);
			break;
		case UnitEnum.PlayerRecord.B_AVG:
			this.records.Sort(BatterRecord.CompareByAVG);
			break;
		case UnitEnum.PlayerRecord.B_OBP:
			this.records.Sort(BatterRecord.CompareByOBP);
			break;
		case UnitEnum.PlayerRecord.B_SLG:
			this.records.Sort(BatterRecord.CompareBySLG);
			break;
		case UnitEnum.PlayerRecord.B_OPS:
			this.records.Sort(BatterRecord.CompareByOPS);
			break;
		}
	}

	public void OnClickSoundChoice()
	{
	}
}
