/*
 * Shows the outcome of a tuning as two equipment views, one before and one after. Open loads or
 * activates the box and passes both equipments to Apply, which hands each to its EquipBaseUI.
 * Closing by any route plays the cancel sound and hides the box. The nested TargetEquipInfoUI
 * repeats the card rendering used in the tuning box.
 */
using System;
using UnityEngine;

public class EquipTuningResultBoxUI : UIBase
{
    /// <summary>
    /// Equipment card with icon, grade, first base stat, tuning stats and a tuning effect object,
    /// drawn the same way as the tuning box's card.
    /// </summary>
    [Serializable]
    public class TargetEquipInfoUI
    {
        [SerializeField] private UILabel label_EquipName;
        [SerializeField] private UILabel label_EquipDesc;

        [SerializeField] private UITexture texture_EquipIcon;
        [SerializeField] private UISprite sprite_GradeIcon;
        [SerializeField] private UILabel label_DefaultStat;
        [SerializeField] private UILabel label_TuningStat;
        [SerializeField] private GameObject goEffTuning;

        public void Init()
        {
        }

        /// <summary>
        /// SetTuningStat must follow SetDefaultStat, because the latter also writes the base stat
        /// into label_TuningStat.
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
        /// Preview form: the effect is always on and the tuning label shows a fixed text.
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
        /// Comma-joins each valid tuning stat, e.g. "A +3, B +5"; with none valid, or no equipment,
        /// it falls back to GetString(932512).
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

        private void SetEffectTuning(EquipBase equipBase)
        {
            UIUtil.SetActive(goEffTuning, equipBase != null ? equipBase.isTuning : false);
        }
    }

    /// <summary>
    /// Before and after views of the result; both must be assigned, since Apply calls them
    /// directly.
    /// </summary>
    [SerializeField] private EquipBaseUI uiPrevEquipInfo;
    [SerializeField] private EquipBaseUI uiCurrEquipInfo;

    public override void Init()
    {
        base.Init();
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Unlike the tuning box, there is no waiting check: closing always proceeds and true is
    /// returned.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        SetActive(false);
    }

    public void Apply(EquipBase prevBase, EquipBase currBase)
    {
        uiPrevEquipInfo.Apply(prevBase);
        uiCurrEquipInfo.Apply(currBase);
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_Ok", 900951);
        UIUtil.SetLabel(transform, "LabelGx_Title", 932522);
    }

    /// <summary>
    /// Applies both equipments right after activation and returns the box, or null when activation
    /// gives none.
    /// </summary>
    public static EquipTuningResultBoxUI Open(EquipBase prevBase, EquipBase currBase)
    {
        EquipTuningResultBoxUI ui = MainUI.ActiveUI<EquipTuningResultBoxUI>(UI.EquipTuningResultBoxUI, new UIResc("BoxUI/EquipTuningResultBoxUI"), true, false);
        if (ui != null)
        {
            ui.Apply(prevBase, currBase);
        }
        return ui;
    }
}
