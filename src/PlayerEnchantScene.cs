/*
 * Runs the player enchant screen. It fetches the enchantable players for the current position
 * filter and sort, lets the user pick a target and then a material by clicking cards, and sends
 * price and enchant requests through sceneProtocol. The target, material, selected item, unlock ID
 * and next price all live in setInfo. The property wrappers read and write setInfo, and it is
 * passed to uiScene on every refresh. Enter wires the UI callbacks and registers a refresh hook
 * that Exit removes, and Apply builds the first list. Before an enchant request is sent, the code
 * checks the selection, lock state, cash and points, and whether the attempt is protected or
 * covered by a perfect item or event; otherwise it asks for confirmation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Club;
using Manage;
using IAPProductGroup = InAppBillingManager.eIAPProductGroup;
using TeamManage.PlayerUpgrade.Enchant;


using PositionFilterType = TeamManage.PlayerUpgrade.PositionFilterType;
using TeamManage.PlayerUpgrade;
using Utility = Manage.Utility;

public class PlayerEnchantScene : TeamManageSubScene
{
	public PlayerEnchantSceneUI uiScene = null;

    private List<PlayerBase> lstPB = null;
    private PositionFilterType filterType;
	private PlayerSortType sortType;

    /// <summary>
    /// Shared selection state; the same instance goes to uiScene, so both sides see one target,
    /// material and item.
    /// </summary>
    public SetInfo setInfo { get; private set; }

    /// <summary>
    /// ID sent by UnLockPlayer when the unlock prompt is confirmed; an accepted target resets it to
    /// 0 and a chosen material overwrites it with its own ID.
    /// </summary>
    public int tempUnlockUID
    {
        get { return setInfo.unlockUID; }
        set { setInfo.SetUnlockUID(value); }
    }
    public PlayerBase targetPB
    {
        get { return setInfo.targetBase; }
        set { setInfo.SetTargetBase(value); }
    }
    public PlayerBase materialPB
    {
        get { return setInfo.materialBase; }
        set { setInfo.SetMaterialBase(value); }
    }
    private long targetNextPrice
    {
        get { return setInfo.targetNextPrice; }
        set { setInfo.targetNextPrice = value; }
    }

    /// <summary>
    /// Set from the enchant button's argument just before the perfect-enchant checks, and read
    /// again when a confirmation callback sends the request.
    /// </summary>
    private bool isProtect { get; set; }


    public PlayerEnchantScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.PlayerEnchant, bRootScene, bBackScene)
	{
		setInfo = new SetInfo();
	}

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);

        if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Enchant)
        {
            TutorialUI.Open(this, true);
        }

        uiScene = sceneUI.ActivePlayerEnchantUI();

        if (null != uiScene)
        {
            // All three card sources lead to OnClick_Card, so clicking a slot card acts the same
            // as clicking that card in the list.
            uiScene.onClickCard = new PlayerCardUI.dgOnClickCard(OnClick_Card);
            uiScene.onClickTargetCard = new PlayerCardUI.dgOnClickCard(OnClick_Card);
            uiScene.onClickMaterialCard = new PlayerCardUI.dgOnClickCard(OnClick_Card);

            uiScene.onClickEnchant = new PlayerEnchantInfoUI.OnClickEnchant(OnClickEnchant);
            uiScene.onClickSort = new dgOnUIEventArg1(OnClickSort);
            uiScene.onClickFilter = new dgOnUIEventArg1(OnClickFilter);
            uiScene.onSwap = new dgOnUIEvent(OnSwap);
            uiScene.onClickReset = new dgOnUIEvent(Reset);
            uiScene.onDetail = new dgOnUIEventArg1(OnClickPlayerDetail);
            uiScene.onSelectedItem = OnSelectedItem;
            uiScene.Setup();
        }

        // Registered under the same key that Exit removes.
        RefreshUI.Register("PlayerEnchant", RefreshType.PlayerEnchant_PlayerPrice, Refresh, false);
    }

    public override void Exit()
    {
        RefreshUI.Remove("PlayerEnchant");

        // Cleared through setInfo before the UI is released, so the next visit starts with no
        // selection.
        targetPB = null;
        materialPB = null;

        uiScene = null;
        sceneUI.InactivePlayerEnchantUI();
        base.Exit();
    }

    public override void Adjust()
    {
        // Rebuilds lstPB with the current filter and sort, then updates the existing cards in
        // place instead of respawning them.
        GetTargetPlayerList(filterType, out lstPB);
        uiScene.Adjust_List(lstPB);
        uiScene.Refresh(setInfo);
    }

    public void Setup()
    {
        targetPB = null;
        materialPB = null;
        uiScene.Setup();
    }

    /// <summary>
    /// 선수뽂기 갱신 페이지로 왔을때의 세팅
    /// </summary>
    public void Apply()
    {
        // The list is fetched first so lstPB is ready for uiScene.Apply. targetNextPrice is zeroed
        // so Apply shows no earlier price.
        GetTargetPlayerList(filterType, out lstPB);
        Setup();
        targetNextPrice = 0;
        uiScene.Apply(setInfo, lstPB);
        uiScene.Apply_EnchantEvent();
    }

    private void CheckEmpty(List<PlayerBase> lst)
    {
        uiScene.CheckEmpty(cardMgr.GetPlayers());
    }

    public void Apply_NextPlayerPrice(long price)
    {
        targetNextPrice = price;
        uiScene.Apply_NextPlayerPrice(price);
    }

    public void Refresh()
    {
        uiScene.Refresh(setInfo);
    }

    public void SetActive(bool active)
    {
        if (null != uiScene) uiScene.SetActive(active);
    }

    /// <summary>
    /// Returns the number of enchantable players after sorting them with sortType. If none pass
    /// Utility.CheckEnchantableCard, it returns -1 and sets rtList to null.
    /// </summary>
    private int GetTargetPlayerList(PositionFilterType filterType, out List<PlayerBase> rtList)
    {
        List<PlayerBase> lst = null;

        switch (filterType)
        {
            case PositionFilterType.PosAll: { lst = cardMgr.GetPlayers(); } break;
            case PositionFilterType.PosBatter: { lst = cardMgr.GetBatters(); } break;
            case PositionFilterType.PosPitcher: { lst = cardMgr.GetPitchers(); } break;
        }

        rtList = new List<PlayerBase>();

        for (int i = 0; i < lst.Count; ++i)
        {
            if (Utility.CheckEnchantableCard(lst[i])) rtList.Add(lst[i]);
        }

        if (0 < rtList.Count)
        {
            SortPlayerList(sortType, ref rtList);
            return rtList.Count;
        }
        else
        {
            // Only an empty unfiltered result calls CheckEmpty, which sets the sort controls'
            // enabled state from all of cardMgr's players.
            if (PositionFilterType.PosAll == filterType) CheckEmpty(rtList);

            rtList = null;
            return -1;
        }
    }

    /// <summary>
    /// Returns false when uid is found in lstPB, and true otherwise, including when lstPB is null.
    /// </summary>
    private bool ExistTargetPlayer(int uid)
    {
        if (null == lstPB) return true;

        foreach (PlayerBase pb in lstPB)
        {
            if (pb.uniqueID == uid) return false;
        }

        return true;
    }

    /// <summary>
    /// Click handling keyed on targetPB and materialPB. The first click picks the target and
    /// requests its price. Clicking the target again resets both. The next click picks the
    /// material, and clicking the material again clears only it. Clicking another card while both
    /// are set does nothing.
    /// </summary>
    private void OnClick_Card(int uid)
    {
        // target 을 선택
        if (null == targetPB)
        {
            targetPB = FindPlayerBase(uid);
            // A rejected card is dropped, so the next click again picks a target.
            if (CheckResistTargetPlayer(targetPB))
            {
                targetPB = null;
                return;
            }
            CheckBtnState();
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant, targetPB.breakValue, 0);
        }
        // target 을 다시 선택했는지..
        else if (targetPB.uniqueID == uid)
        {
            Reset();
        }
        // material 을 선택
        else if (null == materialPB)
        {
            materialPB = FindPlayerBase(uid);
            if (CheckResistMaterialPlayer(materialPB))
            {
                materialPB = null;
                return;
            }

            CheckBtnState();
            tempUnlockUID = uid;

            // 강화가 max 이 아니고 target 의 강화수치가 material 보다 낮으면 배치 교체
            if (null != materialPB && 10 != materialPB.playerEnchant && targetPB.playerEnchant < materialPB.playerEnchant)
            {
                // SwapEnchantSlot returns true only for a material at 10 or more, and false after
                // swapping. The else branch therefore handles the swapped pair: a notice is shown
                // and the new target's price is requested.
                if (SwapEnchantSlot()) return;
                else
                {
                    MessageUI.Active(925534, 2, true, false, null);
                    this.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant, targetPB.breakValue, 0);
                }
            }
            else
                uiScene.Refresh(setInfo);
        }
        // material 을 다시 선택
        else if (materialPB.uniqueID == uid)
        {
            materialPB = null;
            CheckBtnState();
            uiScene.Refresh(setInfo);
        }
    }

    private void OnSelectedItem(ItemData itData, bool force = false)
    {
        // The UI is redrawn after every item change, so the slots and cost follow setInfo.
        setInfo.SetItemData(itData, force);
        uiScene.Refresh(setInfo);
    }

    /// <summary>
    /// Reached from the reset button and from clicking the target card again; both buttons are
    /// hidden before the redraw.
    /// </summary>
    private void Reset()
    {
        targetPB = null;
        materialPB = null;

        if (null != uiScene)
        {
            uiScene.ActiveResetBtn(false, false);
            uiScene.ActiveSwapBtn(false, false);
            uiScene.Refresh(setInfo);
        }
    }

    private void CheckBtnState()
    {
        // Swap is shown only when both cards are chosen, and is enabled only while the material is
        // below 10 (9 enables it, 10 disables it). Reset is shown whenever a target exists and is
        // always enabled.
        uiScene.ActiveSwapBtn(null != targetPB && null != materialPB ? true : false, null != materialPB && materialPB.playerEnchant < 10 ? true : false);
        uiScene.ActiveResetBtn(null != targetPB ? true : false, true);
    }

    /// <summary>
    /// 선수 강화슬롯 교체
    /// </summary>
    private bool SwapEnchantSlot()
    {
        // true means the swap was refused, because a material at 10 or more cannot become the
        // target. On success it returns false and clears the selected item through ResetItemData.
        if (10 <= materialPB.playerEnchant) return true;

        // 교체
        PlayerBase temp = targetPB;
        targetPB = materialPB;
        materialPB = temp;

        setInfo.ResetItemData();

        return false;
    }
    private void OnSwap()
    {
        if (SwapEnchantSlot()) return;

        // Adjust refetches the list and redraws from setInfo, then the new target's price is
        // requested.
        Adjust();
        this.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant, targetPB.breakValue, 0);
    }

    private void UnLockPlayer(MsgID id)
    {
        // Only Ok sends the unlock. The card stays unselected until it is clicked again, because
        // OnClick_Card has already dropped it.
        if (MsgID.Ok == id)
        {
            sceneProtocol.OnSend_R_TEAMCARD_LOCK(tempUnlockUID, false);
        }
    }

    /// <summary>
    /// Returns true to reject: training cards and cards at enchant 10 or more are refused with a
    /// notice. An accepted target resets tempUnlockUID to 0.
    /// </summary>
    private bool CheckResistTargetPlayer(PlayerBase pb)
    {
        if (pb.isTraining)
        {
            MessageUI.Active(925531, -1, true, false, null);
            return true;
        }

        if (10 <= pb.playerEnchant)
        {
            MessageUI.Active(925543, -1, true, false, null);
            return true;
        }

        tempUnlockUID = 0;
        return false;
    }

    /// <summary>
    /// Returns true to reject. A training card only gets a notice. A locked card records its ID in
    /// tempUnlockUID and asks whether to unlock it.
    /// </summary>
    private bool CheckResistMaterialPlayer(PlayerBase pb)
    {
        if (pb.isTraining)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 880375, 925526);
            return true;
        }
        if (pb.isLock)
        {
            tempUnlockUID = pb.uniqueID;
            MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(UnLockPlayer), NotiType.Question, 880375, 925527);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Linear search of lstPB. Returns null when the list is null or holds no card with that ID.
    /// </summary>
    private PlayerBase FindPlayerBase(int uid)
    {
        if (null == lstPB)
        {
            Debug.LogError(">>> PlayerUpgradeSceneUI :: FindPlayerBase >>> lstPB is Null!");
            return null;
        }

        for (int i = 0; i < lstPB.Count; ++i)
        {
            if (lstPB[i].uniqueID == uid)
                return lstPB[i];
        }

        return null;
    }

    /// <summary>
    /// Returns true only for a sort type it does not handle, which leaves the list untouched.
    /// LowOverall and NewPlayer reuse the order of HighOverall and OldPlayer and reverse it.
    /// </summary>
    private bool SortPlayerList(PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            case PlayerSortType.HighOverall: { PlayerEnchantCardSort.Sort(ref lst); } break;
            case PlayerSortType.LowOverall: { PlayerEnchantCardSort.Sort(ref lst); lst.Reverse(); } break;
            case PlayerSortType.OldPlayer: { lst.Sort(Utility.CompareByUniqueID); } break;
            case PlayerSortType.NewPlayer: { lst.Sort(Utility.CompareByUniqueID); lst.Reverse(); } break;

            default: return true;
        }

        return false;
    }

	void OnClickFilter(int type)
	{
        // The list is rebuilt with the stored sortType, and uiScene.Apply respawns every card.
        filterType = (PositionFilterType)type;
        GetTargetPlayerList(filterType, out lstPB);
        uiScene.Apply(setInfo, lstPB);
	}

    void OnClickSort(int type)
    {
        sortType = (PlayerSortType)type;
        // Even with no enchantable players the chosen sort is stored, so the next fetch uses it.
        if (null == lstPB) return;
        SortPlayerList(sortType, ref lstPB);
        uiScene.Apply(setInfo, lstPB);
    }

	void OnClickEnchant(bool protectPlayer)
	{
        // The checks run in order: selection and lock, cash when protection is asked for, points
        // for the enchant cost, then the perfect-enchant checks, which may leave sending to a
        // confirmation dialog.
        if (CheckEnchantAbleState()) return;

		EnchantPerData perData = ManageEnchantPerTBL.GetData(targetPB.cardKind, targetPB.playerEnchant);

        if (protectPlayer && userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < GetProtectCost(targetPB))
        {
            MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(OpenShop_Dia), NotiType.Notification, 0, 925548);
            return;
        }

        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < GetEnchantCost(targetPB))
        {
            MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(OpenShop_Gold), NotiType.Notification, 0, 925547);
            return;
        }

        // Stored before CheckOnPerfectEnchant, because OnEnchantItemCheck reads it later from the
        // dialog callback.
        isProtect = protectPlayer;

        if(!CheckOnPerfectEnchant()) { return; }

        sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(
        targetPB.uniqueID, materialPB.uniqueID
        , setInfo.itemUniqueID
        , (byte)(isProtect ? 1 : 0)
        , GetProtectCost(targetPB));
	}

    bool CheckEnchantAbleState()
    {
        // target 이 없다.
        if (null == targetPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925528);
            return true;
        }

        // material 이 없다.
        if (null == materialPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925529);
            return true;
        }

        // lock
        if (materialPB.isLock)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925530);
            return true;
        }

        return false;
    }

    bool CheckOnEnchant()
    {
        // true means no perfect-enchant prompt is needed: protection is on, the target is at level
        // 1, or the target reports isEnchantSafeness.
        bool isFirstTry = (targetPB.playerEnchant == 1);

        // 파괴 방지 /  최초 / 일정이상 강화
        if (isProtect || isFirstTry || targetPB.isEnchantSafeness)
        {
            return true;
        }
        return false;
    }

    bool CheckOnPerfectEnchant()
    {
        // Returns true to send at once. Otherwise it opens exactly one confirmation and returns
        // false. The first case is an owned perfect item that fits these levels but is not
        // selected. The second is a perfect event that matches the message-box condition. If
        // neither holds, a plain confirmation is shown.
        if (CheckOnEnchant())
        {
            return true;
        }

        if (IsValidPerfectItem() || IsEnablePerfectEvent(false))
        {
            return true;
        }

        // 퍼펙트 아이템은 있으나..
        if (Singleton<ItemManager>.Inst.IsHavePerfectItem(targetPB.playerEnchant, materialPB.playerEnchant))
        {
            MessageBoxUI.Open(MsgType.OkCancel, 926221, new dgMsgInvoke(OnEnchantItemCheck), NotiType.Question);
            return false;
        }

        if (IsEnablePerfectEvent(true))
        {
            MessageBoxUI.Open(MsgType.OkCancel, 926222, new dgMsgInvoke(OnEnchantItemCheck), NotiType.Question);
            return false;
        }
        // 퍼펙트 아이템은 없을때.
        MessageBoxUI.Open(MsgType.OkCancel, 925554, new dgMsgInvoke(OnEnchant), NotiType.Question);
        return false;
    }

    bool IsValidPerfectItem()
    {
        // A selected temporary item that has expired is refused with a notice; any other selected
        // item counts as valid.
        if (setInfo.isItemData)
        {
            if (setInfo.selItemData.isTemporary && setInfo.selItemData.isExpire)
            {
                MessageUI.Active(926219, -1, true, false, null);
                return false;
            }
            return true;
        }
        return false;
    }

    bool IsEnablePerfectEvent(bool isMsgBox)
    {
        EnchantStepEvent enchantStepEvent = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>(DynamicEvent.Type.EnchantStep);

        // isMsgBox picks one of two conditions. false needs IsActiveLimitCheck. true needs
        // IsActive with IsActiveLimitCheck false. Both also need IsCheckEvent for the card kind
        // and the two enchant levels.
        if (isMsgBox)
        {
            return enchantStepEvent != null
                && enchantStepEvent.IsActive()
                && !enchantStepEvent.IsActiveLimitCheck()
                && enchantStepEvent.IsCheckEvent(targetPB.cardKind, targetPB.playerEnchant, materialPB.playerEnchant);
        }

        return enchantStepEvent != null
            && enchantStepEvent.IsActiveLimitCheck()
            && enchantStepEvent.IsCheckEvent(targetPB.cardKind, targetPB.playerEnchant, materialPB.playerEnchant);
    }

	void OnEnchant(MsgID id)
	{
		if (MsgID.Ok == id)
		{
            // Sends with the protect flag 0 whatever isProtect holds.
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID, setInfo.itemUniqueID, 0, GetProtectCost(targetPB));
		}
	}

    private void OnEnchantItemCheck(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            // CheckOnEnchant is run again. If it still fails, the plain confirmation follows, and
            // its Ok sends without protection.
            if (CheckOnEnchant())
            {
                sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID
                    , setInfo.itemUniqueID, (byte)(isProtect ? 1 : 0), GetProtectCost(targetPB));
            }
            else
            {
                MessageBoxUI.Open(MsgType.OkCancel, 925554, new dgMsgInvoke(OnEnchant), NotiType.Question);
            }
        }
    }

    int GetEnchantCost(PlayerBase pb)
    {
        EnchantPerData perData = ManageEnchantPerTBL.GetData(pb.cardKind, pb.playerEnchant);
        // Returns 0 when the table has no row for this kind and level, so the point check in
        // OnClickEnchant passes.
        if (null == perData) return 0;

        return perData.enchantMoney;
    }

    int GetProtectCost(PlayerBase pb)
    {
        return Club.Utility.Calcurate_EnchantCost(pb);
    }

    void OpenShop_Dia(MsgID msg)
    {
        if (MsgID.Ok == msg)
        {
            ShopPopUp.Open(6, 0);
        }
    }

    void OpenShop_Gold(MsgID msg)
    {
        if (MsgID.Ok == msg)
        {
            ShopPopUp.Open(6, 1);
        }
    }

    void OnClickPlayerDetail(int uID)
    {
        // The detail box opens only for a card that cardMgr can find.
        PlayerBase pb = cardMgr.FindCard(uID);

        if (pb != null)
        {
            PlayerDetailBoxUI ui = PlayerDetailBoxUI.Open(uID, true, 1, PlayerDetailBoxUI.Type.Defalut, 63);

            if (null != ui) { }
        }
    }
}
