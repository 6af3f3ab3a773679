/*
 * Displays a selectable equipment card whose data comes from an EquipUnit; every exposed property
 * reads through that unit and falls back to null, 0 or false when it is absent. The selection
 * sprite is the shared visual state: Awake and Clear hide it, SetSelected sets it by comparing
 * item IDs, and the tooltip Show and Hide turn it on and off. Clicks report an item ID through
 * onClickEquipSelect only when the unit is valid. The nested FrontUI and BackUI hold the widgets
 * for the icon side and the stat side, mapping the equipment type to a slot sprite name and the
 * stat lists to text.
 */
using UnityEngine;
using System;
using System.Text;
using Unit;

public class EquipmentEquipInfoItemUI_New : UIBase, ItemUnitUI.ToolTip
{
    #region Properties

    /// <summary>
    /// The source for all properties below; each of them returns null, 0 or false while it is null.
    /// </summary>
    public EquipUnit equipUnit { get; private set; }
    public EquipBase equipBase { get { return (null != equipUnit) ? equipUnit.equipBase : null; } }
    public ItemUnitEx dataUnit { get { return (null != equipUnit) ? equipUnit.itemUnit : null; } }
    public PlayerEquipData eqData { get { return (null != equipUnit) ? equipUnit.equipData : null; } }
    public int itemID { get { return (null != equipUnit) ? equipUnit.itemID : 0; } }
    /// <summary>
    /// Requires a unit whose own isValid is set; it gates clicks and selection matching.
    /// </summary>
    public bool isValid { get { return (null != equipUnit) && equipUnit.isValid; } }

    #endregion



    #region Event Fields

    public Action<int> onClickEquipSelect;

    #endregion



    #region Fields

    [SerializeField]
    FrontUI frontUI;
    [SerializeField]
    BackUI backUI;

    [SerializeField]
    UISprite sprite_Selected;

    public int slotIndex;

    #endregion



    #region MonoBehaviour

    public void Awake()
    {
        Clear();
    }

    #endregion



    #region UIBase

    /// <summary>
    /// Hides only the selection sprite; Awake calls it so cards start unselected.
    /// </summary>
    public override void Clear()
    {
        UIUtil.SetActive(sprite_Selected, false);
    }

    /// <summary>
    /// Tooltip callbacks: the highlight is on while the tooltip shows, and Hide clears it whatever
    /// SetSelected had set.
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
    /// Resets the highlight only while dataUnit is null; otherwise the card is left as it is.
    /// </summary>
    public void Apply(EquipBase equipBase)
    {
        if (dataUnit == null)
        {
            Clear();
        }
    }

    /// <summary>
    /// Lights the sprite only when both sides hold equipment with equal item IDs; in every other
    /// case it goes off.
    /// </summary>
    public void SetSelected(EquipBase _eqBase)
    {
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
    /// The sound plays before the check, and the reported ID comes from dataUnit;
    /// OnClickEquipSelect uses itemID and plays no sound.
    /// </summary>
    public void OnClickItem()
    {
        Manage.AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (isValid)
        {
            if (null != onClickEquipSelect)
            {
                onClickEquipSelect(dataUnit.itemID);
            }
        }
    }

    #endregion



    #region InnerClass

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
        UILabel label_EquipName;

        [SerializeField]
        GameObject goEffectRoot;

        /// <summary>
        /// Expects a non-null equipBase, whose members are read directly; the slot sprite comes
        /// from the equipment type rather than from a slot index.
        /// </summary>
        public void Apply(EquipBase equipBase)
        {
            SetEquipIcon(new ItemUnitEx(equipBase.itemID));
            SetEquipGrade(equipBase.equipData);

            SetSlotIcon(equipBase.equipData);
        }

        void SetEquipIcon(ItemUnitEx itemUnit)
        {
            // Icon visibility follows itemUnit, which Apply always creates, so the icon is shown;
            // a non-positive ID sets a null texture.
            UIUtil.SetActive(texture_EquipIcon, (null != itemUnit) ? true : false);

            if ((null != itemUnit) && (null != texture_EquipIcon))
            {
                UIUtil.SetTexture(texture_EquipIcon, (0 < itemUnit.itemID) ? Manage.Utility.GetItemIcon(itemUnit.itemID) : null);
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

        void SetSlotIcon(PlayerEquipData equipData)
        {
            UIUtil.SetSprite(sprite_SlotIcon, GetSlotIconName(equipData));
        }

        string GetSlotIconName(int index, bool bPitcher)
        {
            switch (index)
            {
                case 0: return (bPitcher) ? "TM_ICON_001" : "TM_ICON_001";
                case 1: return (bPitcher) ? "TM_ICON_009" : "TM_ICON_004";
                case 2: return (bPitcher) ? "TM_ICON_010" : "TM_ICON_002";
                case 3: return (bPitcher) ? "TM_ICON_003" : "TM_ICON_003";
                case 4: return (bPitcher) ? "TM_ICON_005" : "TM_ICON_006";
                case 5: return (bPitcher) ? "TM_ICON_007" : "TM_ICON_007";
                default: break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Null data yields an empty sprite name.
        /// </summary>
        string GetSlotIconName(PlayerEquipData _eqBase)
        {
            if( null != _eqBase)
            {
                return GetSlotIconName(_eqBase.enum_EquipType);
            }

            return string.Empty;
        }

        /// <summary>
        /// Several types share a sprite: the three guard types map to one name and both batter
        /// gloves to another, while batter and pitcher goggles, spikes and necklaces share one name
        /// per kind. Types not listed fall through to an empty name.
        /// </summary>
        string GetSlotIconName(EquipType eqType)
        {
            switch (eqType)
            {
                case EquipType.Bat: return "TM_ICON_004"; //배트 
                case EquipType.BatterGoggles: return "TM_ICON_001"; //안경
                case EquipType.ElbowGuard: return "TM_ICON_006";// 보호구
                case EquipType.AnkleGuard: return "TM_ICON_006";// 보호구
                case EquipType.BatterGlove: return "TM_ICON_002"; //글러브
                case EquipType.BatterDefGlove: return "TM_ICON_002"; //글러브
                case EquipType.BatterSpikes: return "TM_ICON_007"; //스파이크
                case EquipType.BatterNecklace: return "TM_ICON_010"; //목걸이
                case EquipType.BatterGuard: return "TM_ICON_006";// 보호구
                case EquipType.PitcherGoggles: return "TM_ICON_001"; //안경 
                case EquipType.PitcherGlove: return "TM_ICON_003";// 글러브
                case EquipType.PitcherSpikes: return "TM_ICON_007"; //스파이크
                case EquipType.PitcherNecklace: return "TM_ICON_010"; //목걸이
                case EquipType.PitcherRosinbag: return "TM_ICON_005"; //송진
                case EquipType.PitcherBubblegum: return "TM_ICON_009"; //껌
            }

            return string.Empty;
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
        /// Null leaves the label untouched, so earlier text stays, and invalid equipment writes an
        /// empty string. Each valid stat becomes its name plus " +value", and stats are joined with
        /// " / ".
        /// </summary>
        void SetEquipStat(EquipBase equipBase)
        {
            if (null == equipBase)
            {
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
        /// Null also returns early and leaves the label unchanged. Equipment that is not tuned
        /// shows "-", and tuned equipment lists its valid tuning stats in the same format.
        /// </summary>
        void SetEquipTuningStat(EquipBase equipBase)
        {
            if (null == equipBase)
            {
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
