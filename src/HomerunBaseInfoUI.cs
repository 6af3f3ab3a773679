/*
 * Fills a panel with the weekly ranking date, the time left until the ranking refresh and the
 * ticket count. When a special-ball event runs, it also shows that event's description and time
 * left. ApplyBaseInfo caches the manager's base info, then runs the date, event and ticket steps.
 * The date and ticket steps read that cached field, so they show nothing until ApplyBaseInfo has
 * found base info. The event step reads the manager singleton instead.
 */
using System;
using UnityEngine;

public class HomerunBaseInfoUI : UIBase
{
    // 우측 일자 정보
    [SerializeField] private UILabel label_DateTitle = null;

    //갱신시간 
    [SerializeField] private UILabel label_RefreshDesc = null;
    [SerializeField] private UILabel label_RefreshTimeSec = null;
    [SerializeField] private UILabel label_RefreshTimeMin = null;
    [SerializeField] private UILabel label_RefreshTimeHour = null;

    //인정횟수
    [SerializeField] private UILabel label_TicketTitle = null;
    [SerializeField] private UILabel label_TicketCountInfo = null;

    //구매버튼
    [SerializeField] private UIButton btn_ChargeTicket = null;

    // 설명
    [SerializeField] private UILabel label_BaseDesc = null;
    [SerializeField] private UILabel label_RewardDesc = null;

    // 이벤트그룹

    [SerializeField] private GameObject go_EventGroup = null;

    [SerializeField] private UILabel label_EventDesc = null;
    [SerializeField] private UILabel label_EventRemainTitle = null;
    [SerializeField] private UILabel label_EventTimeSec = null;
    [SerializeField] private UILabel label_EventTimeMin = null;
    [SerializeField] private UILabel label_EventTimeHour = null;

    /// <summary>
    /// Set by ApplyBaseInfo. While it is null, the date and ticket methods return without touching
    /// their labels.
    /// </summary>
    private Homerun.BaseInfo baseInfo = null;
    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }


    private void SetDefaultUI()
    {
        // 리프레쉬 시간 관련
        UIUtil.SetLabel(label_RefreshDesc, 914007);
        UIUtil.SetLabel(label_TicketTitle, 914008);
        UIUtil.SetLabel(label_BaseDesc, 914011);
        UIUtil.SetLabel(label_RewardDesc, 914042);

        UIUtil.SetLabel(label_EventRemainTitle, 931018);

        // Starts hidden; ApplyEventGroupInfo shows it only for an active event.
        go_EventGroup.SetActive(false);
    }

    public void ApplyBaseInfo(HomerunManager hMgr)
    {
        // On null it returns early and leaves previously shown values in place.
        baseInfo = hMgr.GetBaseInfo();
        if (baseInfo == null)
            return;

        ApplyDateGroupInfo();
        ApplyEventGroupInfo();
        ApplyTicketGroupInfo();
    }

    public void ApplyDateGroupInfo()
    {
        if (baseInfo == null)
            return;

        // The year comes from the local device clock, while the week index comes from the cached
        // base info.
        DateTime dtNow = DateTime.Now;

        // year, weekindex
        UIUtil.SetLabel(label_DateTitle, string.Format(Manage.Utility.GetString(912101), dtNow.Year, baseInfo.weeklyIndex));

        UpdateDateGroupTime(baseInfo.rankRemainTime.remainTime);
    }

    /// <summary>
    /// A zero or negative span shows 0 in every field. Otherwise seconds and minutes are the span's
    /// components. Above 24 total hours, the hour label switches to a days-and-hours format: 30h 5m
    /// 10s shows 1 day and 6 hours. Exactly 24h stays in the hours format and shows 24, and 23.9h
    /// shows 23.
    /// </summary>
    private void UpdateDateGroupTime(TimeSpan dt)
    {       
        if (dt.TotalSeconds <= 0)
        {
            UIUtil.SetLabel(label_RefreshTimeSec, string.Format(Manage.Utility.GetString(912028), 0));
            UIUtil.SetLabel(label_RefreshTimeMin, string.Format(Manage.Utility.GetString(912029), 0));
            UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912031), 0));
        }
        else
        {
            UIUtil.SetLabel(label_RefreshTimeSec, string.Format(Manage.Utility.GetString(912028), dt.Seconds));
            UIUtil.SetLabel(label_RefreshTimeMin, string.Format(Manage.Utility.GetString(912029), dt.Minutes));

            if (dt.TotalHours > 24)
                UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours));
            else
                UIUtil.SetLabel(label_RefreshTimeHour, string.Format(Manage.Utility.GetString(912031), (int)dt.TotalHours));
        }
    }

    /// <summary>
    /// Writes raw numbers without the localized formats. Seconds and minutes are padded to two
    /// digits (5 becomes "05"); hours are not padded.
    /// </summary>
    public void UpdateDateGroupTime(int hour, int minute, int second )
    {
        UIUtil.SetLabel(label_RefreshTimeSec, string.Format("{0:D2}", second));
        UIUtil.SetLabel(label_RefreshTimeMin, string.Format("{0:D2}", minute));
        UIUtil.SetLabel(label_RefreshTimeHour, string.Format("{0}", hour));
    }

    public void ApplyEventGroupInfo()
    {
        // Taken from the singleton rather than from the manager passed to ApplyBaseInfo. A null
        // info leaves both the reward description and the event group as they are.
        Homerun.SpecialBallEventInfo info = Singleton<HomerunManager>.Inst.GetSpecialBallInfo();
        if (info == null)
            return;

        // The reward description and the event group share the space, so exactly one of them is
        // made visible.
        if (info.isActiveEvent == false)
        {
            label_RewardDesc.gameObject.SetActive(true);
            go_EventGroup.SetActive(false);
            return;
        }

        label_RewardDesc.gameObject.SetActive(false);
        go_EventGroup.SetActive(true);
        
        UIUtil.SetLabel(label_EventDesc, info.eventDesc);

        // The event countdown follows the same zero and over-24-hour rules as the refresh
        // countdown.
        UpdateEventGroupTime(info.eventRemainTime.remainTime);
    }

    private void UpdateEventGroupTime(TimeSpan dt)
    {
        if (dt.TotalSeconds <= 0)
        {
            UIUtil.SetLabel(label_EventTimeSec, string.Format(Manage.Utility.GetString(912028), 0));
            UIUtil.SetLabel(label_EventTimeMin, string.Format(Manage.Utility.GetString(912029), 0));
            UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912031), 0));
        }
        else
        {
            UIUtil.SetLabel(label_EventTimeSec, string.Format(Manage.Utility.GetString(912028), dt.Seconds));
            UIUtil.SetLabel(label_EventTimeMin, string.Format(Manage.Utility.GetString(912029), dt.Minutes));

            if (dt.TotalHours > 24)
                UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912030), (int)dt.TotalDays, dt.Hours));
            else
                UIUtil.SetLabel(label_EventTimeHour, string.Format(Manage.Utility.GetString(912031), (int)dt.TotalHours));
        }
    }

    public void ApplyTicketGroupInfo()
    {
        if (baseInfo == null)
            return;

        // The shown count is owned tickets plus free tickets against a fixed maximum of 5. For
        // example, 2 owned and 1 free gives a colour-tagged "3" followed by "/5".
        int nTicketCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
        int nFreeTicketCount = baseInfo.freeTicketCount;

        string text = string.Format("[D7FF00]{0}[-]/{1}", nTicketCount + nFreeTicketCount, 5);
        UIUtil.SetLabel(label_TicketCountInfo, text);
    }

}
