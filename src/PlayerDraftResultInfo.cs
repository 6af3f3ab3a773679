/*
 * Holds one draft's players with a running total of their auction prices: each Add appends and
 * adds to the total, Clear empties both, Find searches by player ID and Sort reorders in place.
 */
using System;
using System.Collections.Generic;		

public class PlayerDraftResultInfo 
{
	public int draftNo;
	public byte draftType;	
	
	public List<SearchPlayerInfo> lstPlayers { get; private set; }
	
	public int Count { get { return lstPlayers.Count; } }

	/// <summary>
	/// Equals the sum of prices added since the last Clear, since only Add and Clear change it.
	/// </summary>
	public long totalAuctionPrice { get; private set; }

	public PlayerDraftResultInfo() {
		Clear();
	}
	
	public void Clear() {
		// The constructor runs Clear, so the list is created once and reused afterwards.
		if (null == lstPlayers) {
			lstPlayers = new List<SearchPlayerInfo>();
		}
		lstPlayers.Clear();
		totalAuctionPrice = 0;
	}

	public void Add(int playerID, long auctionPrice) {
		Add(new SearchPlayerInfo(playerID, auctionPrice));
	}
	
	public void Add(SearchPlayerInfo infoData) {
		// A null entry is skipped, so it neither enters the list nor changes the total.
		if (null != infoData) {
			lstPlayers.Add(infoData);
			totalAuctionPrice += infoData.auctionPrice;
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first match, or null when none matches.
	/// </summary>
	public SearchPlayerInfo Find(int playerID) {
		if (null != lstPlayers && 0 < lstPlayers.Count) {
			foreach (SearchPlayerInfo item in lstPlayers) {
				if (item.playerID == playerID) {
					return item;
				}
			}
		}
		return null;
	}	
	
	public void Sort() {
		lstPlayers.Sort(SearchPlayerInfo.CompareByAuctionPrice);
	}
}
