/*
 * Drives one equipment slot row that switches between an equipped view and an empty view.
 * Initialize maps the slot index and pitcher flag to an EquipType, loads the info item prefab when
 * none is wired, and sets fixed labels, so it must run before Apply. Apply stores the slot's unit
 * and passes it to the info item and both groups, which show themselves according to whether the
 * unit is null. Button handlers forward the stored equip to action fields assigned by the owning
 * screen.
 */
using System;
using UnityEngine;

public class PlayerEquipSlotListItemUI : UIBase
{
    [SerializeField]
    private GameObject equipUIRoot;
    [SerializeField]
    private EquipmentEquipInfoItemUI equipUI;
    [SerializeField]
    private EquipGroupUI equipGroupUI;
    [SerializeField]
    private EmptyGroupUI emptyGroupUI;

    public Action<EquipBase> onClickExpUp;
    public Action<EquipBase> onClickTranscend;
    public Action<EquipBase> onClickTuning;
    public Action<EquipBase> onClickUnEquip;

    public Action onClickMoveEquipList;
    public Action<EquipType, EquipBase> onSelectEquip;

    public EquipUnit equipUnit { get; private set; }
    /// <summary>
    /// Gear counts as full once exp percentage reaches 100, which switches the enchant action to evolve.
    /// </summary>
    public bool isExpFull { get { return (equipUnit != null) && (100 <= equipUnit.equipBase.expPrecent); } }
    public EquipType equipType { get; private set; }

    public void Initialize(int slotIdx, bool bPitcher)
    {
        equipType = Manage.App.PlayerEquip.Utility.ConvertEquipTypeToIndex(slotIdx, bPitcher);

        if (null == equipUI)
        {
            // Apply uses equipUI directly, so a row without a wired reference relies on this
            // prefab load succeeding.
            equipUI = UIUtil.GetPrefab<EquipmentEquipInfoItemUI>(equipUIRoot, new UIResc("Equipment/EquipInfoItemUI"), true);
        }
        
        if (null != equipUI)
            equipUI.Initialize(slotIdx, bPitcher);

        equipGroupUI.Initialize();
        emptyGroupUI.Initialize();
    }

    /// <summary>
    /// A null unit means an empty slot: the equipped group hides and the empty group shows.
    /// </summary>
    public void Apply(EquipUnit equipUnit)
    {
        this.equipUnit = equipUnit;

        equipUI.Apply(equipUnit, false);

        equipGroupUI.Apply(equipUnit);
        emptyGroupUI.Apply(equipUnit);
    }

    /// <summary>
    /// Runs only for a valid unit that can still gain exp, matching the enchant button being
    /// disabled at MAX; at 100% exp or more it opens transcend, otherwise exp-up. These two
    /// callbacks are invoked without a null check, so the owner must set both.
    /// </summary>
    public void OnClickEnchant()
    {
        if (null != equipUnit && equipUnit.isValid && 0 < equipUnit.equipBase.maxExpPoint)
            if (isExpFull)
                onClickTranscend(equipUnit.equipBase);
            else
                onClickExpUp(equipUnit.equipBase);
    }

    public void OnClickTuning()
    {
        if (null != onClickTuning && null != equipUnit)
            onClickTuning(equipUnit.equipBase);
    }

    public void OnClickUnEquip()
    {
        if (null != onClickUnEquip && null != equipUnit)
            onClickUnEquip(equipUnit.equipBase);
    }

    /// <summary>
    /// Behaves exactly like selecting the slot.
    /// </summary>
    public void OnClickMoveEquipList()
    {
        OnSelectEquip();
    }

    /// <summary>
    /// The OK sound plays even with no listener; an empty slot passes a null equip so the listener
    /// still learns the slot's type.
    /// </summary>
    public void OnSelectEquip()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        if (null != onSelectEquip)
        {
            onSelectEquip(equipType, (null != equipUnit) ? equipUnit.equipBase : null);
        }
    }

    /// <summary>
    /// Shared root toggling for the two groups, which Apply keeps mutually exclusive.
    /// </summary>
    [System.Serializable]
    public class StateBaseUI
    {
        [SerializeField]
        private GameObject root;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }
    }

    [System.Serializable]
    public class EquipGroupUI : StateBaseUI
    {
        [SerializeField]
        private UILabel label_Name;
        [SerializeField]
        private UILabel label_Value;

        [SerializeField]
        private UIButton button_Enchant;
        [SerializeField]
        private UILabel label_Enchant;

        [SerializeField]
        private UILabel label_Tuning;

        [SerializeField]
        private UILabel label_UnEquip;

        public void Initialize()
        {
            UIUtil.SetLabel(label_Tuning, ConstData.STRING_TEMPLATE_ID.EquipTuning);
            UIUtil.SetLabel(label_UnEquip, ConstData.STRING_TEMPLATE_ID.EquipUnEquip);
        }

        public void Apply(EquipUnit equipUnit)
        {
            this.SetActive((null != equipUnit) ? true : false);

            if (null != equipUnit)
            {
                SetEnchantButton(equipUnit);

                // Line breaks in the name are replaced with spaces to keep it on one line.
                UIUtil.SetLabel(label_Name, Manage.App.Utility.GetString(equipUnit.equipBase.nameID).Replace(System.Environment.NewLine, " "));
                UIUtil.SetLabel(label_Value, Manage.App.PlayerEquip.Utility.GetEquipValue(equipUnit.equipBase));
            }
        }

        /// <summary>
        /// Gear with maxExpPoint at or below zero shows "MAX" with the button disabled; otherwise
        /// the label reads evolve from 100% exp upward and enhance below, e.g. 100 gives evolve and
        /// 99 enhance.
        /// </summary>
        void SetEnchantButton(EquipUnit equipUnit)
        {
            if (equipUnit.equipBase.maxExpPoint <= 0)
            {
                UIUtil.SetLabel(label_Enchant, "MAX");
                UIUtil.SetButton(button_Enchant, false);
            }
            else
            {
                UIUtil.SetLabel(label_Enchant, (100 <= equipUnit.equipBase.expPrecent ? ConstData.STRING_TEMPLATE_ID.EnchancementEvovle : ConstData.STRING_TEMPLATE_ID.EnchancementEnchancement));
                UIUtil.SetButton(button_Enchant, true);
            }
        }
    }

    [System.Serializable]
    public class EmptyGroupUI : StateBaseUI
    {
        [SerializeField]
        private UILabel label_Name;
        [SerializeField]
        private UILabel label_buttonName;

        public void Initialize()
        {
            UIUtil.SetLabel(label_buttonName, ConstData.STRING_TEMPLATE_ID.EquipEmptyButton);
            UIUtil.SetLabel(label_Name, ConstData.STRING_TEMPLATE_ID.EquipNoEquip);
        }

        /// <summary>
        /// Shown exactly when the unit is null, the opposite of EquipGroupUI.
        /// </summary>
        public void Apply(EquipUnit equipUnit)
        {
            this.SetActive((null != equipUnit) ? false : true);
        }
    }
}
