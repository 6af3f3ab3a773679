/*
 * Top panel of the main page, showing the week index, the countdown to the ranking refresh and the
 * ticket count. ApplyBaseInfo caches the manager's base info and fills both groups. Later,
 * UpdateDateInfo and UpdateTicketInfo on the main UI call ApplyDateInfo and ApplyTicketInfo again,
 * which reuse that cache.
 */
using System;
using UnityEngine;


public class HomerunTopInfoUI : UIBase
{
    // 우측 일자 정보
    [SerializeField] private UILabel label_DateTitle = null;

    //갱신시간 
    [SerializeField] private UILabel label_RefreshTitle = null;
    [SerializeField] private UILabel label_TimeSec = null;
    [SerializeField] private UILabel label_TimeMinute = null;
    [SerializeField] private UILabel label_TimeHour = null;

    //인정횟수
    [SerializeField] private UILabel label_TicketTitle = null;
    [SerializeField] private UILabel label_TicketCount = null;
    
    /// <summary>
    /// Null until ApplyBaseInfo finds base info; until then the date and ticket methods do nothing.
    /// </summary>
    private Homerun.BaseInfo baseInfo = null;

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    private void SetDefaultUI()
    {
        // 리프레쉬 시간 관련
        UIUtil.SetLabel(label_RefreshTitle, 914001);
        UIUtil.SetLabel(label_TicketTitle, 914002);
    }

    public void ApplyBaseInfo(HomerunManager hMgr)
    {
        baseInfo = hMgr.GetBaseInfo();
        if (baseInfo == null)
            return;

        ApplyDateInfo();
        ApplyTicketInfo();
    }

    public void ApplyDateInfo()
    {
        if (baseInfo == null)
            return;

        // weekindex
        UIUtil.SetLabel(label_DateTitle, string.Format(Manage.Utility.GetString(912002), baseInfo.weeklyIndex));

        // The main scene redraws this on every update through UpdateDateInfo.
        UpdateTime(baseInfo.rankRemainTime.remainTime);
    }

    /// <summary>
    /// Seconds and minutes are the span's components. Above 24 total hours, the hour label shows
    /// whole days and the leftover hours, so 50h shows 2 days and 2 hours. Otherwise it shows whole
    /// hours, truncated: 23.9h shows 23.
    /// </summary>
    private void UpdateTime(TimeSpan dt)
    {       
        UIUtil.SetLabel(label_TimeSec, string.Format(Manage.Utility.GetString(912004), dt.Seconds));
        UIUtil.SetLabel(label_TimeMinute, string.Format(Manage.Utility.GetString(912005), dt.Minutes));

        if(dt.TotalHours > 24)
            UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912006), (int)dt.TotalDays, dt.Hours));
        else
            UIUtil.SetLabel(label_TimeHour, string.Format(Manage.Utility.GetString(912007), (int)dt.TotalHours));
    }

    /// <summary>
    /// Writes raw numbers without the localized formats. Seconds and minutes are padded to two
    /// digits (7 becomes "07"); hours are not padded.
    /// </summary>
    public void UpdateTime(int hour, int minute, int second )
    {
        UIUtil.SetLabel(label_TimeSec, string.Format("{0:D2}", second));
        UIUtil.SetLabel(label_TimeMinute, string.Format("{0:D2}", minute));
        UIUtil.SetLabel(label_TimeHour, string.Format("{0}", hour));
    }

    public void ApplyTicketInfo()
    {
        if (baseInfo == null)
            return;

        int nTicketCount = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.HomerunTicket);
        int nFreeTicketCount = baseInfo.freeTicketCount;

        // Owned plus free tickets over a fixed 5. For example, 0 owned and 2 free shows a
        // colour-tagged "2" followed by "/5".
        string text = string.Format("[D7FF00]{0}[-]/{1}", nTicketCount + nFreeTicketCount, 5);
        UIUtil.SetLabel(label_TicketCount, text);
    }

}
