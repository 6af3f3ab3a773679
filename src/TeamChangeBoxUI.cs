/*
 * Pop-up for switching the user's team. Open shows it and records the current team and a callback.
 * The embedded TeamSelectUI reports a picked team to OnTeamChange(int): picking the current team
 * shows message 920073, and any other team opens a logo confirmation box. Confirming with Ok (the
 * MsgID overload) passes the new team number to the callback and hides the pop-up.
 */
using UnityEngine;

public class TeamChangeBoxUI : UIBase {
	[SerializeField]
	UILabel			label;
	[SerializeField]
	UITexture		texture_BG;

	TeamSelectUI	uiSelect;

	int				oldTeamNo;
	/// <summary>
	/// Kept between the pick and the confirmation, because the confirmation overload gets only a
	/// MsgID.
	/// </summary>
	int				selTeamNo;

	System.Action<int>	onChange;

	public static TeamChangeBoxUI Open(int userTeamNo, System.Action<int> onChangeTeam)
	{
		TeamChangeBoxUI	ui = MainUI.ActiveUI<TeamChangeBoxUI>(UI.TeamChangeBoxUI, new UIResc("TeamCreate/TeamChangeBoxUI"));
		if ( null != ui )
		{
			ui.Apply(userTeamNo, onChangeTeam);
		}

		return ui;
	}

	public override void Init()
	{
		UIUtil.SetLabel(label, 920070);

		// The selector is created before base.Init, and Apply later relies on it existing.
		uiSelect = MakeUI<TeamSelectUI>(gameObject, new UIResc(AppResc.prefab_TeamSelectUI));
		uiSelect.TeamSelectAction = OnTeamChange;

		base.Init();

		Texture2D tex2d = Resources.Load(string.Format("TeamCreate/TextureBG/{0}", "TC_BG_01")) as Texture2D;
		UIUtil.SetTexture(texture_BG, tex2d);
    }

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply(int userTeamNo, System.Action<int> onChangeTeam)
	{
		oldTeamNo	= userTeamNo;
		onChange	= onChangeTeam;

		if ( null != uiSelect )
		{
			uiSelect.SetDefaultTeam(oldTeamNo);
			uiSelect.HideBottom();
		}
	}

	public void OnTeamChange(int teamNo)
	{
		selTeamNo	= teamNo;

		// Picking the current team stops here with a notice and no confirmation.
		if ( selTeamNo == oldTeamNo )
		{
			MessageBoxUI.Open(MsgType.Ok, 920073);
			return;
		}

		string		teamName		= Manage.Utility.GetTeamName((byte)selTeamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);
		// Passing OnTeamChange resolves to the MsgID overload, which the box calls back with the
		// user's answer.
		MessageLogoBoxUI.Open(OnTeamChange, Manage.Utility.GetTeamIDFromTeamNO(selTeamNo),
								Manage.Utility.GetString(920071), Manage.Utility.GetStringFormat(920072, teamName));
	}

	public void OnTeamChange(MsgID id)
	{
		if ( id == MsgID.Ok )
		{
			if ( null != onChange )
			{
				// The callback runs before the pop-up hides; any answer other than Ok leaves the
				// pop-up open.
				onChange(selTeamNo);
			}

			SetActive(false);
		}
	}

	public void OnClose()
	{
		SetActive(false);
	}
}
