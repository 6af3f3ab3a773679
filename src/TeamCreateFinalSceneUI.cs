/*
 * Final confirmation screen of team creation. Init sets the static labels and places two small
 * cards. Apply shows the chosen team's emblem, name, colour, nation and user name, with the
 * pitcher card in slot 0 and the batter card in slot 1. OnNext asks for confirmation in a logo
 * box, and an Ok answer runs oncreate.
 */
using UnityEngine;

public class TeamCreateFinalSceneUI : UIBase {
	[SerializeField]	private Unit.StringUIs		stringUIs;

	[SerializeField]	private GameObject[]		object_CardRoot;

	[SerializeField]	private Unit.TeamInfoUI		teaminfo;

	public	System.Action	onback;
	public	System.Action	oncreate;

	/// <summary>
	/// Filled in Init, one card per object_CardRoot entry, so at least two roots must be assigned.
	/// </summary>
	public	SmallCardItem[]	cardItem	= new SmallCardItem[2];

	MessageLogoBoxUI	logobox;

	public override void Init() {
		Unit.StringUIs.SetLabel(stringUIs,  0, 920035);
		Unit.StringUIs.SetLabel(stringUIs,  1, 920036);
		Unit.StringUIs.SetLabel(stringUIs,  2, 920026);
		Unit.StringUIs.SetLabel(stringUIs,  3, 920037);
		Unit.StringUIs.SetLabel(stringUIs,  4, 920038);
		Unit.StringUIs.SetLabel(stringUIs,  5, 920039);

		base.Init();

		for ( int i = 0; i < 2; ++i )
		{
			cardItem[i] = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot[i], AppResc.smallCardPrefab);
		}
	}

	public void Apply()
	{
		teaminfo.SetTeamEmblemFromTeamNO((byte)TeamCreateManager.Inst.teamNo, UnitEnum.TeamEmblem.Emblem_Primart_main);
		teaminfo.SetTeamNameFromTeamNO((byte)TeamCreateManager.Inst.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);
		teaminfo.SetTeamColorFromTeamNO((byte)TeamCreateManager.Inst.teamNo, 0.4f);
		teaminfo.SetUserNation(TeamCreateManager.Inst.nation, true);
		teaminfo.SetUserName(TeamCreateManager.Inst.teamName);

		// Both cards use coreEnchant from the first enchant-table row, the same enchant the
		// player-select screen uses for its preview.
		cardItem[0].Apply(TeamCreateManager.Inst.PitcherPlayer, 0, TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant);
		cardItem[1].Apply(TeamCreateManager.Inst.BatterPlayer, 0, TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant);
	}

	public override bool Shuts() {
		OnBack();

		return true;
	}

	public override void Clear() {
		base.Clear();
	}

	public void OnBack() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Called without a null check; both callbacks must be assigned before the buttons are
		// used.
		onback();
	}

	public void OnNext() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		string	teamName	= Manage.Utility.GetTeamName((byte)TeamCreateManager.Inst.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Full);

		// Keeps the box so OnTeamCreate can reach it after the answer.
		logobox	= MessageLogoBoxUI.Open(OnTeamCreate, Manage.Utility.GetTeamIDFromTeamNO(TeamCreateManager.Inst.teamNo),
										Manage.Utility.GetString(920035), Manage.Utility.GetStringFormat(920040, teamName));
	}
	public void OnTeamCreate(MsgID id)
	{
		if ( id == MsgID.Ok )
		{
			// Runs the creation callback first, then reactivates the logo box object.
			oncreate();

			logobox.gameObject.SetActive(true);
		}
	}
}
