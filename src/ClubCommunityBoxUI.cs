/*
 * Drives a club community box with two tabs: a notice board and a paged news feed. Static Open
 * creates or fetches the box and calls Apply, which stores the SetInfo, fills fixed labels, opens
 * the requested tab and registers Refresh for notice and news-feed updates. ActiveTab is where one
 * panel is shown and redrawn from the shared SetInfo. NoticeUI and NewsFeedUI only read that data.
 * The news-feed buttons do not draw anything themselves: they set curTab and ask ClubInterface for
 * a page, and the panel is redrawn when Refresh runs ActiveTab(curTab). Notice input is cleaned
 * and length-checked before it is sent through ClubInterface.
 */
using System;
using Club;
using UnityEngine;

public class ClubCommunityBoxUI : UIBase
{
    /// <summary>
    /// Values double as indexes into TabUI.toggles through the int cast in ActiveTab: Notice is 0
    /// and NewsFeed is 1.
    /// </summary>
    public enum TabType
    {
        Notice,
        NewsFeed,
    }

    // 클럽 소식판 / 공지사항.
    public class SetInfo
    {
        /// <summary>
        /// Caller-supplied state that the box keeps. Both panels read community, and the news-feed
        /// page number is stored inside community.newsfeed.
        /// </summary>
        public Community community;
        public Users online;

        // command
        public TabType openTab;
        /// <summary>
        /// When true, ApplyPageInfo disables Next and OnNextFeeds sends nothing.
        /// </summary>
        public bool isLastPage;

        /// <summary>
        /// Reads 0 while community.newsfeed is null, so the page label then shows 1. Writes go
        /// straight into the newsfeed object.
        /// </summary>
        public int newFeedPageNo
        {
            get
            {
                return (community.newsfeed != null) ? community.newsfeed.pageNo : 0;
            }

            set
            {
                SetNewFeedPage(value);
            }
        }

        public void SetNewFeedPage(int pageNo)
        {
            community.newsfeed.pageNo = pageNo;
        }
    }

    [Serializable]
    public class TabUI
    {
        public UIToggleEx[] toggles;
        
        /// <summary>
        /// Turns on the toggle at idx. Does nothing when no toggles are assigned or idx is past the
        /// end, e.g. idx 2 with two toggles.
        /// </summary>
        public void Active(int idx)
        {
            if (toggles == null || toggles.Length <= 0 || toggles.Length <= idx)
            {
                return;
            }

            toggles[idx].Set(true, true);
        }
    }

    [Serializable]
    public class NoticeUI
    {
        public GameObject gameObject;
        public UILabel label_Notice;    // 탭 라벨.

        public GameObject object_None;
        public GameObject object_Main;

        public ClubChatItemUI[] item_Notices;
        public UIInput[] input_Notice;  // 공지 입력.

        /// <summary>
        /// Uses the object's own activeSelf flag, so it reflects the last SetActive call even when
        /// a parent is hidden. Reads false when no object is assigned.
        /// </summary>
        public bool isActive
        {
            get
            {
                return (gameObject != null) ? gameObject.activeSelf : false;
            }
        }

        /// <summary>
        /// Resets to the empty state first so notices from an earlier Apply disappear. ApplyAuth
        /// runs on both paths, so the write inputs match the viewer's authority even when there is
        /// no notice list.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            Initialize();

            if (setInfo.community.notice == null)
            {
                ApplyAuth();
                return;
            }

            ApplyNotice(setInfo);
            ApplyAuth();
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }

        #region 내부 구현.
        /// <summary>
        /// Shows the 'none' object, restores the default tab label 970129 and hides every notice
        /// item. ApplyNotice then turns on only what the current list fills.
        /// </summary>
        void Initialize()
        {
            SetNoneNotice(true);

            if (label_Notice != null)
            {
                UIUtil.SetLabel(label_Notice, 970129, null);
            }

            if (item_Notices != null)
            {
                for (int i = 0; i < item_Notices.Length; ++i)
                {
                    item_Notices[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// A line with idx 0 sets the tab label, falling back to 970129 when its text is empty. Any
        /// other idx with text fills item idx-1 and switches the panel to its main view. E.g. idx 3
        /// fills item_Notices[2], and an idx beyond the items is ignored. A list holding only idx 0
        /// keeps the 'none' view.
        /// </summary>
        void ApplyNotice(SetInfo setInfo)
        {
            for (int i = 0; i < setInfo.community.notice.Count; ++i)
            {
                Club.Board.Line line = setInfo.community.notice[i];
                if (line == null)
                {
                    continue;
                }

                if (line.idx == 0)
                {
                    if (label_Notice != null)
                    {
                        if (string.IsNullOrEmpty(line.desc))
                        {
                            UIUtil.SetLabel(label_Notice, 970129, null);
                        }
                        else
                        {
                            UIUtil.SetLabel(label_Notice, line.desc, null);
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(line.desc))
                    {
                        SetNoneNotice(false);

                        int noticeIdx = line.idx - 1;
                        if (item_Notices != null)
                        {
                            if (0 < item_Notices.Length && item_Notices.Length > noticeIdx)
                            {
                                item_Notices[noticeIdx].SetActive(true);
                                item_Notices[noticeIdx].Apply(line);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides all notice inputs together, depending on whether the club manager's own
        /// member info passes the isNotice authority check.
        /// </summary>
        void ApplyAuth()
        {
            Club.User myUser = Singleton<ClubManager>.Inst.myMemberInfo;
            bool isNotice = Club.Utility.IsAuth(ClubAuthority.isNotice, myUser.authLevel); 

            for (int i = 0; i < input_Notice.Length; ++i)
            {
                UIUtil.SetActive(input_Notice[i], isNotice);
            }
        }

        /// <summary>
        /// Shows exactly one of the 'none' and main objects. Either object may be unassigned.
        /// </summary>
        void SetNoneNotice(bool bNone)
        {
            if (object_None != null)
            {
                UIUtil.SetActive(object_None, bNone);
            }
            if (object_Main != null)
            {
                UIUtil.SetActive(object_Main, !bNone);
            }
        }
        #endregion
    }

    [Serializable]
    public class NewsFeedUI
    {
        public GameObject gameObject;

        public GameObject object_None;
        public GameObject object_Main;

        public Unit.ScrollViewUI unit_ScrollView; // 소식판 뷰.

        public UILabel label_Page;
        public UIButton button_Prev;
        public UIButton button_Next;

        Club.NewsFeeds feeds;

        public bool isActive
        {
            get
            {
                return (gameObject != null) ? gameObject.activeSelf : false;
            }
        }

        /// <summary>
        /// Page controls are updated before the empty check, so Prev/Next stay correct on a page
        /// with no feeds. Only a non-empty list leaves the 'none' view.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            Initialize();

            ApplyPageInfo(setInfo);

            if (setInfo.community.newsfeed == null || setInfo.community.newsfeed.Count <= 0)
            {
                return;
            }

            SetNone(false);

            ApplyNewsFeed(setInfo);
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, bActive);
            }
        }

        #region 내부 구현.
        void Initialize()
        {
            SetNone(true);
        }

        void ApplyNewsFeed(SetInfo setInfo)
        {
            if (unit_ScrollView == null)
            {
                return;
            }

            this.feeds = setInfo.community.newsfeed;

            // Clears the previous items so paging replaces the list rather than appending to it.
            unit_ScrollView.RemoveAll();
            for (int i = 0; i < this.feeds.Count; ++i)
            {
                Club.NewsFeeds.Feed feed = this.feeds[i];
                if (feed == null)
                {
                    return;
                }

                if(string.IsNullOrEmpty(feed.GetColorString()))
                {
                    continue;
                }

                ClubChatItemUI item = unit_ScrollView.AddItem<ClubChatItemUI>();
                if (item == null)
                {
                    return;
                }

                item.Apply(feed);
                // Items are named by their index in the source list, so skipped feeds leave gaps,
                // e.g. names 0 and 2 when feed 1 has an empty GetColorString.
                item.name = i.ToString();
            }

            Reposition();
        }

        void ApplyPageInfo(SetInfo setInfo)
        {
            if (label_Page != null)
            {
                // Shows the zero-based page as one-based: page 0 reads 1. Prev is enabled only
                // from page 1 upward.
                UIUtil.SetLabel(label_Page, (setInfo.newFeedPageNo + 1).ToString(), null);
            }
            if (button_Prev != null)
            {
                UIUtil.SetButtonEnable(button_Prev, (0 < setInfo.newFeedPageNo));
            }
            if (button_Next != null)
            {
                UIUtil.SetButtonEnable(button_Next, !setInfo.isLastPage);
            }
        }

        void SetNone(bool bNone)
        {
            if (object_None != null)
            {
                UIUtil.SetActive(object_None, bNone);
            }
            if (object_Main != null)
            {
                UIUtil.SetActive(object_Main, !bNone);
            }
        }

        /// <summary>
        /// Lays out the newly added items, then resets the scroll position so a new page starts
        /// from its beginning.
        /// </summary>
        void Reposition()
        {
            if (unit_ScrollView == null)
            {
                return;
            }

            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }
        #endregion
    }

    // 고정가능 오브젝트.
    [SerializeField] Unit.StringUIs unit_Strings;
    [SerializeField] ClubBoxBaseFrameUI uiBox;
    [SerializeField] TabUI uiTab;
    [SerializeField] NoticeUI uiNotice;
    [SerializeField] NewsFeedUI uiNewsFeed;

    #region 생성
    /// <summary>
    /// Returns the stored SetInfo only while the box exists and is active. Otherwise returns null.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        ClubCommunityBoxUI ui = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
        if (ui != null && ui.isActive)
        {
            return ui.setInfo;
        }

        return null;
    }

    /// <summary>
    /// Gets or creates the box from its resource path and applies setInfo. If MainUI gives no
    /// instance, nothing is applied and null is returned.
    /// </summary>
    public static ClubCommunityBoxUI Open(SetInfo setInfo)
    {
        ClubCommunityBoxUI ui = MainUI.ActiveUI<ClubCommunityBoxUI>(
            UI.ClubCommunityBoxUI,
            new UIResc("Club/BoxUI/ClubCommunityBoxUI"),
            true,
            false
        );

        if (ui != null)
        {
            ui.Apply(setInfo);
        }

        return ui;
    }

    public static void Close()
    {
        ClubCommunityBoxUI ui = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
        if (ui != null)
        {
            ui.OnClose();
        }
    }
    #endregion

    #region 프로퍼티.
    SetInfo setInfo
    {
        get; set;
    }

    TabType curTab
    {
        get; set;
    }
    #endregion.

    #region 오버라이드
    /// <summary>
    /// Closing goes through OnClose so the refresh registrations are removed. Always reports true.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }
    #endregion

    #region 훅
    /// <summary>
    /// A null setInfo is ignored and earlier state stays in place. The NewsFeed tab opens through
    /// OnNewsFeedTab, which requests page data rather than drawing; other tabs draw at once. Both
    /// refresh keys call Refresh, which redraws whatever curTab holds.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null)
        {
            return;
        }

        this.setInfo = setInfo;

        ApplyBox();
        ApplyString();

        if (setInfo.openTab == TabType.NewsFeed)
        {
            OnNewsFeedTab();
        }
        else
        {
            ActiveTab(setInfo.openTab);
        }

        RefreshUI.Register("Club_CommunityBox_Notice", RefreshType.Club_Notice, Refresh);
        RefreshUI.Register("Club_CommunityBox_NewsFeed", RefreshType.Club_NewsFeed, Refresh);
    }

    public void Refresh()
    {
        ActiveTab(curTab);
    }
    #endregion.

    #region 내부 구현.
    void ApplyString()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 970123, null);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970255, null);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970126, null);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 970127, null);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 970130, null);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 970124, null);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 970132, null);
    }

    void ApplyBox()
    {
        if (uiBox == null)
        {
            return;
        }

        uiBox.SetTitle(970122);
        uiBox.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
    }

    /// <summary>
    /// Records curTab first so a later Refresh reopens the same tab. Each panel is shown only for
    /// its own tab and redrawn right away, because isActive reads the flag that was just set.
    /// </summary>
    void ActiveTab(TabType tabType)
    {
        this.curTab = tabType;
        if (uiTab != null)
        {
            uiTab.Active((int)tabType);
        }

        if (uiNotice != null)
        {
            uiNotice.SetActive(tabType == TabType.Notice);
            if (uiNotice.isActive == true)
            {
                uiNotice.Apply(this.setInfo);
                // Switching to the notice tab resets the feed to its first page, so the next
                // OnNewsFeedTab asks for page 0.
                setInfo.newFeedPageNo = 0;
            }
        }

        if (uiNewsFeed != null)
        {
            uiNewsFeed.SetActive(tabType == TabType.NewsFeed);
            if (uiNewsFeed.isActive == true)
            {
                uiNewsFeed.Apply(this.setInfo);
            }
        }
    }
    #endregion

    #region 버튼.
    public void OnNoticeTab()
    {
        ActiveTab(TabType.Notice);
    }

    /// <summary>
    /// Only records the tab and requests the current page. The panel switches when Refresh calls
    /// ActiveTab.
    /// </summary>
    public void OnNewsFeedTab()
    {
        curTab = TabType.NewsFeed;
        ClubInterface.OnRecvNewsFeedInfo(setInfo.newFeedPageNo);
    }

    #region 공지 작성.
    /// <summary>
    /// Reads and then clears input slot no, so the text does not stay in the box whether it is sent
    /// or rejected. Line breaks become spaces, e.g. "a\r\nb" becomes "a b". Text longer than 60
    /// characters shows message 970171 and is not sent. A missing or empty input returns silently.
    /// </summary>
    void OnNotice(int no)
    {
        string notice = null;
        if(uiNotice != null)
        {
            if(uiNotice.input_Notice != null && no < uiNotice.input_Notice.Length)
            {
                if (uiNotice.input_Notice[no] != null)
                {
                    notice = uiNotice.input_Notice[no].value;
                    uiNotice.input_Notice[no].value = string.Empty;
                }
            }
        }

        if (string.IsNullOrEmpty(notice))
        {
            return;
        }

        notice = notice.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');

        if (notice.Length > 60 || notice.Length < 1)
        {
            MessageUI.Active(970171, -1, true);
            return;
        }
        
        ClubInterface.OnWriteNotice(no, notice);
    }

    /// <summary>
    /// Slot 0 is the main notice. OnNotice_1 to OnNotice_4 map to slots 1 to 4 of input_Notice.
    /// </summary>
    public void OnMainNotice()
    {
        OnNotice(0);
    }

    public void OnNotice_1()
    {
        OnNotice(1);
    }

    public void OnNotice_2()
    {
        OnNotice(2);
    }

    public void OnNotice_3()
    {
        OnNotice(3);
    }

    public void OnNotice_4()
    {
        OnNotice(4);
    }
    #endregion

    #region 소식 넘기기.
    /// <summary>
    /// Sets curTab so the refresh that follows draws the feed tab. On page 0 the previous page
    /// would be -1, so nothing is requested.
    /// </summary>
    public void OnPrevFeeds()
    {
        curTab = TabType.NewsFeed;
        if (setInfo != null)
        {
            int page = setInfo.newFeedPageNo - 1;
            if (page >= 0)
            {
                ClubInterface.OnRecvNewsFeedInfo(page);
			}
        }
    }

    /// <summary>
    /// Requests newFeedPageNo + 1, e.g. page 2 after page 1, unless isLastPage is set.
    /// </summary>
    public void OnNextFeeds()
    {
        curTab = TabType.NewsFeed;
        if (setInfo != null)
        {
            if (setInfo.isLastPage)
            {
                // 없기전에 안눌리겠지만,, 혹시나 해서.
                return;
            }
            ClubInterface.OnRecvNewsFeedInfo(setInfo.newFeedPageNo + 1);
        }
    }
    #endregion

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
    }

    /// <summary>
    /// Unregisters the refresh keys before hiding, so a later notice or news-feed refresh does not
    /// redraw a closed box.
    /// </summary>
    public void OnClose()
    {
        RefreshUI.Remove("Club_CommunityBox_LiveTalk");
        RefreshUI.Remove("Club_CommunityBox_Notice");
        RefreshUI.Remove("Club_CommunityBox_NewsFeed");

        this.SetActive(false);
    }
    #endregion.
}
