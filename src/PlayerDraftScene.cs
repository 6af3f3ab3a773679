/*
 * Runs the player draft sub-scene. On entry it connects callbacks from the draft UI panels to
 * handlers here, registers the create and pick panels as states keyed by draft mode, and switches
 * to the state for the current mode. Most handlers check their input, confirm any cost through a
 * message box and then send a request through the scene protocol. The panel for the current state
 * is refreshed from the shared setInfo. The search box is opened on demand and kept in uiSearchBox
 * so later price and graph data can be pushed to it.
 */
using System;
using System.Collections.Generic;
using Manage;
using Manage.App;

public class PlayerDraftScene : PlayerRecruitSubScene
{
    /// <summary>
    /// Set in Enter from sceneUI. When it is null, no callbacks or states are set up and Execute
    /// skips the panels.
    /// </summary>
    PlayerDraftSceneUI draftSceneUI = null;

    public PlayerDraftScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.PlayerDraft, bRootScene, bBackScene)
    {
        // Both objects are created here, but Enter replaces stateMgr with a new one each time the
        // scene is entered.
        setInfo = new PlayerDraft.SetInfo();
        stateMgr = new TStateManager<DraftModeType>(null);
    }

    public TStateManager<DraftModeType> stateMgr { get; private set; }
    public PlayerDraft.SetInfo setInfo { get; private set; }

    public PlayerDraftSearchBoxUI uiSearchBox { get; private set; }

    public override void Enter()
    {
        base.Enter();

        // 옵션 정보 초기화
        setInfo.ClearSearchInfo();

        draftSceneUI = sceneUI.ActivePlayerDraftUI();
        if (null != draftSceneUI) // 씬UI
        {
            draftSceneUI.Init();
            draftSceneUI.uiCreateStep.onEnterEvent = ApplyCreateStep;
            draftSceneUI.uiCreateStep.onCreate = OnSendCreate;

            draftSceneUI.uiPickStep.onEnterEvent = ApplyPickStep;
            draftSceneUI.uiPickStep.onSearchBox = OnClickSearchBox;
            draftSceneUI.uiPickStep.onTakeNomination = OnTakeNomination;
            draftSceneUI.uiPickStep.onPlayDraft = OnPlayDraft;
            draftSceneUI.uiPickStep.onOpenSlot = OnOpenSlot;
            draftSceneUI.uiPickStep.onClickNotEnoughTicket = OnClickNotEnoughTicket;

            // A new manager on every Enter, so states registered during an earlier entry do not
            // carry over.
            stateMgr = new TStateManager<DraftModeType>(null);
            if (null != stateMgr)
            {
                stateMgr.Initialize();

                stateMgr.Add(DraftModeType.Create, draftSceneUI.uiCreateStep);
                stateMgr.Add(DraftModeType.Progress, draftSceneUI.uiPickStep);
                // Progress and Result share the pick panel and Reset reuses the create panel, so
                // switching between those pairs targets the same UI object.
                stateMgr.Add(DraftModeType.Result, draftSceneUI.uiPickStep);
                stateMgr.Add(DraftModeType.Reset, draftSceneUI.uiCreateStep);

                // Every panel is hidden before the state for setInfo.modeType is selected.
                draftSceneUI.SetActiveAll(false);

                ChangeStepState(setInfo.modeType);

                // Only the Progress and Result modes ask the server for draft info; Create and
                // Reset send nothing here.
                if(setInfo.modeType == DraftModeType.Progress || setInfo.modeType == DraftModeType.Result)
                {
                    sceneProtocol.OnSend_R_DRAFT_INFO();
                }
            }
            PlayerDraftSearchBoxUI.Close();

            // Adjust runs when the shop closes, so the current panel is adjusted rather than fully
            // reapplied.
            RefreshUI.Register("PlayerDraft_Nomination", RefreshType.Shop_Close, Adjust, false);
        }

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(934071), null, -1, false);
    }

    public override void Execute()
    {
        base.Execute();

        if (null != draftSceneUI)
        {
            draftSceneUI.uiCreateStep.Execute();
            draftSceneUI.uiPickStep.Execute();
        }
    }
    public override void Exit()
    {
        base.Exit();

        RefreshUI.Remove("PlayerDraft_Nomination");
        PlayerDraftSearchBoxUI.Close();
        sceneUI.InactivePlayerDraftUI();
    }

    public override bool OnBack()
    {
        return false;
    }

    #region State
    public void ChangeStepState(DraftModeType selStepType)
    {
        stateMgr.ChangeState(selStepType, true);
    }
    #endregion

    #region UI function

    public void Apply()
    {
        stateMgr.ChangeState(setInfo.modeType, true);
    }

    /// <summary>
    /// Goes to the current state's object only when it implements IPlayerDraftRefresh. isApply true
    /// calls Apply, false calls Adjust, and any other state object is left untouched.
    /// </summary>
    public void Refresh(bool isApply = true)
    {
        // Casting to object first lets the as test work whatever the static type of currentObject
        // is.
        IPlayerDraftRefresh iface = (object)stateMgr.currentObject as IPlayerDraftRefresh;
        if (iface != null)
        {
            if(isApply)
            {
                iface.Apply(setInfo);
            }
            else
            {
                iface.Adjust(setInfo);
            }
        }
    }

    private void Adjust()
    {
        Refresh(false);
    }

    public void OpenResult()
    {
        EffectPlayerDraftResultBoxUI.Open(setInfo);
    }

    public void SetSearchPlayerList()
    {
        if (null != uiSearchBox)
        {
            uiSearchBox.Apply(setInfo);
        }
    }
    public void SetAuctionGraph(Auction.WeeklyPrice weeklyPrice)
    {
        if (null != uiSearchBox)
        {
            uiSearchBox.SetAuctionGraphUI(weeklyPrice);
        }
    }

    void ApplyCreateStep()
    {
        draftSceneUI.uiCreateStep.Apply(setInfo);
    }
    void ApplyPickStep()
    {
        draftSceneUI.uiPickStep.Apply(setInfo);
    }
    void ApplyResultStep()
    {
    }

    void ApplyResetStep()
    {
    }

    /// <summary>
    /// Looks up the draft by type and sends the start request only after the user confirms with OK.
    /// An unknown type shows message 934067 for 1.5 seconds.
    /// </summary>
    void OnSendCreate(int draftType)
    {
        DraftCreateData data = DraftListTBL.GetData(draftType);
        if (null != data)
        {
            long valCost = -1;
            long valCash = -1;

            // For an event draft the event price replaces the normal one. For example, a point
            // cost of 500 gives valCost 500 and valCash -1, while a cost of 0 leaves both at -1.
            long cost = data.isEvent ? data.eventCostValue : data.costValue;

            if (data.costType == E_GAME_MONEY.eGM_POINT)
                valCost = 0L < cost ? cost : -1;
            if (data.costType == E_GAME_MONEY.eGM_CASH)
                valCash = 0L < cost ? cost : -1;

            // The confirm box opens only when OpenMoveShopMessageBox returns true for this money
            // type and amount.
            if(Manage.App.Utility.OpenMoveShopMessageBox(data.costType, cost, null))
            {
                MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetStringFormat(934066, Manage.Utility.GetString(data.strNameID)),
                    (MsgID msgID) => { if (msgID == MsgID.Ok) sceneProtocol.OnSend_R_DRAFT_START((byte)draftType); }
                    , NotiType.Question, Manage.Utility.GetString(934068), null, null, valCash, valCost );
            }
            
        }
        else
        {
            MessageUI.Active(934067, 1.5f);
        }
    }

    void OnClickPlayer(PlayerBase player)
    {
        if (null != player)
        {
            sceneProtocol.OnSend_R_DRAFT_PLAYER_DETAILPRICE(player.playerID);
        }
    }

    /// <summary>
    /// Resets the search to the given item and then opens the search box with OnSearch as its
    /// callback.
    /// </summary>
    void OnClickSearchBox(int itemID)
    {
        setInfo.ClearSearchInfo();
        setInfo.SetSearch(itemID);

        uiSearchBox = PlayerDraftSearchBoxUI.Open(setInfo, OnSearch);
        if (null != uiSearchBox)
        {
            uiSearchBox.ResetInputName();
            uiSearchBox.onClickPlayer = OnClickPlayer;
            uiSearchBox.onSelect = OnSelectPlayer;
            // The guide is hidden while the box is open, and onClose passes its flag straight to
            // the guide.
            uiSearchBox.onClose = SetActivePickStepGuide;
            SetActivePickStepGuide(false);
            // Base prices are requested for every player in the default roster's lineup as soon as
            // the box opens.
            List<PlayerBase> lineupPlayers = Singleton<RosterManager>.Inst.GetLineupPlayer(Roster.defRosterNo);
            if (null != lineupPlayers)
            {
                List<int> players = new List<int>();
                for(int i = 0; i < lineupPlayers.Count; ++i)
                    players.Add(lineupPlayers[i].playerID);

                sceneProtocol.OnSend_R_DRAFT_PLAYER_BASEPRICE(players);
            }
            
        }
    }

    void SetActivePickStepGuide(bool active)
    {
        draftSceneUI.uiPickStep.SetActiveGuide(active);
    }

    void OnSearch(Auction.SearchInfo searchInfo)
    {
        IEnumerable<int> outResult = null;
        // A failed search shows message 933083 for 3 seconds and leaves the previous results and
        // input as they were.
        if (false == PlayerSearch.Action(searchInfo.GetFilter(), out outResult))
        {
            MessageUI.Active(933083, 3f);
            return;
        }

        setInfo.searchInfo.Clear();
        if (null != uiSearchBox)
        {
            uiSearchBox.SetInputName(searchInfo.name);
        }

        // At most 255 IDs are sent. With 300 matches, only the first 255 in enumeration order go
        // to the server.
        List<int> results = new List<int>();
        foreach (var it in outResult)
        {
            results.Add(it);
            if (255 <= results.Count)
                break;
        }

        sceneProtocol.OnSend_R_DRAFT_PLAYER_BASEPRICE(results);
    }

    /// <summary>
    /// Nothing is sent unless an item is chosen. The token count stays 0 when neither option is
    /// set, and premium wins when both are set because it is checked last.
    /// </summary>
    void OnSelectPlayer()
    {
        ItemData item = setInfo.useItemData;
        if (item != null)
        {
            int useTokenCount = 0;
            if(setInfo.isUseBasic)
            {
                useTokenCount = DraftDefineTBL.GetData(DraftDefineDataType.NominationBasicUseCount);
            }
            if(setInfo.isUsePremium)
            {
                useTokenCount = DraftDefineTBL.GetData(DraftDefineDataType.NominationPremiumUseCount);
            }
            sceneProtocol.OnSend_R_DRAFT_PICK(setInfo.nextPickSlotNo, setInfo.selPlayerBase.playerID, item.nUniqueID, useTokenCount);
        }
    }

    void OnTakeNomination()
    {
        sceneProtocol.OnSend_R_DRAFT_EXCHANGE_TOKEN();
    }

    void OnPlayDraft()
    {
        sceneProtocol.OnSend_R_DRAFT_RESULT();
    }

    /// <summary>
    /// Only slots that are closed and not the user's own pick can be opened. The cost is passed as
    /// it stands, with no zero check, so a cost of 0 is shown as 0 rather than -1.
    /// </summary>
    void OnOpenSlot(PlayerDraftBase pdBase)
    {
        if (null != pdBase && !pdBase.isOpen && !pdBase.isMyPick)
        {
            if(Manage.App.Utility.OpenMoveShopMessageBox(pdBase.costType, pdBase.costValue, null))
            {
                long valCost = -1;
                long valCash = -1;

                if(pdBase.costType == E_GAME_MONEY.eGM_POINT)
                    valCost = pdBase.costValue;
                if (pdBase.costType == E_GAME_MONEY.eGM_CASH)
                    valCash = pdBase.costValue;

                // The slot-open request is sent only when the user presses OK.
                MessageBoxUI.Open(MsgType.OkCancel, Manage.Utility.GetString(934070),
                (MsgID msgID) => { if (msgID == MsgID.Ok) sceneProtocol.OnSend_R_DRAFT_SLOT_OPEN(pdBase.slotNo); }
                , NotiType.Question, Manage.Utility.GetString(934068), null, null, valCash, valCost);
            }
        }
    }

    void OnClickNotEnoughTicket()
    {
        MessageBoxUI.Open(MsgType.OkCancel, 934081, OnMoveShop, NotiType.Notification);
    }

    void OnMoveShop(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            AppMove.Action(800, 300);
        }
    }
    #endregion
}
