using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 선수 트레이닝 화면 UI
/// </summary>
public class TrainingSceneUI : UIBase
{
    #region Common
    [SerializeField]
    private UIGrid grid;
    #endregion Common

    #region InfoBar
    [SerializeField]
    private TrainingInfoBarUI infoBarUI;
    #endregion InfoBar

    #region Prefab
    [SerializeField]
    private GameObject prefab;                      ///< Prefab
    GameObjectPool pool;
    #endregion Prefab

    #region ConstValue
    /// <summary>
    /// Number of training slots built in Init_Grid; also passed as the pool's initial size, so pool
    /// capacity and slot count stay equal.
    /// </summary>
    const int max = 3;
    #endregion ConstValue

    #region Event
    public TrainingListItemUI.OnClick onClickUnLock;                ///< 슬롯 잠금 해제 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickPlayerSlot;            ///< 선수 슬롯 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickTrainingStart;         ///< 트레이닝 시작 버튼 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickSelectPlayer;          ///< 선수 선택 버튼 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickTrainingComplete;      ///< 트레이닝 완료 버튼 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickOpenItemSlot;          ///< 아이템 슬롯 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickCloseItemSlot;         ///< 아이템 슬롯 닫기시 호출 이벤트
    public TrainingHelpItemListUI.dgOnClickUseItem onClickUseItem;  ///< 아이템 사용 버튼 클릭시 호출 이벤트
    public TrainingListItemUI.OnClick onClickTrainingCancel;        ///< 트레이닝 취소 버튼 클릭시 호출 이벤트
    public dgOnUIEvent onAddTrainer;                                ///< 트레이너 추가 버튼 클릭시 호출 이벤트
    public dgOnUIEventArg1 onPlayerDetail;                          ///< 선수 상세정보 버튼 클릭시 호출 이벤트
    #endregion Event

    #region Data
    /// <summary>
    /// 슬롯
    /// </summary>
    public List<TrainingListItemUI> lstTrainingListItem = new List<TrainingListItemUI>();
    #endregion Data

    /// <summary>
    /// Pool must exist before the grid is filled, because Init_Grid takes its slot objects from it.
    /// </summary>
    public override void Init()
    {
        base.Init();

        Init_Pool();
        Init_Grid();

        infoBarUI.Init();
    }

    public override void Clear()
    {
        // Coroutines are stopped while the slot list still holds the items; clearing the list
        // first would leave them running.
        StopTrainingCoroutines();

        lstTrainingListItem.Clear();
        // Returns every slot object under the grid to the pool, so a later Init can reuse them.
        pool.Remove(grid.gameObject);

        base.Clear();
    }

    private void Init_Pool()
    {
        if (null == pool)
            pool = GameObjectPool.MakeComponent(gameObject, prefab, max, 1);
    }

    private void Init_Grid()
    {
        // List
        lstTrainingListItem.Clear();

        // grid clear
        pool.Remove(grid.gameObject);

        // Slot indices are 1-based (1..max), and byte-typed to match the click callbacks, which
        // report this value back.
        for (byte i = 1; i <= max; ++i)
        {
            GameObject child = pool.AddChild(grid.gameObject);

            // A failed pool allocation skips that slot, so the list can end up shorter than max.
            if (null == child)
                continue;

            var train = child.GetComponent<TrainingListItemUI>();

            if (null != train)
            {
                train.Setup(i);

                Apply_TrainingListItemUI(train);

                lstTrainingListItem.Add(train);
            }
        }
    }

    public void Apply(List<TrainingSlotData> lstSlot, List<ItemData> lstTraingHelpItem, List<ItemData> lstTrainer)
    {
        Adjust_Slot(lstSlot, lstTraingHelpItem);
        Adjust_InfoBar(lstTrainer);
    }

    /// <summary>
    /// Slots past the end of lstSlot receive null data so that stale contents from an earlier Apply
    /// are cleared.
    /// </summary>
    private void Adjust_Slot(List<TrainingSlotData> lstSlot, List<ItemData> lstItem)
    {
        int slotIndex = 0;

        // slotIndex is 0-based list position here, unlike the 1-based index passed to Setup.
        for (; slotIndex < lstSlot.Count; ++slotIndex)
        {
            var slot = GetSlot(slotIndex);

            if (slot != null)
                slot.Apply(lstSlot[slotIndex], lstItem);
        }

        // Example: 2 server slots and 3 UI slots, so slot at position 2 is applied with null.
        if (lstSlot.Count < lstTrainingListItem.Count)
        {
            for (; slotIndex < lstTrainingListItem.Count; ++slotIndex)
            {
                var slot = GetSlot(slotIndex);

                if (slot != null)
                    slot.Apply(null, lstItem);
            }
        }
    }

    public void Adjust_HelpItemList(List<ItemData> lstItem)
    {
        foreach (var train in lstTrainingListItem)
        {
            train.Adjust_Item(lstItem);
        }
    }

    /// <summary>
    /// 설정된 선수의 정보가 변경되었을 경우 호출해준다.
    /// </summary>
    public void Adjust_Slot(PlayerBase pb)
    {
        // Only the first slot holding this player's card is updated; pb must not be null, and each
        // slot's data is read without a null check.
        foreach (var slot in lstTrainingListItem)
        {
            if (pb.uniqueID == slot.data.cardUID)
            {
                slot.Adjust_Player(pb);
                break;
            }
        }
    }

    public void Adjust_InfoBar(List<ItemData> lstItem)
    {
        if (null == lstItem)
            return;

        infoBarUI.Apply(lstItem);
    }

    /// <summary>
    /// Returns null when slotIndex is outside the list, including negative values.
    /// </summary>
    TrainingListItemUI GetSlot(int slotIndex)
    {
        int index = 0;

        foreach (var train in lstTrainingListItem)
        {
            if (slotIndex == index)
                return train;

            ++index;
        }

        return null;
    }

    void Apply_TrainingListItemUI(TrainingListItemUI item)
    {
        item.onClickUnLock = OnClickUnLock;
        item.onClickPlayerSlot = OnClickPlayerSlot;
        item.onClickSelectPlayer = OnClickSelectPlayer;
        item.onClickTrainingStart = OnClickTrainingStart;
        item.onClickTrainingComplete = OnClickTrainingComplete;
        item.onClickOpenItemList = OnClickOpenItemSlot;
        item.onClickUseItem = OnClickUseItem;
        item.onClickTrainingCancel = OnClickTrainingCancel;
        // The info bar handler is reassigned once per slot; the last assignment wins, with the
        // same effect each time.
        infoBarUI.onAddTrainer = OnAddTrainer;
        item.onPlayerDetail = OnPlayerDetail;
    }

    /// <summary>
    /// 해당 슬롯의 아이템을 사용할 수 있게 준비
    /// </summary>
    public void OpenItemList(byte slotIndex)
    {
        // Compares against the 1-based slot index set in Setup, and closes every other slot's list
        // so only one stays open.
        foreach (var item in lstTrainingListItem)
        {
            if (item.slotIndex == slotIndex)
            {
                item.OpenItemList();
            }
            else
            {
                item.CloseItemList();
            }
        }

    }

    void StopTrainingCoroutines()
    {
        for (int i = 0; i < lstTrainingListItem.Count; ++i)
        {
            lstTrainingListItem[i].StopAllCoroutines();
        }
    }

    #region Event 
    /// <summary>
    /// unlock 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickUnLock(byte slot)
    {
        if (null != onClickUnLock)
            onClickUnLock(slot);
    }

    /// <summary>
    /// 선수 슬롯 클릭시 호출 이벤트
    /// </summary>
    void OnClickPlayerSlot(byte slot)
    {
        if (null != onClickPlayerSlot)
            onClickPlayerSlot(slot);
    }

    /// <summary>
    /// 트레이닝 시작 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickTrainingStart(byte slot)
    {
        if (null != onClickTrainingStart)
            onClickTrainingStart(slot);
    }

    /// <summary>
    /// 선수 선택 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickSelectPlayer(byte slot)
    {
        if (null != onClickSelectPlayer)
            onClickSelectPlayer(slot);
    }

    /// <summary>
    /// 트레이닝 완료 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickTrainingComplete(byte slot)
    {
        if (null != onClickTrainingComplete)
            onClickTrainingComplete(slot);
    }

    /// <summary>
    /// 아이템 슬롯 클릭시 호출 이벤트
    /// </summary>
    void OnClickOpenItemSlot(byte slot)
    {
        if (null != onClickOpenItemSlot)
            onClickOpenItemSlot(slot);
    }

    /// <summary>
    /// 아이템 사용 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickUseItem(byte slot, List<ItemData> lstItem)
    {
        if (null != onClickUseItem)
            onClickUseItem(slot, lstItem);
    }

    /// <summary>
    /// 트레이닝 취소 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnClickTrainingCancel(byte slot)
    {
        if (null != onClickTrainingCancel)
            onClickTrainingCancel(slot);
    }

    /// <summary>
    /// 트레이너 추가 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnAddTrainer()
    {
        if (null != onAddTrainer)
            onAddTrainer();
    }

    /// <summary>
    /// 선수 상세정보 버튼 클릭시 호출 이벤트
    /// </summary>
    void OnPlayerDetail(int id)
    {
        if (null != onPlayerDetail)
            onPlayerDetail(id);
    }

    #endregion Event
}
