/*
 * One nation entry in a scrollable list: it shows the nation's icon, reports its nation ID through
 * onclick when tapped, and shows its selection marker only when SetSelect gets that same ID.
 */
using Manage;
using System;
using UnityEngine;

public class NationItemUI : UIDragScrollView
{
	[SerializeField]
	private UISprite sprite_nation;

	[SerializeField]
	private GameObject select;

	private TeamNationData data;

	public Action<int> onclick;

	public void Apply(TeamNationData _data)
	{
		this.data = _data;
		Utility.SetNationIcon(this.sprite_nation, this.data.nationID, true);
		this.select.SetActive(true);
	}

	public void OnClick()
	{
		this.onclick(this.data.nationID);
	}

	public void SetSelect(int nationID)
	{
		this.select.SetActive((this.data.nationID != nationID) ? false : true);
	}
}
