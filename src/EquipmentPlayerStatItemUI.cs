/*
 * Shows one player stat row: the total stat, its base part (total minus what equipment adds), the
 * equipment bonus, two bars scaled against 150, and an optional arrow for how a candidate equip
 * would change the equipment bonus. Initialize stores the row index, and Apply must follow with a
 * player, since the stat shown is derived from that index and the player's pitcher flag on every
 * read. Apply fills the labels and bars, then hands the candidate equip to the nested CompareUI
 * through SetCompareUI.
 */
using UnityEngine;

public class EquipmentPlayerStatItemUI : UIBase
{
    [SerializeField]
    private UILabel label_Name;
    [SerializeField]
    private UILabel label_ToTalValue;
    [SerializeField]
    private UILabel label_BaseValue;
    [SerializeField]
    private UILabel label_AddValue;
    [SerializeField]
    private UIProgressBar baseProgressBar;
    [SerializeField]
    private UIProgressBar totalProgressBar;
    
    [SerializeField]
    private CompareUI uiCompare;

    public int idx { get; private set; }
    public PlayerBase playerBase { get; private set; }
    /// <summary>
    /// Recomputed on each read from idx and the player's pitcher flag; before Apply sets playerBase
    /// it yields PlayerAddStat.Max.
    /// </summary>
    public PlayerAddStat statType { get { return (playerBase != null) ? Manage.App.PlayerEquip.Utility.ConvertPlayerAddStatToIndex(idx, playerBase.isPitcher) : PlayerAddStat.Max; } }
    public AddStatType addStatType { get { return AddStatData.ConvertToPlayerAddStat(statType); } }
    public void Initialize(int idx)
    {
        this.idx = idx;
    }

    public void Apply(PlayerBase playerBase, EquipBase equipBase = null)
    {
        this.playerBase = playerBase;

        int value = playerBase.GetStat(statType);
        int equipValue = playerBase.equipStatus.Get(statType);
        // For example, a total of 80 with 12 from equipment gives a base of 68, shown as "(68 "
        // followed by a colored "+12)".
        int baseValue = value - equipValue;

        UIUtil.SetLabel(label_Name, Manage.Utility.GetAddStatName(statType));
        UIUtil.SetLabel(label_ToTalValue, value);
        UIUtil.SetLabel(label_BaseValue, string.Format("({0} ", baseValue));
        UIUtil.SetLabel(label_AddValue, string.Format("[{1}]+{0}[-])", equipValue,
            ContentsColorTBL.GetHaxColor(13)));

        if (null != baseProgressBar)
        {
            // Bars fill against a fixed 150, so a base of 75 gives 0.5.
            baseProgressBar.value = baseValue / 150f;
        }

        if (null != totalProgressBar)
        {
            totalProgressBar.value = value / 150f;
        }

        SetCompareUI(equipBase);
    }

    /// <summary>
    /// Works on a clone so the shown player keeps its real equipment; the difference between
    /// equipment bonuses, e.g. 12 before and 20 after, sends +8 to the arrow. With no candidate the
    /// arrow is hidden.
    /// </summary>
    void SetCompareUI(EquipBase changeEquip)
    {
        if(changeEquip == null)
        {
            uiCompare.Apply(0);
            return;
        }

        PlayerBase changePlayerBase = playerBase.Clone();
        if(changeEquip != null)
            changePlayerBase.OnEquip(changeEquip);

        int beforeValue = playerBase.equipStatus.Get(statType);
        int afterValue = changePlayerBase.equipStatus.Get(statType);
        uiCompare.Apply(afterValue - beforeValue);
    }

    /// <summary>
    /// Returns the row's base stat (total minus equipment part) for the row's own statType, or 0
    /// before Apply has set a player.
    /// </summary>
    public int GetPlayerBaseStat(PlayerAddStat type)
    {
        if(playerBase != null)
            return (playerBase.GetStat(statType) - playerBase.equipStatus.Get(statType));

        return 0;
    }

    [System.Serializable]
    public class CompareUI
    {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private UISprite sprite_Arrow;
        [SerializeField]
        private UILabel label_Value;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        /// <summary>
        /// Zero hides the arrow; a positive change shows a green unflipped arrow, a negative one a
        /// red arrow flipped both ways, and the label always shows the magnitude, so -5 reads as a
        /// red 5.
        /// </summary>
        public void Apply(int value)
        {
            if(0 == value)
            {
                this.SetActive(false);
                return;
            }

            this.SetActive(true);
            UIUtil.SetColor(sprite_Arrow, ContentsColorTBL.GetColor((0 < value) ? ContentsColorTBL.ColorData.EnchancementGreen : ContentsColorTBL.ColorData.EnchancementRed));
            sprite_Arrow.flip = (0 < value) ? UIBasicSprite.Flip.Nothing : UIBasicSprite.Flip.Both;

            UIUtil.SetColor(label_Value, ContentsColorTBL.GetColor((0 < value) ? ContentsColorTBL.ColorData.EnchancementGreen : ContentsColorTBL.ColorData.EnchancementRed));
            UIUtil.SetLabel(label_Value, Mathf.Abs(value));
        }
    }
}
