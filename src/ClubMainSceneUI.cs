/*
 * Hosts the child panels of the club main screen and switches between the MyInfo and Member views
 * while the button, summary and notice panels stay shown. Init creates each panel in a slot
 * indexed by UIType and binds three global refresh keys, which Clear removes again. Tab clicks
 * travel from the tab panel through OnClickTap to onClickTap, and child events go out through the
 * other public delegates to whoever set them. curTab, set when a view is applied, decides which
 * panel Refresh updates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using App;
/// <summary>
/// Club main scene UI.
/// </summary>
public class ClubMainSceneUI : UIManager
{
    /// <summary>
    /// Each value is the slot index of a child panel; Max (6) is the slot count passed to NewBases.
    /// </summary>
    public enum UIType : int
    {
        Tab     = 0,
        MyInfo,
        Member,
        Button,
        Notice,
        SimpleInfo,
        Max,
    }
    //========================================================================
    public ClubMainSceneUI() { }

    // control.
    public ClubMainTapUI        uiTap           { get; private set; }
    public ClubMainButtonUI     uiButton        { get; private set; }
    public ClubSimplyInfoUI     uiSimpleInfo    { get; private set; }

    // info.
    public ClubMainNoticeUI     uiNotice        { get; private set; }
    public ClubMainMyInfoUI     uiMyInfo        { get; private set; }

    // subprogress.
    public ClubMainMemberUI     uiMembers       { get; private set; }

    /// <summary>
    /// Stays at Tab (0) until ActiveTapUI runs, so before any view is applied Refresh touches only
    /// the summary panel.
    /// </summary>
    private UIType              curTab          { get; set; }
    //========================================================================
    private ClubManager clubMgr
    {
        get
        {
            return Singleton<ClubManager>.Inst;
        }
    }

    // initailize.
    public override void Init()
    {
        // Slots are sized before base initialization and before any Active call uses them.
        this.NewBases((int)UIType.Max);

        base.Init();

        // control.
        this.uiTap      = this.Active<ClubMainTapUI>((int)UIType.Tab, new UIResc("TapUI"));
        this.uiButton   = this.Active<ClubMainButtonUI>((int)UIType.Button, new UIResc("ButtonUI"));
        this.uiSimpleInfo= this.Active<ClubSimplyInfoUI>((int)UIType.SimpleInfo, new UIResc("SimpleInfoUI"));

        // info.
        this.uiNotice   = this.Active<ClubMainNoticeUI>((int)UIType.Notice, new UIResc("NoticeUI"));
        this.uiMyInfo   = this.Active<ClubMainMyInfoUI>((int)UIType.MyInfo, new UIResc("MyInfoUI"));

        // The panels must exist before the registrations below, which bind callbacks to them.
        this.uiMembers  = this.Active<ClubMainMemberUI>((int)UIType.Member, new UIResc("MemberUI"));

        // Three keys are registered; Clear removes all three.
        RefreshUI.Register("Club_ClubPoint", RefreshType.Club_ClubPoint, this.uiSimpleInfo.Refresh);
        RefreshUI.Register("Club_Notice", RefreshType.Club_Notice, this.uiNotice.Apply);
        RefreshUI.Register("Club_Newsfeed", RefreshType.Club_NewsFeed, this.uiMyInfo.RefreshCommunity);

        if (null != this.uiMembers)
        {
            // Member menu choices are passed on through OnMemberControll to onMemberControll.
            this.uiMembers.onMemeberControll = this.OnMemberControll;
        }
    }
    public override void Clear()
    {
        RefreshUI.Remove("Club_ClubPoint");
        RefreshUI.Remove("Club_Notice");
        RefreshUI.Remove("Club_Newsfeed");

        base.Clear();
    }
    public void Apply()
    {
        if (null != this.uiButton)
        {
            this.uiButton.Apply();
        }
        // The child panels are hidden after the button panel is applied; ApplyMyInfoUI or
        // ApplyMemberUI shows them again.
        SetActiveAll(false);
    }
    public void Refresh()
    {
        // 상위정보.
        if (null != this.uiSimpleInfo)
        {
            // The summary panel is refreshed whatever tab is current.
            this.uiSimpleInfo.Refresh();
        }

        // Only the panel of the current tab refreshes; a curTab other than MyInfo or Member skips
        // this step.
        switch (this.curTab)
        {
            case UIType.MyInfo:
                if (null != this.uiMyInfo)
                {
                    this.uiMyInfo.Refresh();
                }
                break;
            case UIType.Member:
                if (null != this.uiMembers)
                {
                    this.uiMembers.Refresh();
                }
                break;
        }
    }

    public void RefreshInfoList()
    {
        if (null != this.uiMyInfo)
        {
            this.uiMyInfo.RefreshList();
        }
    }

    public void RefreshOnline()
    {
        if (null != this.uiMyInfo)
        {
            this.uiMyInfo.RefreshOnline();
        }
    }

    public void RefreshSimpleInfo()
    {
        if (null != this.uiSimpleInfo)
        {
            this.uiSimpleInfo.Refresh();
        }
    }

    public void RefreshBuffInfo()
    {
        if (null != this.uiMyInfo)
        {
            this.uiMyInfo.RefreshBuffInfo();
        }
    }

    public void RefreshMemberInfo()
    {
        // The member list refreshes only while it is visible, but the top bar's club info always
        // refreshes.
        if (null != this.uiMembers && this.uiMembers.isActive)
        {
            this.uiMembers.Refresh();
        }
        MainTopUI.RefreshClubInfo();
    }

    private bool ActiveTapUI(UIType type)
    {
        if (null != this.uiTap)
        {
            // curTab is recorded first so that Refresh and ApplyMemberUI see the new tab.
            this.curTab = type;

            this.uiTap.SetActive(true);

            this.uiTap.ActivePage(type);
            // The handler is reassigned on every switch, and tab clicks reach onClickTap only
            // after the first call.
            this.uiTap.onClick = this.OnClickTap;
            return true;
        }
        return false;
    }
    private void ApplyCommon()
    {
        // The button, summary and notice panels stay shown under both tabs.
        this.SetActive(true, (int)UIType.Button);
        this.SetActive(true, (int)UIType.SimpleInfo);
        this.SetActive(true, (int)UIType.Notice);

        // apply common.
        if (null != this.uiSimpleInfo)
        {
            this.uiSimpleInfo.Refresh();
        }

        // ui.
        if (null != this.uiNotice)
        {
            this.uiNotice.Apply();
        }
    }
    public bool ApplyMyInfoUI(ClubManager clubMgr)
    {
        // Both tab panels are hidden first so that only the chosen one ends up visible.
        this.SetActive(false, (int)UIType.Member);
        this.SetActive(false, (int)UIType.MyInfo);

        this.ApplyCommon();

        this.ActiveTapUI(UIType.MyInfo);

        if (null != this.uiMyInfo)
        {
            this.uiMyInfo.SetActive(true);
            this.uiMyInfo.Apply(clubMgr);
            // Callbacks are rebound on each apply.
            this.uiMyInfo.onClickBuff = this.OnRequestBuffList;
            this.uiMyInfo.onClickSetup = this.OnClickSetup;
            this.uiMyInfo.onClickSituation = this.OnClickSituation;
        }
        return false;
    }
    public bool ApplyMemberUI()
    {
        // Reselecting a visible Member tab does nothing, while MyInfo has no such check and is
        // applied again on each call.
        if (this.curTab == UIType.Member && null != this.uiMembers && this.uiMembers.isActive)
        {
            return false;
        }

        this.SetActive(false, (int)UIType.Member);
        this.SetActive(false, (int)UIType.MyInfo);

        this.ApplyCommon();

        this.ActiveTapUI(UIType.Member);

        if (null != this.uiMembers)
        {
            this.uiMembers.SetActive(true);
            this.uiMembers.Apply();
        }
        return false;
    }

    //========================================================================
    // event.
    public Action<int> onClickTap { get; set; }
    public Action onRequestBuffList { get; set; }
    public Action<List<int>> onChangeBuff { get; set; }

    public Action onClickSituation { get; set; }
    public Action<int, int> onClickMove { get; set; }
    public Action onClickMembers { get; set; }
    public Action onClickSetup { get; set; }
    public Action<int, ClubMemberLevel> onClickLevelChange { get; set; }
    public Action<ClubMemberControllMenuType, int> onMemberControll { get; set; }
    // event.
    private void OnRequestBuffList()
    {
        // Each private handler below forwards to its public delegate only when one is set, so an
        // unset delegate turns that event into a no-op.
        if (null != this.onRequestBuffList)
        {
            this.onRequestBuffList();
        }
    }
    private void OnChangeBuff(List<int> lst) 
    {
        if (null != this.onChangeBuff)
        {
            this.onChangeBuff(lst);
        }
    }
    private void OnClickTap(int type)
    {
        if (null != this.onClickTap)
        {
            this.onClickTap(type);
        }
    }
    private void OnCommunity(ClubCommunityBoxUI.TabType tab)
    {
        // Opens at news-feed page 0, with the requested tab in front.
        var setInfo = new ClubCommunityBoxUI.SetInfo
        {
            community = this.clubMgr.community,
            online = this.clubMgr.online,
            openTab = tab,
            newFeedPageNo = 0,
        };
        ClubCommunityBoxUI.Open(setInfo);
    }

    public void OnClickNotice()
    {
        this.OnCommunity(ClubCommunityBoxUI.TabType.Notice);
    }
    public void OnClickNewsFeed()
    {
        this.OnCommunity(ClubCommunityBoxUI.TabType.NewsFeed);
    }
    public void OnClickLiveTalk()
    {
        var setInfo = new ClubChatBoxUI.SetInfo
        {
            chattings = this.clubMgr.community.chatting,
        };
        ClubChatBoxUI.Open(setInfo);
    }

    private void OnClickMembers()
    {
        if (null != this.onClickMembers)
        {
            this.onClickMembers();
        }
    }
    private void OnClickLevelChange(int userKey, ClubMemberLevel authLevel)
    {
        if (null != this.onClickLevelChange)
        {
            this.onClickLevelChange(userKey, authLevel);
        }
    }
    private void OnClickMove(int sceneNo, int subSceneNo)
    {
        if (null != this.onClickMove)
        {
            this.onClickMove(sceneNo, subSceneNo);
        }
    }
    private void OnClickSetup()
    {
        if (null != this.onClickSetup)
        {
            this.onClickSetup();
        }
    }
    private void OnMemberControll(ClubMemberControllMenuType menuType, int userKey)
    {
        if (null != this.onMemberControll)
        {
            this.onMemberControll(menuType, userKey);
        }
    }
    private void OnClickSituation()
    {
        if (null != this.onClickSituation)
        {
            this.onClickSituation();
        }
    }
}
