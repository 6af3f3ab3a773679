/*
 * A Unity scene component that drives the login screen. Awake initializes AppMaster. Start
 * registers the scene, clears refresh and waiting UI, and calls Initialize. Initialize wires the
 * network, the protocol handler and the UI callbacks, resets the server login state, and three
 * seconds later builds the login state machine starting at CDNCheck. Each frame, Update ticks the
 * current state and applies the BGM volume. OnEnterGame chooses the next scene from the login flag
 * and loaded data count. OnDestroy tears down the protocol, UIs and unused assets.
 */
using UnityEngine;
using DraveLio;

/// <summary>
/// LoginScene를 관리
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class LoginScene : MonoBehaviour, IScene
{
    public LoginSceneProtocol sceneProtocol { get; private set; }
    public LoginSceneUI sceneUI { get; private set; }

    /// <summary>
    /// The manager exists from construction but has no states until InitLoginStateMgr runs, which
    /// is why Update checks currentObject for null.
    /// </summary>
    private TStateManager<LoginSceneSeq> loginStateMgr = new TStateManager<LoginSceneSeq>();

    [SerializeField] private AudioSource audio_BGM = null;

    private void Awake()
    {
        // Awake runs before Start, so AppMaster is initialized before the scene is pushed and
        // Initialize runs.
        AppMaster.Initialize();
    }

    // Use this for initialization
    private void Start()
    {
        AppScene.Push(this);

        RefreshUI.Clear();

        WaitingUI.Active(false);

        Initialize();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    /// <summary>
    /// Always returns true; no step reports failure through the return value.
    /// </summary>
    private bool Initialize()
    {
        Debug.LogError("#Login Scene#");

        // Init PacketChecker
        PacketChecker.UnlockAll();

        // Init Network
        Singleton<NetworkManager>.Inst.Initialize(Singleton<AppNetwork>.Inst);
        // Clear SendQ List
        Singleton<NetworkManager>.Inst.ResetSendQ();

        GameSetting.LoadSetting();

        // hide UI BottomGroup
        MainBottomUI.InActive();
        MainTopUI.Active(false, -1);

        // The protocol is created before the UI. Its Initialize points the network receive
        // callbacks at this scene's handler.
        sceneProtocol = new LoginSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneUI = MainUI.ActiveUI<LoginSceneUI>(UI.LoginScene, new UIResc("Login/LoginSceneUI"));

        // The enter-game and Facebook callbacks are wired only when the UI loaded.
        if (null != sceneUI)
        {
            sceneUI.onEnterGame = this.OnEnterGame;
            sceneUI.onFaceBook = this.OnFaceBook;
        }

        {
            // Resets the login flag and data count, so OnEnterGame does nothing until the server
            // reports them again.
            Net.GServer.OnLogin(bLogin: false);
            Net.GServer.OnLoadDataCount(0);
        }

        // LoginStateMgr 초기화
        Invoke("InitLoginStateMgr", 3);

        // Runs right away, before the delayed state machine starts.
        Singleton<TutorialManager>.Inst.Clear();

        return true;
    }

    private void Destroy()
    {
        // Each field is nulled after teardown, so a second Destroy skips the protocol and UI work.
        // The asset unloading still runs.
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (null != sceneUI)
        {
            sceneUI = null;

            MainUI.CleanUIs();
        }

        AssetLoader.UnloadUnstaticBundle();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Always reports the back press as handled after showing the exit dialog.
    /// </summary>
    public bool OnBack()
    {
        // 게임 종료 UI
        AppMaster.ShowGameExit();
        
        return true;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    private void OnFaceBook()
    {
        // A session is required; without one the Facebook button does nothing. The email
        // permission is added before connecting to the channel.
        if (null != Session.GetInstance())
        {
            System.Collections.Generic.List<string> perms = new System.Collections.Generic.List<string>();
            perms.Add("email");
            
            Facebook.AddPermissions(perms);
            Session.GetInstance().ConnectToChannel(Facebook.CHANNEL_CODE, SocialManager.OnConnectToFACEBOOK);
            
            WaitingUI.Active(true);
        }
    }

    private void OnEnterGame()
    {
        // Nothing happens while the server has not reported a login.
        if (true == Net.GServer.isLogin)
        {
            AppData.RegLoad();

            Singleton<InAppPurchaseManager>.Inst.Initialize(null);

            // The branch depends on loadDataCount. At 4 or more the game moves on, at 0 it goes to
            // team creation, and from 1 to 3 nothing happens. Example: a count of 2 leaves the
            // player on the login screen.
            if (4 <= Net.GServer.loadDataCount)
            {
                // Club members first connect to the club server. LoginSceneProtocol loads the main
                // menu once that flow finishes.
                if (Singleton<ClubManager>.Inst.isJoin)
                {
                    sceneProtocol.OnSend_R_CLUB_CONNECT();
                }
                else
                {
                    Singleton<UserBase>.Inst.InitPrevExchange();

                    Log.LogSystem.OnSend_Login_Log();

                    Singleton<ClubManager>.Inst.isFieldNotify = false;

                    AppScene.Load(SceneType.MainMenuScene);
                }
            }
            else if (0 == Net.GServer.loadDataCount)
            {
                AppScene.Load(SceneType.TeamCreateScene);
            }
        }
    }

    private void Update()
    {
        if (null != loginStateMgr.currentObject)
        {
            loginStateMgr.currentObject.Execute();
        }

        SetAudioVolume();
    }

    /// <summary>
    /// Called only through Invoke by its name string, three seconds after Initialize, so renaming
    /// the method stops the login sequence from starting. Every state must be added before
    /// ChangeState; the forced flag is passed to start at CDNCheck.
    /// </summary>
    private void InitLoginStateMgr()
    {
        // LoginSceneSeq.CDNCheck
        this.loginStateMgr.Add(LoginSceneSeq.CDNCheck, new LoginStateCDNCheck(this.loginStateMgr, this));
        // LoginSceneSeq.Session
        this.loginStateMgr.Add(LoginSceneSeq.CreateNMSession, new CreateNMSession(this.loginStateMgr, this));
        // LoginSceneSeq.Agreement
        this.loginStateMgr.Add(LoginSceneSeq.PolicyAgreement, new PolicyAgreement(this.loginStateMgr, this));
        // LoginSceneSeq.SignIn
        this.loginStateMgr.Add(LoginSceneSeq.NMSignIn, new NMSignIn(this.loginStateMgr, this));
        // LoginSceneSeq.Patch
        this.loginStateMgr.Add(LoginSceneSeq.PatchResources, new PatchResources(this.loginStateMgr, this));
        // LoginSceneSeq.PatchComplete
        this.loginStateMgr.Add(LoginSceneSeq.PatchComplete, new PatchComplete(this.loginStateMgr, this));
        // LoginSceneSeq.ServerConnect
        this.loginStateMgr.Add(LoginSceneSeq.ServerConnect, new LoginStateServerConnect(this.loginStateMgr, this));
        // LoginSceneSeq.GameServerLogin
        this.loginStateMgr.Add(LoginSceneSeq.GameServerLogin, new LoginStateAccountLogin(this.loginStateMgr, this));
        // LoginSceneSeq.Error
        this.loginStateMgr.Add(LoginSceneSeq.Error, new LoginStateError(this.loginStateMgr, this));

        this.loginStateMgr.ChangeState(LoginSceneSeq.CDNCheck, true);
    }

    private void SetAudioVolume()
    {
        if(null != this.audio_BGM)
        {
            // BGM plays at half the user setting. Example: a setting of 0.8 gives a volume of 0.4.
            this.audio_BGM.volume = GameSetting.fVolume_BGM * 0.5f;
        }
    }
}
