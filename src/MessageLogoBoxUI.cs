/*
 * Shows an Ok/Cancel dialog with a team's logo, full name and sub color beside a title and
 * message. Open activates the shared box through MainUI and calls Apply. Apply first answers any
 * pending callback with Cancel, then stores the new one and fills the labels. Shuts, Break,
 * OnBreak and OnCancel all end in OnMessage, which hides the box and calls the stored callback at
 * most once.
 */
using UnityEngine;

public class MessageLogoBoxUI : UIBase
{
	[SerializeField] private UILabel uiTitle;
	[SerializeField] private UILabel uiMessage;
	[SerializeField] private UILabel labelok;
	[SerializeField] private UILabel labelcancel;

	[SerializeField] private UILabel label_teamName;
	[SerializeField] private UITexture texture_logo;
	[SerializeField] private UISprite sprite_Teamcolor;

	private dgMsgInvoke onMessage { get; set; }

	public override void Init()
	{
		base.Init();
		onMessage = null;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Break();

		return true;
	}

	public void Apply(dgMsgInvoke onMsg, int teamID,string title, string msg, string ok, string cancel)
	{
		// Any earlier caller still waiting receives Cancel before its callback is replaced;
		// SetActive(true) comes after this because OnMessage hides the box.
		OnBreak();
		SetActive(true);
		if(null != onMessage)
		{
			onMessage = null;
		}

		onMessage = onMsg;

		if(null != uiMessage)
		{
			UIUtil.SetLabel(uiMessage, msg);
		}

		UIUtil.SetLabel(labelok, string.IsNullOrEmpty(ok) ? Manage.Utility.GetString(900081) : ok);
		UIUtil.SetLabel(labelcancel, string.IsNullOrEmpty(cancel) ? Manage.Utility.GetString(900082) : cancel);

		TeamListData teamdata = TeamListTBL.GetData(teamID);

		TeamGroupData tmData = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamID));

		// Logo, team name and color are only updated when the team id exists in TeamListTBL;
		// otherwise the previous values remain.
		if(null != teamdata)
		{
			UIUtil.SetTexture(texture_logo, Manage.Utility.GetTeamEmblemTexture(teamdata.teamLogo_Temp02));
			UIUtil.SetLabel(label_teamName, Manage.Utility.GetString(tmData.teamNameFullNo));
			sprite_Teamcolor.color = Manage.Utility.GetTeamSubColor(Manage.Utility.GetTeamNoFromTeamID(teamID));
		}

		if(null != uiTitle)
		{
			UIUtil.SetLabel(uiTitle, string.IsNullOrEmpty(title) ? Manage.Utility.GetString(900088) : title);
		}
	}

	public void Break()
	{
		OnBreak();
	}

	public void OnOk()
	{
		// The callback runs before the sound plays.
		OnMessage(MsgID.Ok);
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnCancel()
	{
		OnMessage(MsgID.Cancel);
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnBreak()
	{
		OnMessage(MsgID.Cancel);
	}

	private void OnMessage(MsgID msgID)
	{
		SetActive(false);

		if (null != onMessage)
		{
			dgMsgInvoke tempFunc = onMessage;
			onMessage = null;
			tempFunc(msgID);
		}
	}

	/// <summary>
	/// teamNo is passed to Apply as its teamID.
	/// </summary>
	public static MessageLogoBoxUI Open(dgMsgInvoke onMsg, int teamNo, string title = null, string msg = null, string ok = null, string cancel = null)
	{
		MessageLogoBoxUI uiInst = MainUI.ActiveUI<MessageLogoBoxUI>(UI.MessageLogoBox, new UIResc("BoxUI/MessageLogoBox"), true);
		if (null != uiInst)
		{
			uiInst.Apply(onMsg, teamNo, title, msg, ok, cancel);
		}

		return uiInst;
	}
}
