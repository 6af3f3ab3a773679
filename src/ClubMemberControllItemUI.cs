/*
 * Shows one club member row: profile, experience, rank, last-login text, a friend-match or watch
 * button, and a per-row control menu. Apply stores the shown user in currUser, which the buttons
 * and the menu callback read later. Init must run before Apply so the menu is wired. Menu choices
 * travel up from the menu, pick up this row's user key here, and leave through onControll.
 */
using Club;
using System;
using UnityEngine;

public class ClubMemberControllItemUI : UIBase
{
    #region 변수
    /// <summary>
    /// Receives the chosen menu type together with currUser.userKey for this row.
    /// </summary>
    public Action<ClubMemberControllMenuType, int> onControll;

    public Unit.ClubMemberUI unit_ClubMember;
    public ClubMemberControllMenuUI uiControllMenu;

    // label
    [SerializeField] UILabel label_memberRanking;
    [SerializeField] UILabel label_LoginDate;
    [SerializeField] UILabel label_FriendMatch;
    [SerializeField] UILabel label_WatchMatch;

    // button
    [SerializeField] UIButton button_FriendMatch;
    [SerializeField] UIButton button_WatchMatch;

    // object
    [SerializeField] GameObject button_group;

    bool isInit = false;
    #endregion;

    #region 프로퍼티
    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    public Club.User currUser { get; private set; }
    #endregion

    #region Public
    /// <summary>
    /// The isInit guard keeps base.Init and the menu wiring from running twice when a row is
    /// reused.
    /// </summary>
    public override void Init()
    {
        if(!isInit)
        { 
            base.Init();

            if (null != uiControllMenu)
            {
                uiControllMenu.Init();
                uiControllMenu.onControll = OnMenuControll;
            }

            SetStaticUI();
            isInit = true;
        }
    }

    // 고정 ui
    public void SetStaticUI()
    {
        UIUtil.SetLabel(this.transform, "Label_OverallDesc", 970300, null); // 종합
        UIUtil.SetLabel(this.transform, "Label_PointDesc", 970301, null); // 포인트

        UIUtil.SetLabel(label_FriendMatch, 913026, null); // 친선대전
        UIUtil.SetLabel(label_WatchMatch, 972005, null); // 대전관전
    }

    public void Apply(Club.User myInfo, Club.User user)
    {
        currUser = user;

        unit_ClubMember.Apply(user);
        unit_ClubMember.SetUserExp(user.weekEXP, user.accExp);

        uiControllMenu.Apply(myInfo, user);

        SetMemberRanking(user);
        SetLoginDate(user);
        SetWatchMatchButton(myInfo);
    }

    /// <summary>
    /// Uses the club manager's own member info as the viewer.
    /// </summary>
    public void Apply(Club.User user)
    {
        Apply(clubMgr.myMemberInfo, user);
    }

    #endregion

    #region 내부구현
    // 순위
    void SetMemberRanking(Club.User user)
    {
        // Rank 0 or below shows '-', e.g. rank 0 reads '-' and rank 7 reads '7'.
        UIUtil.SetLabel(label_memberRanking, user.rank <= 0 ? "-" : user.rank.ToString(), null);
    }

    // 접속정보
    void SetLoginDate(Club.User user)
    {
        // Online users, and users whose lastExpireTime has negative seconds, get text 970066 in
        // colour (0, 166/255, 81/255). Everyone else gets an elapsed-time text in (130/255,
        // 135/255, 154/255).
        if (user.isLogin || user.lastExpireTime.seconds < 0)
        {
            UIUtil.SetLabel(label_LoginDate, 970066, null); // 접속중
        }
        else
        {
            SetLoginDate(user.lastExpireTime);
        }
        UIUtil.SetColor(label_LoginDate, user.isLogin || user.lastExpireTime.seconds < 0 ? new UIColor(0, 166f / 255, 81f / 255) : new UIColor(130f / 255, 135f / 255, 154f / 255));
    }

    /// <summary>
    /// Hours below 1 show minutes with 970064. Days below 1 show hours with 970063. Otherwise days
    /// are shown with 970062. E.g. hours 5 and days 0 give 970063 formatted with "5".
    /// </summary>
    void SetLoginDate(ExpireTimer expireTime)
    {
        int time;   // 단위: 시간, 분.
        int unit;   // 단위표시 (시간, 분);
        int unitKey;

        time = expireTime.hours;

        if (time < 1)
        {
            unit = expireTime.minutes;
            string[] str = new string[] { unit.ToString() };

            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970064, str), null); // 분 전
        }
        else
        {
            if(expireTime.days < 1)
            {
                unitKey = 970063; // 시간
                unit = expireTime.hours;
            }
            else 
            {
                unitKey = 970062; // 일
                unit = expireTime.days;
            }

            string[] str = new string[] { unit.ToString()};

            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(unitKey, str), null);
        }
    }

    // 대전, 관전 버튼
    void SetWatchMatchButton(Club.User myInfo)
    {
        // The group appears only for an online member other than the viewer. Within it, the watch
        // button replaces friend match while that member is in a versus game.
        UIUtil.SetActive(button_group, OpenButtonGroup());
        UIUtil.SetActive(button_WatchMatch, OpenWatchButton());
        UIUtil.SetActive(button_FriendMatch, !OpenWatchButton());
    }
    #endregion

    #region 버튼
    /// <summary>
    /// Hides the row buttons while the menu is open. Closing the menu restores them by the same
    /// rule as SetWatchMatchButton.
    /// </summary>
    public void OnOpenControllMenu()
    {
        UIUtil.SetActive(button_group, false);
        if(null != uiControllMenu)
            uiControllMenu.OnOpen();
    }

    public void OnCloseControllMenu()
    {
        UIUtil.SetActive(button_group, OpenButtonGroup());
        if (null != uiControllMenu)
            uiControllMenu.OnClose();
    }

    public void OnFriendMatch()
    {
        if (currUser != null)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(currUser.userKey, currUser.userName);
        }
    }

    public void OnWatch()
    {
        if (currUser != null)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_DETAIL_VIEW(currUser.userKey, (byte)currUser.divisionNo);
        }
    }
    #endregion

    #region 콜백
    // 메뉴 조작 호출
    void OnMenuControll(ClubMemberControllMenuType menuType)
    {
        if(null != onControll)
            onControll(menuType, currUser.userKey);
    }
    #endregion

    #region 내부함수
    bool OpenButtonGroup()
    {
        if (currUser != null && currUser.isLogin && currUser.userKey != clubMgr.myMemberInfo.userKey)
        {
            return true;
        }

        return false;
    }

    bool OpenWatchButton()
    {
        if (OpenButtonGroup() && currUser.isVersusPlay)
        {
            return true;
        }

        return false;
    }
    #endregion
}
