/*
 * Shows one row of the rank reward table: a rank badge and a row of reward items. Apply(int) looks
 * up reward data for a single rank in SurvivalRankRewardTBL and shows that rank alone.
 * Apply(SurvivalRankRewardData) shows the data's min-to-max range instead. Every Apply overload
 * feeds the data to RewardItemListUI, which hides all slots and then fills as many as it has for
 * the data's item units. RankGroupUI picks the label layout and background colour from the min
 * rank.
 */
using UnityEngine;


/// <summary>
/// Survival Rank 보상 아이템 유닛 UI
/// </summary>
public class SurvivalRankRewardItemUI : UIBase
{
    [SerializeField]
    private RankGroupUI uiRankGroup;
    [SerializeField]
    private RewardItemListUI uiRewardList;

    public override void Init()
    {
        base.Init();

        if(null != uiRankGroup)
            uiRankGroup.Init();

        if (null != uiRewardList)
            uiRewardList.Init();
    }

    public void Apply(int rankNo)
    {
        SurvivalRankRewardData svData = SurvivalRankRewardTBL.GetData(rankNo);
        // If the lookup yields null, the reward list falls back to its none-reward label.
        Apply(rankNo, svData);
    }

    public void Apply(int rankNo, SurvivalRankRewardData svData)
    {
        // Both groups must be assigned in the inspector, since only Init checks them for null.
        uiRankGroup.Apply(rankNo);
        uiRewardList.Apply(svData);
    }

    public void Apply(SurvivalRankRewardData svData)
    {
        uiRankGroup.Apply(svData);
        uiRewardList.Apply(svData);
    }

    #region InnerClass
    // RankGroupUI
    [System.Serializable]
    public class RankGroupUI
    {
        [SerializeField]
        private UILabel label_Rank;
        [SerializeField]
        private UILabel label_RankRange;
        [SerializeField]
        private UISprite sprite_RankBG;

        public void Init() { }

        public void Apply(int rank)
        {
            Apply(rank, rank);
        }

        public void Apply(int min, int max)
        {
            // Equal bounds show the single-rank label; different bounds show the range label. For
            // example, min 4 and max 10 show the range formatted with 4 and 10, while the
            // background comes from rank 4.
            bool isRange = (min != max);
            SetActiveByRangeRank(isRange);

            SetRank(min);
            SetRankGroup(min, max);
            // The background depends only on the lower bound, so a range starting at 1 gets the
            // rank-1 colour.
            SetRankBG(min);
        }

        public void Apply(SurvivalRankRewardData rewardData)
        {
            if (null != rewardData)
            {
                Apply(rewardData.min, rewardData.max);
            }
        }

        #region UI
        private void SetActiveByRangeRank(bool bActive)
        {
            UIUtil.SetActive(label_Rank, !bActive);
            UIUtil.SetActive(label_RankRange, bActive);
        }

        private void SetRank(int rankNo)
        {
            // A rank of 0 or below is shown as "-".
            string rankDesc = (rankNo <= 0) ? "-" : rankNo.ToString();
            UIUtil.SetLabel(label_Rank, rankDesc);
        }

        private void SetRankGroup(int minRank, int maxRank)
        {
            UIUtil.SetLabel(label_RankRange, Manage.Utility.GetStringFormat(917105, new object[] { minRank, maxRank }));
        }

        private void SetRankBG(int rankNo)
        {
            UIUtil.SetColor(sprite_RankBG, GetColorByRankBG(rankNo));
        }

        private UIColor GetColorByRankBG(int rank)
        {
            // Ranks 1 and 3 use fixed RGB values; rank 2 uses colour-table entry 4, and every
            // other rank uses entry 8.
            if (3 == rank) return new UIColor(132, 68, 53);
            if (2 == rank) return ContentsColorTBL.GetColor(4);
            if (1 == rank) return new UIColor(170, 141, 83);

            return ContentsColorTBL.GetColor(8);
        }
        #endregion // UI
    }

    // RewardItemUI
    [System.Serializable]
    public class RewardItemUI
    {
        [SerializeField]
        private UILabel label_ItemCount;
        [SerializeField]
        private Unit.ItemUnitUX uxRewardItem;

        public void Init()
        {
            if (uxRewardItem.goItemRoot != null)
                uxRewardItem.Init(new UIResc(AppResc.uiItemUnit42R), Singleton<ItemToolTip>.Inst);

            uxRewardItem.ActiveName(false);
        }

        // UI
        public void Apply(ItemUnit unit)
        {
            // An invalid unit hides the slot and returns before the count label is written.
            if (false == unit.isValid)
            {
                SetActive(false);
                return;
            }

            if (null != uxRewardItem.gcItemUnit)
                uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
            uxRewardItem.Apply(unit, false, false);
            UIUtil.SetLabel(label_ItemCount, Manage.Utility.GetStringFormat(917049, new object[] { unit.itemCount }));
        }

        public void SetActive(bool active)
        {
            // Only the item root is toggled, and only when it is assigned.
            if (uxRewardItem.goItemRoot)
                UIUtil.SetActive(uxRewardItem.goItemRoot , active);
        }
    }

    // RewardItemListUI
    [System.Serializable]
    public class RewardItemListUI
    {
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private RewardItemUI[]  items;

        [SerializeField]
        private UILabel label_NoneReward;

        public void Init()
        {
            if (null != items && 0 < items.Length)
            {
                foreach (RewardItemUI item in items)
                {
                    item.Init();
                }
            }
        }
        private void Reset()
        {
            if (null != items && 0 < items.Length)
            {
                foreach (RewardItemUI item in items)
                {
                    item.SetActive(false);
                }
            }
        }

        public void Apply(SurvivalRankRewardData data)
        {
            Reset();

            // A null data object or zero item units counts as no reward: the grid is hidden and
            // the none-reward label is filled.
            bool bValid = (null != data && 0 < data.itemUnits.count);
            SetRewardActive(bValid);
            if(false == bValid)
            {
                SetNoneRewardUI();
            }
            else
            {
                if (null != data && null != data.itemUnits)
                {
                    // Units beyond the slot count are ignored by SetRewardItem; with 4 units and 3
                    // slots, the fourth is skipped.
                    for (int i = 0; i < data.itemUnits.count; ++i)
                    {
                        SetRewardItem(i, data.itemUnits.At(i));
                    }

                    if (null != grid)
                        grid.Reposition();
                }
            }
        }

        #region UI
        private void SetRewardItem(int index, ItemUnit unit)
        {
            if (items.Length <= index)
                return;

            items[index].SetActive(true);
            items[index].Apply(unit);
        }

        private void SetRewardActive(bool isActive)
        {
            // The grid must be assigned, because its gameObject is read without a null check.
            UIUtil.SetActive(grid.gameObject, isActive);
            UIUtil.SetActive(label_NoneReward, !isActive);
        }

        private void SetNoneRewardUI()
        {
            UIUtil.SetLabel(label_NoneReward, Manage.Utility.GetString(917075));
        }

        #endregion // UI
    }
    #endregion // InnerClass
}
