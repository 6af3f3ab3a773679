/*
 * Fills a scroll list with inventory players that can be registered for auction, one
 * AuctionListItemUI row each, sorted by price. Row clicks go to the owner through onClickDetail
 * and onClickRegistItem. The last selected record is kept in refreshInfo so that a Player_Growth
 * refresh sends it to onClickRegistItem again. Init must run before Apply, since it creates
 * refreshInfo and the item pool; Clear removes the refresh registration.
 */
using UnityEngine;
using System.Collections.Generic;

public class AuctionRegistListUI : UIBase 
{
    [SerializeField]
    private Unit.ScrollViewUI uiRegistList;    // 계약한 선수 리스트UI

    public Unit.ScrollViewUI uiList { get { return uiRegistList; } }

    Auction.TradeRecordInfo refreshInfo;
    #region Event
    public dgOnUIEventArg1 onClickDetail { get; set; }
    public dgAuctionRegistPlayer onClickRegistItem { get; set; }
    #endregion


    public override void Init()
    {
        base.Init();

        if(refreshInfo == null){
            refreshInfo = new Auction.TradeRecordInfo();
        }

        // The pool is made once in Init; Clear and ClearList only remove rows.
        uiRegistList.MakeGameObjectPool(30, 5);            // 인벤 선수용
		RefreshUI.Register("Auaction_PlayerGrowth",RefreshType.Player_Growth,RefreshInfo);
    }

    public override void Clear()
    {
        base.Clear();
        uiRegistList.RemoveAll();
        RefreshUI.Remove("Auaction_PlayerGrowth");
    }

    public void Apply(List<PlayerBase> lstPlayerBase)
    {
		// An empty list returns before RemoveAll, so the old rows stay; callers clear with
		// ClearList.
		if (lstPlayerBase.Count < 1)
		{
			return;
		}
		
		lstPlayerBase.Sort(Manage.Utility.CompareByPrice);

		SetInvenRegistList(lstPlayerBase);
    }

    public void ClearList()
    {
        uiRegistList.RemoveAll();
    }

    void SetInvenRegistList(List<PlayerBase> lstPlayerBase)
    {
        if (null == uiRegistList)
            return;

        uiRegistList.RemoveAll();

        for (int a = 0; a < lstPlayerBase.Count; a++)
        {
            // A null player or a failed AddItem stops the loop, which keeps the rows added so far
            // and skips ResetPosition.
            if (lstPlayerBase[a] == null)
                return;

            AuctionListItemUI ui = uiRegistList.AddItem<AuctionListItemUI>();

            if (null == ui)
                return;

            ui.onClickDetail = new dgOnUIEventArg1(OnClickDetail);
            ui.onClickRegistItem = new dgAuctionRegistPlayer(OnClickRegistItem);
            ui.ApplyRegistListItem(lstPlayerBase[a]);
            uiRegistList.Reposition();
        }

        uiRegistList.ResetPosition();
    }

    public void OnClickRegistItem(Auction.TradeRecordInfo info)
    {
        // Kept so that RefreshInfo can replay this selection after a growth refresh.
        refreshInfo.Clear();
        refreshInfo.Copy(info);

        if (onClickRegistItem != null)
        {
            onClickRegistItem(info);
        }
    }

    public void OnClickDetail(int uniqueID)
    {
        if (onClickDetail != null)
        {
            onClickDetail(uniqueID);
        }
    }

	void RefreshInfo()
	{
        if (onClickRegistItem != null)
        {
            onClickRegistItem(refreshInfo);
        }
	}
}
