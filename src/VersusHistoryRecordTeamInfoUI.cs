/*
 * Builds the team record tab. Apply passes the same VersusInfo to the record labels, to the team
 * summary, and to a scrolling list of recent matches. The list items come from a GameObjectPool
 * created in Init, so Init must run before Apply. Each Apply returns the old items to the pool and
 * then adds one pooled item per match result.
 */
using Manage;

using System;
using System.Collections.Generic;

using UnityEngine;

public class VersusHistoryRecordTeamInfoUI : UIBase
{
    [SerializeField] VersusHistoryRecordInfo recordInfo = null;
    [SerializeField] VersusHistoryTeamInfo teamInfo = null;

    [SerializeField] UIGrid grid = null;
    [SerializeField] UIScrollView svList = null;

    public GameObjectPool goPool { get; private set; }

    #region CALLBACK
    public override void Init()
    {

        base.Init();

        // The pool is built from the recent-match item prefab, and the two pool numbers are passed
        // as given.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusLatestMatchListItem")), 30, 30);

        // The section titles are found by child name under this transform, so renaming those
        // children breaks the lookup.
        UIUtil.SetLabel(transform, "LabelGx_DetailRecordTitle", 940037);
        UIUtil.SetLabel(transform, "LabelGx_LatesMatchTitle", 940038);
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region SUBFUNC
    void ClearListItem()
    {
        // The grid is repositioned only when Remove reports that something was removed.
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }
    #endregion

    public void Apply(VersusInfo info)
    {
        recordInfo.Apply(info);
        teamInfo.Apply(info);
        SetRecentGamesList(info.vsHistory);
    }

    void SetRecentGamesList(Versus.History history)
    {
        ClearListItem();

        // An empty history returns here, before ResetPosition, so the scroll view keeps its
        // previous offset.
        if (history.matchResultPoints.Count <= 0) return;
        for (int i = 0; i < history.matchResultPoints.Count; i++)
        {
            // Items are added in list order. An item without a VersusLatesMatchListItemUI still
            // takes a grid slot but is left unfilled.
            GameObject goItem = goPool.AddChild(grid.gameObject);

            if (null != goItem)
            {
                VersusLatesMatchListItemUI item = goItem.GetComponent<VersusLatesMatchListItemUI>();

                if (null != item)
                {
                    item.Apply(history.matchResultPoints[i]);
                }

                grid.Reposition();
            }
        }
        svList.ResetPosition();
    }
}
