/*
 * A scrollable list of stadium rows, built from pooled ClubOccupyStadiumListItemUI objects placed
 * under a grid. Init creates a pool from goPrefab when none is assigned. Apply empties the grid,
 * adds one row for each non-null Occupy and selects the row whose ID matches selectID. It then
 * resets the scroll and reports the default selection through onClickStadium when that ID is
 * valid. Clicks on a row are relayed through OnClickStadium to the same outward delegate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClubOccupyStadiumListUI : UIBase
{

    [SerializeField]
    UIScrollView    sv;

    [SerializeField]
    UIGrid          grid;

    [SerializeField]
    GameObjectPool  goPool;

    [SerializeField]
    GameObject      goPrefab;

    public System.Action<int> onClickStadium{ get; set; }

    //------------------------------------------------------------------------------------
    public override void     Init()
    {
        base.Init();

        if (null == this.goPool)
        {
            // The pool is built from goPrefab, so goPrefab must be assigned whenever no pool is
            // set in the Inspector.
            this.goPool = GameObjectPool.MakeComponent(this.gameObject, this.goPrefab, 10, 2);
        }
    }
    //------------------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();

        // After Clear the pool reference is gone. ClearPool and AddItem use goPool without a null
        // check, so Init must run again before the next Apply.
        this.goPool            = null;
    }
    //------------------------------------------------------------------------------------
    
    void ClearPool()
    {
        if (goPool.Remove(this.grid.gameObject))
        {
            // The grid is only flagged for re-layout when Remove reports that something was taken
            // out.
            grid.repositionNow = true;
        }
    }

    public void Apply(ClubOccupyMain.SetInfo setInfo)
    {
        ClearPool();
        this.SetList(setInfo);

        OnDefaultSelected(setInfo);
    }

    void SetList(ClubOccupyMain.SetInfo setInfo)
    {
        if (null != setInfo && null != setInfo.lstOccupy)
        {
            foreach (Club.Occupy occupy in setInfo.lstOccupy)
            {
                if (null == occupy)
                {
                    continue;
                }

                // A row starts selected when its stadium ID equals setInfo.selectID.
                AddItem(occupy, (occupy.stadiumID == setInfo.selectID));

                if (null != this.grid)
                {
                    // The grid is re-laid out after each added row, not once at the end.
                    grid.Reposition();
                }
            }
            
            if (null != this.sv)
            {
				sv.ResetPosition();
            }
        }
    }

    //------------------------------------------------------------------------------------
    void AddItem(Club.Occupy occupy, bool bSelected)
    {
        GameObject go = goPool.AddChild(this.grid.gameObject);

        if (null != go)
        {
            ClubOccupyStadiumListItemUI ui = go.GetComponent<ClubOccupyStadiumListItemUI>();

            if (null != ui)
            {
                // Each row's delegate points at this list's relay, so a click on any row comes out
                // through the list's own onClickStadium.
                ui.onClickStadium = OnClickStadium;
                ui.Apply(occupy, bSelected);
            }
        }
    }
    //------------------------------------------------------------------------------------
    private void OnDefaultSelected(ClubOccupyMain.SetInfo setInfo)
    {
        // After building, the default selection is sent as if clicked, but only when the set info
        // marks its selectID as valid.
        if (null != this.onClickStadium && setInfo.isValidBySelectID)
        {
            this.onClickStadium(setInfo.selectID);
        }
    }
    //------------------------------------------------------------------------------------
    void OnClickStadium(int stadiumID)
    {
        if (null != this.onClickStadium)
        {
            this.onClickStadium(stadiumID);
        }
    }
    //------------------------------------------------------------------------------------
}
