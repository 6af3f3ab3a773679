/*
 * Fills the survival ranking panel with the player's rank and best win count plus a fixed number
 * of top-ranker rows, and forwards its two button clicks to optional callbacks. Init sets the six
 * fixed labels, and Apply may be called again with new rank info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurvivalMainRankUI : UIBase
{
    public Action onClickRankAdd;
    public Action onClickRankReward;

    [SerializeField] private Unit.StringUIs stringUIs;              //固定文言リンク

    [SerializeField] private UILabel label_Rank;
    [SerializeField] private UILabel label_BestWintCount;

    [SerializeField] private SurvivalRankerUI[] rankerUI;



    public override void Init()
    {
        base.Init();

        SetStaticUIs();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917015);
        Unit.StringUIs.SetLabel(stringUIs, 1, 917016);
        Unit.StringUIs.SetLabel(stringUIs, 2, 917017);
        Unit.StringUIs.SetLabel(stringUIs, 3, 917018);
        Unit.StringUIs.SetLabel(stringUIs, 4, 917019);
        Unit.StringUIs.SetLabel(stringUIs, 5, 917020);
    }

    public void Apply(Survival.RankInfo info) 
    {
        SetMyRankUI(info.rank, info.bestWinCount);
        SetRankerUI(info.lstRankerInfo);
    }

    private void SetMyRankUI(int rank, int bestWinCount) 
    {
        // A rank of zero or below has no placement and is shown as "-".
        UIUtil.SetLabel(label_Rank, (rank <= 0) ? "-" : rank.ToString());
        UIUtil.SetLabel(label_BestWintCount, Manage.Utility.GetStringFormat(917003, bestWinCount));
    }

    private void SetRankerUI(List<Survival.RankerInfo> lstInfo) 
    {
        // Sorts the caller's list in place, so the rank info keeps this order afterwards.
        lstInfo.Sort(Survival.RankerInfo.CompareByRank);
        for (int i = 0; i < rankerUI.Length; i++) 
        {
            // Rows beyond the list still get a number. With five rows and three rankers, rows four
            // and five show ranks 4 and 5 with a "-" name.
            if (lstInfo.Count <= i) 
            {
                rankerUI[i].Apply(i + 1, string.Empty);
            } 
            else 
            {
                rankerUI[i].Apply(lstInfo[i].rank, lstInfo[i].teamName);
            }
        }
    }

    public void OnClickRankAdd() 
    {
        if (null != onClickRankAdd) {
            onClickRankAdd();
        }
    }

    public void OnClickRankReward() 
    {
        if (null != onClickRankReward) {
            onClickRankReward();
        }
    }



    //--------------------------------------------------------------------------------
    [Serializable]
    public class SurvivalRankerUI
    {
        [SerializeField] private UISprite sprite_Rank;
        [SerializeField] private UILabel label_Rank;
        [SerializeField] private UILabel label_UserName;


        public void Apply(int rank, string userName) 
        {
            // Both null and empty names fall back to "-", and the rank badge colour follows the
            // rank.
            if (string.IsNullOrEmpty(userName)) {
                userName = "-";
            }

            UIUtil.SetColor(sprite_Rank, Manage.Utility.GetColorByRankBG(rank));
            UIUtil.SetLabel(label_Rank, rank);
            UIUtil.SetLabel(label_UserName, userName);
        }
    }
}
