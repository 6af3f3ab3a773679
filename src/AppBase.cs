/*
 * Brings the app up, tears it down and gives the app-wide helpers used in between.
 * AppMaster.Initialize clears pause state, starts plugins and runs AppConfig.Setting, which pushes
 * platform-dependent switches into Config. AppData.Initialize then reads Config.isSecurity, loads
 * tables and sound and initializes the singleton managers, raising isValid; AppData.Destroy undoes
 * much of that. AppMove turns a pair of integer codes into a scene load or shop popup, AppNetwork
 * answers network events with alert boxes and scene loads, and AppResc hands out assets loaded
 * from Resources.
 */
using LANTENO;
using Manage;
using App;
using System;
using Net;

#region AppConfig

public static class AppConfig
{
	/// <summary>
	/// Pushes a fixed project type, the storage path, the platform-dependent security and patch
	/// switches, false for OnWithoutDH and a 12-inning game maximum into Config; code that later
	/// reads Config, such as AppData.Initialize, sees only what this call set.
	/// </summary>
	public static void Setting()
	{
		Config.OnProjectType(Config.ProjectType.CPBL);
		Config.OnDataPath(dataPath);
		Config.OnSecurity(isSecurity);
		Config.OnPatchMode(isPatchMode);
		Config.OnWithoutDH(false);
		Config.OnGameMaxInning(12);
	}

	private static string dataPath
	{
		get
		{
			return UnityEngine.Application.persistentDataPath;
		}
	}

	/// <summary>
	/// True only on Android and iOS players; the editor and desktop builds run with patch mode off.
	/// </summary>
	static bool isPatchMode
	{
		get
		{
			switch(UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:
			case UnityEngine.RuntimePlatform.IPhonePlayer:
				return true;

			default:
				return false;
			}
		}
	}

	/// <summary>
	/// On mobile, security is on only when the bundle identifier equals the one fixed string below;
	/// any other identifier, and every non-mobile platform, turns it off.
	/// </summary>
	static bool isSecurity
	{
		get
		{
			switch(UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:
            case UnityEngine.RuntimePlatform.IPhonePlayer:
				return UnityEngine.Application.identifier.Equals("tw.com.melmelin.pi2017");
			default:
				return false;
			}
		}
	}

	/// <summary>
	/// Mobile builds use the build-time BuildConfig.buildMarket cast to int; every other platform
	/// gets the fixed value 2.
	/// </summary>
	public static int goodsMarket
	{
		get
		{
			switch(UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:
			case UnityEngine.RuntimePlatform.IPhonePlayer:
                return (int)BuildConfig.buildMarket;

			default:
                return 2;
			}
		}
	}
}

#endregion AppConfig


#region AppData

public static class AppData
{
	/// <summary>
	/// Set true only as the last step of Initialize and false as the first step of Destroy, so it
	/// tells whether the managers below are set up.
	/// </summary>
	public static bool			isValid						{ get; private set; }

	/// <summary>
	/// Tables are loaded before any manager is initialized, and AppSound is handed
	/// AppMaster.appMgr, which creates the persistent [App] object on first use. Always returns
	/// true; if a step throws, isValid stays false.
	/// </summary>
	public static bool Initialize()
	{
		LanteNoSet.isSecurity = Config.isSecurity;
		GServer.OnDefault();

		Card.Utility.SetAdjustClass(new CYVERACardUtility());

		AppTables.Initialize();
		AppSound.Initialize(AppMaster.appMgr.gameObject);

		Singleton<CardManager>.Inst.Initialize(100);
		Singleton<RosterManager>.Inst.Initialize();
		Singleton<TrainingManager>.Inst.Initialize();
		Singleton<UserBase>.Inst.Initialize();
		Singleton<SeasonManager>.Inst.Initialize(cfgSeason);
		Singleton<VersusManager>.Inst.Initialize();
		Singleton<SurvivalManager>.Inst.Initialize();
		Singleton<TurnVersusManager>.Inst.Initialize();
		Singleton<HomerunManager>.Inst.Initialize();
		Singleton<BannerManager>.Inst.Initialize();
		Singleton<ClubManager>.Inst.Initialize();			// 初始化CLUB
		Singleton<MissionDailyManager>.Inst.InitMissionDaily();
		Singleton<AchievementManager>.Inst.InitAchievementList();
		Singleton<HallofFameManager>.Inst.InitList();		// 名人堂
		Singleton<GoodsManager>.Inst.Initialize();			// 初始化商品
		Singleton<RouletteManager>.Inst.Initialize();
		Singleton<MissionPackageManager>.Inst.Initialize();
		Singleton<NoticeMarkManager>.Inst.InitNoticeMarkManager();
		Singleton<DynamicEventManager>.Inst.Initialize();	// 動態訊息
		Singleton<AuctionManager>.Inst.Initialize();
		Singleton<ScoutManager>.Inst.Initialize();
		Singleton<PlayerPieceManager>.Inst.Initialize();
		Singleton<StaffManager>.Inst.Initailize ();
		Singleton<StaffTrainingManager>.Inst.Initialize ();
		Singleton<EquipManager>.Inst.Initialize ();
		SeasonMacroBlocker.Initialize ();
		AuctionMacroBlocker.Initialize ();
		Singleton<PlayerDraftManager>.Inst.Initialize();
		Singleton<IntegrationRecordManager>.Inst.Initialize ();
		isValid = true;

		return true;
	}

    /// <summary>
    /// Calls RegLoad on the club, season, versus and turn-versus managers only, separately from
    /// Initialize.
    /// </summary>
    public static void RegLoad()
    {
        Singleton<ClubManager>.Inst.RegLoad();
        Singleton<SeasonManager>.Inst.RegLoad();
        Singleton<VersusManager>.Inst.RegLoad();
        Singleton<TurnVersusManager>.Inst.RegLoad();
    }

	/// <summary>
	/// isValid is cleared first so anything checking it during teardown already sees the data as
	/// gone; equip and the notice and broadcast managers are emptied with Clear rather than
	/// Destroy.
	/// </summary>
	public static void Destroy()
	{
		isValid = false;
		AppTables.Destroy();
		AppSound.Destroy();
		Singleton<CardManager>.Inst.Destroy();
		Singleton<RosterManager>.Inst.Destroy();
		Singleton<TrainingManager>.Inst.Destroy();
		Singleton<SeasonManager>.Inst.Destroy();
		Singleton<VersusManager>.Inst.Destroy();
		Singleton<TurnVersusManager>.Inst.Destroy();
		Singleton<SurvivalManager>.Inst.Destroy();
		Singleton<NoticeMarkManager>.Inst.Destroy();
		Singleton<DynamicEventManager>.Inst.Destroy();
		Singleton<GoodsManager>.Inst.Destroy();
		Singleton<RouletteManager>.Inst.Destroy();
		Singleton<MissionPackageManager>.Inst.Destroy();
		Singleton<AuctionManager>.Inst.Destroy();
		Singleton<ScoutManager>.Inst.Destroy();
		Singleton<PlayerPieceManager>.Inst.Destroy();
		Singleton<PlayerDraftManager>.Inst.Destroy();
		Singleton<IntegrationRecordManager>.Inst.Destroy ();

		Singleton<ClubManager>.Inst.Destroy();						// 清除CLUB

		Singleton<StaffManager>.Inst.Destroy ();
		Singleton<StaffTrainingManager>.Inst.Destroy ();
		Singleton<EquipManager>.Inst.Clear();
		Singleton<MissionNoticeManager>.Inst.Clear();
		Singleton<ClubNoticeManager>.Inst.Clear();
		Singleton<BroadCastManager>.Inst.Clear();
	}

	/// <summary>
	/// Pumps the broadcast, mission-notice, club-notice and dynamic-event managers once per call;
	/// the caller decides how often.
	/// </summary>
	public static void Update()
	{
		Singleton<BroadCastManager>.Inst.Update();
		Singleton<MissionNoticeManager>.Inst.Update();
		Singleton<ClubNoticeManager>.Inst.Update();
		Singleton<DynamicEventManager>.Inst.Update();		// 動態訊息
	}

	/// <summary>
	/// Builds a new season config matching Config.project each time it is read; an unlisted project
	/// type falls back to Season.DefaultConfig.
	/// </summary>
	static Season.IConfig cfgSeason
	{
		get
		{
			switch(Config.project)
			{
			case Config.ProjectType.CYVERA:		return new Season.Config_CYVERA();
			case Config.ProjectType.SYVIZO:		return new Season.Config_SYVIZO();
			case Config.ProjectType.NPB:		return new Season.Config_NPB();
			case Config.ProjectType.CPBL:		return new Season.Config_CPBL();

			default:	return new Season.DefaultConfig();
			}
		}
	}
}

#endregion AppData

#region AppMaster

public static class AppMaster
{
	private static g_AppManager m_appMgr = null;

	/// <summary>
	/// The first read makes a GameObject named [App], adds g_AppManager and marks it
	/// DontDestroyOnLoad so scene loads keep it. Unity's overloaded null check treats a destroyed
	/// component as null, so a destroyed manager is replaced by a new one on the next read.
	/// </summary>
	public static g_AppManager appMgr { get
		{
			if (null == m_appMgr)
			{
				var go = new UnityEngine.GameObject("[App]");
				m_appMgr = go.AddComponent<g_AppManager>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}

			return m_appMgr;
		}
	}

	/// <summary>
	/// Pause fields are reset before anything else so a repeated Initialize starts with no handler
	/// or pending message; SeasonAutoTool is attached to the [App] object, creating it if needed.
	/// </summary>
	public static void Initialize()
	{
		onPause = null;
		isPause = false;
		pauseMessageID = 0;

		Garlania.Plugins.Utility.Inst.InitPlugins();
		ServiceModule.Inst.Init(new FenreToModule());
		AppConfig.Setting();
		AppString.Initialize();
		CommonAppImageTBL.Inst.Initialize();

        SeasonAutoTool.Active(appMgr.gameObject);
	}

	/// <summary>
	/// Back handling in priority order: a main UI that shuts consumes the press silently; otherwise
	/// the current scene may handle it; otherwise AppScene.Back runs. Both later paths play the
	/// cancel sound, and every path returns true.
	/// </summary>
	public static bool OnBack()
	{
		if (null != UIManager.uiMainMgr && UIManager.uiMainMgr.Shuts()) 
        {
			return true;
        }
		if (AppScene.scene != null && AppScene.scene.OnBack())
		{
			AppSound.PlayUISound(UIEffectSound.Cancel);
			return true;
		}

		AppScene.Back();
		AppSound.PlayUISound(UIEffectSound.Cancel);
		return true;
	}

	/// <summary>
	/// Asks for exit confirmation with message 999044; only the Ok answer reaches ForceQuit.
	/// </summary>
	public static void ShowGameExit()
	{
		MessageBoxUI.Open(MsgType.OkCancel, 999044, OnForceQuit, NotiType.Question);
	}

	public static void OnForceQuit(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
		{
			ForceQuit();
		}
	}

	/// <summary>
	/// Disposes each ProcessThread object of the current process, then kills the process;
	/// Application.Quit is placed after Kill.
	/// </summary>
	public static void ForceQuit()
	{
		var arProcess = System.Diagnostics.Process.GetCurrentProcess().Threads;
		foreach (System.Diagnostics.ProcessThread pt in arProcess)
		{
			pt.Dispose();
		}

		System.Diagnostics.Process.GetCurrentProcess().Kill();

		UnityEngine.Application.Quit();
	}

	/// <summary>
	/// Ok opens the market URL from LoginStateCDNCheck on Android and iOS and does nothing on other
	/// platforms; any other answer ends the app through ForceQuit.
	/// </summary>
	public static void OnUpdateVersion(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
		{
			switch(UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:
			case UnityEngine.RuntimePlatform.IPhonePlayer:
				UnityEngine.Application.OpenURL(LoginStateCDNCheck.marketConfig.url);
				break;
			}
		}
		else
		{
			ForceQuit();
		}
	}

	public delegate void dgOnEvent();
	/// <summary>
	/// onPause runs when a pause starts, isPause records that a pause happened, and pauseMessageID
	/// holds a message to show on resume, with 0 meaning none.
	/// </summary>
	private static dgOnEvent onPause;
	static bool isPause;
	static int pauseMessageID;

	public static void SetPauseEvent(dgOnEvent evt)
	{
		onPause = evt;
	}

	/// <summary>
	/// The last ID set wins; OnResumeEvent shows it once and then resets it to 0.
	/// </summary>
	public static void SetResumeMessage(int messageID)
	{
		pauseMessageID = messageID;
	}

	/// <summary>
	/// Pausing sets isPause, runs onPause if set and returns false. Resuming returns true only when
	/// a pause was recorded, clearing it, so pause, resume, resume yields false, true, false.
	/// </summary>
	public static bool OnPauseEvent(bool pause)
	{
		if (pause == true)
		{
			isPause = true;

			if (onPause != null)
				onPause();
		}
		else
		{
			if (isPause == true)
			{
				isPause = false;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// InAppPurchaseManager.Remain is called only while the game-server connection is up; a pending
	/// resume message is then shown once, and IDs of 0 or less are skipped.
	/// </summary>
	public static void OnResumeEvent()
	{
		if (true == Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.GSERVER))
			Singleton<InAppPurchaseManager>.Inst.Remain();

		if (pauseMessageID > 0)
		{
			MessageUI.Active(pauseMessageID, -1f, true, false, null);
			pauseMessageID = 0;
		}
	}
}

#endregion AppMaster

#region AppMove

/// <summary>
/// The numbers are lookup keys, and the second code is not always the sub-scene index: 200/5 opens
/// TeamManageScene sub 6, and 520/0 and 520/2 both open VersusScene sub 2.
/// </summary>
public class AppMove
{
	/// <summary>
	/// Filled by Initialize; Dictionary.Add throws on a repeated key, so Initialize must not run a
	/// second time without Destory in between.
	/// </summary>
	private static System.Collections.Generic.Dictionary<MoveKey, IAction> dicMove = new System.Collections.Generic.Dictionary<MoveKey, IAction>();

	static void AddAction(int first, int second, IAction act)
	{
		dicMove.Add(new MoveKey(first, second), act);
	}

	public static void Initialize()
	{
		// MainMenu
		AddAction(100,		0,		new MoveScene(SceneType.MainMenuScene, 0));
		AddAction(110,		0,		new MoveScene(SceneType.OptionScene, 0));
		AddAction(120,		0,		new MoveScene(SceneType.MailBoxScene, 0));
		AddAction(120,		1,		new MoveScene(SceneType.MailBoxScene, 1));
		AddAction(120,		2,		new MoveScene(SceneType.MailBoxScene, 2));

		// TeamManage
		AddAction(200,		0,		new MoveScene(SceneType.TeamManageScene, 0));
		AddAction(200,		1,		new MoveScene(SceneType.TeamManageScene, 1));
		AddAction(200,		2,		new MoveScene(SceneType.TeamManageScene, 2));
		AddAction(200,		3,		new MoveScene(SceneType.TeamManageScene, 3));
		AddAction(200,		4,		new MoveScene(SceneType.TeamManageScene, 4));
		AddAction(200,		5,		new MoveScene(SceneType.TeamManageScene, 6));
		AddAction(200,		6,		new MoveScene(SceneType.TeamManageScene, 7));
		AddAction(200,		7,		new MoveScene(SceneType.TeamManageScene, 11));
		AddAction(200,		8,		new MoveScene(SceneType.TeamManageScene, 12));	// Gift Medal
		AddAction(200,		9,		new MoveScene(SceneType.TeamManageScene, 13));
		AddAction(200,		10,		new MoveScene(SceneType.TeamManageScene, 8));
		AddAction(200,		11,		new MoveScene(SceneType.TeamManageScene, 9));
		AddAction(200,		50,		new MoveScene(SceneType.TeamManageScene, 14));
		AddAction(200,		51,		new MoveScene(SceneType.TeamManageScene, 16));
		AddAction(200,		52,		new MoveScene(SceneType.TeamManageScene, 17));
		AddAction(200,		53,		new MoveScene(SceneType.TeamManageScene, 18));
		AddAction(200,		54,		new MoveScene(SceneType.TeamManageScene, 19));

		// PlayerRecruit
		AddAction(210,		0,		new MoveScene(SceneType.PlayerRecruitScene, 0));
		AddAction(210,		1,		new MoveScene(SceneType.PlayerRecruitScene, 1));
		AddAction(210,		2,		new MoveScene(SceneType.PlayerRecruitScene, 2));
		AddAction(210,		3,		new MoveScene(SceneType.PlayerRecruitScene, 3));
		AddAction(210,		4,		new MoveScene(SceneType.PlayerRecruitScene, 4));

		// Mission
		AddAction(300,		0,		new MoveScene(SceneType.MissionScene, 0));
		AddAction(300,		1,		new MoveScene(SceneType.MissionScene, 1));
		AddAction(300,		2,		new MoveScene(SceneType.MissionScene, 2));
		AddAction(300,		3,		new MoveScene(SceneType.MissionScene, 3));
		AddAction(300,		4,		new MoveScene(SceneType.MissionScene, 4));
		AddAction(300,		5,		new MoveScene(SceneType.MissionScene, 5));
		AddAction(310,		0,		new MoveScene(SceneType.StepMissionScene, 0));

		// IntegrationRecord
		AddAction(350,		0,		new MoveScene(SceneType.IntegrationRecordScene, 0));	//紀錄查詢

		// Friend
		AddAction(400, 		0, 		new MoveScene(SceneType.FriendScene, 0));
		AddAction(400, 		1, 		new MoveScene(SceneType.FriendScene, 2));
		AddAction(400, 		2, 		new MoveScene(SceneType.FriendScene, 1));

		// GameModeSelect
		AddAction(500,		0,		new MoveScene(SceneType.GameModeScene, 0));

		AddAction(510,		0,		new MoveScene(SceneType.SeasonScene, 0));
		AddAction(510,		99,		new MoveScene(SceneType.SeasonScene, 99));

		AddAction(520,		0,		new MoveScene(SceneType.VersusScene, 2));
		AddAction(520,		1,		new MoveScene(SceneType.VersusScene, 1));
		AddAction(520,		2,		new MoveScene(SceneType.VersusScene, 2));

		AddAction(530,		0,		new MoveScene(SceneType.HomerunScene, 0));

		AddAction(540,		0,		new MoveScene(SceneType.TurnVersusScene, 0));

		AddAction(550,		0,		new MoveScene(SceneType.SurvivalScene, 0));

		// Shop
		AddAction(800,		0,		new MoveShop(GoodsCategory.Hot, 0));
		AddAction(800,		100,	new MoveShop(GoodsCategory.Package, 0));
		AddAction(800,		101,	new MoveShop(GoodsCategory.Package, 1));
		AddAction(800,		200,	new MoveShop(GoodsCategory.PlayerPack, 0));
		AddAction(800,		201,	new MoveShop(GoodsCategory.PlayerPack, 1));
		AddAction(800,		300,	new MoveShop(GoodsCategory.Item, 0));
		AddAction(800,		301,	new MoveShop(GoodsCategory.Item, 1));
		AddAction(800,		400,	new MoveShop(GoodsCategory.Uniform, 0));
		AddAction(800,		500,	new MoveShop(GoodsCategory.Mileage, 0));
		AddAction(800,		501,	new MoveShop(GoodsCategory.Mileage, 1));
		AddAction(800,		600,	new MoveShop(GoodsCategory.Charge, 0));
		AddAction(800,		601,	new MoveShop(GoodsCategory.Charge, 1));
		AddAction(800,		700,	new MoveShop(GoodsCategory.ComebackPakage, 0));
		AddAction(800,		800,	new MoveShop(GoodsCategory.Monthly, 0));
		AddAction(800,		810,	new MoveShop(GoodsCategory.Chain, 0));
		AddAction(800,		820,	new MoveShop(GoodsCategory.MissionPackage, 0));


        // Club
        AddAction(1000, 0, new MoveScene(SceneType.ClubScene, 0));             // 會所大廳
        AddAction(1000, 1, new MoveScene(SceneType.ClubScene, 1));             // 成員管理
	}

	public static void Destory()
	{
		dicMove.Clear();
	}

	/// <summary>
	/// A pair with no entry is logged as an error; a pair mapped to null does nothing.
	/// </summary>
	public static void Action(int first, int second)
	{
		IAction act = null;

		var isExist = dicMove.TryGetValue(new MoveKey(first, second), out act);
		if (true == isExist)
		{
			if (act != null)
				act.Action();
		}
		else
		{
			Debug.LogErrorFormat ("[MOVE] action({0}/{1}) isn't exites!",first,second);
		}
	}

	/// <summary>
	/// False when the pair is unknown or mapped to null; MoveShop always answers false, so only
	/// MoveScene entries can match.
	/// </summary>
	public static bool IsEqualScene(int first, int second, SceneType scene, int subScene)
	{
		IAction act = null;
		if (dicMove.TryGetValue(new MoveKey(first, second), out act) == false)
			return false;

		if (act == null)
			return false;

		return act.IsEqualScene(scene, subScene);
	}

	#region class

	/// <summary>
	/// Packs both codes into one int, first in the high 16 bits and second in the low 16: 200/5
	/// gives 200×65536+5 = 13107205. A first of 0x8000 or more makes the int negative, yet the
	/// masks in first and second still recover both halves and keys stay distinct.
	/// </summary>
	struct MoveKey
	{
		private int key;

		public MoveKey(int key)
		{
			this.key = key;
		}

		public MoveKey(int first, int second)
		{
			App.Utility.Assert(0 <= first && first < 0xFFFF);
			App.Utility.Assert(0 <= second && second < 0xFFFF);
			// Whatever Assert does with a bad value, the masks keep each half to 16 bits, so
			// out-of-range codes wrap into another key.
			this.key = ((first & 0xFFFF) << 16) | ((second & 0xFFFF) << 0);
		}

		public int first { get { return (key >> 16) & 0xFFFF; } }

		public int second { get { return (key & 0x0000FFFF); } }
	}

	/// <summary>
	/// Declaring ToString here lets the classes' new ToString methods be reached through an IAction
	/// reference; a call through an object reference still gets Object.ToString.
	/// </summary>
	interface IAction
	{
		void Action();
		string ToString();
		bool IsEqualScene(SceneType _scene, int _subType);
	}

	class MoveScene : IAction
	{
		SceneType scene;
		int subType;

		public MoveScene(SceneType sType, int sSubType)
		{
			scene = sType;
			subType = sSubType;
		}

		/// <summary>
		/// When the target scene is already loaded, the shop popup is closed and the scene is
		/// offered the sub-type through OnMove; only if it returns false is the scene loaded again.
		/// </summary>
		public void Action()
		{
			if(AppScene.sceneType == scene)
			{
				if (MainUI.IsActiveUI (UI.ShopPopup))
					ShopPopUp.CloseBox ();
				if (AppScene.scene.OnMove(subType) == true)
					return;
			}

			AppScene.Load(scene, subType);
		}

		public new string ToString()
		{
			return string.Format ("scene move : {0}/{1})", scene, subType);
		}

		public bool IsEqualScene(SceneType _scene, int _subType)
		{
			if (scene == _scene && subType == _subType)
				return true;

			return false;
		}
		
	}

	class MoveShop : IAction
	{
		GoodsCategory shop;
		int subType;

		public MoveShop(GoodsCategory eShop, int eSubType)
		{
			shop = eShop;
			subType = eSubType;
		}

		/// <summary>
		/// Closes open UIs, then opens the shop popup with the category's integer value and
		/// sub-type, leaving the current scene in place.
		/// </summary>
		public void Action()
		{
			MainUI.ShutsUIs();
			ShopPopUp.Open((int)shop, subType);
		}

		public new string ToString()
		{
			return string.Format("shop move : {0}/{1}", shop, subType);
		}

		public bool IsEqualScene(SceneType _scene, int _subType)
		{
			return false;
		}
	}

	#endregion
}

#endregion AppMove

#region AppNetwork

public class AppNetwork : Singleton<AppNetwork>, INetworkAction
{
	System.Action onReconnet;

	public void GoToMenuScene()
	{
		AppScene.Load(SceneType.MainMenuScene);
	}

	public void GoToLoginScene(bool force)
	{
		AppScene.Load(SceneType.LoginScene);
	}

	/// <summary>
	/// Sends a running game back to the main menu unless the tutorial is active; outside
	/// GamePlayScene nothing happens.
	/// </summary>
	public void OnBreakGamePlay()
	{
		if (AppScene.sceneType == SceneType.GamePlayScene)
		{
			if (Singleton<TutorialManager>.Inst.IsTutorial())
				return;

			AppScene.Load(SceneType.MainMenuScene);
		}
	}

	/// <summary>
	/// The retry callback is stored and the waiting UI broken before the alert appears, so
	/// OnReconnectClick can run the callback on the reply.
	/// </summary>
	public void OnReconnectMode(System.Action reconnent)
	{
		onReconnet = reconnent;
		WaitingUI.Break();

		MessageBoxUI.Open(MsgType.Ok, OnReconnectClick, NotiType.Alert, Manage.Utility.GetString(900959),
			string.Format("{0}{1}{2}", Manage.Utility.GetString(999001), System.Environment.NewLine, Manage.Utility.GetString(999002)));
	}

	/// <summary>
	/// Cancel goes to the login scene; any other answer runs the stored callback if set. The field
	/// is cleared either way, so a stored callback runs at most once.
	/// </summary>
	void OnReconnectClick(MsgID selMsgID)
	{
		if(selMsgID == MsgID.Cancel)
		{
			AppScene.Load(SceneType.LoginScene);
		}
		else
		{
			if(onReconnet != null)
				onReconnet();
		}

		onReconnet = null;
	}

	/// <summary>
	/// Same alert text as reconnect but with the newline inserted twice ({1}{1}), leaving a blank
	/// line; the reply always leads to the login scene through the overload below.
	/// </summary>
	public void OnPacketDisorder()
	{
		WaitingUI.Break();

		MessageBoxUI.Open(MsgType.Ok,
			OnPacketDisorder,
			NotiType.Alert,
			Manage.Utility.GetString(900959),
			string.Format("{0}{1}{1}{2}", Manage.Utility.GetString(999001), System.Environment.NewLine, Manage.Utility.GetString(999002)));
	}

	void OnPacketDisorder(MsgID selMsgID)
	{
		AppScene.Load(SceneType.LoginScene);
	}

	/// <summary>
	/// The raw message is shown with a null callback, so dismissing it triggers nothing.
	/// </summary>
	public void OnException(string msg)
	{
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, "Exception", msg);
	}
}

#endregion

#region AppResc

/// <summary>
/// Each Prefab property calls Resources.Load on every read, repeating the lookup; the fields below
/// are loaded once during the class's static initialization. Resources.Load returns null when no
/// asset of that type exists at the path.
/// </summary>
public static class AppResc
{

	#region Prefab 

	public static TeamSelectUI prefab_TeamSelectUI
	{
		get
		{
			return UnityEngine.Resources.Load<TeamSelectUI>("TeamCreate/TeamSelectSceneUI_CPBL");
		}
	}

	public static SeasonTeamRankScrollViewUI prefab_TeamRank
	{
		get
		{
			return UnityEngine.Resources.Load<SeasonTeamRankScrollViewUI>("Season/TeamRankScrollViewBoxUI/TeamRankScrollViewUI_ForCPBL");
		}
	}

	public static SeasonPennantRaceProgressRankUI prefab_PennantRaceRank
	{
		get
		{
			return UnityEngine.Resources.Load<SeasonPennantRaceProgressRankUI>("Season/SeasonProgressBoxUI/PennantRankUI_ForOthers");
		}
	}

	public static SeasonPostSeasonProgressRankUI prefab_PostSeasonRank
	{
		get
		{
			return UnityEngine.Resources.Load<SeasonPostSeasonProgressRankUI>("Season/SeasonProgressBoxUI/PostSeasonRankUI_ForCPBL");
		}
	}


	public static SeasonResultPostSeasonTournamentUI prefab_PSTournament
	{
		get
		{
			return UnityEngine.Resources.Load<SeasonResultPostSeasonTournamentUI>("Season/PostSeasonMatchListUI_ForCPBL");
		}
	}
	
	public static GameModeSelectUI prefab_GameModeSelect
	{
		get
		{
			return UnityEngine.Resources.Load<GameModeSelectUI>("GameMode/GameModeSelectUI_ForCPBL");
		}
	}

	public static PlayerRecruitLobbySelectUI prefab_PRLobbySelect
	{
		get
		{
			return UnityEngine.Resources.Load<PlayerRecruitLobbySelectUI>("PlayerRecruit/PlayerRecruitSelectUI");
		}
	}

	public static MissionLobbySelectUI prefab_MissionSelect
	{
		get
		{
			return UnityEngine.Resources.Load<MissionLobbySelectUI>("Mission/MissionLobbySelectUI");
		}
	}

	public static TeamManageLobbySelectUI prefab_TMLobbySelect
	{
		get
		{
			return UnityEngine.Resources.Load<TeamManageLobbySelectUI>("TeamManage/TeamManageLobbySelectUI");
		}
	}

	public static PlayerTradePopupUI prefab_TradeOption
	{
		get
		{
			return UnityEngine.Resources.Load<PlayerTradePopupUI>("TeamManage/PlayerTradePopupUI_ForCPBL");
		}
	}
	#endregion Prefab

	#region effect

	public static UIResc fxAllStarIntro = new UIResc("Effect/Allstar/Eff_AllStar_Intro_C", false);
	#endregion effect

	#region ITEM


	public static Unit.ItemIconUI uiItemIcon42    = UnityEngine.Resources.Load<Unit.ItemIconUI>("Item/ItemIconUI_42");
	public static Unit.ItemIconUI uiItemIcon64    = UnityEngine.Resources.Load<Unit.ItemIconUI>("Item/ItemIconUI_64");
	public static Unit.ItemIconUI uiItemIcon128   = UnityEngine.Resources.Load<Unit.ItemIconUI>("Item/ItemIconUI_128");
	public static Unit.ItemIconUI uiItemIconCMK64 = UnityEngine.Resources.Load<Unit.ItemIconUI>("Item/ItemIconUI_CMK64");
	public static Unit.ItemIconUI uiItemIconCMK128 =UnityEngine.Resources.Load<Unit.ItemIconUI>("Item/ItemIconUI_CMK128");

	public static ItemToolTipUI uiItemToolTip = UnityEngine.Resources.Load<ItemToolTipUI>("Item/ItemToolTipUI");

	public static Unit.ItemUnitUI uiItemUnit36RS      = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_36RS");
	public static Unit.ItemUnitUI uiItemUnit42R       = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_42R");
	public static Unit.ItemUnitUI uiItemUnit42RS      = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_42RS");
	public static Unit.ItemUnitUI uiItemUnit64R       = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_64R");
	public static Unit.ItemUnitUI uiItemUnit64Name    = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_64Name");
	public static Unit.ItemUnitUI uiItemUnit128P      = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_128P");
	public static Unit.ItemUnitUI uiItemUnit128E      = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_128E");
	public static Unit.ItemUnitUI uiItemUnit64EQ      = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_64EQ");
	public static Unit.ItemUnitUI uiItemUnit128EQ     = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_128EQ");
	public static Unit.ItemUnitUI uiItemUnit128LabelEmpty = UnityEngine.Resources.Load<Unit.ItemUnitUI>("Item/ItemUnitUI_128LabelEmpty");

	public static SmallCardItem smallCardPrefab  = UnityEngine.Resources.Load<SmallCardItem>("PlayerCard/SmallCard");
	public static FrontCardItem frontCardItem    = UnityEngine.Resources.Load<FrontCardItem>("PlayerCard/FrontCard");
	public static BackCardItem  backCardItem     = UnityEngine.Resources.Load<BackCardItem>("PlayerCard/BackCard");
	public static DualCardItem  dualCardItem     = UnityEngine.Resources.Load<DualCardItem>("PlayerCard/DualCardItem");

	#endregion

	#region Guide

	public static GuideMarkRC guideMark = UnityEngine.Resources.Load<GuideMarkRC>("Guide/GuideMarkRC");

	#endregion Guide
}

#endregion AppResc
