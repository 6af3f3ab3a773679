/*
 * Fills a press-and-hold tooltip for one match team with its staff effects, uniform buff and
 * occupy buff. Apply refreshes each sub-view and then hides the main group, so new data never
 * opens the panel by itself. OnPressTips shows the panel, and OnReleaseTips or disabling the
 * object hides it again.
 */
using System;

using Manage;
using Unit;
using UnityEngine;

public class GameSimulToolTipItem : UIBase
{
	[SerializeField] private GameObject object_MainGroup	= null;
	[SerializeField] private GameObject root_StaffInfo		= null;
	[SerializeField] private GameObject prefab_Staffinfo	= null;

	[SerializeField] private UniformInfoItemUI item_Uniform = null;

	[SerializeField]
	private OccupyBuffInfoUI item_OccupyBuff = null;

	/// <summary>
	/// Created from prefab_Staffinfo under root_StaffInfo on the first Apply, and reused on every
	/// later call.
	/// </summary>
	private LineupStaffEffectInfoUI item_StaffInfo = null;

	public override void Init()
	{
		base.Init();

		if(item_Uniform != null)
		{
			item_Uniform.Init();
		}

		if(item_OccupyBuff != null)
		{
			item_OccupyBuff.Init();
		}
	}

	public void OnDisable()
	{
		SetActiveInfo(false);
	}

	public void Apply(Match.Team team)
	{
		if(item_StaffInfo == null)
		{
			item_StaffInfo = UIUtil.GetPrefab<LineupStaffEffectInfoUI>(root_StaffInfo, prefab_Staffinfo, false);
		}

		if(item_StaffInfo != null)
		{
			System.Collections.Generic.List<PlayerBase> players = new System.Collections.Generic.List<PlayerBase>(team.teamInfo.players);

			item_StaffInfo.Apply(team.teamInfo.staffs, players);
		}

		if(item_Uniform != null)
		{
			// A uniform ID of zero or less skips the table lookup, so 0 is passed as the item ID.
			UniformBuffData buffData = 0 < team.teamInfo.teamUniformID ? ManageUniformSpecTBL.GetBuffInfo(team.teamInfo.teamUniformID) : null;

			item_Uniform.Apply(team.teamInfo.teamID, buffData != null ? buffData.ItemID : 0);
		}

		if(item_OccupyBuff != null)
		{
			item_OccupyBuff.Apply(team);
		}

		SetActiveInfo(false);
	}

	public void SetActiveInfo(Boolean bActive)
	{
		if(object_MainGroup != null)
		{
			UIUtil.SetActive(object_MainGroup, bActive);
		}
	}

	public void OnPressTips()
	{
		SetActiveInfo(true);
	}

	public void OnReleaseTips()
	{
		SetActiveInfo(false);
	}
}
