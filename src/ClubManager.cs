/*
 * Central singleton for club state. Initialize creates the user's club, member info, each tab's
 * data, the MainInfo overview and the OccupyManager. It must run before the other methods, which
 * use those objects. The club accessors read through userClub and clubBase and return null or 0
 * when either is absent. The status methods record the scene and connection state. OnLeaveClub
 * empties per-club data but keeps the objects, while Destroy clears them and releases them.
 */
using Club;

public class ClubManager : Singleton<ClubManager>
{
    #region Value - Status       

    public ClubSceneState sceneState { get; private set; }
    public Club.ConnectState connectState { get; private set; }

	#endregion

	#region Value - Club

	public ClubUnit userClub { get; private set; }

    public ClubBase clubBase
    {
        get
        {
            return userClub != null ? userClub.clubBase : null;
        }
    }

    public Buffs buffs
    {
        get
        {
            return userClub != null ? userClub.buffs : null;
        }
    }

    public Emblem clubEmblem
    {
        get
        {
            return clubBase != null ? clubBase.emblem : null;
        }
    }

    public Users members
    {
        get
        {
            return userClub != null ? userClub.members : null;
        }
    }

    public Users online
    {
        get
        {
            return userClub != null ? userClub.online : null;
        }
    }
    
    public int clubKey
    {
        get
        {
            return clubBase != null ? clubBase.clubKey : 0;
        }
    }

    public long clubMoney
    {
        get
        {
            return clubBase != null ? clubBase.clubPoint : 0;
        }
    }

    /// <summary>
    /// False with no club base; otherwise the club base's own isJoin.
    /// </summary>
    public bool isJoin
    {
        get
        {
            return clubBase != null && clubBase.isJoin ? true : false;
        }
    }

    #endregion

    #region Value - Tab info

    public DailyCheck   dailyCheck  { get; private set; }
    public Community    community   { get; private set; }
    public Mission      mission     { get; private set; }
    public SearchInfo   searchInfo  { get; private set; }
    public Users        waitingUsers { get; private set; }
    public EmblemMarks  ownedEmblem { get; private set; }

    #endregion

    #region Value - Attribute

    public User myMemberInfo { get; set; }
    public bool isExpel { get; set; }
    public int joinRecvCount { get; set; }
    public bool isFieldNotify { get; set; }

    #endregion

    #region Value - Server Data

    public MainInfo mainInfo { get; private set; }
    public OccupyManager occupyMgr { get; private set; }

    #endregion

    #region Event

    public void Initialize()
    {
        this.connectState = Club.ConnectState.None;
        this.sceneState = ClubSceneState.Main;

        this.isFieldNotify = false;

        userClub = new ClubUnit(null);
        myMemberInfo = new User();

        dailyCheck      = new DailyCheck();
        community       = new Community();
        mission         = new Mission();
        searchInfo      = new SearchInfo();
        waitingUsers    = new Users(0);
        ownedEmblem     = new EmblemMarks();

        mainInfo = new MainInfo();
        // MainInfo needs Initialize to create the Occupy objects and timers its Update and Destroy
        // use.
        mainInfo.Initialize();

        occupyMgr = new OccupyManager();
    }

    public void RegLoad()
    {
        // Uses occupyMgr, so Initialize must have run first.
        occupyMgr.RegLoad();
    }

    /// <summary>
    /// Each part is cleared and then set to null, and each step checks for null, so a repeated call
    /// skips parts already released.
    /// </summary>
    public void Destroy()
    {
        if (userClub != null)
        {
            userClub.Clear();
            userClub = null;
        }

        if(dailyCheck != null)
        {
            dailyCheck.Clear();
            dailyCheck = null;
        }

        if(community != null)
        {
            community.Clear();
            community = null;
        }

        if(mission != null)
        {
            mission.Clear();
            mission = null;
        }

        if(ownedEmblem != null)
        {
            ownedEmblem.Clear();
            ownedEmblem = null;
        }

        if (mainInfo!= null)
        {
            mainInfo.Destroy();
            mainInfo = null;
        }

        if(occupyMgr != null)
        {
            occupyMgr.Clear();
            occupyMgr = null;
        }
    }

    public void CleanUp()
    {
    }

    public void OnStatus(ClubSceneState _state) 
    {
        // Logs every transition at error level with the old and new state before storing the new
        // one.
        Debug.LogErrorFormat("[CLUB] club status ( {0} > {1} )", sceneState, _state);
        this.sceneState = _state;
    }

    public void OnConnectStatus(Club.ConnectState _state)
    {
        connectState = _state;
    }

    public void OnExpelClub(bool bExile)
    {
        this.isExpel = bExile;
    }

    /// <summary>
    /// Clears the club, tab data and buffs but keeps the objects for reuse; it always returns true.
    /// </summary>
    public bool OnLeaveClub()
    {
        userClub.Clear();
        
        dailyCheck.Clear();
        community.Clear();
        mission.Clear();
        buffs.Clear();

        return true;
    }

    public void ConnectCServer(NetworkCallBack.OnConnectResult resCallback,
                               NetworkCallBack.OnRecvMessageCx recvCallback)
    {
        // Connects with the club server type and registers the receive callback; the connection
        // result arrives through resCallback.
        Singleton<NetworkManager>.Inst.ConnectToServerEx(resCallback, SERVER_TYPE.CSERVER);
        Singleton<NetworkManager>.Inst.CallBackRecvCx(recvCallback);
    }

    /// <summary>
    /// Writes the id to the user's club emblem and to OccupyManager so both hold the same value;
    /// each write is skipped when its target is null.
    /// </summary>
    public void SetUserStadiumID(int stadiumID)
    {
        if(userClub != null)
            userClub.clubBase.emblem.stadiumID = stadiumID;

        if (occupyMgr != null)
            occupyMgr.SetUserStadium(stadiumID);
    }

    #endregion
}
