/*
 * Exposes read-only views over the auction manager singleton: whether the first recruited player
 * ID exists in the player table, a card built for that ID, and a roster extension cost row. It
 * also forwards search resets to the manager.
 */
using System;
using System.Collections.Generic;						// List<T>.
using UnityEngine;

namespace Auction
{
	//================================================================================
	// SetInfo : 검색 조건, 클라이언트 내부 정보 갱신.
	//================================================================================
	public class SetInfo
	{
		public SetInfo() {}

		public AuctionManager auctionMgr				{ get { return AuctionManager.Inst; } }
		public bool isSearchRecord						{ get { return IsExistPlayer(); } }
		/// <summary>
		/// Builds a new card on every read, and only when the first ID in lstPlayerID is found in
		/// PlayerTBL; otherwise it returns null.
		/// </summary>
		public PlayerBase searchPlayer					{ get { return isSearchRecord ? PlayerFactory.BuildNewCard(auctionMgr.recruitInfo.lstPlayerID[0]) : null; } }	// 선택된 플레이어.
		public ManageRosterAddData RosterExtensionCost	{ get { return ManageRosterAddTBL.GetData(2); } }

		public void Apply()
		{
		}

		public void ResetSearchInfo()
		{
			if(null != this.auctionMgr)	this.auctionMgr.ResetSearchInfo();
		}

		bool IsExistPlayer()
		{
			// 구현되지 않는 선수.
			if(auctionMgr.recruitInfo.lstPlayerID.Count <= 0)	return false;
			if(PlayerTBL.GetData(auctionMgr.recruitInfo.lstPlayerID[0]) == null)	return false;
			return true;
		}
	}


}
