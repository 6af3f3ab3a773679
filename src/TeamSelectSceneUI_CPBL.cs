/*
 * Four-team picker variant. Apply paints one toggle per row of TeamCreateListTBL with that team's
 * logo, and each toggle handler records its row's team number. The select button is enabled only
 * while a non-zero team number is held, and OK passes that number to TeamSelectAction. The back
 * key does nothing here.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class TeamSelectSceneUI_CPBL : TeamSelectUI
{
	[SerializeField]
	private StringUIs stringUIs;

	[SerializeField]
	private UIToggle[] toggle_Team;

	[SerializeField]
	private UIButton btn_SelectTeam;

	private int CurrentSelectTeam;

	public override void Init()
	{
		StringUIs.SetLabel(this.stringUIs, 0, 920003, null);
		StringUIs.SetLabel(this.stringUIs, 1, 920041, null);
		base.Init();
		this.Apply();
	}

	public override bool Shuts()
	{
		return false;
	}

	public override void Clear()
	{
		base.Clear();
	}

	private new void Apply()
	{
		List<TeamCreateData> dataList = TeamCreateListTBL.GetDataList();
		// toggle_Team must have at least as many entries as the table has rows.
		for (int i = 0; i < dataList.Count; i++)
		{
			this.toggle_Team[i].activeSprite.GetComponent<UISprite>().spriteName = dataList[i].teamlogo;
			this.toggle_Team[i].GetComponent<UIButton>().normalSprite = dataList[i].teamlogo;
		}
		this.CurrentSelectTeam = 0;
		// This is always false here, because CurrentSelectTeam was just set to 0.
		this.btn_SelectTeam.isEnabled = ((this.CurrentSelectTeam != 0) ? true : false);
	}

	public void OnSelectTeam1()
	{
		this.OnSelectTeam(0);
	}

	public void OnSelectTeam2()
	{
		this.OnSelectTeam(1);
	}

	public void OnSelectTeam3()
	{
		this.OnSelectTeam(2);
	}

	public void OnSelectTeam4()
	{
		this.OnSelectTeam(3);
	}

	private void OnSelectTeam(int index)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		List<TeamCreateData> dataList = TeamCreateListTBL.GetDataList();
		this.CurrentSelectTeam = dataList[index].teamNo;
		this.btn_SelectTeam.isEnabled = ((this.CurrentSelectTeam != 0) ? true : false);
	}

	public void OnCreateTeam_OK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.TeamSelectAction(this.CurrentSelectTeam);
	}

	/// <summary>
	/// Turns on the toggle whose row has teamNo. If no row matches, CurrentSelectTeam stays 0, so
	/// OK would pass 0.
	/// </summary>
	public override void SetDefaultTeam(int teamNo)
	{
		List<TeamCreateData> dataList = TeamCreateListTBL.GetDataList();
		this.CurrentSelectTeam = 0;
		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i].teamNo == teamNo)
			{
				this.CurrentSelectTeam = teamNo;
				this.toggle_Team[i].value = true;
				break;
			}
		}
		base.SetDefaultTeam(teamNo);
	}
}
