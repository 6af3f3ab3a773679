using Manage;
using System;
using System.Linq;
using UnityEngine;

//! 경매장 매니저
public class AuctionManager : Singleton<AuctionManager>
{
    /// <summary>
    /// 생성자
    /// </summary>
    public AuctionManager()
	{
	}

	/// <summary>
	/// 실제 등록된 것을 확인할 수 있는 프로퍼티 (서버에서 받은 값)
	/// </summary>
	public int registCount
    {
        // Reads the server-sent sell count from the lobby info; stays 0 until lobbyInfo has been
        // created.
        get { return lobbyInfo != null ? lobbyInfo.btSell : 0; }
    }

	/// <summary>
	/// 최대로 등록할 수 있는 햇수의 합을 나타내는 프로퍼티
	/// </summary>
	public int registCountMax
    {
        // Cap on registrations as sent by the server; 0 before lobbyInfo exists, which makes
        // IsRegistCountMax return true (0 <= 0).
        get { return lobbyInfo != null ? lobbyInfo.btSellMax : 0; }
    }

	/// <summary>
	/// 카드 등록시에 사용되는 카드의 유일키를 나타내는 프로퍼티
	/// </summary>
	public int registUID { get; set; }

	/// <summary>
	/// 경매장 로비 정보 관리 클래스에 대한 프로퍼티
	/// </summary>
	public Auction.LobbyInfo lobbyInfo { get; set; }

    /// <summary>
    /// 경매장 검색 정보 관리 클래스에 대한 프로퍼티
    /// </summary>
    public Auction.SearchInfo searchInfo { get; set; }

    /// <summary>
    /// 경매장 선수 영입 선수 목록에 대한 프로퍼티
	/// </summary>
	public Auction.RecruitInfo recruitInfo { get; set; }

	/// <summary>
	/// 선수 검색 혹은 선수 영입 목록 중에서 선택된 선수정보를 나타내는 프로퍼티
	/// </summary>
	public Auction.DefaultInfo recruitSelectInfo { get { return recruitInfo != null ? recruitInfo.selectInfo : null; } }

	/// <summary>
	/// 경매장 선수 등록 선수 목록에 대한 프로퍼티
	/// </summary>
	public Auction.RegistInfo registInfo { get; set; }

	/// <summary>
	/// 경매장 찜한 선수 목록에 대한 프로퍼티
	/// </summary>
	public Auction.FavoriteInfo favoriteInfo { get; set; }

    /// <summary>
    /// Capacity 50 is passed in Initialize, the same value given to favoriteInfo.
    /// </summary>
    public Auction.RosterRecruitInfo rosterRecruitInfo { get; set; }

	/// <summary>
	/// 주간 추천 선수 목록에 대한 프로퍼티
	/// </summary>
	public Auction.WeeklyPriceInfo weeklyPriceInfo { get; set; }

    /// <summary>
    /// Scanned by FindRegistPlayerByTradeNo, so it must be created before that call.
    /// </summary>
    public Auction.TradeRecord tradeRecord { get; set; }

    public Auction.RecruitRecord recruitRecord { get; set; }

    public Auction.RegistRecord registRecord { get; set; }

	public Auction.RegistReward registReward { get; set; }

	/// <summary>
	/// Only Initialize sets this; Clear empties it but keeps the instance.
	/// </summary>
	public Auction.HotPlayerList hotPlayerList { get; private set; }

	/// <summary>
	/// 경매장 카드 검색 조건 Property
	/// </summary>
	public PlayerFilterTerms filterTerms { get; private set; }

    /// <summary>
    /// 경매장 검색에 대한 유효성 여부에 대한 프로퍼티
    /// </summary>
    public bool isValidFilter { get { return (0 < searchInfo.kind || !string.IsNullOrEmpty(searchInfo.name)) ? true : false; } }

	/// <summary>
	/// 찜하기에 최대 개수에 대한 프로퍼티
	/// </summary>
	public int favoriteCountMax { get { return GameCommonTBL.GetData(GameCommonData.Auction_FavoriteCountMax); } }


	#region Initialize - Destroy - Clear

	/// <summary>
	/// 초기화
	/// </summary>
	public void Initialize()
    {
		// Every container is rebuilt here, so Initialize must run before Clear, the favourite
		// helpers or any search, or those members are null.
		registUID				= 0;
		lobbyInfo				= new Auction.LobbyInfo();
        searchInfo				= new Auction.SearchInfo();
        // The recruit list is created with capacity 255; favourites and roster recruits get 50.
        recruitInfo				= new Auction.RecruitInfo(255);
        registInfo				= new Auction.RegistInfo();
		favoriteInfo			= new Auction.FavoriteInfo(50);
        rosterRecruitInfo       = new Auction.RosterRecruitInfo(50);
		weeklyPriceInfo			= new Auction.WeeklyPriceInfo();
        tradeRecord             = new Auction.TradeRecord();
        recruitRecord           = new Auction.RecruitRecord();
        registRecord            = new Auction.RegistRecord();
		registReward			= new Auction.RegistReward();
		hotPlayerList			= new Auction.HotPlayerList();
		filterTerms				= new PlayerFilterTerms();
		// The filter is reset right after construction so the first search starts from default
		// terms.
		filterTerms.ResetAll();
	}

	/// <summary>
	/// 파괴
	/// </summary>
	public void Destroy()
    {
		// Destroy leaves tradeRecord and registReward untouched and nulls registRecord twice, so
		// only the members listed here become null.
		registUID				= 0;
		lobbyInfo				= null;
        searchInfo				= null;
        recruitInfo				= null;
        registInfo				= null;
        favoriteInfo			= null;
        rosterRecruitInfo		= null;
		weeklyPriceInfo			= null;
        recruitRecord           = null;
        registRecord            = null;
        registRecord            = null;
		hotPlayerList			= null;
		filterTerms				= null;
	}

    /// <summary>
    /// 클리어
    /// </summary>
    public void Clear()
    {
        // Clear calls methods on every member with no null checks, so it throws if it runs after
        // Destroy or before Initialize.
        lobbyInfo.Clear();
        searchInfo.Clear();
		weeklyPriceInfo.Clear();
        // Recruits and favourites only have their player ID lists cleared; the objects themselves
        // stay in place.
        recruitInfo.ClearListPlayerID();
        favoriteInfo.ClearListPlayerID();
        rosterRecruitInfo.Clear();
        tradeRecord.Clear();
        recruitRecord.Clear();
        registRecord.Clear();
		registReward.Clear();
		hotPlayerList.Clear();
		filterTerms.ResetAll();
	}


    /// <summary>
    /// 선수 검색 정보 초기화
    /// </summary>
    public void ResetSearchInfo()
    {
        searchInfo.Clear();
    }

	#endregion

	#region Facorite

	/// <summary>
	/// 선수 찜 상태를 확인 후 찜한 상태 여부를 반환
	/// </summary>
	public bool IsFavorite(int playerID)
    {
        // Returns false instead of throwing when favourites have not been set up.
        if(favoriteInfo != null)
            return favoriteInfo.IsPlayerID(playerID);

        return false;
    }

    /// <summary>
    /// 선수가 찜한 카드에 저장되어 있지 않다면 추가.
    /// </summary>
    public void AddFavorite(int playerID)
    {
        if (favoriteInfo != null)
            favoriteInfo.AddListPlayerID(playerID);
    }

    /// <summary>
    /// 선수가 찜한 카드에 저장되어 있다면 제거.
    /// </summary>
    public void RemoveFavorite(int playerID)
    {
        if (favoriteInfo != null)
            favoriteInfo.RemovePlayerID(playerID);
    }

	/// <summary>
	/// 찜한 선수 최대수 판단
	/// </summary>
	public bool IsFavoriteCountMax()
	{
		// Compares against the table limit, not the capacity of 50 passed in Initialize; reads
		// favoriteInfo without a null check.
		if ( favoriteCountMax <= favoriteInfo.lstPlayerID.Count )
			return true;
		else
			return false;
	}

	#endregion

	#region 경매장 검색 조건

	public void SetFilterTerms(PlayerFilterTerms terms)
	{
		// Stores a clone so later edits to the caller's terms do not change the active filter.
		filterTerms		= terms.Clone();
	}
	#endregion

	#region Regist

	/// <summary>
	/// 등록 최대수 판단
	/// </summary>
	public bool IsRegistCountMax()
	{
		// When the cap is 0 this is already true, so registration counts as full until the lobby
		// data arrives.
		if ( registCountMax <= registCount )
			return true;
		else
			return false;
	}

	#endregion


	#region Compare Price

	/// <summary>
	/// 강화 레벨 순, 같으면 가격 오름 차순으로 정렬되도록 비교
	/// </summary>
	public int MultyCompareByEnchantPrice(Auction.DefaultInfo left, Auction.DefaultInfo right)
	{
		// Enchant level sorts ascending first; only equal enchant levels fall through to price
		// ascending.
		int result = CompareByEnchant(left, right);
		if(result == 0)
			result = CompareByPrice_Up(left, right);

		return result;
	}


	/// <summary>
	/// 가격 내림차 순으로 정렬되도록 비교
	/// </summary>
	public int CompareByPrice_Down(Auction.DefaultInfo left, Auction.DefaultInfo right)
	{
		// This orders prices descending, the reverse of CompareByPrice_Up.
		if (left.price > right.price)
			return -1;
		if (left.price < right.price)
			return 1;
		return 0;
	}

	/// <summary>
	/// 강화 레벨 순으로 정렬되도록 비교
	/// </summary>
	public int CompareByEnchant(Auction.DefaultInfo left, Auction.DefaultInfo right)
	{

		if ( left.enchant > right.enchant )
			return 1;
		if ( left.enchant < right.enchant )
			return -1;
		return 0;
	}

	/// <summary>
	/// 가격 오름 차순으로 정렬되도록 비교
	/// </summary>
	public int CompareByPrice_Up(Auction.DefaultInfo left, Auction.DefaultInfo right)
	{
		if(left.price > right.price)
            return 1;
        if(left.price < right.price)
            return -1;
        return 0;
    }

    #endregion


    /// <summary>
    /// 구입 내역에서 TradeNo를 통해 꺼낸 PlayerBase를 만들어서 반환
    /// </summary>
    public PlayerBase FindRegistPlayerByTradeNo(long tradeNo)
    {
        // Returns null when there are no trade records.
        if (tradeRecord.lstTradeRecord.Count < 1)
            return null;

        for (int i = 0; i < tradeRecord.lstTradeRecord.Count; i++)
        {
            // Only the first record with a matching trade number is used; duplicates after it are
            // never looked at.
            if (tradeRecord.lstTradeRecord[i].defInfo.tradeNo != tradeNo)
                continue;

            Auction.TradeRecordInfo tradeInfo = tradeRecord.lstTradeRecord[i];

			// breakValue is narrowed to byte, so values above 255 wrap around.
			PlayerBase player = PlayerFactory.BuildNewCard(tradeInfo.defInfo.playerID, tradeInfo.defInfo.enchant, (byte)tradeInfo.defInfo.breakValue, 0);
			if (player != null)
			{
				player.price = tradeInfo.defInfo.price;
				return player;
			}
			// If the card cannot be built, the search stops at the match and returns null instead
			// of moving on to later records.
			break;
        }

        return null;
    }
}
