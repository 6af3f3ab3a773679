/*
 * Runs the friend scene. On Start it registers with AppScene and builds the protocol handler, the
 * sub-scene state manager and the scene UI. It then wires the UI callbacks back to itself,
 * requests the friend list and starts a once-per-second check of relationship expiry. Update calls
 * and back presses are passed to the state manager. Refresh redraws whichever sub-scene is
 * current, plus the mileage and friend-count displays, and Destroy tears the three parts down when
 * the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using Manage;
using Net;

public class FriendScene : MonoBehaviour, IScene
{
    private string szSearchName = string.Empty;

    public FriendSceneProtocol sceneProtocol { get; private set; }
    public FriendSceneUI sceneUI { get; private set; }
    public FriendSceneMananger sceneMgr { get; private set; }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    //------로드 & 제거 & 업데이트-------

    void Start()
    {
        AppScene.Push(this);

        Initialize();

        // The check loops for the life of this component; Unity stops the coroutine when the
        // object is destroyed.
        StartCoroutine(this.CheckFriendshipState());
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Update()
    {
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    //------백키------
    public bool OnBack()
    {
        if (sceneMgr == null)
            return false;

        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        if (sceneMgr == null)
            return false;

        // The int is cast straight to FriendSubScene.Type, so 0 is List, 1 is relation and 2 is
        // Invite. True is returned whenever a manager exists.
        sceneMgr.ChangeState((FriendSubScene.Type)subScene);

        return true;
    }

    //------초기화 & 제거-------

    bool Initialize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        sceneProtocol = new FriendSceneProtocol();
        if (!sceneProtocol.Initialize(this))
        {
        }

        sceneMgr = new FriendSceneMananger();
        if (!sceneMgr.Initialize(this))
        {
        }

        //----UI----

        sceneUI = MainUI.ActiveUI<FriendSceneUI>(UI.FriendScene, new UIResc("Friend/FriendSceneUI"));
        // The UI callbacks are hooked up only when ActiveUI returned an object.
        if(null != sceneUI)
        {
            sceneUI.stateChange = this.StateChange;
            sceneUI.onSearchFriend = this.OnSearchFriend;
            sceneUI.onMileage = this.OnMileage;
            sceneUI.onClickFriendshipReward = this.OnClickFriendshipReward;
        }

        MainTopUI.Active(true);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(961000));

        //----Show----

        StateChange((FriendSubScene.Type)Singleton<AppScene>.Inst.subSceneType); // 리스트 씬 부터 들어 가야함

        sceneProtocol.OnSend_R_FRIEND_LIST(); // 리스트 요청

        GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2), Singleton<BannerManager>.Inst.eventPopupID); // 이벤트 창을 보는 데일리 요청

        // RefreshMileage and RefreshFriendCount call sceneUI directly, so they need the UI loaded
        // above.
        RefreshMileage();

        RefreshFriendCount();

        return true;
    }

    void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    private IEnumerator CheckFriendshipState()
    {
        while(true)
        {
            FriendList list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
            bool refresh = false;

            int minRelationshipLevel = FriendRelationshipTBL.GetMinRelationshipLevel(); 

            for(int count = 0; count < list.friends.Count; ++count)
            {
                // Friends already at the minimum level are skipped. Any other friend whose expiry
                // has reached zero drops to the level named by the dropStep of their current
                // level.
                if(minRelationshipLevel != list.friends[count].relationUID && 0 >= list.friends[count].expireTime.totalSeconds)
                {
                    FriendRelationshipData data = Singleton<FriendRelationshipTBL>.Inst.GetData(list.friends[count].relationUID);
                     FriendRelationshipData nextData = Singleton<FriendRelationshipTBL>.Inst.GetData(data.dropStep);
                    
                    list.friends[count].relationUID = (byte)nextData.UID;
                    // The new expiry is dropDay days in seconds: a dropDay of 3 gives 86400 * 3 =
                    // 259200.
                    list.friends[count].nExpireTime = 86400 * nextData.dropDay;
                    refresh = true;
                }
            }
            // Redrawing happens at most once per pass, however many friends dropped a level.
            if(refresh)
                Refresh();

            yield return new WaitForSeconds(1);
        }
        
    }

    //------상태 전환-------
    public void StateChange(FriendSubScene.Type type)
    {
        sceneMgr.ChangeState(type, true);
    }

    public void Refresh()
    {
        // Only the List and relation sub-scenes are redrawn; when Invite is current, only the
        // counters refresh.
        if (sceneMgr.currentScene.sceneType == FriendSubScene.Type.relation)
            ((FriendRelationScene)sceneMgr.currentScene).Apply();
        else if (sceneMgr.currentScene.sceneType == FriendSubScene.Type.List)
            ((FriendListScene)sceneMgr.currentScene).Apply();

        RefreshFriendCount();
        RefreshMileage();
    }

    //------------------------------------------------

    public void RefreshMileage() { sceneUI.RefreshMileage(); }
    public void RefreshFriendCount() { sceneUI.RefreshFriendCount(); }

    //------------------

    void OnSearchFriend(string szName)
    {
        if (szName.Length <= 0)
            return;

        // The name is kept in a field because the message box callback receives only the button
        // id.
        szSearchName = szName;

        MessageBoxUI.Open(MsgType.OkCancel, SendFriendSearch, NotiType.Notification, null, Utility.GetStringFormat(913031, szName), null, null);
    }

    /// 친밀도 보상 리스트 출력
    void OnClickFriendshipReward()
    {
        sceneProtocol.OnSend_R_FRIEND_REWARD();
    }

    //------------------

    void SendFriendSearch(MsgID id)
    {
        // Only the Ok button sends the search; Cancel or any other id does nothing.
        if(id == MsgID.Ok)
            sceneProtocol.OnSend_R_FRIEND_SEARCH(szSearchName); // 검색
    }

    void OnMileage()
    {
        ShopPopUp.Open(5, 0);
    }
}
