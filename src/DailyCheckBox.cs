/*
 * Controls the attendance box. Open activates the box UI, wraps it in a new controller stored in
 * the static inst, and wires the UI's close, tab and add-attendance callbacks back to this class.
 * Selecting a tab goes through the UI's OnClickTap to this class's OnClickTap, which builds the
 * matching ListData snapshot and hands it to the UI's SetPage, where the snapshot's Apply fills
 * the page. The static Adjust methods forward later updates only while inst is set. Closing clears
 * inst and drops the coin refresh registered under REFRESH_POINT_KEY.
 */
using System;
using System.Collections.Generic;

public class DailyCheckBox
{
    #region Variables
    private static Action onShopBuy = null;
    /// <summary>
    /// Setup registers the coin refresh under this key and OnClickClose removes it, so both must
    /// use the same key.
    /// </summary>
    private const string REFRESH_POINT_KEY = "Attendance";
    #endregion

    #region Properties
    /// <summary>
    /// Open sets this and OnClickClose clears it; while it is null the static Adjust methods do
    /// nothing.
    /// </summary>
    public static DailyCheckBox inst { get; private set; }
    public DailyCheckBoxUI ui { get; private set; }
    #endregion

    /// <summary>
    /// Returns null and leaves inst unchanged when the UI cannot be activated. The type argument
    /// only matters for users whose newDailyData.userCase is not 0.
    /// </summary>
    static public DailyCheckBox Open(DailyCheckBoxTapType type = DailyCheckBoxTapType.DailyCheck)
    {
        var ui = MainUI.ActiveUI<DailyCheckBoxUI>(UI.DailyCheckBox, new UIResc("BoxUI/DailyCheckBox/DailyCheckBoxUI"), _active: true);
        if (null != ui)
        {
            DailyCheckBox DailyCheckBox = new DailyCheckBox();
            DailyCheckBox.Setup(ui, type);
            inst = DailyCheckBox;
            return DailyCheckBox;
        }
        return null;
    }

    void Setup(DailyCheckBoxUI ui, DailyCheckBoxTapType type)
    {
        this.ui = ui;

        if (null != ui)
        {
            // Callbacks are assigned before SetToggle because SetToggle immediately fires the UI's
            // tab handler, which forwards to onClickTap.
            ui.onClickClose = OnClickClose;
            ui.onClickTap = OnClickTap;
            ui.onClickAddAtendance = OnClickAddAtendance;

            // With userCase 0 no tab buttons are shown and the DailyCheck page always opens,
            // whatever type was requested. Any other case shows all three tabs and opens the
            // requested one.
            if (Singleton<UserBase>.Inst.newDailyData.userCase == 0)
            {
                ui.SetTapState(false);
                ui.SetToggle((int)DailyCheckBoxTapType.DailyCheck);
            }
            else
            {
                ui.SetTapState(true);
                ui.SetToggle((int)type);
            }
        }

        // 코인 갱신
        RefreshUI.Register(REFRESH_POINT_KEY, RefreshType.Shop_Close, MainTopUI.RefreshMyMoney);
    }

    /// <summary>
    /// Runs after the UI's own OnClickClose has passed CloseCheck. Removes the refresh
    /// registration, clears inst so later Adjust calls stop reaching this box, hides the UI and
    /// lets the tutorial continue.
    /// </summary>
    public void OnClickClose()
    {
        RefreshUI.Remove(REFRESH_POINT_KEY);

        inst = null;
        UIUtil.SetActive(ui, false);
        Singleton<TutorialManager>.Inst.OnTutorialTry();
    }

    /// <summary>
    /// Builds a fresh snapshot for the selected tab on every switch, so each page shows current
    /// user data. A tab value outside the three cases leaves the page unchanged.
    /// </summary>
    public void OnClickTap(int type)
    {
        switch ((DailyCheckBoxTapType)type)
        {
            case DailyCheckBoxTapType.DailyCheck:
                {
                    var data = new DailyCheckListData();
                    ui.SetPage(type, data);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                {
                    var data = new NewDailyCheckListData();
                    ui.SetPage(type, data);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheckMission:
                {
                    var data = new NewDailyMissionListData();
                    ui.SetPage(type, data);
                }
                break;
        }
    }

    /// <summary>
    /// Forwards a check update to the page of the open box, or is ignored when no box is open. The
    /// new-daily page drops contCount.
    /// </summary>
    public static void Adjust_CheckElement(int day, int contCount = 0)
    {
        if (inst != null)
            inst.ui.AdjustCheck(day, contCount);
    }

    /// <summary>
    /// Forwards mission progress to the mission page whether or not that tab is showing, and is
    /// ignored when no box is open.
    /// </summary>
    public static void Adjust_NewDailyMission(int missionStep, int recvRewardCnt)
    {
        if (inst != null)
            inst.ui.AdjustNewDailyMission(missionStep, recvRewardCnt);
    }

    /// <summary>
    /// Checks three outcomes in order. With cash below cost (say 30 against a cost of 50), a prompt
    /// offers the shop. Otherwise, if dailyData.CheckAddDay() allows an extra day, a confirmation
    /// is shown whose Ok sends the add request. Otherwise a toast is shown for 2 seconds.
    /// </summary>
    public void OnClickAddAtendance(int cost)
    {
        if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < cost)
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnShopPopup, NotiType.Question, (int)eTEXTID.MBOX_028_1, (int)eTEXTID.MBOX_028_2
                , 0, 0, cost);
            return;
        }

        var dailyData = Singleton<UserBase>.Inst.dailyData;

        if (dailyData.CheckAddDay())
        {
            var message = Manage.Utility.GetString((int)eTEXTID.MBOX_028_3);
            MessageBoxUI.Open(MsgType.OkCancel, OnClick_AddCheckOk, NotiType.Question, Manage.Utility.GetString((int)eTEXTID.MBOX_028_1), message, null, null, cost);
            return;
        }
            
        MessageUI.Active((int)eTEXTID.TOAST_007 , 2.0f, true);
        return;
    }

    /// <summary>
    /// Only Ok sends the add-attendance request and Cancel does nothing. No local state changes
    /// here.
    /// </summary>
    public void OnClick_AddCheckOk(MsgID id)
    {
        switch (id)
        {
            case MsgID.Ok:
                {
                    Net.GProtocol.OnSend_R_DAILY_GIFT_ADD();
                }
                break;

            case MsgID.Cancel:
                {
                }
                break;
        }
    }

    /// <summary>
    /// Opens the shop on its item tab when the player accepts the not-enough-cash prompt.
    /// </summary>
    public void OnShopPopup(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ShopPopUp.Open(ShopTabName.eST_Item, ShopItemTabName.eSIT_Inventory); ;
        }
    }

    #region Inner Classes
    /// <summary>
    /// Base of the per-tab data snapshots. Apply receives the page chosen by SetPage, and each
    /// subclass returns without effect if the page is not its expected type.
    /// </summary>
    public abstract class ListData
    {
        public abstract void Apply(UIBase page);
    }

    /// <summary>
    /// Snapshot for the basic attendance tab. It holds the gift list for the current attendance
    /// term, adjusted at construction by the current login count.
    /// </summary>
    public class DailyCheckListData : ListData
    {
        public DailyGiftList data;

        public DailyCheckListData()
        {
            data = DailyGiftTBL.GetDataList(loginTerm);

            // Adjust is skipped when the table has no list for the term, and Apply then passes
            // null data on.
            if (null != data)
                data.Adjust(loginCount);
        }

        /// <summary>
        /// These properties re-read UserBase and the notice manager on each access, so Apply sees
        /// current values while data stays as it was built.
        /// </summary>
        public int loginMonth { get { return Singleton<UserBase>.Inst.dailyData.GetLoginMonth(); } }
        public int loginTerm { get { return Singleton<UserBase>.Inst.dailyData.GetAttendanceTerm(); } }
        public int loginCount { get { return Singleton<UserBase>.Inst.dailyData.GetLoginCount(); } }
        public bool firstOpen { get { return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.Attendance); } }

        public override void Apply(UIBase page)
        {
            var dailyCheckUI = page as DailyCheckUI;

            if (null == dailyCheckUI)
                return;

            dailyCheckUI.Apply(loginMonth, loginCount, loginTerm , data, firstOpen, true);
            dailyCheckUI.ApplyContinueUI();
        }
    }

    /// <summary>
    /// Snapshot for the new or returning user attendance tab, filtered by term and user case.
    /// </summary>
    public class NewDailyCheckListData : ListData
    {
        public List<NewDailyGiftTBLData> lstData;
        public NewDailyCheckListData()
        {
            lstData = Singleton<NewDailyGiftTBL>.Inst.GetListData(term, userCase);

            // Marks each entry whose day is at or below the received count. With attend_RecvCount
            // 3, days 1 to 3 get isCheck true and day 4 onward false.
            foreach (NewDailyGiftTBLData data in lstData)
                data.isCheck = (data.nDay <= attend_RecvCount) ? true : false;
        }

        public int term { get { return Singleton<UserBase>.Inst.newDailyData.term; } }
        public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }
        public int attend_RecvCount { get { return Singleton<UserBase>.Inst.newDailyData.attend_RecvCount; } }
        public bool firstOpen { get { return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.NewDailyAttend); } }

        public override void Apply(UIBase page)
        {
            NewDailyCheckUI newDailCheckUI = page as NewDailyCheckUI;

            if (null == newDailCheckUI)
                return;

            // The received count is passed as the page's login count.
            newDailCheckUI.Apply(attend_RecvCount, lstData, userCase, firstOpen);
        }
    }

    /// <summary>
    /// Snapshot for the mission tab. Only the list is fixed at construction; progress values are
    /// read live in Apply.
    /// </summary>
    public class NewDailyMissionListData : ListData
    {
        public List<NewDailyMissionTBLData> lstData;
        public NewDailyMissionListData()
        {
            lstData = Singleton<NewDailyMissionTBL>.Inst.GetListData(term, userCase);
        }

        public int currMission { get { return Singleton<UserBase>.Inst.newDailyData.mission_Current; } }
        public int maxCount { get { return Singleton<UserBase>.Inst.newDailyData.missionMaxCnt; } }
        public int term { get { return Singleton<UserBase>.Inst.newDailyData.term; } }
        public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }
        public int rewardCount { get { return Singleton<UserBase>.Inst.newDailyData.mission_RecvCount; } }
        public int clearCount { get { return Singleton<UserBase>.Inst.newDailyData.mission_ClearCount; } }
        public override void Apply(UIBase page)
        {
            NewDailyMissionUI newDailCheckMissionUI = page as NewDailyMissionUI;

            if (null == newDailCheckMissionUI)
                return;

            newDailCheckMissionUI.Apply(lstData, currMission, rewardCount, maxCount, clearCount, userCase);
        }
    }
    #endregion
}
