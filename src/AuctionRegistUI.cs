/*
 * Runs the registration tab: a list of inventory players, the selected player's details and a
 * registration count label. Apply and Refresh wire the list's callbacks to this class's
 * forwarders, sort and fill the list, and then select the first row in code. That selection
 * travels through AuctionRegistListUI.OnClickRegistItem to onClickRegistItem, and the owner
 * answers with ApplyPlayerInfo. An empty list shows label_Empty, relabels a button and hides the
 * player panel. Refresh also updates the count label.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class AuctionRegistUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UILabel label_Empty;
    [SerializeField]
    private UILabel label_RegistDesc;
    [SerializeField]
    private AuctionPlayerUI uiPlayer;
    [SerializeField]
    private AuctionRegistListUI uiRegistList;

	public Action<int, bool> onClickFavorite { get; set; }
    #region Event
    public Action<Auction.TradeRecordInfo> onClickRegistItem { get; set; }
    public Action onClickRegistRecord { get; set; }
    public Action<int> onClickRegist { get; set; }
    public Action<int> onClickDetail { get; set; }
    #endregion

    public override void Init()
    {
        base.Init();

        uiRegistList.Init();
        uiPlayer.Init();

        StaticUIs();
    }

    public override void Clear()
	{
		uiRegistList.Clear();
		uiPlayer.Init();
        base.Clear();
    }

    public void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 933160);      // 선수를 등록해보세요~
        Unit.StringUIs.SetLabel(stringUIs, 1, 933005);      // 가격(원)
        Unit.StringUIs.SetLabel(stringUIs, 2, 933006);      // 경매 낙찰 가격
        Unit.StringUIs.SetLabel(stringUIs, 3, 933007);      // 누적 가격
        Unit.StringUIs.SetLabel(stringUIs, 4, 933175);      // 판매수수료
        Unit.StringUIs.SetLabel(stringUIs, 5, 933009);      // 특수 계약
        Unit.StringUIs.SetLabel(stringUIs, 6, 933010);      // 일반 계약
        Unit.StringUIs.SetLabel(stringUIs, 7, 933053);      // 기본(숫자)
        Unit.StringUIs.SetLabel(stringUIs, 8, 933011);      // 라인업
        Unit.StringUIs.SetLabel(stringUIs, 9, 933154);      // 변경내역
        UIUtil.SetLabel(label_Empty, 933049);               // 등록할 수 있는 선수가 존재 하지 않습니다. 선수 경매는 선수 계약을 통해 컬렉션 된 선수만 가능 합니다.
    }

    public void Apply(List<PlayerBase> lstPlayerBase)
    {
        // Callbacks are rewired on every Apply and Refresh, replacing the earlier delegates.
        uiRegistList.onClickRegistItem = new dgAuctionRegistPlayer(OnClickRegistItem);
        uiRegistList.onClickDetail = new dgOnUIEventArg1(OnClickDetail);

		ApplyList(lstPlayerBase);
    }

	public void Refresh(List<PlayerBase> lstPlayerBase, int registCount, int registCountMax)
	{
		uiRegistList.onClickRegistItem = new dgAuctionRegistPlayer(OnClickRegistItem);
        uiRegistList.onClickDetail = new dgOnUIEventArg1(OnClickDetail);
		ApplyList(lstPlayerBase);

		Adjust_RegistCount(registCount, registCountMax);
	}

	void ApplyList(List<PlayerBase> lstPlayerBase)
	{
		// In the empty case the old rows are cleared here, because the list's own Apply returns
		// early on an empty list.
		if (lstPlayerBase.Count < 1)
		{
			uiRegistList.ClearList();
			UIUtil.SetActive(label_Empty, true);
            uiPlayer.SetActionButton2Name(933153);      // 보관함 바로가기.
            uiPlayer.SetActivePlayerAndButton(false);
			return;
		}
		
		// AuctionRegistListUI.Apply sorts again with CompareByPrice, so that comparer decides the
		// final row order.
		lstPlayerBase.Sort(Manage.Utility.GetMultiCompare);

		uiRegistList.Apply(lstPlayerBase);

        // Clicking row 0 in code and setting its toggle makes the detail panel show a player as
        // soon as the list opens.
        uiRegistList.uiList.list[0].GetComponent<AuctionListItemUI>().OnClickRegistListItem();
        uiRegistList.uiList.list[0].GetComponent<UIToggle>().value = true;
	}

    public void ApplyPlayerInfo(PlayerBase pBase, Auction.WeeklyPrice weeklyPrice)
    {
        // Hides the empty label and shows the player panel that ApplyList's empty case hid.
        UIUtil.SetActive(label_Empty, false);
        uiPlayer.SetActivePlayerAndButton(true);
        uiPlayer.Apply_Regist(pBase, weeklyPrice, AuctionPlayerUI.Type.Favorite, AuctionPlayerUI.Type.Regist);
    }

    public void Adjust_RegistCount(int currCount, int maxCount)
    {
        // Shows current over maximum, formatted into string 933162.
        UIUtil.SetLabel(label_RegistDesc, Manage.Utility.GetStringFormat(933162, currCount, maxCount));   // 등록 가능 선수 : %d/%d
    }

	void OnClickFavorite(int playerNo, bool isFavorite)
	{
		if(onClickFavorite != null)
		{
			onClickFavorite(playerNo, isFavorite);
		}
	}

    void OnClickRegistItem(Auction.TradeRecordInfo info)
    {
        if (onClickRegistItem != null)
        {
            onClickRegistItem(info);
        }
    }

    public void OnClickLineupView()
    {
        // The lineup view opens with the Auction contents type.
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 라인업 보기
        AuctionLineupViewBoxUI.Open(LineupView.ContentsType.Auction);
    }

    public void OnClickRegistRecord()
    {
        if (onClickRegistRecord != null)
        {
            onClickRegistRecord();
        }
    }

    void OnClickRegist(int uID)
    {
        if (onClickRegist != null)
        {
            onClickRegist(uID);
        }
    }

    void OnClickDetail(int uniqueID)
    {
        if (onClickDetail != null)
        {
            onClickDetail(uniqueID);
        }
    }
}
