/*
 * Shows the club's pending join requests one page at a time and lets the viewer accept, reject or
 * inspect each applicant. Open passes a SetInfo holding the page number, the waiting count and
 * that page's users to Apply. Apply rebuilds the list, strings and page controls in Main mode.
 * Each list row reports clicks back through callbacks wired in ApplyScrollView. Choosing an
 * introduction switches to Member mode, where the detail buttons act on selectedUser. Paging and
 * the static Refresh only request a page through ClubInterface rather than redrawing here.
 */
using Manage;
using Teldetec.Framework.Stage;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

public class ClubJoinRecvBoxUI : UIBase
{
    #region SerializeField
    [SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
    [SerializeField] StringUIs unit_Strings;
    [SerializeField] GameObject go_MainGroup;
    [SerializeField] ScrollViewUI unit_ScrollView;
    [SerializeField] GameObject go_DetailGroup;
    [SerializeField] ClubMemberUI unit_MemberUI;
    [SerializeField] UILabel label_Introduce;
    [SerializeField] UILabel label_Page;
    [SerializeField] UIButtonEx button_Prev, button_Next, button_PageReject;

    /// <summary>
    /// Colors for the current page number and for the total page count in the page label.
    /// </summary>
    UIColor curPageColor = new UIColor(32, 38, 64);
    UIColor maxPageColor = new UIColor(130, 135, 153);
    #endregion SerializeField

    #region Static Public Methods
    public static ClubJoinRecvBoxUI Open(SetInfo setInfo)
    {
        ClubJoinRecvBoxUI ui = MainUI.ActiveUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI, new UIResc("Club/BoxUI/ClubJoinRecvBoxUI"), true, false);
        if (null != ui) { ui.Apply(setInfo); }
        return ui;
    }

    /// <summary>
    /// Re-reads the waiting count from ClubManager and re-requests the current page. If the count
    /// shrank so that the page no longer exists, it steps back one page, never below 0. For
    /// example, a count falling from 11 to 10 gives maxPageNO 1, so pageNO 1 becomes 0.
    /// </summary>
    public static void Refresh()
    {
        ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI);
        if (null != ui)
        {
            ui.setInfo.waitingCount = Singleton<ClubManager>.Inst.joinRecvCount;

            if (ui.setInfo.maxPageNO < ui.setInfo.pageNO + 1) { ui.setInfo.pageNO = Mathf.Max(0, ui.setInfo.pageNO - 1); }

            ClubInterface.OnClubJoinRecvList(ui.setInfo.pageNO);
        }
    }

    /// <summary>
    /// Returns null when the box is not open.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI);
        if (null != ui) { return ui.setInfo; }
        return null;
    }

    public static void Close() { ClubJoinRecvBoxUI ui = MainUI.GetUI<ClubJoinRecvBoxUI>(UI.ClubJoinRecvBoxUI); if (null != ui) { ui.OnClose(); } }
    #endregion Static Public Methods

    #region Properties
    SetInfo setInfo { get; set; }
    int startLength { get { return 5; } }
    Club.User selectedUser { get; set; }
    Mode curMode { get; set; }
    /// <summary>
    /// One flag per entry of setInfo.waitingUsers, at the same index, telling whether that row's
    /// button group is expanded.
    /// </summary>
    List<bool> isOpened { get; set; }
    #endregion Properties

    #region Overrides
    public override void Init()
    {
        base.Init();

        if (unit_ScrollView != null)
        {
            unit_ScrollView.Init();
            unit_ScrollView.isEnableReset = false;
        }
    }

    /// <summary>
    /// The scroll view is cleared before the base class.
    /// </summary>
    public override void Clear()
    {
        unit_ScrollView.Clear();
        base.Clear();
    }

    public override bool Shuts()
    {
        this.OnClose();
        return true;
    }
    #endregion Overrides

    #region Game Logic
    /// <summary>
    /// A null setInfo is ignored and the last shown page stays.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) { return; }
        this.setInfo = setInfo;

        this.RefreshUI();
    }

    /// <summary>
    /// Always returns to Main mode first, so a rebuild while the member detail is shown goes back
    /// to the list.
    /// </summary>
    public void RefreshUI()
    {
        this.ActiveMode(Mode.Main);
        this.ApplyMain();

        this.ApplyScrollView();
        // The first string embeds setInfo.waitingCount, so it follows the stored SetInfo.
        this.ApplyStrings();
        this.ApplyPage();
    }

    private void ApplyMain()
    {
        if (frame_BoxUI == null) { return; }

        frame_BoxUI.SetTitle(970119);
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
    }

    /// <summary>
    /// Depends on selectedUser being set beforehand, which OnIntroduce does before switching to
    /// Member mode.
    /// </summary>
    private void ApplyMember()
    {
        if (frame_BoxUI == null) { return; }

        frame_BoxUI.SetTitle(Utility.GetStringFormat(970137, selectedUser.userName));
        frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
        frame_BoxUI.SetOKButtonName(970139);
        frame_BoxUI.SetCancelButtonName(970138);

        if (unit_MemberUI != null) { unit_MemberUI.Apply(selectedUser); }
        if (label_Introduce != null) { label_Introduce.SetLabel(selectedUser.introduce); }
    }

    private void ApplyStrings()
    {
        unit_Strings.SetLabel(0, Utility.GetStringFormat(970120, setInfo.waitingCount));
        unit_Strings.SetLabel(1, 970121);
        unit_Strings.SetLabel(2, 970046);
        unit_Strings.SetLabel(3, 970054);
        unit_Strings.SetLabel(4, 970141);
        unit_Strings.SetLabel(5, 970057);
        unit_Strings.SetLabel(6, 970058);
        unit_Strings.SetLabel(7, 970256);
    }

    private void ApplyPage()
    {
        if (label_Page != null)
        {
            // The current page number, shown 1-based and formatted by curPageColor, then the total
            // page count wrapped in maxPageColor's tag. In NGUI markup, [-] ends that color.
            string text = string.Format("{0}[{2}]/{1}[-]"
                , curPageColor.ToString(setInfo.pageNO + 1)
                , setInfo.maxPageNO
                , maxPageColor.ToString());

            label_Page.SetLabel(text);
        }

        // Prev is enabled only past the first page. Next needs a page after this one and
        // isLastPage false. The page-wide reject needs at least one waiting user.
        if (button_Prev != null) { button_Prev.SetButtonEnable(0 < setInfo.pageNO); }
        if (button_Next != null) { button_Next.SetButtonEnable(!setInfo.isLastPage && setInfo.pageNO + 1 < setInfo.maxPageNO); }
        if (button_PageReject != null) { button_PageReject.SetButtonEnable(0 < setInfo.waitingCount); }
    }

    private void ApplyScrollView()
    {
        if (unit_ScrollView == null) { return; }
        if (setInfo.waitingUsers == null) { return; }

        unit_ScrollView.RemoveAll();

        // Rebuilt with every row closed, so expanded menus collapse whenever the list is refilled.
        isOpened = new List<bool>();
        for(int i = 0; i < setInfo.waitingUsers.length; i++) { isOpened.Add(false); }

        for (int i = 0; i < setInfo.waitingUsers.length; i++)
        {
            ClubJoinRecvListItemUI item = unit_ScrollView.AddItem<ClubJoinRecvListItemUI>();

            if (item != null)
            {
                // A row whose user is null fails Apply and is removed. Its isOpened entry remains,
                // so indexes still line up with waitingUsers.
                if(!item.Apply(setInfo.waitingUsers[i], isOpened[i]))
                {
                    unit_ScrollView.RemoveItem<ClubJoinRecvListItemUI>(item);
                }
                else
                {
                    item.onConfirm = OnConfirm;
                    item.onReject = OnReject;
                    item.onIntroduce = OnIntroduce;
                    item.onLineup = OnLineup;
                    item.onMenu = OnMenu;
                }
            }
        }

        Reposition();
    }

    private void Reposition()
    {
        if (unit_ScrollView != null)
        {
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }
    }

    private void ActiveMode(Mode mode)
    {
        // curMode is stored first so that OnClose knows whether to go back or to hide. Main
        // refreshes the scroll position and the title, while Member fills the detail from
        // selectedUser.
        curMode = mode;

        if (go_MainGroup != null) { UIUtil.SetActive(go_MainGroup, mode == Mode.Main); }
        if (go_DetailGroup != null) { UIUtil.SetActive(go_DetailGroup, mode == Mode.Member); }

        switch (mode)
        {
            case Mode.Main:
                if (unit_ScrollView != null) { unit_ScrollView.UpdatePosition(); }
                this.ApplyMain();
                break;
            case Mode.Member:
                this.ApplyMember();
                break;
        }
    }

    /// <summary>
    /// In Member mode closing returns to the list instead of hiding the box.
    /// </summary>
    public void OnClose()
    {
        switch (curMode)
        {
            case Mode.Main:
                this.SetActive(false);
                break;
            case Mode.Member:
                ActiveMode(Mode.Main);
                break;
        }
    }

    /// <summary>
    /// No bounds are checked here; ApplyPage disables Prev and Next at the ends.
    /// </summary>
    public void OnClickNext()
    {
        ClubInterface.OnClubJoinRecvList(setInfo.pageNO + 1);
    }

    public void OnClickPrev()
    {
        ClubInterface.OnClubJoinRecvList(setInfo.pageNO - 1);
    }

    /// <summary>
    /// Detail-view actions use selectedUser, which only OnIntroduce sets.
    /// </summary>
    public void OnClickConfirm()
    {
        OnConfirm(selectedUser.userKey);
    }

    public void OnClickReject()
    {
        List<int> userKeys = new List<int>();
        userKeys.Add(selectedUser.userKey);
        OnReject(userKeys);
    }

    public void OnClickLineup()
    {
        OnLineup(selectedUser);
    }

    /// <summary>
    /// Collects the keys of every non-null user on the current page and rejects them all in one
    /// request after confirmation.
    /// </summary>
    public void OnClickPageReject()
    {
        List<int> userKeys = new List<int>();
        for(int i = 0; i < setInfo.waitingUsers.length; i++)
        {
            if (setInfo.waitingUsers[i] != null) { userKeys.Add(setInfo.waitingUsers[i].userKey); }
        }
        OnReject(userKeys);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    #endregion Game Logic

    #region Event Methods
    /// <summary>
    /// The request is sent only when the player presses Ok; Cancel does nothing.
    /// </summary>
    private void OnConfirm(int userKey)
    {
        MessageBoxUI.Open(MsgType.OkCancel, 970174, (MsgID msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                ClubInterface.OnUserJoinConfirm(userKey);
            }
        });
    }

    /// <summary>
    /// userKeys is captured by the callback and sent whole, so single and page-wide rejects share
    /// this path.
    /// </summary>
    private void OnReject(List<int> userKeys)
    {
        MessageBoxUI.Open(MsgType.OkCancel, 970175, (MsgID msgID) =>
        {
            if (msgID == MsgID.Ok)
            {
                ClubInterface.OnUserJoinReject(userKeys);
            }
        });
    }

    private void OnLineup(Club.User user)
    {
        // divisionNo is narrowed to byte for the request.
        ClubInterface.OnUserLineup(user.userKey, (byte)user.divisionNo);
    }

    private void OnIntroduce(Club.User user)
    {
        selectedUser = user;
        ActiveMode(Mode.Member);
    }

    /// <summary>
    /// Finds the row's user by key and flips its expanded flag, then shows or hides the buttons on
    /// the item that raised the event.
    /// </summary>
    private void OnMenu(int userKey, ClubJoinRecvListItemUI item)
    {
        for(int i = 0; i < setInfo.waitingUsers.length; i++)
        {
            if (setInfo.waitingUsers[i] != null && setInfo.waitingUsers[i].userKey == userKey)
            {
                isOpened[i] = !isOpened[i];
                item.ActiveButtonGroup(isOpened[i]);
            }
        }
    }
    #endregion Event Methods

    #region SetInfo
    public class SetInfo
    {
        public bool isLastPage { get; set; }
        public int pageNO { get; set; }
        public int waitingCount { get; set; }
        /// <summary>
        /// Ten requests per page, and at least one page. For example, 23 waiting gives ceil(2.3) =
        /// 3 pages, and 0 waiting gives 1.
        /// </summary>
        public int maxPageNO { get { return 0 < waitingCount ? Mathf.CeilToInt(waitingCount / 10f) : 1; } }
        public Club.Users waitingUsers;
    }
    #endregion SetInfo

    /// <summary>
    /// Main shows the request list; Member shows one applicant's detail.
    /// </summary>
    enum Mode { Main, Member }
}
