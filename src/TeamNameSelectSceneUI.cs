/*
 * Name-entry panel. Apply shows the team logo, a prompt in the check label, and either placeholder
 * text or the previously accepted name. Next and the back key go through the scene callbacks. Next
 * only requests a name check; the scene advances once the server accepts the name.
 */
using Unit;
using UnityEngine;

public class TeamNameSelectSceneUI : UIBase
{
	[SerializeField]
	private StringUIs stringUIs;

	[SerializeField]
	private UISprite sprite_team;

	[SerializeField]
	private UIInput input;

	[SerializeField]
	private UILabel label_nameCheck;

	[SerializeField]
	private UIButton btn_next;

	public System.Action onback;

	public System.Action onNext;

	public System.Action<string> onTeamNameCheck;

	/// <summary>
	/// Set from the last server answer. It stays on this component, so Apply can restore the stored
	/// team name when the panel is shown again.
	/// </summary>
	private bool bSuccessName;

	public override void Init()
	{
		StringUIs.SetLabel(this.stringUIs, 0, 920012, null);
		StringUIs.SetLabel(this.stringUIs, 1, 920013, null);
		StringUIs.SetLabel(this.stringUIs, 2, 920014, null);
		base.Init();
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

	public void Apply(int teamNo)
	{
		TeamCreateData data = TeamCreateListTBL.GetData(teamNo);
		this.sprite_team.spriteName = data.teamlogo;
		UIUtil.SetLabel(this.label_nameCheck, 920011, CustomColor.Color_07);
		if (!this.bSuccessName)
		{
			UIUtil.SetLabel(this.input.label, 920010, null);
		}
		else
		{
			UIUtil.SetLabel(this.input.label, Singleton<TeamCreateManager>.Inst.teamName, null);
		}
		UIUtil.SetButtonEnable(this.btn_next, true);
	}

	public void OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.onback();
	}

	public void OnNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		this.OnTeamNameCheck();
	}

	public void OnTeamNameCheck()
	{
		if (this.onTeamNameCheck != null)
		{
			this.onTeamNameCheck(this.input.value);
		}
	}

	public void ReceiveNameCheck(int szResult, bool bSuccess)
	{
		// Failure and success use different label colours, and the next button stays enabled in
		// either case.
		UIUtil.SetLabel(this.label_nameCheck, szResult, (!bSuccess) ? CustomColor.Color_13 : CustomColor.Color_22);
		UIUtil.SetButtonEnable(this.btn_next, true);
		this.bSuccessName = bSuccess;
	}
}
