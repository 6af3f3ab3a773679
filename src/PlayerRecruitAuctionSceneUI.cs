/*
 * Hosts the auction scene's six tab panels, a name search bar and a player info panel, and routes
 * their clicks outward. Init registers each panel at a fixed slot and hides them all. Apply then
 * wires the panel callbacks to private forwarders, and each forwarder calls a public Action set by
 * the scene's owner, doing nothing when that Action is null. OnTab is the only path here that
 * makes a panel visible: it hides all six, shows the chosen one with its shared pieces, checks the
 * matching toggle and reports the new state. Search-type clicks switch to the Search tab before
 * passing their arguments on.
 */
using UnityEngine;

using PlayerRecruit;
using Manage;

public class PlayerRecruitAuctionSceneUI : UIManager
{
	/// <summary>
	/// StaticUIs fills slots 0 to 7 once, and SetRecordLabel later rewrites slot 4 with the live
	/// sell counts.
	/// </summary>
	[SerializeField]	Unit.StringUIs		stringUIs;

	/// <summary>
	/// Indexed by tab: 0 Hot, 1 Roster, 2 Regist, 3 Favorite, 4 Record, 5 Search. These are the
	/// same indices the panels get in Init, so the array needs at least six entries.
	/// </summary>
	[SerializeField]	UIToggle[]			uiTap;				// 버튼 탭.

	[SerializeField]	AuctionHotUI		uiHot;				// 인기 UI.
	[SerializeField]	AuctionRegistUI		uiRegist;			// 등록 UI.		
	[SerializeField]	AuctionFavoriteUI	uiFavorite;			// 찜 UI.
	[SerializeField]	AuctionRecordUI		uiRecord;			// 판매기록.
	[SerializeField]	AuctionSearchUI		uiSearch;			// 검색 UI.
	[SerializeField]	AuctionPlayerNameSearchUI	uiSearchName;	// 이름 검색 UI.
	[SerializeField]	AuctionRosterUI		uiRoster;			// 콜렉션 북마크.

	[SerializeField]	GameObject			uiCommonUI;
	[SerializeField]	GameObject			uiPlayerFrame;		// 프레임.
	[SerializeField]	AuctionPlayerUI		uiPlayerUI;			// 플레이어 정보.

	[SerializeField]	UILabel				label_roster;		// 레이블.	
	[SerializeField]	UILabel				label_empty;		// 없음 메시지.

	/// <summary>
	/// Unlike the Action properties below, this is a public field. OnClickPlayerType invokes it,
	/// and that method is wired to both uiHot and uiSearchName.
	/// </summary>
	public System.Action<int>									onClickPlayerType;	// 플레이어 찾기 팝업 플레이어 타입 선택.

	public AuctionHotUI hotUI																	{ get { return uiHot; } }
	public AuctionRegistUI registUI																{ get { return uiRegist; } }
	public AuctionFavoriteUI favoriteUI															{ get { return uiFavorite; } }
	public AuctionRecordUI recordUI																{ get { return uiRecord; } }
	public AuctionSearchUI searchUI																{ get { return uiSearch; } }
	public AuctionPlayerNameSearchUI searchNameUI												{ get { return uiSearchName; } }
	public AuctionRosterUI rosterUI																{ get { return uiRoster; } }

	public AuctionPlayerUI playerUI																{ get { return uiPlayerUI; } }

	/// <summary>
	/// The owner assigns these. Each one is invoked only through a null-checked forwarder, so a
	/// handler left unset makes the matching click a no-op.
	/// </summary>
	public System.Action<int>		onClickRecruitValueListItem										{ get; set; }
	public System.Action<Auction.DefaultInfo>	onClickRecruitPriceListItem							{ get; set; }
	public System.Action<Auction.TradeRecordInfo>	onClickRegistItem							{ get; set; }
	public System.Action<int>	onClickRegist														{ get; set; }
	public System.Action        onClickRegistRecord													{ get; set; }
	public System.Action<int>	onClickRegistDetail													{ get; set; }
	public System.Action<int, bool> onClickFavorite													{ get; set; }
	public System.Action<PlayerRecruit.AuctionState> onClickPageChange								{ get; set; }
	public System.Action        onClickRecruitRecord												{ get; set; }
	public System.Action<Auction.DefaultInfo>	onClickRecruit										{ get; set; }
	public System.Action<int, int, byte>	onClickRecruitDetail									{ get; set; }
	public System.Action		onClickSearchClear													{ get; set; }
	public System.Action<string>		onClickSearchName											{ get; set; }
	public System.Action<Auction.SearchInfo>	onClickSearchDetail									{ get; set; }
	public System.Action<int, int>	onClickSearch													{ get; set; }
	public System.Action			onClickFilterBox												{ get; set; }
	public System.Action<int>		onClickRoster													{ get; set; }
	public System.Action			onClickAllRecive												{ get; set; }
	public System.Action<long>		onClickSellSuccess												{ get; set; }
	public System.Action<long>		onClickSellFail													{ get; set; }
	public System.Action<long>		onClickReRegist													{ get; set; }
	public System.Action<long>		onClickEventSell												{ get; set; }

	public override void Init()
	{
		// The count passed here matches the six slot indices, 0 to 5, used by the Active calls
		// below.
		NewBases(6);

		base.Init();
		StaticUIs();

		// Each panel is registered at the slot whose index equals its uiTap entry. For example,
		// Roster goes to 1 and Record to 4, even though the calls are not in index order.
		this.Active<AuctionHotUI>(0, new UIResc(uiHot), null, true, false);
		this.Active<AuctionRegistUI>(2, new UIResc(uiRegist), null, true, false);
		this.Active<AuctionFavoriteUI>(3, new UIResc(uiFavorite), null, true, false);
		this.Active<AuctionSearchUI>(5, new UIResc(uiSearch), null, true, false);
		this.Active<AuctionRosterUI>(1, new UIResc(uiRoster), null, true, false);
		this.Active<AuctionRecordUI>(4, new UIResc(uiRecord), null, true, false);

		// The name search bar is not registered through Active, so it is initialised directly.
		uiSearchName.Init();

		// Everything starts hidden after registration, and a panel appears only once OnTab is
		// called.
		SetActiveAll(false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void StaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 933176);		// 인기.
		Unit.StringUIs.SetLabel(stringUIs, 1, 933003);		// 콜렉션 북마크.
		Unit.StringUIs.SetLabel(stringUIs, 2, 933184);		// 내 매물.
		Unit.StringUIs.SetLabel(stringUIs, 3, 933004);		// 찜.
		// Starts formatted with 0 and 0 until SetRecordLabel supplies real counts.
		Unit.StringUIs.SetLabel(stringUIs, 4, Utility.GetStringFormat(933177, 0, 0));		// 판매 가능 개수.
		Unit.StringUIs.SetLabel(stringUIs, 5, 933178);		// 검색.
		Unit.StringUIs.SetLabel(stringUIs, 6, 933059);		// 검색.	
		Unit.StringUIs.SetLabel(stringUIs, 7, 933154);		// 검색.	
	}

	/// <summary>
	/// Only 1 and 2 change the label; any other value leaves the previous text in place.
	/// </summary>
	public void SetRosterTapName(int roster)
	{
		switch (roster)
		{
		case 1:	UIUtil.SetLabel(label_roster, 933185);	break;	// 개인.
		case 2:	UIUtil.SetLabel(label_roster, 933186);	break;	// 공용.
		}
	}

	/// <summary>
	/// The kind lookup runs even for type 0. Type 0 still takes the fixed string 933194, and a
	/// nonzero type with no kind data leaves the shown name unchanged.
	/// </summary>
	public void SetSelectedPlayerTypeName(int playerType)
	{
		PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(playerType);

		if (playerType == 0)
			searchNameUI.SetSelectedPlayerTypeName(Utility.GetString(933194));
		else if (data != null)
			searchNameUI.SetSelectedPlayerTypeName(Utility.GetString(data.stringID));
	}

	/// <summary>
	/// For example, sellCount 3 and sellMaxCount 10 format string 933177 with 3 and 10 into slot 4.
	/// </summary>
	public void SetRecordLabel(byte sellCount, byte sellMaxCount)
	{
		Unit.StringUIs.SetLabel(stringUIs, 4, Utility.GetStringFormat(933177, sellCount, sellMaxCount));		// 판매 가능 개수.
	}

	/// <summary>
	/// Wiring is skipped entirely if any of the six tab panels is null; the guard does not cover
	/// uiSearchName or uiPlayerUI. Several panels share one forwarder, so a detail click from Hot,
	/// Favorite, Search or Roster all reach onClickRecruitDetail.
	/// </summary>
	public void Apply()
	{
		if(null != uiHot && null != uiRoster && null != uiSearch && null != uiRegist && null != uiRecord && null != uiFavorite)
		{
			uiHot.onClickFavorite		= OnClickFavorite;			// 플레이어 찜하기 클릭.	
			uiHot.onClickSearch			= OnClickSearch;			// 플레이어 검색 클릭.
			uiHot.onClickDetail			= OnClickRecruitDatailBox;			// 상세 박스 클릭.
			uiHot.onClickPlayerType		= OnClickPlayerType;		// 플레이어 카드 선택 박스 클릭.

			uiRegist.onClickRegistItem	= OnClickRegistItem;
			uiRegist.onClickRegistRecord= OnClickRegistRecord;	// 등록이력조회.
			uiRegist.onClickDetail		= OnClickRegistDetailBox;

			uiFavorite.onClickValueListItem = OnClickRecruitValueListItem;
			uiFavorite.onClickPriceListItem = OnClickRecruitPriceListItem;
			uiFavorite.onClickRecruitDetail	            = OnClickRecruitDatailBox;	// 상세 박스 클릭.

			uiSearchName.onClickSearchClear = OnClickSearchClear;	// 검색 조건 초기화.
			uiSearchName.onClickSearchName	= OnClickSearchName;	// 이름으로 검색.



			uiRecord.onClickAllRecive		= OnClickAllRecive;
			uiRecord.onClickSuccess			= OnClickSellSuccess;
			uiRecord.onClickFail			= OnClickSellFail;
			uiRecord.onClickReRegist		= OnClickReRegist;
			uiRecord.onClickEventSell		= OnClickEventSell;

			uiSearchName.Apply();
			// The player type handler is assigned after the bar's own Apply has run.
			uiSearchName.onClickPlayerType	= OnClickPlayerType;	// 선수타입 > 플레이어 검색.

			uiSearch.onClickValueListItem = OnClickRecruitValueListItem;
			uiSearch.onClickPriceListItem = OnClickRecruitPriceListItem;
			uiSearch.onClickRecruitDetail	            = OnClickRecruitDatailBox;	// 상세 박스 클릭.
			uiSearch.onClickSearchDetail    = OnClickSearchDetail;	// 상세 검색 박스 클릭.

			uiRoster.onClickValueListItem = OnClickRecruitValueListItem;
			uiRoster.onClickPriceListItem = OnClickRecruitPriceListItem;
			uiRoster.onClickRecruitDetail	            = OnClickRecruitDatailBox;	// 상세 박스 클릭.
			uiRoster.onClickSearchDetail    = OnClickSearchDetail;	// 상세 검색 박스 클릭.
			uiRoster.onClickRosterSelect	= OnClickRoster;		// 북마크 그룹 선택.

			// The player info panel reuses the favorite forwarder that Hot uses, so both raise the
			// same onClickFavorite.
			uiPlayerUI.onClickFavorite      = OnClickFavorite;
			uiPlayerUI.onClickRecruit       = OnClickRecruit;
			uiPlayerUI.onClickRegist        = OnClickRegist;
		}
	}

	public void AdjustRegistCount(int currCount, int maxCount)
	{
		uiRegist.Adjust_RegistCount(currCount, maxCount);
	}

	/// <summary>
	/// Each tab button maps to one AuctionState and all share OnTab.
	/// </summary>
	public void OnClickRecruitTab()								{ OnTab(AuctionState.Hot); }
	public void OnClickRegistTab()								{ OnTab(AuctionState.Regist); }
	public void OnClickFavoriteTab()							{ OnTab(AuctionState.Favorite); }
	public void OnClickSearchTab()								{ OnTab(AuctionState.Search); }
	public void OnClickRosterTab()								{ OnTab(AuctionState.Roster); }
	public void OnClickRecordTab()								{ OnTab(AuctionState.Record); }

	/// <summary>
	/// Hides all six panels and closes the card type selector before showing the chosen one, so
	/// only one panel is visible afterwards. A state with no case leaves every panel hidden and
	/// fires no page change.
	/// </summary>
	public void OnTab(AuctionState stat)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// 전체 끄기.
		uiHot.SetActive(false);
		uiRegist.SetActive(false);
		uiFavorite.SetActive(false);
		uiSearch.SetActive(false);
		uiRoster.SetActive(false);
		uiRecord.SetActive(false);
		uiSearchName.OnCloseCardTypeSelecter();

		switch(stat)
		{
		// Hot and Record hide the player info panel and its frame and turn off label_empty. The
		// other four tabs show the player panel and frame and leave label_empty as it was.
		case AuctionState.Hot:
            uiHot.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(false);
			uiPlayerFrame.SetActive(false);
			UIUtil.SetActive(label_empty, false);

			// Toggle index 0 matches Hot's registration slot; each case below uses its own tab's
			// index.
			uiTap[0].Set(true, true);

			// The owner learns of the tab change only after the panels are already switched.
			if(null != onClickPageChange) onClickPageChange(AuctionState.Hot);
			break;					   
		case AuctionState.Regist:	   
            uiTap[2].Set(true, true);
            uiRegist.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(true);
			uiPlayerFrame.SetActive(true);

			if(null != onClickPageChange) onClickPageChange(AuctionState.Regist);
			break;					   
		case AuctionState.Favorite:    
            uiTap[3].Set(true, true);
            uiFavorite.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(true);
			uiPlayerFrame.SetActive(true);

			if(null != onClickPageChange) onClickPageChange(AuctionState.Favorite);
			break;
		case AuctionState.Search:
			uiSearch.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(true);
			uiPlayerFrame.SetActive(true);
			uiTap[5].Set(true, true);

			if(null != onClickPageChange) onClickPageChange(AuctionState.Search);
			break;		
		case AuctionState.Roster:  
			uiTap[1].Set(true, true);
			uiRoster.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(true);
			uiPlayerFrame.SetActive(true);

			if(null != onClickPageChange) onClickPageChange(AuctionState.Roster);
			break;		
		case AuctionState.Record:
			uiTap[4].Set(true, true);
			uiRecord.SetActive(true);

            uiSearchName.SetActive(true);
            uiCommonUI.SetActive(true);
			uiPlayerUI.SetActive(false);
			uiPlayerFrame.SetActive(false);
			UIUtil.SetActive(label_empty, false);

			if(null != onClickPageChange) onClickPageChange(AuctionState.Record);
			break;
		}
	}

	// 선수 구입가.
	private void OnClickRecruitValueListItem(int playerID)
	{
		// Same forwarding pattern as the handlers below: call the owner's Action only if it is
		// set.
		if(null != onClickRecruitValueListItem) onClickRecruitValueListItem(playerID);
	}

	// 선수 구입가.
	private void OnClickRecruitPriceListItem(Auction.DefaultInfo info)
	{
		if(null != onClickRecruitPriceListItem) onClickRecruitPriceListItem(info);
	}

	// 선수 등록 이력 클릭.
	private void OnClickRegistItem(Auction.TradeRecordInfo info)
	{
		if(null != onClickRegistItem) onClickRegistItem(info);
	}

	private void OnClickRecruit(Auction.DefaultInfo info)
	{
		if(null != onClickRecruit) onClickRecruit(info);
	}

	private void OnClickRecruitRecord()
	{
		if(null != onClickRecruitRecord) onClickRecruitRecord();
	}

	private void OnClickRegistRecord()
	{
		if(null != onClickRegistRecord) onClickRegistRecord();
	}

	private void OnClickRegist(int uID)
	{
		if(null != onClickRegist) onClickRegist(uID);
	}

	private void OnClickRegistDetailBox(int uniqueID)
	{
		if(null != onClickRegistDetail) onClickRegistDetail(uniqueID);
	}

	// 상세 박스 클릭.
	private void OnClickRecruitDatailBox(int playerID, int enchant, byte breakValue)
	{
		if(null != onClickRecruitDetail)		onClickRecruitDetail(playerID, enchant, breakValue);
	}

	/// <summary>
	/// The type label is taken from the manager's current search kind, not from info. The tab
	/// switch and hand-off happen only when a handler is set, so with none the visible tab stays
	/// the same.
	/// </summary>
	public void OnClickSearchDetail(Auction.SearchInfo info)
	{
		SetSelectedPlayerTypeName(AuctionManager.Inst.searchInfo.kind);

		if (null != onClickSearchDetail)
		{
			OnTab(AuctionState.Search);
			onClickSearchDetail(info);
		}
	}

	public void OnClickSearch(int playerID, int type)
	{
		if(null != onClickSearch)
		{
			// Switching first means onClickPageChange(Search) fires before onClickSearch receives
			// the player ID and type.
			OnTab(AuctionState.Search);
            onClickSearch(playerID, type);
		}
	}

	// 플레이어 찜하기.
	private void OnClickFavorite(int playerNo, bool isFavorite)
	{
		if(null != onClickFavorite) onClickFavorite(playerNo, isFavorite);
	}

	// 콜렉션 북마크.
	private void OnClickRoster(int roster)
	{
		if(null != onClickRoster) onClickRoster(roster);
	}

	public void OnClickPlayerType(int type)
	{
		if(null != onClickPlayerType) onClickPlayerType(type);
	}

	// 조건 검색 클리어.
	public void OnClickSearchClear()
	{
		if(null != onClickSearchClear) onClickSearchClear();
	}

	// 이름으로 검색 클릭.
	public void OnClickSearchName(string name)
	{
		if(null != onClickSearchName)
		{
			// As with the other search entries, the switch to the Search tab happens before the
			// name is handed on, and neither happens without a handler.
			OnTab(AuctionState.Search);
			onClickSearchName(name);
		}
	}

	// 상세 검색 클릭.
	public void OnClickDetailSearch()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// The detail search box opens only from OnPassMacroDetailSearch, the callback given to the
		// macro blocker, not directly here.
		AuctionMacroBlocker.OnVerify(OnPassMacroDetailSearch);
	}

	void OnPassMacroDetailSearch()
	{
		// The box reports back through OnClickSearchDetail, so a confirmed detail search takes the
		// same tab-switching path as panel detail clicks.
		AuctionDetailSearchBoxUI.Open(new dgAuctionSearchInfo(OnClickSearchDetail));
	}

	// 전체수령.
	public void OnClickAllRecive()
	{
		// The record forwarders below pass trade numbers unchanged.
		if(null != onClickAllRecive)	onClickAllRecive();
	}

	// 정산 - 성공.
	public void OnClickSellSuccess(long tradeNo)
	{
		if(null != onClickSellSuccess)	onClickSellSuccess(tradeNo);
	}

	// 정산 - 실패.
	public void OnClickSellFail(long tradeNo)
	{
		if(null != onClickSellFail)	onClickSellFail(tradeNo);
	}

	// 다시 등록.
	public void OnClickReRegist(long tradeNo)
	{
		if(null != onClickReRegist)	onClickReRegist(tradeNo);
	}

	// 이벤트 팔기.
	public void OnClickEventSell(long tradeNo)
	{
		if(null != onClickEventSell)	onClickEventSell(tradeNo);
	}

	// 필터링 상세 검색.
	public void OnClickDetailFilter()
	{
		// Unlike the detail search, this plays no sound and changes no tab.
		if(null != onClickFilterBox)	onClickFilterBox();
	}
}
