/*
 * Keeps the signed-in user's team, money, daily rewards and monthly pass data, and defines the
 * plain data classes used by the home run mode. UserBase is a singleton, and all its money calls
 * go through one private GameMoney. In that GameMoney, InitPrevExchange takes the snapshot that
 * GetChangeMoney and GetPrevMoney later compare against. Monthly pass entries are keyed by ID, so
 * setting an existing ID again updates its timer instead of adding a second entry. The Homerun
 * classes hold state that callers set and reset it through their Clear methods.
 */
using System.Collections.Generic;
using LANTENO;

#region< US|077 >

//==============================================
// 유저 정보
//==============================================
public class UserBase : Singleton<UserBase>
{
    /// <summary>
    /// Private, so teamID can change only together with teamNo through the TeamNo setter.
    /// </summary>
    int     teamNo;
    int     teamID;
    public  int     nUserKey;
    public  string  TeamName;

    public  int     nNation;

    /// <summary>
    /// Every money method below works through this store. Callers never get the Point objects.
    /// </summary>
    GameMoney       Money = new GameMoney();

    #region< Daily 보상 >

    public DailyData dailyData = new DailyData();

    #endregion

    #region< NewDaily 보상 >

    public NewDailyData newDailyData = new NewDailyData();

    #endregion

    #region< ContinueDaily 보상 >

    public ContinueDailyData continueDailyData = new ContinueDailyData();

    #endregion

    #region < Monthly 패스 >

    public List<MonthlyPassData> lstMonthlyData = new List<MonthlyPassData>();

    #endregion

    //===================================================
    //
    //===================================================
    public int TeamNo
    {
        get { return teamNo; }
        // Setting the number also derives the ID, which keeps the two in step. There is no way to
        // set TeamID on its own.
        set 
        { 
            teamNo = value;
            teamID = Manage.Utility.GetTeamIDFromTeamNO(value);
        }
    }

    public int TeamID { get { return teamID; } }

    public bool isValid { get { return 0 < teamNo ? false : true; } }

    /// <summary>
    /// Zeroes every balance but leaves the snapshots that GetPrevMoney and GetChangeMoney compare
    /// against.
    /// </summary>
    public void Initialize()
    {
        Money.Reset();
    }

    public void InitPrevExchange()
    {
        Money.InitPrevExchange();
    }

    public long GetChangeMoney(E_GAME_MONEY type)
    {
        return Money.GetChangedValue(type);
    }

    /// <summary>
    /// Falls back to the current balance when the snapshot is zero or below, as it is before any
    /// InitPrevExchange call. For example, a snapshot of 0 and a balance of 500 return 500, while a
    /// snapshot of 300 returns 300.
    /// </summary>
    public long GetPrevMoney(E_GAME_MONEY type)
    {
        var pre = Money.GetPreviousValue(type);
        if (pre <= 0)
            return GetMoney(type);
        return pre;
    }

    public long GetMoney(E_GAME_MONEY type)
    {
        return Money.GetValue(type);
    }

    /// <summary>
    /// Adds only for types below eGM_MAX. Types below eGM_POINT still reach GetMoney's range check,
    /// which logs them.
    /// </summary>
    public void AddMoney(E_GAME_MONEY type, long addValue)
    {
        if (type < E_GAME_MONEY.eGM_MAX)
            Money.AddValue(type, addValue);
    }

    public void SetMoney(E_GAME_MONEY type, long value)
    {
        Money.SetValue(type, value);
    }

    /// <summary>
    /// The _Add helpers add a delta and the _Change helpers overwrite the balance. None of them
    /// touches the snapshot.
    /// </summary>
    public void Point_Add(long nMoney)
    {
        AddMoney(E_GAME_MONEY.eGM_POINT, nMoney);
    }
    public void Point_Change(long nMoney)
    {
        SetMoney(E_GAME_MONEY.eGM_POINT, nMoney);
    }

    public void Cash_Add(long nMoney)
    {
        AddMoney(E_GAME_MONEY.eGM_CASH, nMoney);
    }
    public void Cash_Change(long nMoney)
    {
        SetMoney(E_GAME_MONEY.eGM_CASH, nMoney);
    }

    public void Mileage_Add(long nMoney)
    {
        AddMoney(E_GAME_MONEY.eGM_MILEAGE, nMoney);
    }
    public void Mileage_Change(long nMoney)
    {
        SetMoney(E_GAME_MONEY.eGM_MILEAGE, nMoney);
    }


    //==============================================
    // 월간 패스 셋팅
    //==============================================
    public void SetMonthlyData(int nMonthlyID, int nMonthlySeconds)
    {
        // IDs without a ChargeMonthTBL row are dropped silently, so only IDs found in that table
        // are ever stored.
        var mData = ChargeMonthTBL.GetData(nMonthlyID);
        if (mData == null)
        {
            return;
        }

        if (lstMonthlyData == null)
        {
            return;
        }

        // CheckMonthlyData updates a matching entry as a side effect, so an add happens only for
        // an ID not yet in the list.
        if (!CheckMonthlyData(nMonthlyID, nMonthlySeconds))
        {
            lstMonthlyData.Add(new MonthlyPassData(nMonthlyID, nMonthlySeconds));
        }
    }

    //==============================================
    // 같은 ID를 가진 데이터가 있는지 검사.
    //==============================================
    bool CheckMonthlyData(int nMonthlyID, int nMonthlySeconds)
    {
        // Linear search. The first entry with the ID gets the new seconds, which are passed to its
        // timer through the monthlyPassSeconds setter.
        foreach (var data in lstMonthlyData)
        {
            if (nMonthlyID == data.monthlyPassID)
            {
                data.monthlyPassSeconds = nMonthlySeconds;
                return true;
            }
        }
        return false;
    }
}

#endregion

#region < HOMERUN >

namespace Homerun
{
    // 홈런 정보
    public class BaseInfo
    {
        public int weeklyIndex;
        public int freeTicketCount;
        public ExpireTimer rankRemainTime;

        public BaseInfo() { }

        public void Clear()
        {
            weeklyIndex = 0;
            freeTicketCount = 0;
            // The timer is restarted with Active(0) rather than replaced, so rankRemainTime must
            // already be assigned when Clear runs.
            this.rankRemainTime.Active(0);
        }
    }

    // 랭크 기록 정보
    public class RankRecordInfo
    {
        /// <summary>
        /// A rank with its score. Both are set only by the constructor and by Clear.
        /// </summary>
        public int rank { get; private set; }
	    public int value { get; private set; }

	    public RankRecordInfo(int _rank, int _value)
	    {
		    rank = _rank;
		    value = _value;
	    }

        public void Clear()
        {
            rank = 0;
            value = 0;
        }
    }

    // 유저 랭크 정보
    public class UserRankInfo
    {
        public int 			userKey { get; private set; }
	    public byte 		teamUID { get; private set; }
	    public byte 		userDivision { get; private set; }
	    public string	    teamName { get; private set; }
	    public int 			playerID { get; private set; }
	    public int 			playerEnchant { get; private set; }
        public byte         breakValue { get; private set; }

	    public RankRecordInfo recordInfo;

	    public UserRankInfo() {	}

        /// <summary>
        /// Sets all seven identity fields in one call. The public recordInfo is assigned separately
        /// by the caller.
        /// </summary>
        public void SetUserRankInfo(int userKey, byte teamUID, byte userDivision, string teamName, int playerID, int playerEnchant, byte breakValue)
        {
            this.userKey = userKey;
            this.teamUID = teamUID;
            this.userDivision = userDivision;
            this.teamName = teamName;
            this.playerID = playerID;
            this.playerEnchant = playerEnchant;
            this.breakValue = breakValue;
        }
    }

    // 유저 랭킹 리스트
    public class RankListInfo
    {
        public RankRecordInfo myRankInfo { get; private set; }
        public List<UserRankInfo> lstUserRank { get; private set; }

        /// <summary>
        /// Both members are created here and never replaced by the list methods, so Clear can empty
        /// them in place.
        /// </summary>
        public RankListInfo()
        {
            this.myRankInfo = new RankRecordInfo(0, 0);
            this.lstUserRank = new List<UserRankInfo>();
        }

        public void Clear()
        {
            this.myRankInfo.Clear();
            this.lstUserRank.Clear();
        }

        public void AddUserRankInfo(UserRankInfo info)
        {
            if (lstUserRank != null)
                lstUserRank.Add(info);
        }

        /// <summary>
        /// Stores the caller's object itself rather than copying its rank and value. Later changes
        /// to that object show up here.
        /// </summary>
        public void SetMyRankInfo(RankRecordInfo myInfo)
        {
            if (myRankInfo != null)
                myRankInfo = myInfo;
        }
    }

    // 게임셋 데이터
    public class GameSetInfo
    {
	    public int selectBatterUniqueID { get; private set; }
	    public SelectPitcherType selectPitcherType { get; private set; }
	    public int selectRoster { get; private set; }
	    public BuffItemInfo selectBuffItemInfo;

	    /// <summary>
	    /// Starts with a left-handed pitcher, the default roster number and no active buffs. Clear
	    /// restores the same state.
	    /// </summary>
	    public GameSetInfo() {
		    selectBatterUniqueID = 0;
		    selectPitcherType = SelectPitcherType.Left_Hand;
		    selectRoster = Roster.defRosterNo;
		    selectBuffItemInfo = new BuffItemInfo();
	    }

	    public void Clear()
	    {
		    selectBatterUniqueID = 0;
		    selectPitcherType = SelectPitcherType.Left_Hand;
		    selectRoster = Roster.defRosterNo;
            // Clears the existing BuffItemInfo instead of creating a new one, so references taken
            // earlier see the reset.
            selectBuffItemInfo.Clear();
	    }
	    public void SetBatterUniqueID(int uniqueID) 				{ selectBatterUniqueID = uniqueID; }
	    public void SetPitcherType(SelectPitcherType type)			{ selectPitcherType = type; }
	    public void SetLineupRoster(int roster)						{ selectRoster = roster; }
        public void ActiveBuffItem(BuffItemEffectType type, bool bActive)
        {
            selectBuffItemInfo.ActiveBuffItem(type, bActive);
        }

        public void ResetBuffInfo()
        {
            if (selectBuffItemInfo == null)
                return;

            selectBuffItemInfo.Clear();
        }
    }

    public class BuffItemInfo
    {
	    /// <summary>
	    /// One flag per BuffItemEffectType value below e_MAX, indexed by the enum's integer value.
	    /// </summary>
	    bool[] buffInfo;

	    public BuffItemInfo() { Clear(); }

        public void Clear()
        {
            // Allocates a new array of e_MAX flags, all false, on every call.
            buffInfo = new bool[(int)BuffItemEffectType.e_MAX];
            for (int i = 0; i < (int)BuffItemEffectType.e_MAX; ++i)
            {
                buffInfo[i] = false;
            }
        }

        /// <summary>
        /// Valid types are only those whose integer value is below e_MAX, because that value
        /// indexes the array directly.
        /// </summary>
        public void ActiveBuffItem(BuffItemEffectType type, bool bActive)
        {
            if (buffInfo != null)
                buffInfo[(int)type] = bActive;
        }

        public bool GetBuffItemState(BuffItemEffectType type)
        {
            if (buffInfo == null)
                return false;

            return buffInfo[(int)type];
        }
    }

    // 경기 결과 정보
    public class ResultInfo
    {
        public int point { get; private set; }
        public int combo { get; private set; }
        public int hrCount { get; private set; }
        public float distance { get; private set; }
        public int[] lstSpecialBallUID { get; private set; }

        /// <summary>
        /// Copies the special ball IDs element by element, so later changes to the caller's array
        /// don't reach this result.
        /// </summary>
        public ResultInfo(int point, int combo, int hrCount, float distance, int[] lstSpecialBallUID)
        {
            this.point = point;
            this.combo = combo;
            this.hrCount = hrCount;
            this.distance = distance;

            int cnt = lstSpecialBallUID.Length;
            this.lstSpecialBallUID = new int[cnt];
            for (int i = 0; i < cnt; ++i)
                this.lstSpecialBallUID[i] = lstSpecialBallUID[i];
        }

        /// <summary>
        /// Updates the four scores but keeps the special ball IDs. The integer distance is widened
        /// to float, and the parameter order puts hrCount before combo, unlike the constructor.
        /// </summary>
        public void Refresh(int point, int hrCount, int combo, int distance)
        {
            this.point = point;
            this.combo = combo;
            this.hrCount = hrCount;
            this.distance = distance;
        }
        public void Clear()
        {
            point = 0;
            combo = 0;
            hrCount = 0;
            distance = 0;
            // Zeroes the special-ball IDs; the array keeps its length.
            System.Array.Clear(lstSpecialBallUID, 0, lstSpecialBallUID.Length);
        }
    }
}

#endregion
