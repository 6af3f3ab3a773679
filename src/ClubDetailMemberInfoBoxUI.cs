/*
 * Shows one club member's detail box: the member's row with its control menu, plus per-day
 * acquisition and donation points for the current and previous week. Open activates the box and
 * passes the server's weekly record to Apply. Apply stores the user, sets the frame texts and
 * hands the record to WeeksUI, which passes it to each WeekInfo cell. The stored user is the
 * target of every action chosen in the member row's menu, and most actions close the box
 * afterward.
 */
using UnityEngine;
using System;

public class ClubDetailMemberInfoBoxUI : UIBase
{
    [SerializeField]
    ClubBoxBaseFrameUI uiBoxFrame;

    [SerializeField]
    ClubMemberControllItemUI myUserItem;

    [SerializeField]
    WeeksUI weekItems;

    /// <summary>
    /// Set by SetUserItem and read by every member-menu action in OnMemeberControll.
    /// </summary>
    public Club.User user { get; private set; }

    /// <summary>
    /// One label pair in the weekly table. The inspector binds it to a weekday, a point kind and a
    /// week, so each cell shows a single number.
    /// </summary>
    [System.Serializable]
    public class WeekInfo
    {
        public enum UIType
        {
            Acquistion = 0,
            Donation = 1
        }

        public enum WeekType
        {
            Current = 0,
            Previous = 1
        }

        [SerializeField]
        UILabel label_Point;

        [SerializeField]
        UILabel label_WeekName;

        [SerializeField]
        UIType uiType;

        [SerializeField]
        DayOfWeek dayOfWeek;

        [SerializeField]
        WeekType weekType;

        public void Init()
        {
            Reset();
        }

        /// <summary>
        /// Falls back to the weekday name and a zero amount, so a cell with no matching server
        /// entry reads 0 instead of a stale value.
        /// </summary>
        public void Reset()
        {
            UIUtil.SetLabel(label_WeekName, GetWeekName(dayOfWeek));
            UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(0));
        }

        /// <summary>
        /// Clears the cell first, then searches the list chosen by weekType for the entry whose
        /// weekday matches. Example: a Tuesday, Previous, Donation cell shows donate from the
        /// prevWeeklyInfo entry for Tuesday; if no such entry exists, it keeps the 0 set by Reset.
        /// </summary>
        public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
        {
            Reset();

            if (infos == null) { return; }

            switch (weekType)
            {
                case WeekType.Current:
                    if (infos.currWeeklyInfo == null || infos.currWeeklyInfo.Count <= 0) { return; }

                    foreach(Net.GProtocol.MemberWeeklyInfo info in infos.currWeeklyInfo)
                    {
                        // The first entry for the weekday wins, and later duplicates are ignored.
                        if(info.dayOfWeek == dayOfWeek)
                        {
                            UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(GetPoint(info)));
                            return;
                        }
                    }
                    break;

                case WeekType.Previous:
                    if (infos.prevWeeklyInfo == null || infos.prevWeeklyInfo.Count <= 0) { return; }

                    foreach (Net.GProtocol.MemberWeeklyInfo info in infos.prevWeeklyInfo)
                    {
                        if (info.dayOfWeek == dayOfWeek)
                        {
                            UIUtil.SetLabel(label_Point, Manage.Utility.GetMoneyText(GetPoint(info)));
                            return;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Acquistion reads accumulated experience and Donation reads the donated amount; any other
        /// value gives 0.
        /// </summary>
        private long GetPoint(Net.GProtocol.MemberWeeklyInfo info)
        {
            switch (uiType)
            {
                case UIType.Acquistion: return info.accExp;
                case UIType.Donation: return info.donate;
            }

            return 0L;
        }

        /// <summary>
        /// Maps each weekday to its localized name; an unmapped value gives an empty label.
        /// </summary>
        private string GetWeekName(DayOfWeek week)
        {
            switch (week)
            {
                case DayOfWeek.Monday: return Manage.Utility.GetString(970321);
                case DayOfWeek.Tuesday: return Manage.Utility.GetString(970322);
                case DayOfWeek.Wednesday: return Manage.Utility.GetString(970323); 
                case DayOfWeek.Thursday: return Manage.Utility.GetString(970324);
                case DayOfWeek.Friday: return Manage.Utility.GetString(970325);
                case DayOfWeek.Saturday: return Manage.Utility.GetString(970326);
                case DayOfWeek.Sunday: return Manage.Utility.GetString(970327);
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Groups every acquisition cell and every donation cell, so one call updates the whole table.
    /// </summary>
    [System.Serializable]
    public class WeeksUI
    {
        [SerializeField]
        WeekInfo[] pointInfos;

        [SerializeField]
        WeekInfo[] donateInfos;

        public void Init()
        {
            if(pointInfos != null && 0 < pointInfos.Length)
            {
                foreach(WeekInfo info in pointInfos)
                {
                    info.Init();
                }
            }

            if(donateInfos != null && 0 < donateInfos.Length)
            {
                foreach (WeekInfo info in donateInfos)
                {
                    info.Init();
                }
            }
        }

        /// <summary>
        /// Each cell filters the same record by its own weekday and week, so the arrays can hold
        /// cells in any order.
        /// </summary>
        public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
        {
            foreach(WeekInfo i in pointInfos)
            {
                i.Apply(infos);
            }

            foreach(WeekInfo i in donateInfos)
            {
                i.Apply(infos);
            }
        }
    }

    /// <summary>
    /// Wires the member row's menu callback before any Apply. Actions picked later then reach
    /// OnMemeberControll and act on this box's stored user.
    /// </summary>
    public override void Init()
    {
        base.Init();

        myUserItem.Init();
        myUserItem.onControll = OnMemeberControll;

        weekItems.Init();

        SetStaticUI();
    }

    /// <summary>
    /// Closes through the static Close, which looks up the registered instance, and reports the
    /// back action as handled.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Close();
        return true;
    }

    /// <summary>
    /// Title and week-description labels are found by child name under this transform. Both tables
    /// share the same current-week and previous-week description texts.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_AcquisitionTitle", 970319);
        UIUtil.SetLabel(transform, "Label_DonationTitle", 970320);
        UIUtil.SetLabel(transform, "Label_CurrAcquisitionWeekDesc", 970328);
        UIUtil.SetLabel(transform, "Label_PrevAcquisitionWeekDesc", 970329);
        UIUtil.SetLabel(transform, "Label_CurrDonateWeekDesc", 970328);
        UIUtil.SetLabel(transform, "Label_PrevDonateWeekDesc", 970329);
    }

    /// <summary>
    /// Reads infos.user directly, so infos must not be null. The user is stored before the weekly
    /// table is filled.
    /// </summary>
    public void Apply(Net.GProtocol.MemberWeeklyInfos infos)
    {
        SetBoxFrame(infos.user);

        SetUserItem(infos.user);

        weekItems.Apply(infos);
    }

    /// <summary>
    /// Sets only fixed title and button texts; the user argument does not change them.
    /// </summary>
    public void SetBoxFrame(Club.User _user)
    {
        if (null != uiBoxFrame)
        {
            uiBoxFrame.SetTitle(970302);
            uiBoxFrame.SetOKButtonName(970330);
            uiBoxFrame.SetCancelButtonName(900082);
        }
    }

    public void SetUserItem(Club.User _user)
    {
        user = _user;
        myUserItem.Apply(user);
    }

    public void OnClose()
    {
        SetActive(false);
    }

    /// <summary>
    /// Acts on the stored user; the userKey argument from the menu is not read.
    /// </summary>
    void OnMemeberControll(ClubMemberControllMenuType type, int userKey)
    {
        switch (type)
        {
            // Detail and LineupView both request the member's lineup for viewing. The box then
            // closes even when no user is stored.
            case ClubMemberControllMenuType.Detail:
            case ClubMemberControllMenuType.LineupView:
                if (user != null)
                {
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(
                        user.userKey,
                        (byte)user.divisionNo,
                        true,
                        LineupView.ContentsType.UserView);
                }
                OnClose();
                break;

            // Builds a confirmation text with the member's name and appends the daily kick cost
            // when that cost is above zero. Expulsion and closing happen only if the player
            // answers Ok, so Cancel leaves the box open.
            case ClubMemberControllMenuType.Withdraw:
                string msg = Manage.Utility.GetStringFormat(970332, user.userName);

                float needCpKick = ClubDefineTBL.GetData(ClubDefine.DailyKick_CP);
                if (0.0f < needCpKick)
                {
                    msg += Manage.Utility.GetStringFormat(970261, needCpKick);
                }

                MessageBoxUI.Open(MsgType.OkCancel, msg, 
                    (msgID) =>
                    {
                        if (msgID == MsgID.Ok)
                        {
                            ClubInterface.OnClubMemberExpel(user.userKey);
                            OnClose();
                        }
                    });
                break;

            // Hands the stored user to the authority box and closes this one.
            case ClubMemberControllMenuType.ModifyAuth:
                ClubMemberAuthBoxUI.Open(new ClubMemberAuthBoxUI.SetInfo()
                {
                    user = user
                });

                OnClose();
                break;

            case ClubMemberControllMenuType.FriendRequest:          // 친구 신청
                Net.GProtocol.OnSend_R_FRIEND_REQUEST(user.userName); // 클럽디테일 친구신청 유저이름
                OnClose();
                break;

            case ClubMemberControllMenuType.FriendVersus:          // 대결신청
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(user.userKey, user.userName);
                OnClose();
                break;
        }
    }

    /// <summary>
    /// Returns null without applying anything when the UI cannot be activated. Otherwise the box is
    /// filled from infos before it is returned.
    /// </summary>
    public static ClubDetailMemberInfoBoxUI Open(Net.GProtocol.MemberWeeklyInfos infos)
    {
        ClubDetailMemberInfoBoxUI _inst = MainUI.ActiveUI<ClubDetailMemberInfoBoxUI>(UI.ClubDetailMemberInfoBoxUI,
          new UIResc("Club/BoxUI/ClubDetailMemberBoxUI"), true, false);
        if (null != _inst)
        {
            _inst.Apply(infos);
        }

        return _inst;
    }

    /// <summary>
    /// Does nothing if no instance is registered.
    /// </summary>
    public static void Close()
    {
        ClubDetailMemberInfoBoxUI _inst = MainUI.GetUI<ClubDetailMemberInfoBoxUI>(UI.ClubDetailMemberInfoBoxUI);
        if (null != _inst)
            _inst.OnClose();
    }
}
