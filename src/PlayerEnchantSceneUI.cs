/*
 * Builds the enchant screen from four child views (player list, info and cost panel, target and
 * material slots, sort controls) and passes each Apply and Refresh on to them. setInfo is stored
 * by the first Apply and reused by Refresh, Update and the itemData property, so that Apply must
 * run before an Update-driven refresh. The setter-only properties at the end place callbacks
 * directly into the child views, while detail, reset and item selection go through this class's
 * own handlers. A coroutine checks the enchant events every two seconds and redraws the list and
 * info panel once an event ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using EventType = DynamicEvent.Type;
using TeamManage.PlayerUpgrade.Enchant;
using TeamManage.PlayerUpgrade;

public class PlayerEnchantSceneUI : UIBase
{
    [SerializeField]
    PlayerEnchantMaterialListUI playerListUI = null;

    [SerializeField]
    PlayerEnchantInfoUI enchantInfoUI = null;

    [SerializeField]
    PlayerEnchantSlotUI slotUI = null;

    [SerializeField]
    PlayerEnchantSortUI sort = null;

    public dgOnUIEventArg1 onDetail = null;
    public dgOnUIEvent onClickReset = null;
    public Action<ItemData, bool> onSelectedItem = null;
    /// <summary>
    /// Handle of the running event loop, kept so Apply_EnchantEvent can stop it before starting
    /// another.
    /// </summary>
    Coroutine refreshEvent = null;

    public SetInfo setInfo { get; private set; }
    /// <summary>
    /// null when no setInfo has been applied yet or no item is selected.
    /// </summary>
    public ItemData itemData { get { return setInfo != null && setInfo.isItemData ? setInfo.selItemData : null; } }

    public override void Init()
    {
        playerListUI.Init();
        // Detail requests from the list and from the slots both go through OnClickDetail to
        // onDetail.
        playerListUI.onDetail = OnClickDetail;

        enchantInfoUI.Init();

        slotUI.Init();
        slotUI.onDetail = new dgOnUIEventArg1(OnClickDetail);
        slotUI.onSelectedItem = OnSelectedItem;

        sort.Init();
    }

    public override void Clear()
    {
        playerListUI.Clear();
        enchantInfoUI.Clear();
        slotUI.Clear();
        sort.Clear();
    }

    public void Setup()
    {
        slotUI.Setup();
        sort.Setup();
    }

    public void Apply(SetInfo setInfo, List<PlayerBase> lstPB)
    {
        this.setInfo = setInfo;

        // Unity's object test, so this is also false for a destroyed component.
        if (playerListUI)
        {
            playerListUI.Apply_TargetList(lstPB);
            playerListUI.Apply_SelectedPlayer(setInfo.targetBase, setInfo.materialBase);
        }

        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply(setInfo.targetBase, setInfo.materialBase, itemData);
        }

        slotUI.Apply(setInfo);

        // The price is shown only when a material exists and the stored price is positive; after
        // PlayerEnchantScene.Apply zeroes it, nothing is shown.
        if (null != setInfo.materialBase && 0 < setInfo.targetNextPrice)
        {
            Apply_NextPlayerPrice(setInfo.targetNextPrice);
        }
    }

    /// <summary>
    /// Overload that takes the players directly. It does not store setInfo and passes null as the
    /// slot item, while itemData still reads the stored setInfo.
    /// </summary>
    public void Apply(List<PlayerBase> lstPB, PlayerBase targetPB = null, PlayerBase materialPB = null, long nextPrice = 0)
    {
        // 리스트
        if (playerListUI)
        {
            playerListUI.Apply_TargetList(lstPB);
            playerListUI.Apply_SelectedPlayer(targetPB, materialPB);
        }

        // 비용
        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply(targetPB, materialPB, itemData);
        }

        // 슬롯
        slotUI.Apply(targetPB, materialPB, null);

        if (null != materialPB && 0 < nextPrice)
        {
            Apply_NextPlayerPrice(nextPrice);
        }
    }

    void Update()
    {
        // slotUI.OnUpdate runs every frame; a false result redraws the selection, cost and slots
        // from the stored setInfo.
        if (null != slotUI && false == slotUI.OnUpdate()) Refresh(setInfo.targetBase, setInfo.materialBase);
    }

    public void Apply_EnchantEvent()
    {
        if (Singleton<TutorialManager>.Inst.IsTutorial())
            return;

        // The running loop is stopped by its handle, so repeated calls leave one loop running.
        if (refreshEvent != null) StopCoroutine(refreshEvent);
        refreshEvent = StartCoroutine(RefreshEvent());
    }

    public void CheckEmpty(List<PlayerBase> lst)
    {
        sort.SetEnable(null != lst && 0 < lst.Count ? true : false);
    }

    public void Adjust_List(List<PlayerBase> lst)
    {
        playerListUI.Adjust(lst);
    }

    public void Refresh(SetInfo setInfo)
    {
        Refresh(setInfo.targetBase, setInfo.materialBase);
    }

    /// <summary>
    /// Unlike Apply, this keeps the spawned cards and only restyles selection, cost and slots.
    /// </summary>
    private void Refresh(PlayerBase targetPB = null, PlayerBase materialPB = null)
    {
        playerListUI.Apply_SelectedPlayer(targetPB, materialPB);
        enchantInfoUI.Apply(targetPB, materialPB, itemData);
        slotUI.Apply(setInfo);
    }

    public void Apply_NextPlayerPrice(long price)
    {
        enchantInfoUI.Apply_NextPlayerPrice(price);
    }

    public void ActiveSwapBtn(bool active, bool enable)
    {
        slotUI.ActiveSwapBtn(active, enable);
    }

    public void ActiveResetBtn(bool active, bool enable)
    {
        slotUI.ActiveResetBtn(active, enable);
    }

    IEnumerator RefreshEvent()
    {
        // Event states are read once at the start. The loop runs only while an event that was
        // active then has not yet been seen to end. With only Enchant active, it ends after that
        // event stops and one notice is shown.
        bool isEnchantEvent = Singleton<DynamicEventManager>.Inst.IsActive(EventType.Enchant);
        bool isEnchantStepEvent = Singleton<DynamicEventManager>.Inst.IsActive(EventType.EnchantStep);
        if (null != enchantInfoUI)
        {
            enchantInfoUI.Apply_EnchantEvent();
        }

        // If neither event was active at the start, the loop is skipped, leaving only the single
        // info refresh above.
        while (isEnchantEvent || isEnchantStepEvent)
        {
            yield return new WaitForSeconds(2);
            
            if (isEnchantEvent && false == Singleton<DynamicEventManager>.Inst.IsActive(EventType.Enchant))
            {
                if (null != playerListUI) { playerListUI.Refresh(); }
                if (null != enchantInfoUI) { enchantInfoUI.Apply_EnchantEvent(); }
                isEnchantEvent = false;
                MessageUI.Active(925560, 3, true, false, null, false);
            }

            if (isEnchantStepEvent && false == Singleton<DynamicEventManager>.Inst.IsActive(EventType.EnchantStep))
            {
                if (null != playerListUI) { playerListUI.Refresh(); }
                if (null != enchantInfoUI) { enchantInfoUI.Apply_EnchantEvent(); }
                isEnchantStepEvent = false;
                MessageUI.Active(925561, 3, true, false, null, false);
            }
        }
    }

    /// <summary>
    /// Setter-only properties: each callback goes into the child view that raises it, and nothing
    /// is kept here.
    /// </summary>
    public PlayerCardUI.dgOnClickCard onClickCard
    {
        set { playerListUI.onClickCard = value; }
    }

    public PlayerCardUI.dgOnClickCard onClickTargetCard
    {
        set { slotUI.onClickTargetCard = value; }
    }

    public PlayerCardUI.dgOnClickCard onClickMaterialCard
    {
        set { slotUI.onClickMaterialCard = value; }
    }

    public dgOnUIEventArg1 onClickSort
    {
        set { sort.onClickSort = value; }
    }
    
    public dgOnUIEventArg1 onClickFilter
    {
        set { sort.onClickFilter = value; }
    }
    
    public PlayerEnchantInfoUI.OnClickEnchant onClickEnchant
    {
        set { enchantInfoUI.onClickEnchant = value; }
    }

    public dgOnUIEvent onSwap
    {
        set { slotUI.onSwap = value; }
    }

    public void OnClickReset()
    {
        // The sound plays even when no reset handler is assigned.
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onClickReset) onClickReset();
    }

    void OnClickDetail(int uID)
    {
        if (null != onDetail) onDetail(uID);
    }

    void OnSelectedItem(ItemData itData, bool force = false)
    {
        if (null != onSelectedItem) onSelectedItem(itData, force);
    }
    [Serializable]
    public class PerfectItemSlotUI
    {
        [SerializeField]
        GameObject root = null;
        [SerializeField]
        GameObject emptyRoot = null;
        [SerializeField]
        GameObject selectRoot = null;
        [SerializeField]
        GameObject itemRoot = null;
    }
}
