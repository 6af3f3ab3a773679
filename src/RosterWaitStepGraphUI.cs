/*
 * Grid of position-grade items, one per player, built from a GameObjectPool. Init creates the pool
 * from itemPrefab, with 15 and 3 passed to MakeComponent. Apply returns pooled items under the
 * grid, then takes one item per player, starts it, fills it with the player and lays out the grid
 * by player count.
 */
using UnityEngine;
using System.Collections.Generic;

public class RosterWaitStepGraphUI : UIBase
{
    
    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private TeamManagePositionGradeItem itemPrefab;

    public GameObjectPool goPool
    {
        get; private set;
    }

    #region UIBase
    public override void Init()
    {
        base.Init();
        Initialize();
    }
    #endregion

    /// <summary>
    /// When itemPrefab is unset, this returns false and goPool stays null.
    /// </summary>
    bool Initialize()
    {
        if (null == itemPrefab)
        {
            return false;
        }

        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(itemPrefab)), 15, 3);

        return true;
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// A null list only clears the grid. Reposition runs inside the loop, each time with the full
    /// players.Count, so the cell width is the same for every pass of one Apply.
    /// </summary>
    public void Apply(List<PlayerBase> players)
    {
        ClearPool();

        if (players != null)
        {
            foreach (PlayerBase player in players)
            {
                GameObject goItem = goPool.AddChild(this.uiGrid.gameObject);
                if (goItem != null)
                {
                    TeamManagePositionGradeItem item = goItem.GetComponent<TeamManagePositionGradeItem>();
                    if (item != null)
                    {
                        item.Init();
                        item.Apply(player);
                    }
                }                
                Reposition(players.Count);
            }
        }
    }
    /// <summary>
    /// The grid is flagged for repositioning only when Remove returns true.
    /// </summary>
    public void ClearPool()
    {
        if (goPool.Remove(this.uiGrid.gameObject) == true)
        {
            uiGrid.repositionNow = true;
        }
    }
    /// <summary>
    /// A count of 14 or more uses 52-wide cells, and fewer uses 67.4. For example, 15 players gives
    /// 52 and 13 players gives 67.4.
    /// </summary>
    private void Reposition(int count)
    {
        if (null != uiGrid)
        {
            if (14 <= count)  // 15명일때도 14명처럼 행나누어서 보여줌
            {
                uiGrid.cellWidth = 52f;
            }
            else
            {
                uiGrid.cellWidth = 67.4f;
            }
            uiGrid.Reposition();
        }
    }
}
