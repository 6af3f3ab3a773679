/*
 * Shows the player's own rank, score and the reward for that rank. ApplyUserInfo reads the
 * manager's own rank record and stops if it is null. Otherwise it sets the rank and score labels
 * and looks the reward up in the weekly reward table. Item slots are set up once in Init with the
 * shared item tooltip.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;

// 사용자 정보 영역 ( 랭킹 /점수 / 아이템 보상 )
public class HomerunUserInfoUI : UIBase
{
    // 타이틀 정보
    [SerializeField] private UILabel label_Title = null;
    [SerializeField] private UILabel label_UserRankTitle = null;
    [SerializeField] private UILabel label_UserRankValue = null;
    [SerializeField] private UILabel label_UserScoreTitle = null;
    [SerializeField] private UILabel label_UserScoreValue = null;

    [SerializeField] private UILabel label_RewardEmptyDesc = null;

    /// <summary>
    /// Filled in the order gold, first item, second item, empty. Any slot index at or beyond the
    /// array length is skipped, and slots past the fourth are not touched.
    /// </summary>
    [SerializeField] private ItemUnitUX[] uxItemUnits = null;

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        // data from table
        UIUtil.SetLabel(label_Title, 914008);
        UIUtil.SetLabel(label_UserRankTitle, 914007);
        UIUtil.SetLabel(label_UserScoreTitle, 914006);
        UIUtil.SetLabel(label_RewardEmptyDesc, 914011);

        // Each slot gets the 64-size item unit resource and the shared tooltip before any Apply.
        for (int i = 0; i < uxItemUnits.Length; ++i)
            uxItemUnits[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
    }
        
    public void ApplyUserInfo(HomerunManager hMgr)
    {
        Homerun.RankRecordInfo myRankInfo = hMgr.GetMyRankInfo();
        if (myRankInfo == null)
            return;

        SetUserRankInfo(myRankInfo);
        SetUserScoreInfo(myRankInfo);

        SetRewardItemInfo(myRankInfo);
    }
    
    private void SetUserRankInfo(Homerun.RankRecordInfo info)
    {
        UIUtil.SetLabel(label_UserRankValue, Manage.Utility.GetStringFormat(900414, info.rank));
    }

    private void SetUserScoreInfo(Homerun.RankRecordInfo info)
    {
        UIUtil.SetLabel(label_UserScoreValue, Manage.Utility.GetMoneyText(info.value));               
    }

    private void SetRewardItemInfo(Homerun.RankRecordInfo info)
    {
        // A null table leaves the labels and slots as they were.
        List<HomerunWeeklyResultRewardData> lstRward = HomerunWeeklyResultRewardTBL.GetRewardItemDataList();
        if (lstRward != null)
        {
            bool bEmptyReward = true;
            foreach (var item in lstRward)
            {
                // The range is inclusive at both ends, and the break keeps the first matching row:
                // rank 7 matches a 4–10 row.
                if (item.rankingMIN <= info.rank && item.rankingMAX >= info.rank)
                {
                    //일단 보상이 없으니 비어있는 아이템 처리
                    ItemUnit emptyItemUnit = new ItemUnit();

                    // Gold uses the default gold item ID with the row's money amount.
                    ItemUnit rewardMoney = new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), item.rewardMoney);
                    ItemUnit rewardItem_0 = new ItemUnit(item.rewardItem, item.rewardItem_Value);
                    ItemUnit rewardItem_1 = new ItemUnit(item.rewardItem2, item.rewardItem2_Value);


                    if (0 < uxItemUnits.Length)
                        uxItemUnits[0].Apply(rewardMoney, true, false);

                    if (1 < uxItemUnits.Length)
                        uxItemUnits[1].Apply(rewardItem_0, true, false);

                    if (2 < uxItemUnits.Length)
                        uxItemUnits[2].Apply(rewardItem_1, true, false);

                    if (3 < uxItemUnits.Length)
                        uxItemUnits[3].Apply(emptyItemUnit, true, false);

                    UIUtil.SetActive(label_RewardEmptyDesc, false);
                    bEmptyReward = false;
                    break;
                }
            }

            // When no row covers the rank, the empty-reward text is shown and every slot's item
            // root is hidden.
            if (bEmptyReward)
            {
                UIUtil.SetActive(label_RewardEmptyDesc, true);

                for(int i = 0; i < uxItemUnits.Length; ++i)
                    UIUtil.SetActive(uxItemUnits[i].goItemRoot, false);
            }
        }
    }
}
