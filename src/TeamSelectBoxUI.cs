/*
 * Confirmation box for a chosen team. Open shows the shared TeamSelectBoxUI and fills in the
 * team's logo and colour. Both buttons report the team number through onOk, with true for OK and
 * false for close or the back key, and then hide the box.
 */
using Manage;
using System;
using UnityEngine;

public class TeamSelectBoxUI : UIBase
{
	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private UISprite sprite_logo;

	[SerializeField]
	private UISprite sprite_Teamcolor;

	private Action<int, bool> onOk;

	private int teamNo;

	/// <summary>
	/// Returns null, without applying anything, when MainUI cannot activate the box.
	/// </summary>
	public static TeamSelectBoxUI Open(int teamNo, Action<int, bool> onOk)
	{
		TeamSelectBoxUI teamSelectBoxUI = MainUI.ActiveUI<TeamSelectBoxUI>(UI.TeamSelectBoxUI, new UIResc("TeamCreate/TeamSelectBoxUI"), true, false);
		if (teamSelectBoxUI != null)
		{
			teamSelectBoxUI.Apply(teamNo, onOk);
		}
		return teamSelectBoxUI;
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(this.label[0], 920009, null);
		UIUtil.SetLabel(this.label[1], 900081, null);
		UIUtil.SetLabel(this.label[2], 920042, null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		this.OnClose();
		return true;
	}

	private void Apply(int teamNo, Action<int, bool> onOk)
	{
		this.onOk = onOk;
		this.teamNo = teamNo;
		// The team number is converted to a team ID for the table lookup. When no row exists, the
		// logo and colour are left unchanged.
		TeamListData data = TeamListTBL.GetData(Utility.GetTeamIDFromTeamNO(teamNo));
		if (data != null)
		{
			UIUtil.SetSprite(Utility.GetTeamSymbolAtlas_64(this.sprite_logo), data.teamLogo_Temp01, true);
			this.sprite_Teamcolor.color = Utility.GetTeamSymbolColor((byte)teamNo);
		}
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onOk(this.teamNo, false);
		base.SetActive(false);
	}

	public void OnOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onOk(this.teamNo, true);
		base.SetActive(false);
	}
}
