using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The team decks (TeamDeckTBL rows) a roster can take; a click selects one, apply registers it.</summary>
public class TeamDeckListUI : UIBase
{
	public Action<TeamDeckData> onClickTeamDeck;
	public Action<TeamDeckData> onTeamDeckApply;

	[SerializeField] private UIGrid grid_Decks = null;
	[SerializeField] private UILabel label_Name = null;   // the row the prefab repeats, one a deck: its name
	private List<UILabel> rows = new List<UILabel>();

	public List<TeamDeckData> decks { get; private set; } = new List<TeamDeckData>();
	public TeamDeckData selected { get; private set; }
	public Roster roster { get; private set; }

	public void Apply(Roster roster)
	{
		this.roster = roster;
		decks = TeamDeckTBL.GetDataList() ?? new List<TeamDeckData>();
		selected = null;
		grid_Decks.FillRows(rows, label_Name, decks, (row, data) => UIUtil.SetLabel(row, Manage.Utility.GetString(data.stringNo)));
	}

	public void SetSelected(TeamDeckData data) { selected = data; }

	public void OnClickDeck(int index)
	{
		if (index < 0 || decks.Count <= index) return;
		if (null != onClickTeamDeck) onClickTeamDeck(decks[index]);
	}

	public void OnClickApply() { if (null != onTeamDeckApply) onTeamDeckApply(selected); }
}
