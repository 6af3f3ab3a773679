/*
 * Drop-down for choosing a stadium. Apply rebuilds one ClubOccupyStadiumFilterItemUI from the pool
 * for each row of ClubOccupyInfoTBL and marks the row matching the given stadium. It then shows
 * that stadium's name and leaves the list collapsed. OnClickBox toggles the list open or shut;
 * picking an entry renames the box, collapses the list and forwards the ID through onClickFilter.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyStadiumFilterUI : UIBase
{
    #region serialize variables
    [SerializeField]
    UIGrid													grid				= null;
    [SerializeField]
    GameObjectPool											goPool				= null;
    [SerializeField]
    GameObject												goPrefab			= null;

    [SerializeField]
    UILabel													label_Name			= null;
    #endregion

    #region interface delegate variables
    public System.Action<int>                               onClickFilter       = null;
    #endregion

    #region public override method
    public override void Init()
    {
        base.Init();

        if (null == goPool)
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab);
    }

    public override void Clear()
    {
        goPool = null;

        base.Clear();
    }
    #endregion

    #region interface method
    /// <summary>
    /// Runs before every rebuild to release the entries under the grid; the grid is re-laid only
    /// when the pool reports a removal.
    /// </summary>
    void ClearPool()
    {
        if (goPool.Remove(grid.gameObject))
            grid.Reposition();
    }

    public void Apply(int stadiumID)
    {
        ClearPool();

        List<ClubOccupyInfoData> lst = ClubOccupyInfoTBL.GetList();

        if (null != lst)
            SetList(lst, stadiumID);
    }

    void SetList(List<ClubOccupyInfoData> lst, int stadiumID)
    {
        for (int i = 0; i < lst.Count; i++)
        {
            // Null rows are skipped, so the list can be shorter than the table.
            if (null == lst[i]) continue;

            AddItem(lst[i], stadiumID);

            if (null != grid)
                grid.Reposition();
        }

        // On top of the per-item re-layout, flags one more reposition for the grid's next update.
        if (null != grid)
            grid.repositionNow = true;

        SetName(stadiumID);

        // The list starts collapsed, and OnClickBox opens it.
        UIUtil.SetActive(grid, false);
    }

    void AddItem(ClubOccupyInfoData data, int defID)
    {
        GameObject go = goPool.AddChild(grid.gameObject);

        if(null != go)
        {
            ClubOccupyStadiumFilterItemUI itemUI = go.GetComponent<ClubOccupyStadiumFilterItemUI>();

            if(null != itemUI)
            {
                itemUI.Init();
                itemUI.Apply(data.uID, defID);
                // Each entry's click goes through OnClickFilter here rather than straight to the
                // outer listener.
                itemUI.onClickFilter        = OnClickFilter;
            }
        }
    }

    void SetName(int stadiumID)
    {
        UIUtil.SetLabel(label_Name, Club.Utility.GetStadiumName(stadiumID));
    }
    #endregion

    #region private method
    public void OnClickBox()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != grid)
        {
            // Toggles from the grid's own active flag, so a second click closes what the first one
            // opened.
            bool st = grid.gameObject.activeSelf;

            UIUtil.SetActive(grid, !st);
        }
    }

    void OnClickFilter(int stadiumID)
    {
        SetName(stadiumID);

        UIUtil.SetActive(grid, false);

        if (null != onClickFilter)
            onClickFilter(stadiumID);
    }
    #endregion
}
