/*
 * Shows one row of the survival user ranking list: rank badge, team symbol, team name and win
 * count from a RankerInfo. Apply runs four setters, each passing one field of the ranker to an
 * overload that writes one widget. The rank badge always receives the same value for min and max,
 * so it shows the single-rank label. The nested RankGroupUI matches the reward row's version
 * except that it has no "-" text for a rank of 0 or below.
 */
using UnityEngine;

// 서바이벌 랭킹 유닛 아이템 린스트.
public class SurvivalRankUserItemUI : UIBase
{
    [SerializeField]
    private RankGroupUI uiRankGroup;

    #region INS_COMPONENT
    [SerializeField]
    private Unit.TeamInfoUI teamInfo;

    [SerializeField]
    private UILabel userName;
    [SerializeField]
    private UILabel winCount;
    #endregion // INS_COMPONENT

    public override void Init()
    {
        base.Init();

        if (null != uiRankGroup)
            uiRankGroup.Init();
    }

    public void Apply(Survival.RankerInfo ranker)
    {
        SetRank(ranker);
        SetTeamInfo(ranker);
        SetUserName(ranker);
        SetWinCount(ranker);
    }

    #region INS_UI

    private void SetRank(Survival.RankerInfo ranker)
    {
        // Passes a single rank, so the badge hides its range label.
        SetRank(ranker.rank);
    }

    private void SetRank(int rank)
    {
        if (null != uiRankGroup)
            uiRankGroup.Apply(rank);
    }

    private void SetTeamInfo(Survival.RankerInfo ranker)
    {
        SetTeamInfo(ranker.teamID);
    }

    private void SetTeamInfo(int teamID)
    {
        if (null != teamInfo)
        {
            // The ranker's teamID goes through GetTeamIDFromTeamNO before the team symbol is
            // looked up at the 32 size.
            int outTeamID = Manage.Utility.GetTeamIDFromTeamNO(teamID);
            teamInfo.SetTeamSymbolFromTeamID(outTeamID, UnitEnum.TeamSymbol.Symbol_32);
        }
    }

    private void SetUserName(Survival.RankerInfo ranker)
    {
        SetUserName(ranker.teamName);
    }

    private void SetUserName(string name)
    {
        UIUtil.SetLabel(userName, name);
    }

    private void SetWinCount(Survival.RankerInfo ranker)
    {
        SetWinCount(ranker.winCount);
    }

    private void SetWinCount(int win)
    {
        // The win count is formatted through string 917107.
        UIUtil.SetLabel(winCount, Manage.Utility.GetStringFormat(917107, new object[] { win }));
    }
    #endregion // INS_UI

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
            // Through this row's Apply, min and max are always equal, so isRange is false.
            bool isRange = (min != max);
            SetActiveByRangeRank(isRange);

            SetRank(min);
            SetRankGroup(min, max);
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
            // Unlike the reward row, there is no "-" fallback here, so a rank of zero or below is
            // shown as its number.
            UIUtil.SetLabel(label_Rank, rankNo.ToString());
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
            // Same mapping as the reward row: for example, rank 15 falls through to colour-table
            // entry 8.
            if (3 == rank) return new UIColor(132, 68, 53);
            if (2 == rank) return ContentsColorTBL.GetColor(4);
            if (1 == rank) return new UIColor(170, 141, 83);

            return ContentsColorTBL.GetColor(8);
        }
        #endregion // UI
    }
    #endregion //InnerClass
}
