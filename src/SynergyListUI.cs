/*
 * Lists player synergies against a roster. SetFilter goes through every synergy in
 * PlayerSynergyTBL, marks which of its players the roster lineup holds and counts them. It keeps
 * the synergies the filter allows in items and fills the grid rows from them. A row click is
 * mapped back to its index in items and reported through onClickSynergy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The player synergies with how many of their players a roster holds; filter 0 shows all, 1 only those in force.</summary>
public class SynergyListUI : UIBase
{
	public dgOnClickSynergy onClickSynergy;
	[SerializeField] private UIGrid grid_Synergy = null;
	[SerializeField] private SynergyListItemUI itemPrefab = null;   // the row the prefab repeats, one a synergy
	private List<SynergyListItemUI> rows = new List<SynergyListItemUI>();
	public SynergyData selSynergyData { get; private set; }
	public int curfilter { get; private set; }
	public int rosterNo { get; private set; }
	public List<SynergyData> items { get; private set; } = new List<SynergyData>();

	public void Apply(int rosterNo, int filter)
	{
		this.rosterNo = rosterNo;
		SetFilter(filter);
	}

	public void SetFilter(int filter)
	{
		curfilter = filter;
		// items is cleared before the table check, so a missing table leaves an empty list.
		items.Clear();
		List<SynergyData> all = PlayerSynergyTBL.GetDataList();
		if (null == all) return;
		foreach (SynergyData data in all)
		{
			Synergy.Utility.ApplyPlayerInfoByRoster(data.lstPlayers, rosterNo);
			data.playerCount = data.lstPlayers.FindAll(p => p.isLineup).Count;
			// For example, 3 of 3 listed players in the lineup is usable, while 2 of 3 is shown
			// only under filter 0. A synergy listing no players is never usable.
			data.usableSynergy = 0 < data.lstCount && data.playerCount == data.lstCount;
			if (0 == filter || data.usableSynergy) items.Add(data);
		}
		// IndexOf looks up the clicked data in items, so the index is taken from the current list
		// when the row is clicked.
		grid_Synergy.FillRows(rows, itemPrefab, items, (row, data) => { row.Apply(data); row.onClickSynergy = d => OnClickSynergy(items.IndexOf(d)); });
	}

	public void OnClickSynergy(int index)
	{
		// An out-of-range index is ignored and leaves the earlier selection in place.
		if (index < 0 || items.Count <= index) return;
		selSynergyData = items[index];
		if (null != onClickSynergy) onClickSynergy(selSynergyData);
	}
}
