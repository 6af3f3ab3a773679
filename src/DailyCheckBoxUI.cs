/*
 * Box view with three tab pages (basic attendance, new or returning attendance, missions) and a
 * remaining-time header. Init picks the old or new basic attendance layout from
 * dailyData.isNewDaily and initializes all pages. SetToggle selects a tab through OnClickTap,
 * which stores tapType and notifies the controller, and the controller calls SetPage back with
 * data. tapType decides where AdjustCheck goes and which page CloseCheck asks, so closing is
 * refused while a check effect plays. A coroutine refreshes the remaining-time label every second
 * while time remains.
 */
using System;
using System.Collections.Generic; 
using System.Collections;
using UnityEngine;

public class DailyCheckBoxUI : UIBase
{
    #region Inner classes
    /// <summary>
    /// Header showing the two timers. Its UserType numbers are compared against
    /// newDailyData.userCase, so they must match those values.
    /// </summary>
    [Serializable]
    public class RemainTime
    {
        public enum UserType
        {
            BASIC = 0, // 기본
            NEW, // 신규
            RETURN, // 복귀
        }

        [SerializeField] private GameObject goDailyGroup = null;
        [SerializeField] private UILabel label_DailyTitle = null;
        [SerializeField] private UILabel label_DailyValue = null;

        [SerializeField] private GameObject goNewDailyGroup = null;
        [SerializeField] private UILabel label_NewDailyTitle = null;
        [SerializeField] private UILabel label_NewDailyValue = null;

        private UserType userType = UserType.BASIC;

        /// <summary>
        /// BASIC leaves the new-daily title as set on the object. The basic timer value only gets a
        /// zeroed time here, and Refresh never updates it.
        /// </summary>
        public void Initialize(UserType type)
        {
            if (type == UserType.NEW)
                UIUtil.SetLabel(label_NewDailyTitle, eTEXTID.STR_DAILY_24);
            else if (type == UserType.RETURN)
                UIUtil.SetLabel(label_NewDailyTitle, eTEXTID.STR_DAILY_55);

            UIUtil.SetLabel(label_DailyTitle, eTEXTID.STR_DAILY_21);
            
            UIUtil.SetLabel(label_DailyValue, string.Format(Manage.Utility.GetString(eTEXTID.STR_TIME), "00", "00"));
        }

        // 통합 - 위치 통일
        public void ActiveDailyGroup(bool active)
        {
            UIUtil.SetActive(goDailyGroup, active);
        }

        public void ActiveNewDailyGroup(bool active)
        {
            UIUtil.SetActive(goNewDailyGroup, active);
        }

        // 남은 시간 갱신
        public void Refresh()
        {
            UIUtil.SetLabel(label_NewDailyValue, GetNewDailyRemainTime());
        }

        #region private
        /// <summary>
        /// endDate is read as a TimeSpan of time left. With 1 day or more, days and hours are shown
        /// (1 day 5 h gives 1 and 5). Below a day, hours and minutes are shown (5 h 30 min gives 5
        /// and 30).
        /// </summary>
        private string GetNewDailyRemainTime()
        {
            TimeSpan remainTime = Singleton<UserBase>.Inst.newDailyData.endDate;

            if (1 <= remainTime.Days)
                return string.Format(Manage.Utility.GetString(eTEXTID.STR_DAILY_37), remainTime.Days, remainTime.Hours);

            return string.Format(Manage.Utility.GetString(eTEXTID.STR_DAILY_25), remainTime.Hours, remainTime.Minutes);
        }
        #endregion

    }
    #endregion //! Inner classes

    #region Variables
    /// <summary>
    /// Indexed by the DailyCheckBoxTapType value, so the array order must follow the enum.
    /// </summary>
    [SerializeField] UIToggleGx[] toggleGroup = null;
    [SerializeField] UILabel label_DailyCheck = null;
    [SerializeField] UILabel label_NewDailyCheck = null;
    [SerializeField] UILabel label_NewDailyMission = null;
    public dgOnUIEvent onClickClose = null;
    public dgOnUIEventArg1 onClickTap = null;
    public dgOnUIEventArg1 onClickAddAtendance = null;
    [SerializeField] RemainTime remainTime;

    [SerializeField] NewDailyCheckUI newDailyCheckGroup = null;
    [SerializeField] NewDailyMissionUI newDailyCheckMissionGroup = null;

    [Header("Daily Check")]
    [SerializeField] GameObject obj_Old_DailyCheckUI = null;
    [SerializeField] GameObject obj_New_DeailyCehckUI = null;
    /// <summary>
    /// Set in Init to whichever of the two layouts matches isNewDaily; the other layout stays
    /// hidden.
    /// </summary>
    private DailyCheckUI dailyCheckGroup = null;

    #endregion

    #region Properties
    /// <summary>
    /// The tab currently selected. It is None after Init and after closing.
    /// </summary>
    public DailyCheckBoxTapType tapType { get; private set; }
    //유저 타입
    public int userCase { get { return Singleton<UserBase>.Inst.newDailyData.userCase; } }

    // 특정 국가 일일 출석부 마일리지 보상 이슈 해결을 위해 기존 출석부 2차 처리.
    public bool isNewDaily { get { return Singleton<UserBase>.Inst.dailyData.isNewDaily; } }
    #endregion

    #region Implement Methods
    public override void Init()
    {
        base.Init();
        // OnClickTap ignores a tab equal to tapType, so this reset lets the first SetToggle after
        // opening reach the controller.
        tapType = DailyCheckBoxTapType.None;

        Init_TapName();

        // Both layout objects must be assigned, since the chosen one has its component fetched and
        // initialized without a null check.
        if (isNewDaily)
            dailyCheckGroup = obj_New_DeailyCehckUI.GetComponent<DailyCheckUI>();
        else
            dailyCheckGroup = obj_Old_DailyCheckUI.GetComponent<DailyCheckUI>();

        UIUtil.SetActive(obj_New_DeailyCehckUI, isNewDaily);
        UIUtil.SetActive(obj_Old_DailyCheckUI, !isNewDaily);

        dailyCheckGroup.Init();

        newDailyCheckGroup.Init();
        newDailyCheckMissionGroup.Init();

        // userCase is cast straight to UserType: 0 basic, 1 new, 2 returning.
        remainTime.Initialize((RemainTime.UserType)userCase);
    }

    /// <summary>
    /// Basic users keep the new-tab labels from the object, and their tabs are hidden by
    /// SetTapState(false) anyway.
    /// </summary>
    private void Init_TapName()
    {
        UIUtil.SetLabel(label_DailyCheck, eTEXTID.STR_DAILY_00);

        if (userCase == (int)RemainTime.UserType.NEW)
        {
            UIUtil.SetLabel(label_NewDailyCheck, eTEXTID.STR_DAILY_23);
            UIUtil.SetLabel(label_NewDailyMission, eTEXTID.STR_DAILY_22);
        }
        else if (userCase == (int)RemainTime.UserType.RETURN)
        {
            UIUtil.SetLabel(label_NewDailyCheck, eTEXTID.STR_DAILY_56);
            UIUtil.SetLabel(label_NewDailyMission, eTEXTID.STR_DAILY_57);
        }
    }
        
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes through OnClose, which keeps the box open while a check effect plays. It returns true
    /// either way.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();
        OnClose();
        return true;
    }
    #endregion

    /// <summary>
    /// Shows or hides all three tabs together.
    /// </summary>
    public void SetTapState(bool isNew)
    {
        if (null == toggleGroup)
            return;

        UIUtil.SetActive(toggleGroup[(int)DailyCheckBoxTapType.DailyCheck], isNew);
        UIUtil.SetActive(toggleGroup[(int)DailyCheckBoxTapType.NewDailyCheck], isNew);
        UIUtil.SetActive(toggleGroup[(int)DailyCheckBoxTapType.NewDailyCheckMission], isNew);
    }

    /// <summary>
    /// Out-of-range or missing toggles are ignored. Otherwise the toggle is set and OnClickTap is
    /// called directly, so the page is built at once, and a repeat of the current tab is dropped by
    /// OnClickTap's guard.
    /// </summary>
    public void SetToggle(int type)
    {
        if (null == toggleGroup || toggleGroup.Length <= type || null == toggleGroup[type])
            return;

        toggleGroup[type].value = true;
        OnClickTap(type);
    }

    /// <summary>
    /// Shows only the page for the tab and fills it through listData.Apply. The basic tab hides the
    /// new-daily timer and shows the basic timer only with the old layout. The other two tabs show
    /// both timers.
    /// </summary>
    public void SetPage(int type, DailyCheckBox.ListData listData)
    {
        switch ((DailyCheckBoxTapType)type)
        {
            case DailyCheckBoxTapType.DailyCheck:
                {
                    UIUtil.SetActive(dailyCheckGroup, true);
                    UIUtil.SetActive(newDailyCheckGroup, false);
                    UIUtil.SetActive(newDailyCheckMissionGroup, false);

                    // The add-attendance button on the basic page reaches the controller through
                    // this callback.
                    dailyCheckGroup.onClickAddAtendance = onClickAddAtendance;
                    listData.Apply(dailyCheckGroup);

                    remainTime.ActiveNewDailyGroup(false);
                    remainTime.ActiveDailyGroup(!isNewDaily);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                {
                    UIUtil.SetActive(dailyCheckGroup, false);
                    UIUtil.SetActive(newDailyCheckGroup, true);
                    UIUtil.SetActive(newDailyCheckMissionGroup, false);

                    listData.Apply(newDailyCheckGroup);

                    remainTime.ActiveNewDailyGroup(true);
                    remainTime.ActiveDailyGroup(true);
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheckMission:
                {
                    UIUtil.SetActive(dailyCheckGroup, false);
                    UIUtil.SetActive(newDailyCheckGroup, false);
                    UIUtil.SetActive(newDailyCheckMissionGroup, true);

                    listData.Apply(newDailyCheckMissionGroup);

                    remainTime.ActiveNewDailyGroup(true);
                    remainTime.ActiveDailyGroup(true);
                }
                break;
        }
    }

    /// <summary>
    /// Routes by the open tab: the basic page gets day and contCount, and the new-daily page gets
    /// only day. On the mission tab or with no tab, the update is dropped.
    /// </summary>
    public void AdjustCheck(int day, int contCount)
    {
        switch(tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                dailyCheckGroup.AdjustCheck(day, contCount);
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                newDailyCheckGroup.AdjustCheck(day);
                break;
        }
    }

    /// <summary>
    /// Applied to the mission page whatever tab is open.
    /// </summary>
    public void AdjustNewDailyMission(int missionStep, int recvRewardCnt)
    {
        newDailyCheckMissionGroup.Adjust(missionStep, recvRewardCnt);
    }

    /// <summary>
    /// Starts a refresh loop each time the box is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (remainTime != null)
            StartCoroutine(RefreshRemainTime());
    }

    private void OnDestroy()
    {
        if(Singleton<TutorialManager>.Inst.isEnterTeamCreate)
        {
            Singleton<TutorialManager>.Inst.bForceTutorialTry = true;
        }
    }

    /// <summary>
    /// Updates the label once per second until endDate reaches zero, then stops and leaves the last
    /// text showing. If no time is left at the start, the label is never refreshed.
    /// </summary>
    private IEnumerator RefreshRemainTime()
    {
        if (remainTime == null)
            yield break;

        while (0.0d < Singleton<UserBase>.Inst.newDailyData.endDate.TotalSeconds)
        {
            remainTime.Refresh();
            yield return new WaitForSeconds(1.0f);
        }
    }

    public void OnClose()
    {
        // Refused while the current page is still playing its check effect.
        if (!CloseCheck())
            return;

        tapType = DailyCheckBoxTapType.None;
        UIUtil.SetActive(this, false);
        Singleton<TutorialManager>.Inst.OnTutorialTry();
    }

    /// <summary>
    /// Only the two attendance pages can block closing. The mission tab and None always allow it.
    /// </summary>
    public bool CloseCheck()
    {
        switch (tapType)
        {
            case DailyCheckBoxTapType.DailyCheck:
                {
                    if (dailyCheckGroup.ActiveEffectCheck())
                        return false;
                }
                break;

            case DailyCheckBoxTapType.NewDailyCheck:
                {
                    if (newDailyCheckGroup.ActiveEffectCheck())
                        return false;
                }
                break;
        }

        return true;
    }
    
    #region Event
    /// <summary>
    /// The click sound plays even when closing is refused. tapType is reset before the controller
    /// is told, and the controller hides the box.
    /// </summary>
    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (!CloseCheck())
            return;

        tapType = DailyCheckBoxTapType.None;

        if (null != onClickClose)
            onClickClose();
    }

    /// <summary>
    /// Repeated clicks on the current tab are ignored, so the page is not rebuilt.
    /// </summary>
    public void OnClickTap(int type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if ((int)tapType == type)
            return;
        
        tapType = (DailyCheckBoxTapType)type;

        if (null != onClickTap)
            onClickTap(type);
    }
    #endregion
}
