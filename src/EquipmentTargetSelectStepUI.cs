/*
 * Shows the equipment step for one selected player and passes the actions taken in its child
 * panels up to its owner. Init binds the callbacks of the player info panel and the slot list to
 * private relay methods. Each relay calls the matching public action only when an owner has
 * assigned it. Apply hands one PlayerEquipManage.SetInfo to three child panels: the player info
 * panel gets the whole SetInfo, while the set info panel and the slot list get only its selPlayer.
 * As an IState the view is shown on Enter and hidden on Exit, and the nested EquipSlotListUI sorts
 * the player's equipment into six fixed slots before it fills its item widgets.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipmentTargetSelectStepUI : UIBase, IState
{
    /// <summary>
    /// These are outputs that an owner assigns. While an action is null, the matching child event
    /// is dropped.
    /// </summary>
    public System.Action<EquipBase> onEquipExpUp;
    public System.Action<EquipBase> onEquipTranscend;
    public System.Action<EquipBase> onEquipTuning;

    public System.Action onOnEquip;
    public System.Action<EquipBase> onUnEquip;
    public System.Action<EquipType, EquipBase> onSelectEquipTarget;
    public System.Action onResetDestEquip;
    public System.Action onResetEquipMaterial;

    [SerializeField]
    private EquipmentPlayerInfoUI uiPlayerInfo;
    [SerializeField]
    private PlayerSetEquipInfoUI uiEquipSetInfo;
    [SerializeField]
    private EquipSlotListUI uiEquipSlotList;

    [SerializeField]
    private UIButton button_ShopMove;

    public dgOnUIEvent onEnterEvent;

    /// <summary>
    /// Call this before Apply so that the children are initialised and their callbacks point at
    /// this object's relays. Each child is optional and is skipped when its field is unassigned.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 특화 UI
        if (null != uiPlayerInfo)
        {
            uiPlayerInfo.Init();
            uiPlayerInfo.onEquipExpUp = OnEquipExpUp;
            uiPlayerInfo.onEquipTranscend = OnEquipTranscend;
            uiPlayerInfo.onEquipTuning = OnEquipTuning;
            uiPlayerInfo.onOnEquip = OnEquip;
            uiPlayerInfo.onUnEquip = UnEquip;
            uiPlayerInfo.onResetDestEquip = OnResetChangeDestEquip;
            // The player info panel's source-reset event goes through OnResetChangeSrcEquip to
            // onResetEquipMaterial.
            uiPlayerInfo.onResetSrcEquip = OnResetChangeSrcEquip;
        }


        // The set info panel raises no events here, so it is only initialised.
        if (null != uiEquipSetInfo)
        {
            uiEquipSetInfo.Init();
        }

        if (uiEquipSlotList != null)
        {
            uiEquipSlotList.Init();
            uiEquipSlotList.onEquipExpUp = OnEquipExpUp;
            uiEquipSlotList.onEquipTranscend = OnEquipTranscend;
            uiEquipSlotList.onEquipTuning = OnEquipTuning;
            uiEquipSlotList.onSelectEquipTarget = OnSelectEquipTarget;
            uiEquipSlotList.onUnEquip = UnEquip;
        }

        UIUtil.SetButton(button_ShopMove, true, 929118);
    }


    /// <summary>
    /// Each setter below skips its child when that field is unassigned.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo)
    {
        SetPlayerInfo(setInfo);
        SetEquipSetInfo(setInfo);
        SetEquipSlotList(setInfo);
    }

    public void OnClickShopMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        ShopPopUp.Open(3, 1);
    }


    private void SetPlayerInfo(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiPlayerInfo)
        {
            uiPlayerInfo.Apply(setInfo);
        }
    }

    /// <summary>
    /// Only the selected player is passed on, so the set info panel and the slot list never see the
    /// rest of SetInfo.
    /// </summary>
    private void SetEquipSetInfo(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiEquipSetInfo)
        {
            uiEquipSetInfo.Apply(setInfo.selPlayer);
        }
    }

    private void SetEquipSlotList(PlayerEquipManage.SetInfo setInfo)
    {
        if (uiEquipSlotList != null)
        {
            uiEquipSlotList.Apply(setInfo.selPlayer);
        }
    }

    //------------------------------
    // 이벤트
    //------------------------------

    private void OnEquipExpUp(EquipBase equipBase)
    {
        // Every relay in this class checks its action for null first, so an unbound action ignores
        // the child's event instead of throwing.
        if (onEquipExpUp != null)
        {
            onEquipExpUp(equipBase);
        }
    }

    private void OnEquipTranscend(EquipBase equipBase)
    {
        if (onEquipTranscend != null)
        {
            onEquipTranscend(equipBase);
        }
    }

    private void OnEquipTuning(EquipBase equipBase)
    {
        if (onEquipTuning != null)
        {
            onEquipTuning(equipBase);
        }
    }

    private void OnEquip()
    {
        if (onOnEquip != null)
        {
            onOnEquip();
        }
    }

    private void UnEquip(EquipBase equipBase)
    {
        if (onUnEquip != null)
        {
            onUnEquip(equipBase);
        }
    }

    private void OnResetChangeDestEquip()
    {
        if (onResetDestEquip != null)
        {
            onResetDestEquip();
        }
    }

    private void OnResetChangeSrcEquip()
    {
        if (onResetEquipMaterial != null)
        {
            onResetEquipMaterial();
        }
    }

    private void OnSelectEquipTarget(EquipType equipType, EquipBase _eqBase)
    {
        if (onSelectEquipTarget != null)
        {
            onSelectEquipTarget(equipType, _eqBase);
        }
    }

    // 특화 UI
    [System.Serializable]
    public class EquipSlotListUI
    {
        /// <summary>
        /// This is a plain serializable class, not a component, so its item array is edited inline
        /// on the parent and it receives Init and Apply only from the parent.
        /// </summary>
        public System.Action<EquipBase> onEquipExpUp;
        public System.Action<EquipBase> onEquipTranscend;
        public System.Action<EquipBase> onEquipTuning;

        public System.Action<EquipType, EquipBase> onSelectEquipTarget;
        public System.Action<EquipBase> onUnEquip;

        [SerializeField]
        PlayerEquipSlotListItemUI[] uiEquipInfoItems;

        public void Init()
        {
            // Every non-null item widget gets the same five callbacks, so a click on any slot goes
            // through this object's relays.
            if (uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length)
            {
                foreach (var ui in uiEquipInfoItems)
                {
                    if (null == ui)
                    {
                        continue;
                    }
                    ui.onClickExpUp = OnEquipExpUp;
                    ui.onClickTranscend = OnEquipTranscend;
                    ui.onClickTuning = OnEquipTuning;
                    ui.onSelectEquip = OnSelectEquip;
                    ui.onClickUnEquip = OnUnEquip;
                }
            }
        }

        public void Apply(PlayerBase player)
        {
            // With a null player the widgets keep whatever they showed before.
            if (player == null)
            {
                return;
            }

            if (uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length)
            {
                // idx advances only for non-null widgets, so a null entry in the array does not
                // take up a slot position and the widgets after it shift down one slot.
                int idx = 0;
                EquipUnit[] unitList = GetEquipUnitList(player);

                foreach (var ui in uiEquipInfoItems)
                {
                    if (null != ui)
                    {
                        // Each widget is given its slot index and the pitcher flag, then that
                        // slot's unit, which is null for an empty slot.
                        ui.Initialize(idx, player.isPitcher);
                        ui.Apply(unitList[idx]); // unitList는 searchID 순서대로 정렬이 안되어 있으니 여기서 처리 함.
                        ++idx;
                    }
                }
            }
        }

        EquipUnit[] GetEquipUnitList(PlayerBase playerBase)
        {
            // Builds a six-entry array indexed by slot type, with null in each slot the player has
            // nothing matching.
            List<EquipUnit> equipUnitList = playerBase.GetEquipList();

            EquipUnit[] newList = new EquipUnit[6];
            System.Array.Clear(newList, 0, 6);

            // An empty equip list returns the all-null array straight away.
            if (equipUnitList.Count <= 0)
            {
                return newList;
            }

            for (int r = 0; r < 6; r++)
            {
                for (int d = 0; d < equipUnitList.Count; d++)
                {
                    if (EquipListTBL.IsMatchType(r, equipUnitList[d].equipData.uniqueID))
                    {
                        // Only the first matching unit is kept for each slot. For example, if
                        // units X and Y both match slot 2, newList[2] is X and Y is ignored.
                        if (newList[r] == null)
                        {
                            newList[r] = equipUnitList[d];
                        }
                    }
                }
            }

            return newList;
        }

        private void OnEquipExpUp(EquipBase equipBase)
        {
            if (onEquipExpUp != null)
            {
                onEquipExpUp(equipBase);
            }
        }

        private void OnEquipTranscend(EquipBase equipBase)
        {
            if (onEquipTranscend != null)
            {
                onEquipTranscend(equipBase);
            }
        }

        private void OnEquipTuning(EquipBase equipBase)
        {
            if (onEquipTuning != null)
            {
                onEquipTuning(equipBase);
            }
        }

        private void OnSelectEquip(EquipType equipType, EquipBase equipBase)
        {
            if (onSelectEquipTarget != null)
            {
                onSelectEquipTarget(equipType, equipBase);
            }
        }

        private void OnUnEquip(EquipBase equipBase)
        {
            if (onUnEquip != null)
            {
                onUnEquip(equipBase);
            }
        }
    }

    //------------------------------
    // 상태
    //------------------------------
    public void Enter()
    {
        // The panel is activated before onEnterEvent fires, so handlers run with it already
        // visible.
        SetActive(true);

        if (onEnterEvent != null)
        {
            onEnterEvent();
        }
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }
}
