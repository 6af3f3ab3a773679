/*
 * Nation picker. Continent toggles rebuild a pooled grid of NationItemUI entries from
 * TeamCreateNationTBL. Choosing an entry marks it, shows the nation's name and writes its ID to
 * TeamCreateManager.nation. Each rebuild selects the continent's first nation, so switching
 * continent overwrites the manager's nation. Init and Apply both reapply the current continent.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class TeamNationSelectSceneUI : UIBase
{
	[SerializeField]
	private StringUIs stringUIs;

	[SerializeField]
	private UIToggle[] toggle;

	[SerializeField]
	private GameObjectPool pool;

	[SerializeField]
	private UIGrid Grid;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UILabel label_select;

	public System.Action onback;

	public System.Action onnext;

	/// <summary>
	/// Kept across Apply calls, so reopening the panel shows the last continent viewed. Starts at
	/// NA.
	/// </summary>
	private TeamNationData.continent eContinent = TeamNationData.continent.NA;

	public override void Init()
	{
		StringUIs.SetLabel(this.stringUIs, 0, 920030, null);
		StringUIs.SetLabel(this.stringUIs, 1, 920031, null);
		StringUIs.SetLabel(this.stringUIs, 2, 920032, null);
		StringUIs.SetLabel(this.stringUIs, 3, 920013, null);
		StringUIs.SetLabel(this.stringUIs, 4, 920026, null);
		base.Init();
		this.Apply();
	}

	public override bool Shuts()
	{
		this.OnBack();
		return true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		// The toggle array is indexed by continent value minus one, so toggle order must follow
		// the enum. For example, a continent value of 3 turns on toggle[2].
		this.toggle[(int)(this.eContinent - 1)].value = true;
		UIUtil.SetLabel(this.label_select, string.Empty, null);
		this.SetState(this.eContinent);
	}

	/// <summary>
	/// Pool.Remove clears the old items before new ones are added, and each new item gets
	/// OnSelectNation as its click handler. If a continent has no nations, reading
	/// teamNationBycontinent[0] throws.
	/// </summary>
	private void SetState(TeamNationData.continent continent)
	{
		this.eContinent = continent;
		List<TeamNationData> teamNationBycontinent = TeamCreateNationTBL.GetTeamNationBycontinent(continent);
		this.pool.Remove(this.Grid.gameObject);
		for (int i = 0; i < teamNationBycontinent.Count; i++)
		{
			GameObject nationItem = this.pool.AddChild(this.Grid.gameObject);
			nationItem.GetComponent<NationItemUI>().Apply(teamNationBycontinent[i]);
			nationItem.GetComponent<NationItemUI>().onclick = new System.Action<int>(this.OnSelectNation);
		}
		this.scroll.ResetPosition();
		this.Grid.Reposition();
		Singleton<TeamCreateManager>.Inst.nation = teamNationBycontinent[0].nationID;
		this.OnSelectNation(Singleton<TeamCreateManager>.Inst.nation);
	}

	private void OnSelectNation(int nationID)
	{
		// Every grid child is updated, so only the item with a matching ID shows its marker.
		for (int i = 0; i < this.Grid.transform.childCount; i++)
		{
			this.Grid.GetChild(i).GetComponent<NationItemUI>().SetSelect(nationID);
		}
		TeamNationData teamNationData = TeamCreateNationTBL.GetTeamNationData(nationID);
		// If the ID is not in the table, the label keeps its old text, but the ID is still stored.
		if (teamNationData != null)
		{
			UIUtil.SetLabel(this.label_select, teamNationData.nationName, null);
		}
		Singleton<TeamCreateManager>.Inst.nation = nationID;
	}

	/// <summary>
	/// Each continent handler plays the select sound and rebuilds the list for its own continent.
	/// </summary>
	public void OnToggle_NA()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.NA);
	}

	public void OnToggle_SA()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.SA);
	}

	public void OnToggle_Africa()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.AFRICA);
	}

	public void OnToggle_Europe()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.EUROPE);
	}

	public void OnToggle_Asia()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.ASIA);
	}

	public void OnToggle_Oceania()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		this.SetState(TeamNationData.continent.OCEANIA);
	}

	public void OnNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onnext();
	}

	public void OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onback();
	}
}
