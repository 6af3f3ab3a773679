/*
 * Drives the common options panel: it fills localized labels, shows which social channels
 * (Facebook, Google, Game Center) are linked, lets the player link or unlink them, change the UI
 * language and switch push notification settings. Channel actions store the chosen channel code in
 * a static field and open a confirmation box, and the box callback then connects or disconnects
 * through the DraveLio session. Each push action sends all three allow values (notices, game,
 * night) to DraveLio.Push, and every reply re-queries the current state. The query handler
 * refreshes the toggles and GameSetting and, after a user change, shows a dated confirmation and
 * sends the game and night settings to the server. Init registers UpdateChannelConnect with
 * SocialManager and Clear removes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DraveLio;
using Manage;

public class OptionCommonUI : UIBase
{
    /// <summary>
    /// Records which push control the user last changed, so the query reply knows which
    /// confirmation popup to show; None means the reply only refreshes the view.
    /// </summary>
    enum ModifiedPush { None, All = 26, Game = 27, Notify = 28, Night = 29 };

    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private UILabel label_version;
    [SerializeField]
    private UILabel label_LoginReward;
    [SerializeField]
    private GameObject button_Coupon;

    [SerializeField]
    private UIToggleEx Toggle_Notify;
    [SerializeField]
    private UIToggleEx Toggle_All;
	[SerializeField]
	private UIButton Btn_Game;

	[SerializeField]
	private UIToggleEx Toggle_NightNotify;

	[SerializeField]
	private UIToggleEx[] Toggle_Language;
	[SerializeField]
	private UIButton Btn_Language;

	[SerializeField]
	private UIButton Btn_privacy;

	[SerializeField]
	private GameObject LanguageGroup;

	[SerializeField]
	private GameObject FirstLogin;

	[SerializeField]
	private GameObject PrivacyPolicy;
	[SerializeField]
	private GameObject hivegroup;

	[SerializeField]
	private UIToggle toggle_facebook;
	[SerializeField]
	private UIToggle toggle_google;
	[SerializeField]
	private UIToggle toggle_gamecenter;
	[SerializeField]
	private UILabel label_facebook;
	[SerializeField]
	private UILabel label_google;
	[SerializeField]
	private UILabel label_gamecenter;

	public Action LanguageChangeAction = null;

	private ModifiedPush modifiedPushType = ModifiedPush.None;

	/// <summary>
	/// Channel code picked by the last connect or disconnect prompt, or -1 when none is pending;
	/// the message box callbacks read it, so it must be set before the box opens.
	/// </summary>
	public static int selectedChannel { get { return m_selectedChannel; } }

	private static int m_selectedChannel = -1;
	/// <summary>
	/// Static bit set of game push categories, seeded from GameSetting.IsPushGame; GetGamePushFlag
	/// sets bits 0 to 4 for ALL or clears them for None.
	/// </summary>
	public static Bit32Flag gamePushFlag = new Bit32Flag(GameSetting.IsPushGame);
	/// <summary>
	/// Set by OnPushAll so that the next query reply rewrites the stored game flags to all or none,
	/// following the server's game state; the reply resets it.
	/// </summary>
	private bool isAllPush = false;

	public override void Init () 
	{
        SetString ();
        // GameSetting.Language is used directly as an index into Toggle_Language, so the enum
        // order must match the array order.
        Toggle_Language[(int)GameSetting.Language].value = true;

        // The privacy policy group is hidden when the device system language is Chinese and shown
        // for every other language.
        switch (Application.systemLanguage) {
        case SystemLanguage.Chinese:
            PrivacyPolicy.SetActive (false);
            break;
        default:
            PrivacyPolicy.SetActive (true);
            break;
        }

        SetButtonActive();
        UpdateChannelConnect();
        // Lets SocialManager call back into this panel to redraw the channel toggles and labels;
        // Clear removes the reference again.
        SocialManager.onUpdateOptionChannelConnect = UpdateChannelConnect;
        // Starts an asynchronous push state query; OnGetAllowPushNotification fills the push
        // toggles when it answers.
        UpdatePushAllow();
        base.Init();

	}

    public override void Clear()
    {
        // Drops the callback so SocialManager no longer calls into this panel after it is cleared.
        SocialManager.onUpdateOptionChannelConnect = null;
		
        base.Clear();
    }
	
    void SetString()
    {
        UIUtil.SetLabel(label[0], STRING.OPTION_BUTTON1_LABEL);
        // On CPBL builds label[1] is hidden instead of filled.
        if(!Config.isCPBL)
        {
        UIUtil.SetLabel(label[1], STRING.OPTION_BUTTON02_LABEL);
        }else
        {
            UIUtil.SetActive(label[1], false);
        }
        UIUtil.SetLabel(label[2], STRING.OPTION_BUTTON3_LABEL);
        UIUtil.SetLabel(label[3], Utility.GetStringFormat(STRING.OPTION_PID_LABEL, Singleton<ServiceModule>.Inst.GetPID()));

        UIUtil.SetLabel(label[4], STRING.OPTION_BUTTON5_LABEL);
        UIUtil.SetLabel(label[5], STRING.OPTION_HIVE_LABEL);
        UIUtil.SetLabel(label[6], STRING.OPTION_BUTTON6_LABEL);
        UIUtil.SetLabel(label[7], STRING.OPTION_BUTTON7_LABEL);

        UIUtil.SetLabel(label[9], STRING.OPTION_OPERATION1_LABEL);
        UIUtil.SetLabel(label[10], STRING.OPTION_OPERATION2_LABEL);
        UIUtil.SetLabel(label[11], STRING.OPTION_OPERATION3_LABEL);
        UIUtil.SetLabel(label[12], STRING.OPTION_OPERATION4_LABEL);
        UIUtil.SetLabel(label[13], STRING.OPTION_OPERATION5_LABEL);
        UIUtil.SetLabel(label[14], STRING.OPTION_ADVERTISING1_LABEL);
        UIUtil.SetLabel(label[15], STRING.OPTION_ADVERTISING2_LABEL);
        UIUtil.SetLabel(label[16], STRING.OPTION_ADVERTISING3_LABEL);
        UIUtil.SetLabel(label[17], STRING.OPTION_ADVERTISING4_LABEL);
        //For support multiple language
        UIUtil.SetLabel(label[18], STRING.OPTION_LANGUAGE_KR + (int)GameSetting.Language);
        UIUtil.SetLabel(label[19], STRING.OPTION_LANGUAGE_KR);
        UIUtil.SetLabel(label[20], STRING.OPTION_LANGUAGE_EN);
        UIUtil.SetLabel(label[21], STRING.OPTION_LANGUAGE_TW);
        UIUtil.SetLabel(label[22], STRING.OPTION_LANGUAGE_CN);
        UIUtil.SetLabel(label[23], STRING.OPTION_LANGUAGE_JP);

        // Account holders get the account text in label[8] and the first-login group hidden;
        // guests get a different text; if neither check passes, label[8] keeps whatever text it
        // had.
        if (Singleton<ServiceModule>.Inst.IsAccount())
        {
            UIUtil.SetLabel(label[8], STRING.OPTION_BUTTON8_LABEL);
            FirstLogin.SetActive(false);
        }
        else if (Singleton<ServiceModule>.Inst.IsGuest()) {
            UIUtil.SetLabel(label[8], STRING.OPTION_BUTTON4_LABEL);
        }

        UIUtil.SetLabel(label_version, Utility.GetStringFormat(STRING.OPTION_VERSION_LABEL, BuildConfig.VersionName));        
    }

    void SetButtonActive()
    {
		Btn_Language.gameObject.SetActive( false );
        // The privacy button is shown only for the CPBL project.
        Btn_privacy.gameObject.SetActive (Config.project == Config.ProjectType.CPBL);
        hivegroup.gameObject.SetActive (false);
		toggle_google.gameObject.SetActive (true);
		toggle_facebook.gameObject.SetActive (true);
		toggle_gamecenter.gameObject.SetActive (true);
		// The Game Center toggle is first activated with the others and then deactivated again
		// through UIUtil, so it ends up hidden.
		UIUtil.SetActive (toggle_gamecenter.gameObject, false);
    }

    /// <summary>
    /// Re-applies every label text, for example after a language change, and closes the language
    /// picker.
    /// </summary>
    public void Refresh()
    {
        SetString();
        LanguageGroup.SetActive( false );
    }

	public void OnLanguage()
	{
		// Opens the picker with the current language preselected.
		LanguageGroup.SetActive( true );
		Toggle_Language[(int)GameSetting.Language].value = true;
	}
	/// <summary>
	/// Takes the first toggle that is on, in array order, as the new language; its index becomes
	/// the GameSetting.LANGUAGE value, LanguageChangeAction runs before the setting is saved, and
	/// the picker closes. If no toggle is on, only the picker closes.
	/// </summary>
	public void OnLanguageChange()
	{
		for(int i = 0; i < Toggle_Language.Length; i++)
		{
			if( Toggle_Language[i].value == true )
			{
                GameSetting.Language = (GameSetting.LANGUAGE)i;
                if (LanguageChangeAction != null)
				    LanguageChangeAction();

				GameSetting.UpdateSetting( SettingType.Language, (int)GameSetting.Language );
				break;
			}
		}
		LanguageGroup.SetActive( false );
	}

	public void Oninquire()
	{
		Singleton<ServiceModule>.Inst.showInquire ();
	}

	public void OnPrivacy()
	{
		// CYVERA and CPBL open the privacy page, SYVIZO opens the community page, and any other
		// project does nothing.
		switch (Config.project) 
		{
		case Config.ProjectType.CYVERA:
			Singleton<ServiceModule>.Inst.ShowPrivacy ();
			break;
		case Config.ProjectType.SYVIZO:
			Singleton<ServiceModule>.Inst.ShowCommunity ();
			break;
		case Config.ProjectType.CPBL:
			Singleton<ServiceModule>.Inst.ShowPrivacy ();
			break;
		}

	}

	public void OnCommunity()
	{
		Singleton<ServiceModule>.Inst.ShowCommunity ();
	}

    public void OnCoupon()
    {
        Singleton<ServiceModule>.Inst.ShowCoupon();
    }

    public void OnLogin()
    {
        Singleton<ServiceModule>.Inst.HiveLogin();
    }

	public void OnHive()
	{
		Singleton<ServiceModule>.Inst.ShowHive();
	}

	public void OnCsCodeCopy()
	{
		// Copies the same player id that label[3] shows.
		UniClipboard.SetText( Singleton<ServiceModule>.Inst.GetPID() );
	}

	#region OnConnect
	/// <summary>
	/// If a Facebook channel id is already stored, the prompt offers to disconnect; otherwise it
	/// offers to connect. In both cases the channel code is saved first because the box callbacks
	/// read it.
	/// </summary>
	public void OnFacebook()
	{
		m_selectedChannel = DraveLio.Facebook.CHANNEL_CODE;

		if (!string.IsNullOrEmpty(SocialManager.facebookChannelID))
		{
			MessageBoxUI.Open(MsgType.OkCancel, DiconnectChannel, NotiType.Alert, STRING.COMMONBUTTON_NOTICE, STRING.OPTION_FACEBOOK_DISCONNECT);

			return;
		}

		MessageBoxUI.Open(MsgType.OkCancel, ConnectChannelOkCancel, NotiType.Question, Utility.GetString(STRING.COMMONBUTTON_NOTICE), Utility.GetString(STRING.OPTION_FACEBOOK_CONNECT));
	}

	/// <summary>
	/// Follows the same flow as OnFacebook, using the Google channel code and stored id.
	/// </summary>
	public void OnGoogle()
	{
		m_selectedChannel = Google.CHANNEL_CODE;

		if (!string.IsNullOrEmpty(SocialManager.googleChannelID))
		{
			MessageBoxUI.Open(MsgType.OkCancel, DiconnectChannel, NotiType.Alert, STRING.COMMONBUTTON_NOTICE, STRING.OPTION_FACEBOOK_DISCONNECT);

			return;
		}

		MessageBoxUI.Open(MsgType.OkCancel, ConnectChannelOkCancel, NotiType.Question, Utility.GetString(STRING.COMMONBUTTON_NOTICE), Utility.GetString(STRING.OPTION_GOOGLE_CONNECT));
	}

	/// <summary>
	/// An existing Game Center link cannot be removed here: the toggle is forced back on and only
	/// an OK notice appears, with no callback.
	/// </summary>
	public void OnApplyGameCenter()
	{
		m_selectedChannel = GameCenter.CHANNEL_CODE;

		if (!string.IsNullOrEmpty(SocialManager.gamecenterChannelID))
		{
			toggle_gamecenter.Set (true, true);
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, STRING.COMMONBUTTON_NOTICE, STRING.GAMECENTER_ALDEADY_CONNECTED);

			return;
		}

		MessageBoxUI.Open(MsgType.OkCancel, ConnectChannelOkCancel, NotiType.Question, Utility.GetString(STRING.COMMONBUTTON_NOTICE), Utility.GetString(STRING.GAMECENTER_CONNECT));
	}

	/// <summary>
	/// Each toggle is on exactly when the matching SocialManager channel id is non-empty.
	/// </summary>
	public void UpdateChannelConnect()
	{
		Debug.LogFormat("[INFO] Facebook Channel ID : {0} / GooglePlus Channel ID : {1} / GameCenter Channel ID : {2}", SocialManager.facebookChannelID, SocialManager.googleChannelID, SocialManager.gamecenterChannelID);
		toggle_facebook.value = !string.IsNullOrEmpty(SocialManager.facebookChannelID);
		toggle_google.value = !string.IsNullOrEmpty(SocialManager.googleChannelID);
		toggle_gamecenter.value = !string.IsNullOrEmpty (SocialManager.gamecenterChannelID);

		// On CYVERA builds only the toggle states are updated and the connect labels are left alone.
		if (Config.isCYVERA == false) {
			UIUtil.SetLabel(label_facebook, !string.IsNullOrEmpty(SocialManager.facebookChannelID)? STRING.OPTION_CONNECT_F_Y:STRING.OPTION_CONNECT_F_N);
			// The Game Center label takes its colour from ContentsColorTBL entry 8 when linked and
			// entry 7 when not.
			if (!string.IsNullOrEmpty(SocialManager.gamecenterChannelID))
				UIUtil.SetLabel(label_gamecenter, STRING.OPTION_CONNECT_G_Y, (UIColor)ContentsColorTBL.GetColor(8));
			else
				UIUtil.SetLabel(label_gamecenter, STRING.OPTION_CONNECT_G_N, (UIColor)ContentsColorTBL.GetColor(7));
			UIUtil.SetLabel(label_google, !string.IsNullOrEmpty(SocialManager.googleChannelID)? STRING.OPTION_CONNECT_GP_Y:STRING.OPTION_CONNECT_GP_N);
		}
	}

    /// <summary>
    /// On OK, starts the connect for the saved channel with its matching SocialManager callback and
    /// shows the waiting overlay; Facebook also requests the email permission before connecting. On
    /// cancel, the pending channel resets to -1 and the toggles are redrawn from the stored ids.
    /// </summary>
    void ConnectChannelOkCancel(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            if (m_selectedChannel == DraveLio.Facebook.CHANNEL_CODE)
            {
                List<string> list = new List<string>();
                list.Add("email");
                DraveLio.Facebook.AddPermissions(list);
                DraveLio.Session.GetInstance().ConnectToChannel(m_selectedChannel, SocialManager.OnConnectToFACEBOOK);
                WaitingUI.Active(true, true);
            }
            else if (m_selectedChannel == Google.CHANNEL_CODE)
            {
				DraveLio.Session.GetInstance().ConnectToChannel(m_selectedChannel, SocialManager.OnConnectToGOOGLEPLUS);
                WaitingUI.Active(true, true);
            }
            else if(m_selectedChannel == GameCenter.CHANNEL_CODE)
            {
                DraveLio.Session.GetInstance().ConnectToChannel(m_selectedChannel, SocialManager.OnConnectToGAMECENTER);
                WaitingUI.Active(true, true);
            }
        }
        else
        {
            m_selectedChannel = -1;
            UpdateChannelConnect();
        }
    }

    /// <summary>
    /// On OK, disconnects the saved channel with SocialManager.OnDisconnectFromChannel as the
    /// callback; no waiting overlay is shown and m_selectedChannel is left as it is. On cancel, the
    /// toggles are redrawn from the stored ids.
    /// </summary>
    void DiconnectChannel(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            DraveLio.Session.GetInstance().DisconnectFromChannel(m_selectedChannel, SocialManager.OnDisconnectFromChannel); 
        }
        else
        {
            UpdateChannelConnect();
        }
    }
    #endregion

    #region Push
    void UpdatePushAllow()
    {
        DraveLio.Push.GetAllowPushNotification(OnGetAllowPushNotification);
    }

    /// <summary>
    /// Every push change ends here: the waiting overlay closes, then the server's three states are
    /// mirrored into toggles, labels and GameSetting, or on failure everything is turned off and
    /// the push buttons are disabled.
    /// </summary>
    void OnGetAllowPushNotification(Result result, AllowPushNotification notice, AllowPushNotification game, AllowPushNotification nightNotice)
    {
        WaitingUI.Active(false, true);

        if (result.IsSuccess())
        {
            Toggle_Notify.value = (notice == AllowPushNotification.On);
            UIUtil.SetLabel(Toggle_Notify.textLabel, Toggle_Notify.value ? STRING.ACTIVE_ON : STRING.ACTIVE_OFF);
            GameSetting.UpdateSetting(SettingType.PushNotify, Toggle_Notify.value);

            bool isAllowPushGame = (game == AllowPushNotification.On);

            // The game setting is first saved from the local bit flags, not from the server's game
            // state; it is overwritten below only after an all-toggle change.
            GameSetting.UpdateSetting(SettingType.PushGame, (int)gamePushFlag.value);

            if (isAllPush)
            {
                // Example: after OnPushAll turned everything on and the server reports game On,
                // bits 0 to 4 are set and that value is saved; if the server reports Off, the
                // flags are cleared and 0 is saved.
                GameSetting.UpdateSetting(SettingType.PushGame, isAllowPushGame ? GetGamePushFlag(PushType.ALL) : GetGamePushFlag(PushType.None));
                isAllPush = false;
            }

            if (!isAllowPushGame)
            {
                // When the server reports game push off, every scheduled local push is deleted.
                Singleton<Garlania.Wrapper.LocalPush>.Inst.DeleteAll();
            }

            Toggle_NightNotify.value = (nightNotice == AllowPushNotification.On);
            UIUtil.SetLabel(Toggle_NightNotify.textLabel, Toggle_NightNotify.value ? STRING.ACTIVE_ON : STRING.ACTIVE_OFF);
            GameSetting.UpdateSetting(SettingType.PushNight, Toggle_NightNotify.value);

            // The all toggle shows on only when notices are on and the flag bit at index
            // PushType.ALL is active.
            Toggle_All.value = (Toggle_Notify.value == true && gamePushFlag.IsActive((int)PushType.ALL)) ? true : false;
            UIUtil.SetLabel(Toggle_All.textLabel, Toggle_All.value ? STRING.ACTIVE_ON : STRING.ACTIVE_OFF);
            GameSetting.UpdateSetting(SettingType.PushAll, Toggle_All.value);

            // The night toggle stays clickable only while notices are on.
            UIUtil.SetButton(Toggle_NightNotify.transform.GetComponent<UIButton>(), Toggle_Notify.value);

            // Shows the dated confirmation for the control the user just changed; while the type
            // is None, as for the query started in Init, nothing is shown.
            switch (modifiedPushType)
            {
                case ModifiedPush.All:
                    ShowSetAllowPushPopup(Toggle_All.value);
                    break;
                case ModifiedPush.Notify:
                    ShowSetAllowPushPopup(Toggle_Notify.value);
                    break;
                case ModifiedPush.Game:
                    ShowSetAllowPushPopup(isAllowPushGame);
                    break;
                case ModifiedPush.Night:
                    ShowSetAllowPushPopup(Toggle_NightNotify.value);
                    break;
            }

            if (modifiedPushType != ModifiedPush.None)
            {
                // Sends the stored game flags and night setting to the game server whenever a user
                // change is recorded.
                Net.GProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION(GameSetting.IsPushGame, GameSetting.IsPushNight);
            }
        }
        else
        {
            // On a failed query the local game flags are cleared as well, so the toggles and bits
            // agree on off.
            Toggle_Notify.value = false;
            UIUtil.SetLabel(Toggle_Notify.textLabel, STRING.ACTIVE_OFF);
            gamePushFlag.Clear();

            Toggle_NightNotify.value = false;
            UIUtil.SetLabel(Toggle_NightNotify.textLabel, STRING.ACTIVE_OFF);

            Toggle_All.value = false;
            UIUtil.SetLabel(Toggle_All.textLabel, STRING.ACTIVE_OFF);

            UIUtil.SetButton(Toggle_Notify.transform.GetComponent<UIButton>(), false);
            UIUtil.SetButton(Btn_Game, false);
            UIUtil.SetButton(Toggle_NightNotify.transform.GetComponent<UIButton>(), false);
            UIUtil.SetButton(Toggle_All.transform.GetComponent<UIButton>(), false);
        }
    }

    /// <summary>
    /// Fills the success message with a sender string, today's local date as year, month and day
    /// joined by dots without zero padding, and a can or cannot receive text chosen by isAllowPush.
    /// </summary>
    void ShowSetAllowPushPopup(bool isAllowPush)
    {
        DateTime time = DateTime.Now;
        string strMessage = string.Format(Utility.GetString(STRING.PUSH_SETTINGS_SUCCESS_MESSAGE), Utility.GetString(STRING.PUSH_SETTINGS_FENRETO), string.Format("{0}.{1}.{2}", time.Year, time.Month, time.Day), (isAllowPush ? Utility.GetString(STRING.PUSH_SETTINGS_CAN_RECEIVE) : Utility.GetString(STRING.PUSH_SETTINGS_CANNOT_RECEIVE)));

        MessageUI.Active(strMessage);
    }

    /// <summary>
    /// Flips the all setting. Turning it on sends notices and game On and keeps night as stored;
    /// turning it off sends all three Off. isAllPush makes the reply rewrite the game flags to
    /// match.
    /// </summary>
    public void OnPushAll()
    {
        WaitingUI.Active(true, true);
        AllowPushNotification allow = GameSetting.IsPushAll ? DraveLio.AllowPushNotification.Off : DraveLio.AllowPushNotification.On;
        isAllPush = true;
        modifiedPushType = ModifiedPush.All;

        if (allow == AllowPushNotification.On)
        {
            AllowPushNotification night = GameSetting.IsPushNight ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
            DraveLio.Push.SetAllowPushNotification(allow, allow, night, OnSetAllowPushNotification);
        }
        else
        {
            DraveLio.Push.SetAllowPushNotification(allow, allow, DraveLio.AllowPushNotification.Off, OnSetAllowPushNotification);
        }
    }

    /// <summary>
    /// Flips notices, keeps game as stored (On when IsPushGame is above zero) and always sends
    /// night Off.
    /// </summary>
    public void OnPushNotify()
    {
        WaitingUI.Active(true, true);
        AllowPushNotification notify = GameSetting.IsPushNotify ? DraveLio.AllowPushNotification.Off : DraveLio.AllowPushNotification.On;
        AllowPushNotification game = (0 < GameSetting.IsPushGame) ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        DraveLio.Push.SetAllowPushNotification(notify, game, DraveLio.AllowPushNotification.Off, OnSetAllowPushNotification);
        modifiedPushType = ModifiedPush.Notify;
    }

    /// <summary>
    /// Opens the game push category box; its OK button leads to OnClickOK, which sends the result.
    /// </summary>
    public void OnPushGame()
    {
        OptionPushBoxUI.Open(OnClickOK);
    }

    /// <summary>
    /// Flips night and sends notices and game unchanged from GameSetting.
    /// </summary>
    public void OnPushNightNotice()
    {
        WaitingUI.Active(true, true);
        AllowPushNotification notify = GameSetting.IsPushNotify ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        AllowPushNotification game = (0 < GameSetting.IsPushGame) ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        AllowPushNotification night = GameSetting.IsPushNight ? DraveLio.AllowPushNotification.Off : DraveLio.AllowPushNotification.On;
        DraveLio.Push.SetAllowPushNotification(notify, game, night, OnSetAllowPushNotification);
        modifiedPushType = ModifiedPush.Night;
    }

    /// <summary>
    /// The result is only logged; whether it succeeded or failed, the state is queried again so the
    /// toggles follow the server.
    /// </summary>
    void OnSetAllowPushNotification(Result result)
    {
        if (result != null)
        {
            Debug.LogFormat("[PUSH] Set Allow Push {0}", result.IsSuccess() ? "Success" : "Failed");
        }

        UpdatePushAllow();
    }

    public void OnPlayClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    /// <summary>
    /// Sends notices and night unchanged and sets game On or Off from gamePushFlag.isActive, then
    /// marks Game so the reply shows its popup.
    /// </summary>
    public void OnClickOK()
    {
        WaitingUI.Active(true, true);

        AllowPushNotification notify = GameSetting.IsPushNotify ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        AllowPushNotification game = gamePushFlag.isActive ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        AllowPushNotification night = GameSetting.IsPushNight ? DraveLio.AllowPushNotification.On : DraveLio.AllowPushNotification.Off;
        DraveLio.Push.SetAllowPushNotification(notify, game, night, OnSetAllowPushNotification);
        modifiedPushType = ModifiedPush.Game;
    }

    /// <summary>
    /// Sets or clears the five category bits 0 to 4 and returns the resulting value; any other type
    /// leaves the flags alone and returns the current value.
    /// </summary>
    private int GetGamePushFlag(PushType type)
    {
        if (type == PushType.ALL)
        {
            gamePushFlag.Active(0, 1, 2, 3, 4);
        }
        else if (type == PushType.None)
        {
            gamePushFlag.Clear();
        }

        return (int)gamePushFlag.value;
    }
    #endregion
}
