/*
 * Fills the reward list for one ranking kind. Apply empties the pooled grid and then builds either
 * rank-range rows or class rows from the weekly reward table for the user's mode. Refresh
 * activates the panel, lays out the grid, resets the scroll, and asks each row to lay out its own
 * slots. The pool is created in Init, so Init must run before Apply or ClearPool.
 */
using Manage;
using System.Collections.Generic;
using UnityEngine;

public class VersusHistoryRewardListUI : UIBase
{
    [SerializeField]    UIScrollView svList         = null;
    [SerializeField]    UIGrid grid                 = null;

    [SerializeField]    Unit.StringUIs stringUIs    = null;
    public  GameObjectPool goPool                   { get; private set; }

    #region CALLBACK
    public override void Init()
    {
        base.Init();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusRewardListItem")), 30, 30);

        InitializeUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    void InitializeUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 912234);
        Unit.StringUIs.SetLabel(stringUIs, 1, 912235);
    }

    public void Apply(Versus.eRankKind kind, VersusInfo info, Versus.UserRankList lst)
    {
        // Rows from an earlier Apply go back to the pool first, so switching kinds never mixes
        // rows.
        ClearPool();

        if(kind == Versus.eRankKind.UserClass)
        {
            SetClassRewardList(info);
        }
        else
        {
            SetRewardList(kind, info);
        }
    }

    public void Refresh()
    {
        SetActive(true);

        grid.Reposition();
        svList.ResetPosition();

        RefreshItemList();
    }

    public void ClearPool()
    {
        // 2017. 06.19 그리드 갱신을 강제함 :: 이전 UI에서 그리드 갱신을 안해주고 해서 문제가 발생. 
        if (goPool.Remove(grid.gameObject)) grid.repositionNow = true;
    }

    void SetRewardList(Versus.eRankKind kind, VersusInfo info)
    {
        List<VersusNewResultRewardData> list_rewardData = VersusNewWeeklyResultRewardTBL.GetDataList(info.modeType, kind);
        // Rank rows are ordered by rankMin ascending, so a row with rankMin 1 comes before one
        // with rankMin 4.
        list_rewardData.Sort(CompareByRank);

        for (int i = 0; i < list_rewardData.Count; i++)
        {
            GameObject goItem = goPool.AddChild(grid.gameObject);

            if (null != goItem)
            {
                VersusHistoryRewardListItemUI item = goItem.GetComponent<VersusHistoryRewardListItemUI>();

                if (null != item)
                {
                    item.ApplyRank(list_rewardData[i].rankIcon);
                    item.ApplyReward(list_rewardData[i]);
                    item.SetRankInfo(list_rewardData[i].rankMin, list_rewardData[i].rankMax);
                }

                grid.Reposition();
            }
        }

        svList.ResetPosition();
    }

    void SetClassRewardList(VersusInfo info)
    {
        List<VersusNewResultRewardData> list_rewardData = VersusNewWeeklyResultRewardTBL.GetDataList(info.modeType, Versus.eRankKind.UserClass);
        // Class rows are ordered by rankMin descending, so rankMin 4 comes before 1. Row i is then
        // paired by position with the i-th group entry after that list is sorted by class, so the
        // group list needs at least as many entries as there are rewards.
        list_rewardData.Sort(CompareByRewardNo);

        VersusUserGroupPointList groupPointList = VersusUserGroupPointTBL.GetDataList(info.modeType);
        groupPointList.SortByClassNo();

        // Unlike the rank path, this loop neither repositions the grid nor resets the scroll;
        // Refresh does both later.
        for (int i = 0; i < list_rewardData.Count; i++)
        {
            GameObject goItem = goPool.AddChild(grid.gameObject);

            if (null != goItem)
            {
                VersusHistoryRewardListItemUI item = goItem.GetComponent<VersusHistoryRewardListItemUI>();

                if (null != item)
                {
                    item.SetActiveMark(false);
                    item.ApplyReward(list_rewardData[i]);
                    item.ApplyClassIcon(groupPointList.lstData[i]);
                }
            }
        }
    }

    void RefreshItemList()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            VersusHistoryRewardListItemUI item = grid.GetChild(i).GetComponent<VersusHistoryRewardListItemUI>();

            // The Equals(null) check also drops components whose objects Unity has destroyed but
            // which still exist as references.
            if (null != item && false == item.Equals(null))
            {
                item.RefreshUI();
            }
        }
    }

    /// <summary>
    /// The two comparers order by rankMin only, so rows with equal rankMin keep no guaranteed
    /// relative order under List.Sort.
    /// </summary>
    int CompareByRank(VersusNewResultRewardData left, VersusNewResultRewardData right)
    {
        if (left.rankMin < right.rankMin) return -1;
        if (left.rankMin > right.rankMin) return 1;
        return 0;
    }

    int CompareByRewardNo(VersusNewResultRewardData left, VersusNewResultRewardData right)
    {
        if (left.rankMin < right.rankMin) return 1;
        if (left.rankMin > right.rankMin) return -1;
        return 0;
    }

    int CompareByClassNo(VersusUserGroupPointData left, VersusUserGroupPointData right)
    {
        if (left.classID > right.classID) return 1;
        if (left.classID < right.classID) return -1;
        return 0;
    }
}
