/*
 * Runs the club screen. On Start it registers with AppScene, creates a protocol object, a
 * sub-scene state manager and the scene UI, then opens the sub-scene that matches the ClubManager
 * singleton's sceneState. Each frame Update forwards to the manager, and OnBack passes the request
 * to the current sub-scene. OnDestroy releases the protocol, the manager and the UI. CreateInfo
 * and SearchInfo hold form values behind IInfo, whose Reset clears them.
 */
using UnityEngine;
using Match;
using Club;
using Utility = Club.Utility;

public class ClubScene : MonoBehaviour, IScene
{
    /// <summary>
    /// Holds the values for creating a club. Reset sets the strings to null and the numbers to
    /// zero.
    /// </summary>
    public class CreateInfo : IInfo
    {
        public string clubName;
        public string clubDesc;
        public int emblemKey;
        public byte joinMethod;

        public void Reset()
        {
            clubName = null;
            clubDesc = null;

            emblemKey = 0;

            joinMethod = 0;
        }
    };

    /// <summary>
    /// Holds search filters as min/max ranges plus a page number. Reset sets the name to an empty
    /// string, not null.
    /// </summary>
    public class SearchInfo : IInfo
    {
        public string clubName = string.Empty;

        public byte minLevel;
        public byte maxLevel;

        public uint minMember;
        public uint maxMember;

        public long minPoint;
        public long maxPoint;

        public int pageNO;

        public void Reset()
        {
            clubName = string.Empty;

            minLevel = 0;
            maxLevel = 0;

            minMember = 0;
            maxMember = 0;

            minPoint = 0;
            maxPoint = 0;
        }
    };


    public interface IInfo
    {
        void Reset();
    }

    public delegate void dgOnAction(IInfo info);

    public ClubSceneUI sceneUI { get; private set; }
    public ClubSceneManager sceneMgr { get; private set; }
    public ClubSceneProtocol sceneProtocol { get; private set; }

    /// <summary>
    /// Looks up the singleton on every access. Sub-scenes read the same instance, so state set here
    /// is visible to them.
    /// </summary>
    public ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    void Start()
    {
        // Registers with AppScene before Initialize builds anything else.
        AppScene.Push(this);
        this.Initialize();
    }

    void Update()
    {
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    void OnDestroy()
    {
        this.Destroy();
    }

    /// <summary>
    /// Returns true only when a current object exists, is a ClubSubScene, and its own OnBack
    /// returns true. Because the base ClubSubScene.OnBack returns false, back is only handled by
    /// sub-scenes that override it.
    /// </summary>
    public bool OnBack()
    {
        if (this.sceneMgr == null) return false;

        var subScene = this.sceneMgr.currentObject as ClubSubScene;
        if (subScene == null) return false;

        if (subScene.OnBack() == false)
            return false;

        return true;
    }

    /// <summary>
    /// Ignores its argument and always returns true.
    /// </summary>
    public bool OnMove(int subScene)
    {
        return true;
    }

    bool Initialize()
    {
        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(900940), null);

        // The protocol and the manager must exist before AdjustScene below, which calls
        // sceneMgr.ChangeState.
        this.sceneProtocol = new ClubSceneProtocol();
        this.sceneProtocol.Initialize(this);

        this.sceneMgr = new ClubSceneManager();
        this.sceneMgr.Initialize(this);

        this.sceneUI = MainUI.ActiveUI<ClubSceneUI>(UI.ClubScene, new UIResc("Club/ClubSceneUI"));

        // OccupyMatchFinish is kept as it is, so AdjustScene opens the finish sub-scene. Any other
        // state is replaced with Main when isJoin is true, otherwise with Search.
        switch(this.clubMgr.sceneState)
        {
            case ClubSceneState.OccupyMatchFinish:
                break;
            default:
                this.clubMgr.OnStatus(this.clubMgr.isJoin ? ClubSceneState.Main : ClubSceneState.Search);
                break;
        }

        this.AdjustScene();
        return true;
    }

    /// <summary>
    /// Each part is cleared after release, so a second call skips it. MainUI.CleanUIs runs only if
    /// sceneUI had been set.
    /// </summary>
    void Destroy()
    {
        MainTopUI.Active(false);

        if (this.sceneProtocol != null)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }

        if (this.sceneMgr != null)
        {
            this.sceneMgr.Destroy();
            this.sceneMgr = null;
        }

        if (this.sceneUI != null)
        {
            this.sceneUI = null;

            MainUI.CleanUIs();
        }
    }

    /// <summary>
    /// Maps sceneState to a sub-scene Type and switches with ChangeState(type, true).
    /// OccupyMatchPlay has no sub-scene of its own and calls ClubInterface.OnMoveSubScene(Main)
    /// instead. States not listed leave the current sub-scene unchanged.
    /// </summary>
    public void AdjustScene()
    {
        switch (this.clubMgr.sceneState)
        {
            case ClubSceneState.Main:
                this.sceneMgr.ChangeState(ClubSubScene.Type.Main, true);
                break;
            case ClubSceneState.Search:
                this.sceneMgr.ChangeState(ClubSubScene.Type.Search, true);
                break;
            case ClubSceneState.OccupyMain:
                this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyMain, true);
                break;
            case ClubSceneState.OccupyField:
                this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyField, true);
                break;
            case ClubSceneState.OccupyMatchStart:
                this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyMatchStart, true);
                break;
            case ClubSceneState.OccupyMatchPlay:
                ClubInterface.OnMoveSubScene(ClubSceneState.Main);
                break;
            case ClubSceneState.OccupyMatchFinish:
                this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyMatchFinish, true);
                break;
            case ClubSceneState.OccupyMatchResult:
                this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyMatchResult, true);
                break;
        }
    }

    /// <summary>
    /// Casts the current object to the type that matches currentState. Only Main, Search and
    /// OccupyMain do anything, and Search calls Apply rather than Refresh.
    /// </summary>
    public void RefreshUI()
    {
        switch (this.sceneMgr.currentState)
        {
            case ClubSubScene.Type.Main:
                (this.sceneMgr.currentObject as ClubMainScene).subSceneUI.Refresh();
                break;
            case ClubSubScene.Type.Search:
                (this.sceneMgr.currentObject as ClubSearchScene).subSceneUI.Apply();
                break;
            case ClubSubScene.Type.OccupyMain:
                (this.sceneMgr.currentObject as ClubOccupyMainScene).subSceneUI.Refresh();
                break;
        }
    }

    /// <summary>
    /// Sets the status to OccupyMatchPlay and selects the ClubOccupy game mode. It then derives the
    /// module type from the match data's playType before choosing how the match is played.
    /// </summary>
    public void OnOccupyMatchStart()
    {
        clubMgr.OnStatus(ClubSceneState.OccupyMatchPlay);
        GameData.OnMatchMode(GameMode.ClubOccupy);

        var matchData = clubMgr.occupyMgr.matchDataMgr;
        matchData.SetModuleType(Utility.GetModuleType(matchData.playType));

        // A normal match loads GamePlayScene and stops the BGM. A quick-play match stays in this
        // scene: message 970740 shows for 2 seconds, and its callback switches to the
        // OccupyMatchSimul sub-scene.
        if ( matchData.isQuickPlay == false )
        {
            AppScene.Load(SceneType.GamePlayScene);
            AppSound.StopBGMSound();
        }
        else
        {
            MessageUI.Active(970740, 2f, true, false, ()=>
                {
                    this.sceneMgr.ChangeState(ClubSubScene.Type.OccupyMatchSimul, true);
                }, true);
        }
    }
}
