/*
 * Draws one equipment card with a front face for icon, grade and slot, and a back face listing
 * stats, and shows one face at a time. Apply stores the EquipBase, fills both faces, picks the
 * visible face with SetFlip and toggles the tuning effect. Initialize should run first, because
 * only it sets the slot sprite that an empty card shows. The selection sprite is set by
 * SetSelected and is also switched by the tooltip Show and Hide. Clicks report the item ID through
 * onClickEquipSelect only when the card holds valid equipment.
 */
using UnityEngine;
using System;
using System.Text;
using Unit;

public class EquipmentEquipInfoItemUI : UIBase, ItemUnitUI.ToolTip
{
    public EquipBase equipBase { get; private set; }
    /// <summary>
    /// Derived from equipBase: eqData is null and itemID is 0 when nothing is bound.
    /// </summary>
    public PlayerEquipData eqData { get { return (null != equipBase) ? equipBase.equipData : null; } }
    public int itemID { get { return (null != equipBase) ? equipBase.itemID : 0; } }

    /// <summary>
    /// False when nothing is bound, otherwise equipBase.isValid; clicks and selection matching
    /// depend on it.
    /// </summary>
    public bool isValid { get { return (null != equipBase) && equipBase.isValid; } }
    public Action<int> onClickEquipSelect;

    [SerializeField]
    FrontUI frontUI;
    [SerializeField]
    BackUI backUI;

    [SerializeField]
    UISprite sprite_Selected;
    [SerializeField]
    GameObject goEffTuning;

    /// <summary>
    /// True while the back face is showing; only SetFlip sets it.
    /// </summary>
    public bool isFlip { get; private set; }

    #region MonoBehaviour

    public void Awake()
    {
        Clear();
    }

    #endregion
    #region UIBase

    public override void Clear()
    {

    }

    /// <summary>
    /// Tooltip callbacks: the selection sprite is on while the tooltip shows, and Hide switches it
    /// off even if SetSelected had turned it on.
    /// </summary>
    public void Show(ItemUnit item, GameObject go, float showTime = Mathf.Infinity)
    {
        UIUtil.SetActive(sprite_Selected, true);
        ItemToolTip.Inst.Show(item, go, showTime);
    }
    public void Hide()
    {
        UIUtil.SetActive(sprite_Selected, false);
        ItemToolTip.Inst.Hide();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Initialize(int slotIdx, bool bPitcher)
    {
        // Sets the empty-slot sprite and hides the effect root; FrontUI.Apply later decides which
        // of the two is visible.
        frontUI.Initialize(slotIdx, bPitcher);
    }

    /// <param name="isBack">뒤집기</param>
    public void Apply(EquipUnit equipUnit, bool isBack = false)
    {
        // A null unit passes null on, which clears the card.
        Apply((null != equipUnit) ? equipUnit.equipBase : null, isBack);
    }
    public void Apply(EquipBase equipBase, bool isBack = false)
    {
        this.equipBase = equipBase;

        frontUI.Apply(equipBase);
        backUI.Apply(equipBase);
        SetFlip(isBack);
        SetEffectTuning();
    }

    public void SetSelected(EquipBase _eqBase)
    {
        // Highlights only when both sides hold equipment and the item IDs match. For example, a
        // card with ID 1203 lights up for an EquipBase with ID 1203 and turns off for any other ID
        // or for null.
        if (isValid && (null != _eqBase))
        {
            SetSelected(_eqBase.itemID == itemID);
        }
        else
        {
            SetSelected(false);
        }
    }

    public void SetSelected(bool bActive)
    {
        UIUtil.SetActive(sprite_Selected, bActive);
    }


    /// <param name="isFlip">true = Back</param>
    public void SetFlip(bool isFlip = false)
    {
        this.isFlip = isFlip;

        // One face root becomes active and the other inactive.
        frontUI.SetActive(!isFlip);
        backUI.SetActive(isFlip);
    }

    void SetEffectTuning()
    {
        // The effect shows only for bound equipment whose isTuning is set.
        UIUtil.SetActive(goEffTuning, (null != equipBase) ? equipBase.isTuning : false);
    }

    #endregion

    #region Event

    public void OnClickEquipSelect()
    {
        if (!isValid)
        {
            return;
        }


        if (null != onClickEquipSelect)
        {
            onClickEquipSelect(itemID);
        }
    }

    /// <summary>
    /// Plays the menu sound before the validity check, so an empty card still sounds but reports
    /// nothing; OnClickEquipSelect reports the same ID without the sound.
    /// </summary>
    public void OnClickItem()
    {
        Manage.AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (isValid)
        {
            if (null != onClickEquipSelect)
            {
                onClickEquipSelect(itemID);
            }
        }
    }



    #endregion

    #region InnerClass

    /// <summary>
    /// Base for both faces: wraps the root object whose active state SetFlip toggles.
    /// </summary>
    [Serializable]
    public class EquipItemBaseUI
    {
        [SerializeField]
        GameObject root;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }
    }

    [Serializable]
    public class FrontUI : EquipItemBaseUI
    {
        [SerializeField]
        UITexture texture_EquipIcon;
        [SerializeField]
        UISprite sprite_GradeIcon;
        [SerializeField]
        UISprite sprite_SlotIcon;
        [SerializeField]
        UILabel label_Exp;

        [SerializeField]
        GameObject goEffectRoot;

        public void Initialize(int slotIdx, bool bPitcher)
        {
            UIUtil.SetActive(goEffectRoot, false);

            UIUtil.SetActive(sprite_SlotIcon, true);
            SetSlotIcon(slotIdx, bPitcher);
        }

        /// <summary>
        /// With null, the icon and grade are hidden, the effect root is off and the slot icon is
        /// shown; with equipment, the reverse holds.
        /// </summary>
        public void Apply(EquipBase equipBase)
        {
            SetEquipIcon((null != equipBase) ? new ItemUnitEx(equipBase.itemID) : null);
            SetEquipGrade((null != equipBase) ? equipBase.equipData : null);

            UIUtil.SetActive(goEffectRoot, (null != equipBase) ? true : false);
            UIUtil.SetActive(sprite_SlotIcon, (null != equipBase) ? false : true);
        }

        void SetEquipIcon(ItemUnitEx itemUnit)
        {
            if (null != texture_EquipIcon)
            {
                UIUtil.SetActive(texture_EquipIcon, (null != itemUnit) ? true : false);
                // The texture is loaded only for a positive item ID; otherwise it is set to null.
                UIUtil.SetTexture(texture_EquipIcon, (null != itemUnit) && (0 < itemUnit.itemID) ?
                    Manage.Utility.GetItemIcon(itemUnit.itemID) : null);
            }
        }

        void SetEquipGrade(PlayerEquipData equipData)
        {
            if (null != sprite_GradeIcon)
            {
                UIUtil.SetActive(sprite_GradeIcon, (null != equipData) ? true : false);
                // A null grade source passes an empty icon name.
                Equip.Utility.SetEquipGrade(sprite_GradeIcon, (null != equipData) ? equipData.gradeIcon : string.Empty);
            }
        }

        void SetSlotIcon(int slotIdx, bool bPitcher)
        {
            UIUtil.SetSprite(sprite_SlotIcon, Manage.App.PlayerEquip.Utility.GetSlotIconName(slotIdx, bPitcher));
        }

        void SetExp(EquipBase equipBase)
        {
            if (null != label_Exp)
            {
                UIUtil.SetActive(label_Exp, (null != equipBase) ? true : false);
                UIUtil.SetLabel(label_Exp, (null != equipBase) ? equipBase.expPrecent : 0);
            }
        }
    }

    [Serializable]
    public class BackUI : EquipItemBaseUI
    {
        [SerializeField]
        UILabel label_EquipStat;
        [SerializeField]
        UILabel label_EquipTuningStat;

        public void Apply(EquipBase equipBase)
        {
            SetEquipStat(equipBase);
            SetEquipTuningStat(equipBase);
        }

        /// <summary>
        /// Null writes "-", and invalid equipment writes an empty label. Each valid stat is written
        /// as its name followed by " +value", and stats are joined with " / ", so two stats of 10
        /// and 5 read "Name +10 / Name +5".
        /// </summary>
        void SetEquipStat(EquipBase equipBase)
        {
            if (null == equipBase)
            {
                UIUtil.SetLabel(label_EquipStat, "-");
                return;
            }

            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Length = 0;

            if (equipBase.isValid)
            {
                foreach (var item in equipBase.equipData.addStat)
                {
                    if ((null != item) && item.isValid)
                    {
                        if (0 < strBuilder.Length)
                        {
                            strBuilder.Append(" / ");
                        }

                        strBuilder.Append(Manage.Utility.GetAddStatName(item.statType)).Append(string.Format(" +{0}", item.statValue));
                    }
                }
            }

            UIUtil.SetLabel(label_EquipStat, strBuilder.ToString());
        }

        /// <summary>
        /// Uses the same format for the tuning stats; equipment that is not tuned shows "-".
        /// </summary>
        void SetEquipTuningStat(EquipBase equipBase)
        {
            if (null == equipBase)
            {
                UIUtil.SetLabel(label_EquipTuningStat, "-");
                return;
            }

            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Length = 0;

            if (equipBase.isTuning)
            {
                foreach (var item in equipBase.tuningAddStat.listStat)
                {
                    if ((null != item) && item.isValid)
                    {
                        if (0 < strBuilder.Length)
                        {
                            strBuilder.Append(" / ");
                        }

                        strBuilder.Append(Manage.Utility.GetAddStatName(item.statType)).Append(string.Format(" +{0}", item.statValue));
                    }
                }
                UIUtil.SetLabel(label_EquipTuningStat, strBuilder.ToString());
            }
            else
            {
                UIUtil.SetLabel(label_EquipTuningStat, "-");
            }
        }
    }

    #endregion
}
