/*
 * Shows the players of one synergy for a roster, or an empty-state group when no synergy is given;
 * Init sets the player list up and writes the static labels.
 */
using UnityEngine;

public class SynergyDetailInfoUI : UIBase
{
	[SerializeField]
	private SynergyPlayerListUI uiPlayerList;
	[SerializeField]
	private GameObject goNullGroup;
	public override void Init()
	{
		base.Init();
		if (null != this.uiPlayerList)
		{
			this.uiPlayerList.Init();
		}
		this.SetStaticUI();
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(base.transform, "Label_NullDesc", 925418, null);
		UIUtil.SetLabel(base.transform, "Label_TopText", 925419, null);
		UIUtil.SetLabel(base.transform, "Label_BottomDesc", 925420, null);
	}

	public void Apply(int rosterNo, SynergyData data = null)
	{
		if (data != null)
		{
			UIUtil.SetActive(this.uiPlayerList, true);
			UIUtil.SetActive(this.goNullGroup, false);
			// The player list is reapplied only when the roster lookup reports success; otherwise
			// it stays visible with its previous contents.
			if (Synergy.Utility.ApplyPlayerInfoByRoster(data.lstPlayers, rosterNo))
			{
				this.uiPlayerList.Apply(data);
			}
		}
		else
		{
			UIUtil.SetActive(this.uiPlayerList, false);
			UIUtil.SetActive(this.goNullGroup, true);
		}
	}
}
