/*
 * Ranking list panel. Init sets the column headers once. ApplyRankInfo rebuilds the scroll view
 * from the manager's rank list, adding one row per entry with its 1-based position.
 */
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class HomerunRankInfoUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs = null;
    [SerializeField] private ScrollViewUI uiScrollView = null;

    public override void Init()
    {
        base.Init();
        // Creates pooled row objects up front for AddItem to reuse.
        uiScrollView.MakeGameObjectPool(10, 5);
        SetTopBarInfo();
    }

    public override void Clear()
    {
        uiScrollView.RemoveAll();
        base.Clear();
    }

    private void SetTopBarInfo()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 914003);
        Unit.StringUIs.SetLabel(stringUIs, 1, 914004);
        Unit.StringUIs.SetLabel(stringUIs, 2, 914005);
        Unit.StringUIs.SetLabel(stringUIs, 3, 914006);
    }

    public void ApplyRankInfo(HomerunManager hMgr)
    {
        // Clears before the null checks, so missing data leaves an empty list rather than stale
        // rows.
        uiScrollView.RemoveAll();

        Homerun.RankListInfo rankList = hMgr.GetRankInfo();
        if (rankList == null)
            return;

        List<Homerun.UserRankInfo> listRank = rankList.lstUserRank;
        if (listRank == null)
            return;

        int nCount = listRank.Count;
        for (int idx = 0; idx < nCount; ++idx)
            AddItem(listRank[idx], idx + 1);

        uiScrollView.ResetPosition();
        // Scrolling is on only when the grid holds 6 or more rows; with 5 or fewer it is disabled.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount < 6 ? false : true;
    }   

    private void AddItem(Homerun.UserRankInfo info, int index)
    {
        HomerunRankListItem item = uiScrollView.AddItem<HomerunRankListItem>();
        if (item != null)
        {
            item.Apply(info, index);
            // The name combines the server rank and the list position, each as two digits: rank 3
            // at position 3 gives "HomerunRank_03_03".
            item.name = string.Format("HomerunRank_{0}_{1}",info.recordInfo.rank.ToString("00"),index.ToString("00"));
        }

        uiScrollView.Reposition();
    }
}
