/*
 * Drives the club main screen. On entry it wires its handlers into ClubMainSceneUI and hides that
 * UI, then either sends a non-member back to the search state or starts the club-server
 * connection. Refresh stays idle until loadDataCount reaches loadCompleteCount, then shows the UI
 * once and opens the Info tab; later calls only refresh it. Tab, buff, member, setup and
 * occupation-situation events come up from the UI as delegates and become protocol sends, message
 * boxes or further dialogs, all reading shared state from clubMgr. Withdraw keeps the chosen
 * member key in a field until the confirmation box answers.
 */
using System;

public class ClubMainScene : ClubSubScene
{
    /// <summary>
    /// Member key held from the moment the withdraw confirmation box opens until it is answered,
    /// since OnMsgWithdraw receives only the MsgID.
    /// </summary>
    private int withdrawUserKey;

    /// <summary>
    /// Values line up with ClubMainSceneUI.UIType: Info is 1 like MyInfo and Member is 2 like
    /// Member, so the int the tab UI sends can be cast straight to Tap.
    /// </summary>
    public enum Tap : int
    {
        None = 0,
        Info,
        Member,
        Max,
    }
    public ClubMainScene(ClubScene root) :
        base(root, ClubSubScene.Type.Main) { }
    public ClubMainSceneUI subSceneUI { get; private set; }
    /// <summary>
    /// Reset to 0 in Initialize for a joined user; Refresh compares it against loadCompleteCount.
    /// </summary>
    public int loadDataCount { get; set; }
    /// <summary>
    /// Fixed at 4, so Refresh waits for four loads: at a count of 3 it returns, and at 4 the UI is
    /// shown.
    /// </summary>
    public int loadCompleteCount
    {
        get
        {
            // + 구단원
            // + 소속
            // + 뉴스피드
            // + NOTICE.
            return 4;
        }
    }


    /// <summary>
    /// Records whether the first full apply has happened since Enter, and so chooses between the
    /// show-and-open-Info path and a plain refresh in Refresh.
    /// </summary>
    private bool isApply      { get; set; }

    private NetworkManager netMgr
    {
        get
        {
            return Singleton<NetworkManager>.Inst;
        }
    }

    //========================================================================
    public override void Enter()
    {
        // After the base entry, isApply is cleared so the first Refresh after re-entering shows
        // the UI and reopens the Info tab.
        base.Enter();

        // reset.
        this.isApply = false;

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970428), null, -1, false);
        // ui.
        this.subSceneUI = this.sceneUI.ActiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
        if (null != this.subSceneUI)
        {
            this.subSceneUI.onClickTap = this.OnChangeTap;
            // Applies the button panel and then hides all child panels; they reappear through
            // ApplyMyInfoUI once Refresh sees every load done.
            this.subSceneUI.Apply();

            this.subSceneUI.onClickMembers = this.OnClickMembers;
            this.subSceneUI.onClickMove = this.OnClickMove;
            this.subSceneUI.onRequestBuffList = this.OnRequestBuffList;
            
            this.subSceneUI.onMemberControll = this.OnMemberControll;

            this.subSceneUI.onClickSetup = this.OnClickSetup;
            this.subSceneUI.onClickSituation = OnClickSituation;
        }
        // Keeps the whole sub-scene hidden until Refresh finds the load count complete.
        UIUtil.SetActive(this.subSceneUI, false);

        // Its bool result is not used here; on the false paths the UI simply stays hidden.
        this.Initialize();
    }
    public override void Execute()
    {
        base.Execute();
    }
    public override void Exit()
    {
        // Cleared before the UI is deactivated so that Refresh, which checks subSceneUI for null,
        // does nothing after exit.
        this.subSceneUI = null;

        // ui
        if (null != this.sceneUI)
        {
            this.sceneUI.InactiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
        }

        base.Exit();
    }
    //========================================================================
    public override bool OnBack()
    {
        // Back is always handled here by going back one app scene, so the result is true.
        AppScene.Back(false);
        return true;
    }

    //========================================================================
    // helper.
    private bool Initialize()
    {
        // check joind.
        {
            // A non-member gets a single-button box whose callback, whatever the answer, switches
            // the club state to Search and re-adjusts the scene; loadDataCount is not reset on
            // this path.
            if (!this.clubMgr.isJoin)
            {
                MessageBoxUI.Open(MsgType.Ok, 970167, (MsgID msgID) => {
                    this.clubMgr.OnStatus(ClubSceneState.Search);
                    this.scene.AdjustScene();
                });
                return false;
            }
        }
        // initialize.
        {
            // The counter restarts at 0 so that Refresh waits for the loads of this visit.
            this.loadDataCount = 0;

            // check connect.
            if (!this.netMgr.IsConnected(SERVER_TYPE.CSERVER))
            {
                // Without a club-server connection a connect is started and the method returns
                // false; with one, OnConnectComplete runs straight away.
                ClubInterface.OnConnectCServer();
                return false;
            }
            ClubInterface.OnConnectComplete();
        }
        return true;
    }
    public void Refresh()
    {
        // With loadDataCount at 3 against the fixed 4 this returns; at 4 or more it goes on.
        if (this.loadDataCount < this.loadCompleteCount)
        {
            return;
        }
        if (null != this.subSceneUI)
        {
            // The first pass after Enter shows the UI and opens the Info tab, which also wires tab
            // clicks; later passes only refresh what is visible.
            if (!this.isApply)
            {
                this.isApply = true;

                UIUtil.SetActive(this.subSceneUI, true);
                this.OnChangeTap((int)Tap.Info);
            }
            else
            {
                this.subSceneUI.Refresh();
            }
        }
    }

    //========================================================================
    // event.
    private void OnChangeTap(int type)
    {
        // Only Info and Member act; None, Max or any other int is ignored. Example: the Member
        // toggle sends UIType.Member (2), which casts to Tap.Member.
        switch ((Tap)type)
        {
            case Tap.Info:
                this.subSceneUI.ApplyMyInfoUI(this.clubMgr);
                break;
            case Tap.Member:
                this.subSceneUI.ApplyMemberUI();
                break;
        }
    }
    private void OnClickMembers()
    {
    }
    private void OnRequestBuffList()
    {
        // Opens the buff box on its Buff tab with the All filter and Function type, then hooks its
        // events to this class.
        ClubBuffBoxUI ui = ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Function);
        if (null != ui)
        {
            ui.onClickMove = OnClickMove;
            ui.onClickEquip = OnClickBuffEquip;
            ui.onClickBuy = OnClickBuffBuy;
            ui.onChangeTap = this.OnClickChangeTap;
            // On expiry the buff list is requested again.
            ui.onExpire = this.OnBuffList;
        }
        // The list request goes out even when the box did not open.
        OnBuffList();
    }
    private void OnBuffList()
    {
        ClubInterface.OnClubBuffList();
    }
    private void OnClickBuffEquip(int uID, int slotIdx)
    {
        // Club level, auth level and slot index are narrowed to bytes for the send.
        byte clubLv = this.clubMgr.userClub.clubBase.level;
        byte authLevel = (Byte)this.clubMgr.myMemberInfo.authLevel;
        this.sceneProtocol.OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(clubLv, authLevel, (byte)slotIdx, uID, 1);
    }
    private void OnClickBuffBuy(GoodsData goods)
    {
        ClubMemberLevel authLevel = this.clubMgr.myMemberInfo.authLevel;
        this.sceneProtocol.OnSend_R_CLUB_BUFF_SHOP_BUY(goods, authLevel);
    }
    private void OnClickChangeTap(ClubBuffBoxUI.Tap tap)
    {
        // The Buff tab refreshes the open box, the Shop tab asks the server for shop info, and
        // other tabs do nothing.
        switch (tap)
        {
            case ClubBuffBoxUI.Tap.Buff:
                ClubBuffBoxUI.Refresh();
                break;
            case ClubBuffBoxUI.Tap.Shop:
                this.sceneProtocol.OnSend_R_CLUB_BUFF_SHOP_INFO();
                break;
        }
    }
    private void OnClickMove(int sceneNo, int subSceneNo)
    {
		AppMove.Action(sceneNo, subSceneNo);
    }
    private void OnMemberControll(ClubMemberControllMenuType menuType, int userKey)
    {
        // Unknown keys stop here, so no branch below runs for a member missing from the list.
        Club.User user = this.clubMgr.members.Find(userKey);
        if (user == null)
        {
            return;
        }

        switch (menuType)
        {
        case ClubMemberControllMenuType.Detail:
            this.sceneProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey);
            break;
        case ClubMemberControllMenuType.LineupView:
            // The division number is narrowed to a byte for the lineup request.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo, true, LineupView.ContentsType.UserView);
            break;
        case ClubMemberControllMenuType.Withdraw:
            this.withdrawUserKey = user.userKey;
            string msg = Manage.Utility.GetStringFormat(970332, user.userName);
            // The extra cost line is appended only when DailyKick_CP is above 0; a value of 0
            // leaves just the name message.
            float kickCP = ClubDefineTBL.GetData(ClubDefine.DailyKick_CP);
            if (0 < kickCP)
            {
                msg += Manage.Utility.GetStringFormat(970261, kickCP);
            }
            // OnMsgWithdraw expels withdrawUserKey only when the answer is Ok.
            MessageBoxUI.Open(MsgType.OkCancel, msg, OnMsgWithdraw);
            break;
        case ClubMemberControllMenuType.ModifyAuth:
            ClubMemberAuthBoxUI.Open(new ClubMemberAuthBoxUI.SetInfo { user = user });
            break;
        case ClubMemberControllMenuType.FriendRequest:
            Net.GProtocol.OnSend_R_FRIEND_REQUEST(user.userName);
            break;
        case ClubMemberControllMenuType.FriendVersus:
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(user.userKey, user.userName);
            break;
        }
    }
    private void OnClickSetup()
    {
        // myClub gets the manager's clubBase object itself, while clubBase gets the result of
        // Clone(); the box opens in the SetupMain state with the member's auth level.
        var setInfo = new ClubCreateBoxUI.SetInfo
        {
            myClub = this.clubMgr.clubBase,
            myAuthLevel = this.clubMgr.myMemberInfo.authLevel,
            clubBase = this.clubMgr.clubBase.Clone(),
            state = ClubCreateBoxUI.State.SetupMain,
        };
        ClubCreateBoxUI.Open(setInfo);
    }
    private void OnMsgWithdraw(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            ClubInterface.OnClubMemberExpel(this.withdrawUserKey);
        }
    }

    public void OnClickSituation()
    {
        // Only sends the request; OnOpenSituation is the separate public step that opens the box
        // from occupyMgr data.
        this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST();
    }
    public void OnOpenSituation()
    {
        int titleStrID = 970854;        // 출전 상황(출전 정보 선택 가능 구단주, 운영진)
        if (this.clubMgr.mainInfo.isPlaying)
        {
            titleStrID = 970614;        // 대결 상황
        }
        // Field clicks, registration and per-member controls from the box are routed back into
        // this class.
        ClubOccupySituationBoxUI.Actions actions = new ClubOccupySituationBoxUI.Actions
        {
            onClickField = this.OnClickFieldDetail,
            onClickRegist = this.OnClickFieldRegist,
			onControl = this.OnControl,
        };
        ClubOccupySituationBoxUI.Open(this.clubMgr.occupyMgr.myClub.fields, actions, titleStrID);
    }
    private void OnClickFieldDetail(int fieldIdx)
    {
        this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(fieldIdx);
    }
    private void OnClickFieldRegist(int fieldIdx, int slotIdx)
    {
        // While a match is playing, registration is refused with a message and nothing is sent.
        if (this.clubMgr.mainInfo.isPlaying)
        {
            MessageUI.Active(970622, -1f, true, false, null, true);   // 대결중에는 출전 변경 불가능
            return;
        }
        this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST(fieldIdx, slotIdx);
    }
    private void OnControl(ClubMemberControllMenuType type, Club.OccupyUser user)
    {
        // Detail and LineupView match OnMemberControll but use the occupy user directly, without a
        // members lookup; every Occupy_ case shares the same in-match guard.
        switch (type)
        {
        case ClubMemberControllMenuType.Detail:
            this.sceneProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey);
            break;
        case ClubMemberControllMenuType.LineupView:
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo, true, LineupView.ContentsType.UserView);
            break;
        case ClubMemberControllMenuType.Occupy_Change:
            if (this.clubMgr.mainInfo.isPlaying)
            {
                MessageUI.Active(970622, -1f, true, false, null, true);   // 대결중에는 출전 변경 불가능
                return;
            }
            // Uses the field and slot stored on the occupy user.
            this.sceneProtocol.OnSend_R_CLUB_OCCUPY_CHANGE_SEND(user.fieldIdx, user.slotIdx);
            break;
        case ClubMemberControllMenuType.Occupy_ChangeCancel:
            if (this.clubMgr.mainInfo.isPlaying)
            {
                MessageUI.Active(970622, -1f, true, false, null, true);   // 대결중에는 출전 변경 불가능
                return;
            }
            this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL();
            break;
        case ClubMemberControllMenuType.Occupy_Confirm:
            if (this.clubMgr.mainInfo.isPlaying)
            {
                MessageUI.Active(970622, -1f, true, false, null, true);   // 대결중에는 출전 변경 불가능
                return;
            }
            // Ok confirms the change and Cancel denies it; any other answer sends nothing.
            MessageBoxUI.Open(MsgType.OkCancel, 970676, (MsgID msgID) => {     // 출전 변경 요청 메시지
                if (msgID == MsgID.Ok)
                {
                    this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM();
                }
                else if (msgID == MsgID.Cancel)
                {
                    this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY();
                }
            });
            break;
        case ClubMemberControllMenuType.Occupy_Cancel:
            if (this.clubMgr.mainInfo.isPlaying)
            {
                MessageUI.Active(970622, -1f, true, false, null, true);   // 대결중에는 출전 변경 불가능
                return;
            }
            this.sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE();
            break;
        }
    }
}
