/*
 * Drives a box where the player picks a tuning number for one piece of equipment, previews its
 * materials, value range and cost, and requests the tuning through a callback. Open loads the box,
 * then Apply stores the equipment in the shared SetInfo, which clamps the tuning number and looks
 * up the table rows. The target group and the material group then render from that SetInfo. The
 * prev/next buttons and material icon clicks change SetInfo, redraw only the material group, and
 * SetEnableButton recomputes which buttons are usable. After a tuning, PlayEffect plays the
 * animation behind a waiting blocker and re-applies the updated equipment when the animation
 * reports its end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipTuningBoxUI : UIBase
{
    /// <summary>
    /// Selection state shared by all sub-panels: the equipment, the tuning number clamped to the
    /// table's range, the chosen material icon, and the table rows looked up for them.
    /// </summary>
    public class SetInfo
    {
        public SetInfo()
        {
            // The range comes from the tuning table's limits. With selTuningID still 0 and no
            // equipment, SetTuningID clamps it into range and leaves tuningData null.
            tuningMinNo = EquipTuningTBL.minNo;
            tuningMaxNo = EquipTuningTBL.maxNo;
            SetTuningID(selTuningID);
        }

        /// <summary> 연성 대상 장비 </summary>
        public EquipBase equipBase { get; private set; }

        /// <summary> 선택된 연성 번호 </summary>
        public int selTuningID { get; private set; }

        /// <summary> 선하된 연성 재료 아이템 인덱스 </summary>
        public int selIconIndex { get; private set; }

        /// <summary> 선택된 연성 정보 </summary>
        public EquipTuningData tuningData { get; private set; }

        /// <summary> 연성 번호 최소값 </summary>
        public int tuningMinNo { get; private set; }
        /// <summary> 연성 번호 최대값 </summary>
        public int tuningMaxNo { get; private set; }

        /// <summary>
        /// Material entry under the selected icon; falls back to a default ItemUnit while no tuning
        /// row is loaded.
        /// </summary>
        public ItemUnit selItemUnit
        {
            get { return tuningData != null ? tuningData.itemUnits.At(selIconIndex) : new ItemUnit(); }
        }

        /// <summary>  연성 옵션 수치값 정보 </summary>
        public EquipTuningValueData tuningValueData { get; private set; }

        /// <summary>
        /// Both rows are needed; TuningMaterialGroupUI.Apply skips all drawing when this is false,
        /// leaving the previous display in place.
        /// </summary>
        public bool isValid
        {
            get
            {
                return tuningData != null && tuningValueData != null;
            }
        }

        /// <summary>
        /// A positive earlier selection is kept, so switching equipment keeps the chosen number but
        /// re-fetches the rows for the new equipment's type; otherwise the table minimum is used.
        /// </summary>
        public void SetEquipBase(EquipBase eqBase)
        {
            equipBase = eqBase;
            int tuningID = (0 < selTuningID) ? selTuningID : tuningMinNo;
            SetTuningID(tuningID);
        }

        /// <summary>
        /// Clamps the number, then loads the tuning row by number and equipment type, and the value
        /// row by number alone. The icon index is reset to 0 only when it no longer fits the new
        /// row (e.g. index 3 against a row of Count 2); with no row it is kept.
        /// </summary>
        public void SetTuningID(int selID)
        {
            selTuningID = SetCalcTuningID(selID);

            tuningData = equipBase != null ? EquipTuningTBL.GetData(selTuningID, equipBase.equipType) : null;
            tuningValueData = EquipTuningValueTBL.GetData(selTuningID);

            if (tuningData != null && tuningData.Count <= selIconIndex)
            {
                selIconIndex = 0;
            }
        }

        /// <summary>
        /// Clamps into [tuningMinNo, tuningMaxNo]; with 1 and 5, an input of 0 gives 1, 7 gives 5
        /// and 3 stays 3. The upper check runs last, so it decides if the limits are ever crossed.
        /// </summary>
        private int SetCalcTuningID(int tuningID)
        {
            int id = tuningID;
            if (tuningID < tuningMinNo)
            {
                id = tuningMinNo;
            }
            if (tuningMaxNo < tuningID)
            {
                id = tuningMaxNo;
            }
            return id;
        }

        /// <summary>
        /// No range check here; only the next SetTuningID resets an index that no longer fits.
        /// </summary>
        public void SetIconIndex(int index)
        {
            selIconIndex = index;
        }
    }

    /// <summary>
    /// Header panel showing the equipment name plus its current state and its preview after tuning.
    /// </summary>
    [Serializable]
    public class TuningTargetGroupUI
    {
        [SerializeField] private UILabel label_EquipName;

        [SerializeField] private TargetEquipInfoUI uiCurrEquipInfo;
        [SerializeField] private TargetEquipInfoUI uiNextEquipInfo;

        public void Init()
        {
            if (uiCurrEquipInfo != null)
            {
                uiCurrEquipInfo.Init();
            }
            if (uiNextEquipInfo != null)
            {
                uiNextEquipInfo.Init();
            }
        }

        /// <summary>
        /// All three views render the same EquipBase; the name lookup reads its itemID directly,
        /// while the icon and stat setters skip a null equipment.
        /// </summary>
        public void Apply(EquipBase eqBase)
        {
            SetEquipName(eqBase);

            SetCurrEquip(eqBase);
            SetNextEquip(eqBase);
        }

        private void SetEquipName(EquipBase eqBase)
        {
            UIUtil.SetLabel(label_EquipName, Manage.Utility.GetItemName(eqBase.itemID, 0, true));
        }

        private void SetCurrEquip(EquipBase eqBase)
        {
            if (uiCurrEquipInfo != null)
            {
                uiCurrEquipInfo.ApplyCurrEquip(eqBase);
            }
        }

        private void SetNextEquip(EquipBase eqBase)
        {
            if (uiNextEquipInfo != null)
            {
                uiNextEquipInfo.ApplyNextEquip(eqBase);
            }
        }
    }

    /// <summary>
    /// One equipment card: icon, grade, base stat, tuning stats and a tuning effect object.
    /// </summary>
    [Serializable]
    public class TargetEquipInfoUI
    {
        [SerializeField] private UITexture      texture_EquipIcon;
        [SerializeField] private UISprite       sprite_GradeIcon;
        [SerializeField] private UILabel        label_DefaultStat;
        [SerializeField] private UILabel        label_TuningStat;
        [SerializeField] private GameObject     goEffTuning;

        public void Init()
        {
        }

        /// <summary>
        /// Order matters: SetDefaultStat also writes the base stat into label_TuningStat, and
        /// SetTuningStat then overwrites it with the tuning list.
        /// </summary>
        public void ApplyCurrEquip(EquipBase eqBase)
        {
            SetEquipIcon(eqBase);
            SetGradeIcon(eqBase);
            SetDefaultStat(eqBase);
            SetTuningStat(eqBase);
            SetEffectTuning(eqBase);
        }

        /// <summary>
        /// Preview card: same icon, grade and base stat, but the effect is always shown and the
        /// tuning label gets a fixed text instead of actual tuning stats.
        /// </summary>
        public void ApplyNextEquip(EquipBase eqBase)
        {
            SetEquipIcon(eqBase);
            SetGradeIcon(eqBase);
            SetDefaultStat(eqBase);
            UIUtil.SetActive(goEffTuning, true);
            UIUtil.SetLabel(label_TuningStat, 932505);
        }

        private void SetEquipIcon(EquipBase eqBase)
        {
            if (eqBase != null && eqBase.itemData != null)
            {
                UIUtil.SetTexture(texture_EquipIcon, Manage.Utility.GetItemIcon(eqBase.itemID));
            }
        }

        private void SetGradeIcon(EquipBase eqBase)
        {
            if (eqBase != null && eqBase.itemData != null)
            {
                Equip.Utility.SetEquipGrade(sprite_GradeIcon, Manage.Utility.GetEquipGradeIconName(eqBase.itemData));
            }
        }

        /// <summary>
        /// Shows only the first addStat entry as "name +value", written to both labels.
        /// </summary>
        private void SetDefaultStat(EquipBase eqBase)
        {
            if (eqBase != null && eqBase.equipData != null)
            {
                string statText = string.Format("{0} +{1}",
                    Manage.Utility.GetAddStatName(eqBase.equipData.addStat[0].statType),
                    eqBase.equipData.addStat[0].statValue);

                UIUtil.SetLabel(label_DefaultStat, statText);
                UIUtil.SetLabel(label_TuningStat, statText);
            }
        }

        /// <summary>
        /// Joins each valid tuning stat as "name +value" with commas, so two valid stats give "A
        /// +3, B +5". When none is valid or the equipment is null, the text from GetString(932512)
        /// is shown instead.
        /// </summary>
        private void SetTuningStat(EquipBase eqBase)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Length = 0;

            int validCount = 0;
            if (eqBase != null)
            {
                foreach (var v in eqBase.tuningAddStat.listStat)
                {
                    if (v.isValid)
                    {
                        if (0 < validCount)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(string.Format("{0} +{1}",
                            Manage.Utility.GetAddStatName(v.statType),
                            v.statValue));
                        ++validCount;
                    }
                }
            }
            
            if (validCount <= 0)
            {
                sb.Append(Manage.Utility.GetString(932512));
            }

            UIUtil.SetLabel(label_TuningStat, sb.ToString());
        }

        /// <summary>
        /// The effect object is visible only for equipment flagged isTuning.
        /// </summary>
        private void SetEffectTuning(EquipBase equipBase)
        {
            UIUtil.SetActive(goEffTuning, equipBase != null ? equipBase.isTuning : false);
        }
    }

    /// <summary>
    /// Panel showing the selected tuning row's materials as pooled icons, together with the row
    /// name, the selected material's description, the value range, the cost and an event marker.
    /// </summary>
    [Serializable]
    public class TuningMaterialGroupUI
    {
        /// <summary>
        /// Raised with the clicked icon's index; the owning box assigns it in Init.
        /// </summary>
        public System.Action<int>           onClickIcon;

        [SerializeField] private GameObject root;

        [SerializeField] private TuningEventInfoUI  uiEventInfo;
        [SerializeField] private UILabel    label_TuningName;
        [SerializeField] private TuningMaterialDescUI uiMaterialDesc;

        [SerializeField] private UIGrid     uiGrid;
        [SerializeField] private GameObject goPrefabs;

        [SerializeField] private UILabel    label_ProbDesc;
        [SerializeField] private UILabel    label_ProbValue;

        [SerializeField] private UISprite   sprite_CostIcon;
        [SerializeField] private UILabel    label_CostValue;

        /// <summary>
        /// Icons currently in the grid, added in item-unit order.
        /// </summary>
        public List<EquipMaterialIconUI> lstMaterialIcons { get; private set; }
        public GameObjectPool goPool { get; private set; }

        /// <summary>
        /// Must run before Apply, since it creates the icon list. The pool is built only while
        /// null, so it survives later Init calls.
        /// </summary>
        public void Init()
        {
            SetStaticUI();

            lstMaterialIcons = new List<EquipMaterialIconUI>();

            if (null == goPool)
            {
                goPool = GameObjectPool.MakeComponent(root, goPrefabs, 3, 3);
            }

            if (uiEventInfo != null)
            {
                uiEventInfo.Init();
            }
        }

        /// <summary>
        /// Drops the icon list; ClearPool recreates it, so a later Apply still works.
        /// </summary>
        public void Clear()
        {
            if (lstMaterialIcons != null)
            {
                lstMaterialIcons.Clear();
                lstMaterialIcons = null;
            }
        }

        /// <summary>
        /// Redraws the whole panel each time, including rebuilding the icon grid; this also happens
        /// on every icon click.
        /// </summary>
        public void Apply(EquipTuningBoxUI.SetInfo setInfo)
        {
            if (setInfo.isValid)
            {
                SetTuningName(setInfo.tuningData);
                SetMaterialList(setInfo.tuningData.itemUnits);
                SetMaterialDesc(setInfo.selItemUnit);
                SetPreviewValue(setInfo.tuningValueData);
                SetCostInfo(setInfo.tuningData);
                SetSelected(setInfo.selIconIndex);
                uiEventInfo.Apply(setInfo.tuningData);
            }
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(label_ProbDesc, 932501);
        }

        /// <summary>
        /// Returns pooled children under the grid, asks for a reposition only when something was
        /// removed, and leaves an empty, non-null icon list.
        /// </summary>
        private void ClearPool()
        {
            if (goPool.Remove(uiGrid.gameObject))
            {
                uiGrid.repositionNow = true;
            }

            if (lstMaterialIcons == null)
            {
                lstMaterialIcons = new List<EquipMaterialIconUI>();
            }
            lstMaterialIcons.Clear();
        }

        private void SetTuningName(EquipTuningData tuningData)
        {
            if (tuningData != null)
            {
                UIUtil.SetLabel(label_TuningName, tuningData.stringID);
            }
        }

        /// <summary>
        /// Creates one pooled icon per item unit, gives each its index, and routes its click to
        /// OnSelected. The final Reposition runs even for an empty list, so the grid is laid out
        /// after clearing.
        /// </summary>
        private void SetMaterialList(ItemUnits itemUnits)
        {
            ClearPool();

            if (itemUnits != null && 0 < itemUnits.count)
            {
                for (int index = 0; index < itemUnits.count; ++index)
                {
                    GameObject goChild = goPool.AddChild(uiGrid.gameObject);

                    if (null != goChild)
                    {
                        EquipMaterialIconUI iconUI = goChild.GetComponent<EquipMaterialIconUI>();
                        if (null != iconUI)
                        {
                            iconUI.Init();
                            iconUI.Apply(index, itemUnits.At(index));
                            iconUI.onClick = OnSelected;
                            lstMaterialIcons.Add(iconUI);

                            uiGrid.Reposition();
                        }
                    }
                }
            }
            uiGrid.Reposition();
        }

        private void SetMaterialDesc(ItemUnit itemUnit)
        {
            if (uiMaterialDesc != null)
            {
                uiMaterialDesc.Apply(itemUnit);
            }
        }

        /// <summary>
        /// With valid data, the label shows min and max in one of two formats chosen by isEqurls;
        /// otherwise it shows a fixed fallback text.
        /// </summary>
        private void SetPreviewValue(EquipTuningValueData tuningValueData)
        {
            if (tuningValueData != null && tuningValueData.isValid)
            {
                UIUtil.SetLabel(label_ProbValue,
                    Manage.Utility.GetStringFormat(tuningValueData.isEqurls ? 932502 : 932503,
                        tuningValueData.min,
                        tuningValueData.max));
            }
            else
            {
                UIUtil.SetLabel(label_ProbValue, 932504);
            }
        }

        /// <summary>
        /// Every icon receives the selected index and decides for itself whether it is the selected
        /// one.
        /// </summary>
        private void SetSelected(int iconIndex)
        {
            foreach(var v in lstMaterialIcons)
            {
                v.SetSelected(iconIndex);
            }
        }

        private void SetCostInfo(EquipTuningData tuningData)
        {
            if (tuningData != null)
            {
                UIUtil.SetSprite(sprite_CostIcon, GetCostIcon(tuningData.costType));
                UIUtil.SetLabel(label_CostValue, Manage.Utility.GetMoneyText(tuningData.needCostValue, false));
            }
        }

        /// <summary>
        /// Maps the currency to a sprite name; any other currency gives "-".
        /// </summary>
        private string GetCostIcon(E_GAME_MONEY costType)
        {
            switch(costType)
            {
                case E_GAME_MONEY.eGM_POINT:            return "CASH_GOLD_001";
                case E_GAME_MONEY.eGM_CASH:             return "CASH_GOLD_002";
                case E_GAME_MONEY.eGM_MILEAGE:          return "CASH_GOLD_003";
            }
            return "-";
        }

        /// <summary>
        /// Forwards icon clicks to the owner when a listener is set.
        /// </summary>
        private void OnSelected(int iconIndex)
        {
            if (onClickIcon != null)
            {
                onClickIcon(iconIndex);
            }
        }
    }

    /// <summary>
    /// Shows the name and description of one material from the item table; an invalid unit or a
    /// missing table row leaves the labels unchanged.
    /// </summary>
    [Serializable]
    public class TuningMaterialDescUI
    {
        [SerializeField] private UILabel    label_ItemName;
        [SerializeField] private UILabel    label_ItemDesc;

        public void Apply(EquipMaterialIconUI icon)
        {
            if (null != icon)
            {
                Apply(icon.unitData);
            }
        }

        public void Apply(ItemUnit itemUnit)
        {
            if (itemUnit.isValid)
            {
                ItemTBLData itemData = ItemTBL.GetData(itemUnit.itemID);
                if (itemData != null)
                {
                    UIUtil.SetLabel(label_ItemName, itemData.itemName);
                    UIUtil.SetLabel(label_ItemDesc, itemData.itemDesc);
                }
            }
        }
    }

    /// <summary>
    /// Marker shown only for tuning rows flagged isEvent; hidden after Init.
    /// </summary>
    [Serializable]
    public class TuningEventInfoUI
    {
        [SerializeField] private GameObject root;
        [SerializeField] private UILabel label_EventDesc;

        public void Init()
        {
            UIUtil.SetLabel(label_EventDesc, 932513);
            Reset();
        }

        public void Reset()
        {
            SetActive(false);
        }

        public void Apply(EquipTuningData data)
        {
            SetActive(data != null && data.isEvent);
        }

        private void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }
    }

    /// <summary>
    /// Called with the equipment's uniqueID and the selected tuning number when the player
    /// confirms.
    /// </summary>
    public Action<int, int>     onEquipTuning;
    public Action               onEndEffect;

    [SerializeField] private TuningTargetGroupUI uiTargetGroup;
    [SerializeField] private TuningMaterialGroupUI uiMaterialGroup;

    [SerializeField] private Animation ani_TuningEffect;
    [SerializeField] private EffectAniCheck aniCheck;

    [SerializeField] private UIButton button_PrevMaterial;
    [SerializeField] private UIButton button_NextMaterial;
    [SerializeField] private UIButton button_TuningOk;
    [SerializeField] private GameObject effTuningOk;

    /// <summary>
    /// Shown while the tuning animation runs; Shuts does not close the box while it is active.
    /// </summary>
    [SerializeField] private GameObject goWaiting;
    /// <summary>
    /// Selection state read and changed by all the handlers below.
    /// </summary>
    public SetInfo setInfo = new SetInfo();

    /// <summary>
    /// Wires the material panel's icon clicks back to this box, then sets the fixed labels.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (uiTargetGroup != null)
        {
            uiTargetGroup.Init();
        }
        if (uiMaterialGroup != null)
        {
            uiMaterialGroup.Init();
            uiMaterialGroup.onClickIcon = OnClickMaterialIcon;
        }

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closes only when goWaiting exists and is hidden, so the box stays open during the tuning
    /// animation; returns true in every case.
    /// </summary>
    public override bool Shuts()
    {
        if (null != goWaiting && false == goWaiting.activeSelf)
        {
            OnClose();
        }
        return true;
    }

    private void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        SetActive(false);
    }

    /// <summary>
    /// Hides the waiting object and stores the equipment in setInfo, which re-clamps the number and
    /// reloads the rows, then redraws both groups and the buttons.
    /// </summary>
    public void Apply(EquipBase eqBase)
    {
        SetActiveWaiting(false);

        setInfo.SetEquipBase(eqBase);

        SetTargetGroup();
        SetMaterialGroup();

        SetEnableButton();
    }

    /// <summary>
    /// Clears earlier end events and registers one that calls onFinish, re-applies the updated
    /// equipment and hides the waiting object. The waiting object is shown only when aniCheck
    /// exists; the animation and sound play regardless.
    /// </summary>
    public void OnPlayEffect(EquipBase eqBase, Action onFinish)
    {
        if(null != aniCheck)
        {
            aniCheck.RemoveEventAll();
            aniCheck.AddEvent(new EventDelegate(() =>
            {
                onFinish();

                Apply(eqBase);

                SetActiveWaiting(false);
            }));

            UIUtil.SetActive(goWaiting, true);
        }

        if(null != ani_TuningEffect)
        {
            ani_TuningEffect.enabled = true;
            ani_TuningEffect.Play();
            AppSound.PlayUISound(UIEffectSound.PlayerEquip_Tuning, true);
        }
        
    }

    private void SetActiveWaiting(bool active)
    {
        UIUtil.SetActive(goWaiting, active);
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_TuningTargetTitle", 932506);
        UIUtil.SetLabel(transform, "Label_TuningTargetDesc",  932507);
        UIUtil.SetLabel(transform, "Label_TuningDetailDesc",  932508);

        UIUtil.SetLabel(transform, "Label_TuningOkName",      932510);
        UIUtil.SetLabel(transform, "Label_CancelName",        932511);
    }

    private void SetTargetGroup()
    {
        if (uiTargetGroup != null)
        {
            uiTargetGroup.Apply(setInfo.equipBase);
        }
    }

    private void SetMaterialGroup()
    {
        if (uiMaterialGroup != null)
        {
            uiMaterialGroup.Apply(setInfo);
        }
    }

    /// <summary>
    /// Prev is enabled only above the minimum and next only below the maximum; with min 1, max 5
    /// and 1 selected, prev is off and next is on. Confirm and its effect follow
    /// Equip.Utility.IsValidByEquipTuning on the tuning row.
    /// </summary>
    private void SetEnableButton()
    {
        UIUtil.SetButton(button_PrevMaterial, setInfo.tuningMinNo < setInfo.selTuningID);
        UIUtil.SetButton(button_NextMaterial, setInfo.selTuningID < setInfo.tuningMaxNo);

        bool isValid = Equip.Utility.IsValidByEquipTuning(setInfo.tuningData);
        UIUtil.SetButton(button_TuningOk, isValid);
        UIUtil.SetActive(effTuningOk, isValid);
    }

    public void OnClickClose()
    {
        OnClose();
    }

    /// <summary>
    /// Only reports the choice through onEquipTuning; it reads setInfo.equipBase.uniqueID, so Apply
    /// must have run with an equipment.
    /// </summary>
    public void OnClickTuningOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onEquipTuning != null)
        {
            onEquipTuning(setInfo.equipBase.uniqueID, setInfo.selTuningID);
        }
    }

    /// <summary>
    /// SetTuningID clamps, so stepping below the minimum stays at the minimum. Only the material
    /// group and buttons change, because the target group depends on the equipment alone.
    /// </summary>
    public void OnClickPrevTuningMaterial()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        setInfo.SetTuningID(setInfo.selTuningID - 1);
        SetMaterialGroup();

        SetEnableButton();
    }

    /// <summary>
    /// Mirror of the previous handler, clamped at the maximum.
    /// </summary>
    public void OnClickNextTuningMaterial()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        setInfo.SetTuningID(setInfo.selTuningID + 1);
        SetMaterialGroup();
        
        SetEnableButton();
    }

    /// <summary>
    /// Only the icon changes, so the tuning number, buttons and target group stay as they are.
    /// </summary>
    private void OnClickMaterialIcon(int iconIndex)
    {
        setInfo.SetIconIndex(iconIndex);
        uiMaterialGroup.Apply(setInfo);
    }

    /// <summary>
    /// Activates or loads the box, applies the equipment, then stores the callback; returns
    /// whatever ActiveUI gave, null included.
    /// </summary>
    public static EquipTuningBoxUI Open(EquipBase data, Action<int, int> onEquipTuning)
    {
        EquipTuningBoxUI ui = MainUI.ActiveUI<EquipTuningBoxUI>(UI.EquipTuningBoxUI, new UIResc("BoxUI/EquipItemUpgradeBox/EquipTuningBoxUI"), true, false);
        if (ui != null)
        {
            ui.Apply(data);
            ui.onEquipTuning = onEquipTuning;
        }
        return ui;
    }

    /// <summary>
    /// Returns silently unless the box is active and found, in which case the caller's
    /// onFinishEffect is never run.
    /// </summary>
    public static void PlayEffect(EquipBase data, Action onFinishEffect)
    {
        if (false == MainUI.IsActiveUI(UI.EquipTuningBoxUI))
        {
            return;
        }

        EquipTuningBoxUI ui = MainUI.GetUI<EquipTuningBoxUI>(UI.EquipTuningBoxUI);
        if(null == ui)
        {
            return;
        }

        ui.OnPlayEffect(data, onFinishEffect);
    }
}
