using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the player record tables (versus history, club occupy): a title, sort tags over the
/// columns and the record rows in the chosen order (rows of the season's record lists, their columns
/// those of the sort tags). Subclasses name the columns and fill the rows.
/// </summary>
public class VersusHistoryRecordGroupUI : UIBase
{
	[SerializeField] protected UILabel label_Title = null;
	[SerializeField] protected Unit.SortRecordTagUI[] uiSortTag = new Unit.SortRecordTagUI[8];
	[SerializeField] protected UIScrollView scrollView = null;
	[SerializeField] protected UIGrid grid = null;
	GameObjectPool goPool;

	public UnitEnum.PlayerRecord sortType { get; set; }
	public bool sortLesser { get; set; }

	/// <summary>
	/// The rows in display order, with their numbers.
	/// </summary>
	protected List<KeyValuePair<int, IRecord>> rows = new List<KeyValuePair<int, IRecord>>();

	public override void Init()
	{
		base.Init();
		sortType = UnitEnum.PlayerRecord.None;
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Season/SeasonPlayerRecordListItem")), 16, 8);
		foreach (Unit.SortRecordTagUI tag in uiSortTag)
		{
			if (tag == null) continue;
			tag.Init();
			tag.onClickSortTag = OnClickSortTag;
		}
	}

	public override void Clear()
	{
		ClearRecords();
		base.Clear();
	}

	public void SetTitle(int stringID)
	{
		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(stringID));
	}

	public void SetSortTag(int index, UnitEnum.PlayerRecord type, string name)
	{
		if (index < 0 || index >= uiSortTag.Length || uiSortTag[index] == null) return;
		uiSortTag[index].recType = type;
		UIUtil.SetLabel(uiSortTag[index].GetComponentInChildren<UILabel>(), name);
	}

	/// <summary>
	/// Sorts by a column: the tags show the choice and the rows are filled again.
	/// </summary>
	public void SortList(UnitEnum.PlayerRecord type, bool lesser)
	{
		sortType = type;
		sortLesser = lesser;
		foreach (Unit.SortRecordTagUI tag in uiSortTag)
			if (tag != null) tag.Apply(tag.recType == type, lesser);
		RefreshRecordList();
	}

	void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI tag)
	{
		SortList(type, (sortType == type) ? !sortLesser : false);
	}

	public void ClearRecords()
	{
		rows.Clear();
		if (goPool != null && goPool.Remove(grid.gameObject)) grid.Reposition();
	}

	public void ApplyRecord(int index, BatterRecord record) { if (record != null) AddRow(index, record, false); }
	public void ApplyRecord(int index, PitcherRecord record, bool isInning = false) { if (record != null) AddRow(index, record, true); }

	void AddRow(int index, IRecord record, bool isPitcher)
	{
		rows.Add(new KeyValuePair<int, IRecord>(index, record));
		GameObject go = goPool.AddChild(grid.gameObject);
		SeasonPlayerRecordListItem item = go != null ? go.GetComponent<SeasonPlayerRecordListItem>() : null;
		if (item == null) return;
		for (int i = 0; i < uiSortTag.Length; ++i)
			if (uiSortTag[i] != null) item.SetRecordType(i, uiSortTag[i].recType);
		item.Apply(index, record, isPitcher);
	}

	public void RefreshUI()
	{
		if (scrollView != null) scrollView.ResetPosition();
	}

	public void SetEnableByScrollView(bool enable)
	{
		if (scrollView != null) scrollView.enabled = enable;
	}

	protected virtual void RefreshRecordTitle() { }
	protected virtual void RefreshRecordList() { }
}
