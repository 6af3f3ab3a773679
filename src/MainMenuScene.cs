/*
 * Runs the main menu as a Unity component. Start registers the scene with AppScene, starts
 * background music, fills the menu UI from singleton user, club, achievement, notice and banner
 * state, and creates a MainMenuSceneProtocol to handle server replies. Update refreshes that UI
 * every frame. Button presses come back through sceneUI.onClickAction into OnClickAction, which
 * loads another scene or opens a popup, then plays the click sound. The protocol calls the public
 * Adjust_ methods when a reply changes user data, and OnDestroy undoes the registrations and
 * releases the protocol and UI.
 */
using UnityEngine;
using Log;
using DraveLio;
using System;
using System.Collections.Generic;

public class MainMenuScene : MonoBehaviour, IScene
{
    /// <summary>
    /// Set only in Initialize and cleared in OnDestroy, so OnClick_HotTime works only between those
    /// two calls.
    /// </summary>
    public MainMenuSceneProtocol	sceneProtocol	{ get; private set; }
	
	/// <summary>
	/// Null until Initialize and after OnDestroy. Update and Adjust_UserProperty check for null,
	/// but the other Adjust_ methods and RefreshSpacialShop do not, so they rely on Initialize
	/// having run.
	/// </summary>
	public MainMenuSceneUI			sceneUI	{ get; private set; }
    
	/// <summary>
    /// 유니티 start 함수
    /// </summary>
    void Start()
    {
		// The scene is pushed before Initialize builds the UI.
		AppScene.Push(this);
		AppSound.PlayRandomBGM();
		// Clears all refresh registrations before Initialize adds this scene's own under the
		// "MainMenu" key.
		RefreshUI.Clear();
		
		Initialize();
	}
	
	/// <summary>
    /// 유니티 Update 함수
    /// </summary>
	void Update()
	{
		// Keeps the per-frame refresh off the UI when it does not exist.
		if(sceneUI != null)
		{
			sceneUI.RefreshMileageNotice();
			sceneUI.UpdateUI();
		}
		
		Manage.Utility.CheckNoticeMark_PlayerDraft();
	}

    /// <summary>
    /// 유니티 Destroy 함수
    /// </summary>
    void OnDestroy()
    {
   		// Drops the two callbacks Initialize registered under "MainMenu".
   		RefreshUI.Remove("MainMenu");
        if(sceneProtocol != null) 
		{
            // Destroy hands the network receive callback back to the global handler before the
            // reference is dropped.
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
		
		if(sceneUI != null)
		{
			sceneUI = null;
			// Runs only when this scene had created its UI.
			MainUI.CleanUIs();
		}
    }
    
    /// <summary>
    /// 초기화
    /// </summary>
    bool Initialize()
    {
		sceneUI	= MainUI.ActiveUI<MainMenuSceneUI>(UI.MainMenuScene, new UIResc("MainMenu/MainMenuSceneUI"), true);
		sceneUI.SetMyTeamInfo(Singleton<UserBase>.Inst);
		// Member info is passed only when the user has joined a club; otherwise null is passed
		// with the club base.
		sceneUI.SetMyClubInfo(Singleton<ClubManager>.Inst.isJoin ? Singleton<ClubManager>.Inst.myMemberInfo : null, Singleton<ClubManager>.Inst.clubBase);
		sceneUI.SetMonthly(Singleton<UserBase>.Inst.lstMonthlyData);
		sceneUI.SetNewUser(Singleton<UserBase>.Inst.newDailyData);
		sceneUI.SetStepMission(Singleton<AchievementManager>.Inst.stepMission.tblDefine);
        sceneUI.SetContinueCheck(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance));
		sceneUI.SetPatchImage();
		BannerData2 textBanner = null;
		// GetTextBannerData fills textBanner through its out parameter, and SetEventInfo receives
		// whatever value it leaves there.
		Singleton<BannerManager>.Inst.GetTextBannerData(out textBanner);
        sceneUI.SetEventInfo(textBanner);
        // From here on, every menu button press is routed to OnClickAction.
        sceneUI.onClickAction = OnClickAction;

		MainBottomUI.Active(MainBottomUI.Type.Main, Manage.Utility.GetString(900913), OnOption);
		MainTopUI.Active(false);
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
		
		// The protocol is created after sceneUI is set, so replies that call back into Adjust_
		// methods find the UI in place.
		sceneProtocol = new MainMenuSceneProtocol();
		sceneProtocol.Initialize(this);
		// Sends the daily update request once the receive handler is installed. The lineup totals
		// for 1 and 2 are each cast to byte.
		Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2), Singleton<BannerManager>.Inst.eventPopupID);
		Manage.Utility.CheckNoticeMark_Collection();
		Manage.Utility.CheckNoticeMark_PlayerDraft();
		// The force flag is used once: it triggers a tutorial attempt and is then reset, so later
		// visits skip it.
		if(Singleton<TutorialManager>.Inst.bForceTutorialTry)
		{
			Singleton<TutorialManager>.Inst.OnTutorialTry();
			Singleton<TutorialManager>.Inst.bForceTutorialTry = false;
		}
		
		// Opens the tutorial UI whenever any tutorial is current, including the one just started
		// above.
		if(Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
			TutorialUI.Open(null, true);
			
		// Closing the shop refreshes money and monthly data. Closing the special banner refreshes
		// the special shop.
		RefreshUI.Register("MainMenu", RefreshType.Shop_Close, Adjust_UserProperty);
		RefreshUI.Register("MainMenu", RefreshType.SpacialBanner_Close, RefreshSpacialShop);
		// Always returns true, and Start does not read the result.
		return true;
    }
	
	void RefreshSpacialShop()
	{
		sceneUI.RefreshSpacialShop();
	}

    /// <summary>
    /// Refreshes money first, then monthly data, and does nothing if the UI is gone.
    /// </summary>
    public void Adjust_UserProperty()
    {
        if (null != sceneUI)
        {
            Adjust_MoneyInfo();
            sceneUI.SetMonthly(Singleton<UserBase>.Inst.lstMonthlyData);
		}
		
    }

	public void Adjust_NewUserUI()
	{
		sceneUI.SetNewUser(Singleton<UserBase>.Inst.newDailyData);
	}
	
    public void Adjust_MoneyInfo()
    {
        sceneUI.RefreshMoneyInfo();
    }
    
	/// <summary>
	/// GetSpacialBannerData fills the main-shop banner through its out parameter, and
	/// SetSpacialShop receives whatever is left there.
	/// </summary>
	public void Adjust_SpacialShopUI()
	{
		BannerSpacialData spacialBannerData = null;
		Singleton<BannerManager>.Inst.GetSpacialBannerData(BannerSpacialData.E_BANNER_TYPE.E_MAIN_SHOP, out spacialBannerData);
		sceneUI.SetSpacialShop(spacialBannerData);
	}

	public void Adjust_ContinueCheck()
	{
		sceneUI.SetContinueCheck(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance));
	}
    
	public bool OnBack()
	{
		// Back on the main menu opens the game-exit prompt and always returns true.
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene)
	{
		// Accepts every sub-scene value without acting on it.
		return true;
	}
	
	public void OnOption()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		AppScene.Load(SceneType.OptionScene);
	}

	void OnConnectGoogle(MsgID id)
	{
		// Connects only when the user confirms with Ok. The waiting UI is shown after the connect
		// call is made.
		if(MsgID.Ok == id)
		{
			Session.GetInstance().ConnectToChannel(Google.CHANNEL_CODE, SocialManager.OnConnectToGOOGLEPLUS);
			WaitingUI.Active(true);
		}
	}
	
	void OnConnectFaceBook(MsgID id)
	{
		if(MsgID.Ok == id)
		{
			Session.GetInstance().ConnectToChannel(Facebook.CHANNEL_CODE, SocialManager.OnConnectToFACEBOOK);
			WaitingUI.Active(true);
		}
	}

	void OnDisConnectFaceBook(MsgID id)
	{
		if(MsgID.Ok == id)
		{
			Session.GetInstance().DisconnectFromChannel(Facebook.CHANNEL_CODE, SocialManager.OnDisconnectFromChannel);
		}
	}

    void OnClickBanner(CommonMainBannerData data)
    {
		if (data != null)
		{
			// A positive linkCode moves within the app. Zero or a negative value opens linkURL in
			// a web view instead.
			if (0 < data.linkCode)
				AppMove.Action(data.linkCode, data.linkSubCode);
			else
				Singleton<ServiceModule>.Inst.WebView(data.linkURL);
		}
    }

    public void OnClick_HotTime()
    {
        sceneProtocol.OnSend_R_HOTTIME_INFO();
    }

    /// <summary>
    /// Every listed button except Shop, and the default case, map to Ok. Max means silence; Shop
    /// picks it because its click case plays Ok itself.
    /// </summary>
    public void OnPlaySoundByClickButton(MainMenuSceneUI.BTN btnType)
    {
        // Every path through the switch assigns a value, so this starting value is never used as
        // it stands.
        var sndType = UIEffectSound.Max;

        switch (btnType)
        {
            default:                                        sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.PlayMode:              sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Scout:                 sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Mission:               sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.TeamManagement:        sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Inventory:             sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Shop:                  sndType = UIEffectSound.Max;  break;
            case MainMenuSceneUI.BTN.Banner:                sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Mail:                  sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Friend:                sndType = UIEffectSound.Ok;  break;
            case MainMenuSceneUI.BTN.Notice:                sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Google:                sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Achievement:           sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Roulette:              sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.StarShop:              sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.NewUser:               sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Montyly:               sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.ChainShop:             sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.EventPopup:            sndType = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.MissionPackage:        sndType = UIEffectSound.Ok; break;
        }

        // Max marks silence, so no sound plays for it.
        if (UIEffectSound.Max != sndType)
            AppSound.PlayUISound(sndType);
    }

	/// <summary>
	/// Click sound plays after the switch, for every button including ones with no case; Shop
	/// plays Ok once, in its own case.
	/// </summary>
	public void OnClickAction(MainMenuSceneUI.BTN btn, object data)
	{
		// Buttons without a case here, such as Banner-less values or FaceBook with its empty
		// block, do nothing. They still reach the sound step below.
		switch(btn)
		{
		case MainMenuSceneUI.BTN.PlayMode:
		{
			AppScene.Load(SceneType.GameModeScene);
		}
		break;
		
		case MainMenuSceneUI.BTN.Scout:
		{
			AppScene.Load(SceneType.PlayerRecruitScene);
		}
		break;
		
		case MainMenuSceneUI.BTN.Mission:
		{
			// Sub-scene 0 is passed to the mission scene.
			AppScene.Load(SceneType.MissionScene, 0);
		}
		break;

		case MainMenuSceneUI.BTN.TeamManagement:
		{
			AppScene.Load(SceneType.TeamManageScene, 0);
		}
		break;
		
		case MainMenuSceneUI.BTN.Inventory:
		{
			AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Inventory);
		}
		break;

		case MainMenuSceneUI.BTN.StepMission:
		{
			AppScene.Load(SceneType.StepMissionScene);
		}
		break;
		
		case MainMenuSceneUI.BTN.Shop:
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			ShopPopUp.Open();
		} 
		break;
		
		case MainMenuSceneUI.BTN.Mail:
		{
			AppScene.Load(SceneType.MailBoxScene, (int)MailBoxSubScene.Type.Mail);
		} 
		break;

		case MainMenuSceneUI.BTN.Friend:
		{
			AppScene.Load(SceneType.FriendScene, (int)FriendSubScene.Type.relation);
		}
		break;

		case MainMenuSceneUI.BTN.Notice:
		{
			Singleton<ServiceModule>.Inst.ShowNotice();
		}
		break;
		
		case MainMenuSceneUI.BTN.AttendanceCheck:
		{
			DailyCheckBox.Open(DailyCheckBoxTapType.DailyCheck);
		}
		break;
		
		case MainMenuSceneUI.BTN.Google:
		{
			// With no Google channel ID, a confirm box offers to connect, and Ok is handled by
			// OnConnectGoogle. With an ID, the achievement button is opened.
			if(string.IsNullOrEmpty(SocialManager.googleChannelID))
			{
				if(string.IsNullOrEmpty(SocialManager.googleChannelID))
					MessageBoxUI.Open(MsgType.OkCancel, OnConnectGoogle, NotiType.Question, Manage.Utility.GetString(900960), Manage.Utility.GetString(999037));
			}
			else
			{
				sceneUI.OpenAchievementBtn();
			}
		}
		break;
		
		case MainMenuSceneUI.BTN.FaceBook:
		{
		}
		break;
		
		case MainMenuSceneUI.BTN.Achievement:
		{
			// Achievements open only when a Google channel ID exists; otherwise the press has no
			// effect.
			if(!string.IsNullOrEmpty(SocialManager.googleChannelID))
			{
				GAchieveUtility._GAShowAchieve();
			}
		}
		break;
		
		case MainMenuSceneUI.BTN.Banner:
		{
			// The payload is cast with as, so a non-banner object becomes null, which
			// OnClickBanner ignores.
			OnClickBanner(data as CommonMainBannerData);
		}
		break;

		case MainMenuSceneUI.BTN.Roulette:
		{
            AppScene.Load(SceneType.RouletteScene, 0);
		} 
		break;

		case MainMenuSceneUI.BTN.StarShop:
		{
			ShopPopUp.Open(ShopItemTBL.TAP.STAR, 0);
		} 
		break;

		case MainMenuSceneUI.BTN.ChainShop:
		{
			ShopPopUp.Open(ShopItemTBL.TAP.CHAIN, 0);
		} 
		break;

		case MainMenuSceneUI.BTN.Montyly:
		{
			ShopPopUp.Open(ShopItemTBL.TAP.MONTHLY, 0);
		} 
		break;

		case MainMenuSceneUI.BTN.EventPopup:
		{
			Net.GProtocol.OnSend_R_EVENT_POPUP_INFO();
		} 
		break;

		case MainMenuSceneUI.BTN.GameGuide:
		{
			Singleton<ServiceModule>.Inst.WebView(Manage.Utility.GetString(991082));
		} 
		break;

		case MainMenuSceneUI.BTN.NewUser:
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_COMEBACK_LIST();
		} 
		break;

		case MainMenuSceneUI.BTN.Club:
		{
			// The club manager state is set before the scene load.
			Singleton<ClubManager>.Inst.OnStatus(ClubSceneState.Main);
			AppScene.Load(SceneType.ClubScene);
		}
		break;
		
		case MainMenuSceneUI.BTN.MissionPackage:
		{
			ShopPopUp.Open(ShopItemTBL.TAP.MISSION);
		}
		break;
		}
		
		// Runs after every case, so the action starts before its click sound is chosen.
		OnPlaySoundByClickButton(btn);
	}
}
