/*
 * Fills one pooled scroll list of player value rows from one of three sources and forwards row
 * clicks. ApplyDefaultList reads RecruitInfo.lstPlayerID with the new mark always off.
 * Apply(RecruitInfo) walks lstSortByPrice and asks info.IsNew for each player, and
 * Apply(List<PlayerBase>) passes the objects straight to the row. Every variant clears the list
 * first and drops rows that reject their data. Row clicks go through OnClickListItem to
 * onClickValueListItem.
 */
using System.Collections.Generic;
using UnityEngine;

using Unit;
using Auction;

public class AuctionPlayerValueListUI : UIBase
{
    [SerializeField] ScrollViewUI uiPlayerValueList;

    public ScrollViewUI uiValueList { get { return uiPlayerValueList; } }

    public dgOnUIEventArg1 onClickValueListItem { get; set; }
    
    public override void Init()
    {
        base.Init();
        // The pool must exist before any Apply adds rows, so Init has to run first.
        uiPlayerValueList.MakeGameObjectPool(30,5);
    }

    public override void Clear()
    {
        base.Clear();
        uiPlayerValueList.RemoveAll();
    }

    public void ApplyDefaultList(RecruitInfo info)
    {
        if (null == uiPlayerValueList)
            return;

        uiPlayerValueList.RemoveAll();
        // Counts rejected rows so that the index of the row just added can be worked out.
        int removed = 0;
        for (int i = 0; i < info.lstPlayerID.Count; i++)
        {
            AuctionListItemUI item = uiPlayerValueList.AddItem<AuctionListItemUI>();
            if (null == item)
                return;
            
            item.onClickValueItem = OnClickListItem;
            
            // Passing false keeps the new mark off for every row of this list.
            if (!item.ApplyRecruitValueListItem(info.lstPlayerID[i], i, false))
            {
                // Removal index counts only the rows kept so far.
                uiPlayerValueList.RemoveItem(i - removed++);
            }

            uiPlayerValueList.Reposition();
        }
        uiPlayerValueList.ResetPosition();
    }

    public void Apply(RecruitInfo info)
    {
        if (null == uiPlayerValueList)
            return;

        uiPlayerValueList.RemoveAll();
        int removed = 0;
        for (int i = 0; i < info.lstSortByPrice.Count; i++)
        {
            AuctionListItemUI item = uiPlayerValueList.AddItem<AuctionListItemUI>();
            // A null row stops the fill and skips ResetPosition, leaving the rows added so far.
            if (null == item)
                return;
            
            item.onClickValueItem = OnClickListItem;            

            // The new mark comes from info.IsNew for this player's ID.
            if (!item.ApplyRecruitValueListItem(info.lstSortByPrice[i].playerID, i, info.IsNew(info.lstSortByPrice[i].playerID)))
            {                                
                // A rejected row is always the last one added, at i minus the rows removed so far;
                // e.g. i = 4 with 2 removed removes index 2, and removed++ only increments after
                // the subtraction.
                uiPlayerValueList.RemoveItem(i - removed++);
            }

            uiPlayerValueList.Reposition();
        }
        uiPlayerValueList.ResetPosition();

    }

    public void Apply(List<PlayerBase> pbList)
    {
        if (null == uiPlayerValueList)
            return;

        uiPlayerValueList.RemoveAll();
        int removed = 0;
        for (int i = 0; i < pbList.Count; i++)
        {
            AuctionListItemUI item = uiPlayerValueList.AddItem<AuctionListItemUI>();
            if (null == item)
                return;
            
            item.onClickValueItem = OnClickListItem;            

            // This overload takes the PlayerBase itself rather than an ID and passes no new flag.
            if (!item.ApplyRecruitValueListItem(pbList[i], i))
            {                                
                uiPlayerValueList.RemoveItem(i - removed++);
            }

            uiPlayerValueList.Reposition();
        }
        uiPlayerValueList.ResetPosition();
    }


    private void OnClickListItem(int playerID)
    {
        if( null != onClickValueListItem)
            onClickValueListItem(playerID);
    }
    
}
