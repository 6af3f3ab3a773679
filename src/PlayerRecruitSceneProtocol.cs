/*
 * Routes recruit replies while the recruit scene lives. Initialize points the network manager's
 * receive callback at OnRecvMessage, and Destroy points it back at GlobalProtocol.OnRecvMessage,
 * so the two calls must pair. GProtocol parses each reply. Only on success does a handler touch
 * the sub-scene currently shown, found by casting the manager's current object, so a reply
 * arriving while another sub-scene is up updates data but no screen. The OnSend methods forward
 * requests to GProtocol, some after filling fields from a card or a price entry.
 */
using System.Collections.Generic;
using Net;
using UnityEngine;

/// <summary>
/// Receives the recruit replies (lobby, auction, scout, draft, pieces) while the recruit scene is active;
/// anything else goes on to GlobalProtocol.
/// </summary>
public class PlayerRecruitSceneProtocol : IProtocol
{
	PlayerRecruitScene scene { get; set; }
	NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

	/// <summary>
	/// Each of these returns null when the scene is gone or a different sub-scene is current, which
	/// is why every handler checks before using one.
	/// </summary>
	PlayerRecruitLobbyScene lobbyScene { get { return (scene != null) ? scene.sceneMgr.currentObject as PlayerRecruitLobbyScene : null; } }
	PlayerRecruitAuctionScene auctionScene { get { return (scene != null) ? scene.sceneMgr.currentObject as PlayerRecruitAuctionScene : null; } }
	PlayerRecruitScoutScene scoutScene { get { return (scene != null) ? scene.sceneMgr.currentObject as PlayerRecruitScoutScene : null; } }
	PlayerDraftScene draftScene { get { return (scene != null) ? scene.sceneMgr.currentObject as PlayerDraftScene : null; } }

	public bool Initialize(IScene obj)
	{
		// An object of another scene type fails here and leaves the receive callback as it was.
		scene = obj as PlayerRecruitScene;
		if (null == scene) { Debug.LogError("[PROTOCOL] recruit scene object failed!"); return false; }
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		// Hands receiving back to the global handler, so replies are still processed after the
		// recruit scene closes.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO:
				if (GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO(reader).isOK && lobbyScene != null) lobbyScene.ApplyLobby();
				break;
			case PROTOCOL_TYPE.A_PIECE_INFO:
				// Piece info is only stored by the parser; no screen is redrawn here.
				GProtocol.OnRecv_A_PIECE_INFO(reader);
				break;
			case PROTOCOL_TYPE.A_ROSTER_PURCHASE:
				{
					byte rosterNo = 0;
					if (GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref rosterNo).isOK) RefreshAuction();
				}
				break;

			case PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST:
				if (GProtocol.OnRecv_A_AUCTION_INITIAL_LIST(reader).isOK) RefreshAuction();
				break;
			case PROTOCOL_TYPE.A_AUCTION_BASEPRICE:
				{
					List<Auction.DefaultInfo> lstInfo;
					// Prices are first matched to the tab that asked for them and sorted, then the
					// auction screen redraws.
					if (GProtocol.OnRecv_A_AUCTION_BASEPRICE(reader, out lstInfo).isOK) { ApplyBasePrice(lstInfo); RefreshAuction(); }
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH:
				{
					List<Auction.DefaultInfo> lstInfo; Auction.WeeklyPrice graph;
					if (GProtocol.OnRecv_A_AUCTION_GOODS_GRAPH(reader, out lstInfo, out graph).isOK && auctionScene != null)
						auctionScene.ApplyGoodsAndPlayerInfo(lstInfo, graph);
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:
				{
					Auction.WeeklyPrice info;
					if (GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out info).isOK && auctionScene != null)
					{
						// The price row tapped stays on the panel with its week's prices (the search keeps its own pick).
						if (auctionScene.currStat == PlayerRecruit.AuctionState.Regist) auctionScene.ApplyRegistPlayerInfo(auctionMgr.registUID, info);
						else auctionScene.ApplyPlayerInfo(auctionScene.currStat == PlayerRecruit.AuctionState.Search ? auctionMgr.searchInfo.lastSelectInfo : auctionMgr.recruitInfo.selectInfo, info);
					}
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_BUY:
				{
					Auction.DefaultInfo info;
					Result res = GProtocol.OnRecv_A_AUCTION_BUY(reader, out info);
					// When the reply was read but the buy refused, server code 2 shows message
					// 933089 and any other code shows 936345.
					if (res.isOK) { MainTopUI.RefreshMyMoney(); RefreshAuction(); }
					else if (res.isClientOK) MessageUI.Active(res.server == 2 ? 933089 : 936345, 2f);
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY:
				{
					List<Auction.TradeRecordInfo> lst;
					if (GProtocol.OnRecv_A_AUCTION_BUY_HISTORY(reader, out lst).isOK) RefreshAuction();
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_HISTORY:
				{
					List<Auction.TradeRecordInfo> lst;
					// Only the full history is applied to the trade record before the redraw; the
					// buy and listing histories just refresh.
					if (GProtocol.OnRecv_A_AUCTION_HISTORY(reader, out lst).isOK) { auctionMgr.tradeRecord.Apply(lst); RefreshAuction(); }
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY:
				{
					List<Auction.TradeRecordInfo> lst;
					if (GProtocol.OnRecv_A_AUCTION_REGIST_HISTORY(reader, out lst).isOK) RefreshAuction();
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_INFO:
				{
					Auction.TradeRecordInfo info; List<Auction.DefaultInfo> lst;
					// The listing box opens on the card's price range; its OK lists the card.
					if (GProtocol.OnRecv_A_AUCTION_REGIST_INFO(reader, out info, out lst).isOK) AuctionRegistBoxUI.Open(info.uID, false, info, lst, OnRegist);
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST:
				{
					Auction.TradeRecordInfo info;
					// The listed card leaves the team.
					if (GProtocol.OnRecv_A_AUCTION_REGIST(reader, out info).isOK) { Singleton<CardManager>.Inst.RemoveCard(info.uID); auctionMgr.registUID = 0; RefreshAuction(); MainTopUI.RefreshMyMoney(); }
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_REREGIST:
				{
					Auction.TradeRecordInfo info;
					// A relisting is confirmed by asking for the full history again, whose reply
					// then applies the record and refreshes the screen.
					if (GProtocol.OnRecv_A_AUCTION_REREGIST(reader, out info).isOK) GProtocol.OnSend_R_AUCTION_HISTORY();
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT:
				if (GProtocol.OnRecv_A_AUCTION_REGIST_COUNT(reader).isOK) RefreshAuction();
				break;
			case PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO:
				{
					Auction.TradeRecordInfo info; List<Auction.DefaultInfo> lst;
					// Relisting opens the same box, but with uID 0 and the relist flag set, so its
					// OK later takes OnRegist's relist branch.
					if (GProtocol.OnRecv_A_AUCTION_REREGIST_INFO(reader, out info, out lst).isOK) AuctionRegistBoxUI.Open(0, true, info, lst, OnRegist);
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_SOLD_RECV:
				{
					Auction.RegistReward info;
					// Collecting a sale, a failed sale's return or an event sale each refreshes
					// the money shown and re-requests the full history.
					if (GProtocol.OnRecv_A_AUCTION_SOLD_RECV(reader, out info).isOK) { MainTopUI.RefreshMyMoney(); GProtocol.OnSend_R_AUCTION_HISTORY(); }
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_FAILED_RECV:
				{
					Auction.DefaultInfo info;
					if (GProtocol.OnRecv_A_AUCTION_FAILED_RECV(reader, out info).isOK) { MainTopUI.RefreshMyMoney(); GProtocol.OnSend_R_AUCTION_HISTORY(); }
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL_INFO:
				{
					Auction.EventSellInfo info;
					if (GProtocol.OnRecv_A_AUCTION_EVENT_SELL_INFO(reader, out info).isOK) RefreshAuction();
				}
				break;
			case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL:
				{
					Auction.EventSellResult info;
					if (GProtocol.OnRecv_A_AUCTION_EVENT_SELL(reader, out info).isOK) { MainTopUI.RefreshMyMoney(); GProtocol.OnSend_R_AUCTION_HISTORY(); }
				}
				break;

			case PROTOCOL_TYPE.A_SCOUT_INFO:
				// Scout info, detail and release replies redraw through RefreshScout, which does
				// nothing unless the scout screen is current.
				if (GProtocol.OnRecv_A_SCOUT_INFO(reader).isOK) RefreshScout();
				break;
			case PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO:
				{
					Scouter scouter = null;
					if (GProtocol.OnRecv_A_SCOUT_DETAIL_INFO(reader, ref scouter).isOK) RefreshScout();
				}
				break;
			case PROTOCOL_TYPE.A_SCOUT_DISPATCH:
				{
					Scouter scouter = new Scouter();
					// A dispatch refreshes the money shown before the scout screen applies the
					// dispatch.
					if (GProtocol.OnRecv_A_SCOUT_DISPATCH(reader, ref scouter).isOK && scoutScene != null) { MainTopUI.RefreshMyMoney(); scoutScene.ApplyDispatch(); }
				}
				break;
			case PROTOCOL_TYPE.A_SCOUT_RECRUIT:
				{
					ScoutPlayerInfo info = new ScoutPlayerInfo();
					// The recruited player's info goes straight to the scout screen instead of a
					// full redraw.
					if (GProtocol.OnRecv_A_SCOUT_RECRUIT(reader, ref info).isOK && scoutScene != null) scoutScene.ApplyRecruit(info);
				}
				break;
			case PROTOCOL_TYPE.A_SCOUT_RELEASE:
				{
					byte kind;
					if (GProtocol.OnRecv_A_SCOUT_RELEASE(reader, out kind).isOK) RefreshScout();
				}
				break;

			case PROTOCOL_TYPE.A_DRAFT_INFO:
				if (GProtocol.OnRecv_A_DRAFT_INFO(reader).isOK && draftScene != null) draftScene.Apply();
				break;
			case PROTOCOL_TYPE.A_DRAFT_START:
				{
					byte draftType = 0;
					// The draft begins: the screen goes from its create step to its pick step and asks for the
					// draft's tokens and slots, as on entering a running draft (the start's answer carries none).
					if (GProtocol.OnRecv_A_DRAFT_START(reader, ref draftType).isOK && draftScene != null) { draftScene.Apply(); MainTopUI.RefreshMyMoney(); OnSend_R_DRAFT_INFO(); }
				}
				break;
			case PROTOCOL_TYPE.A_DRAFT_PICK:
				{
					PlayerDraftPickInfo pickInfo = new PlayerDraftPickInfo();
					// A refused nomination: 1 not that slot's turn, 2 a player already nominated, 3 too few nominations.
					Result res = GProtocol.OnRecv_A_DRAFT_PICK(reader, ref pickInfo);
					if (res.isOK) RefreshDraft();
					else if (res.isClientOK) MessageUI.Active(res.server == 2 ? 934082 : res.server == 3 ? 934081 : 934067, 2f);
				}
				break;
			case PROTOCOL_TYPE.A_DRAFT_RESULT:
				{
					PlayerDraftPickInfo resultInfo = new PlayerDraftPickInfo();
					// Refused while a slot has no player nominated and the draft's days are not over. Played, the
					// screen goes to the create step of a new draft, under the player drafted.
					Result res = GProtocol.OnRecv_A_DRAFT_RESULT(reader, ref resultInfo);
					// Unlike the pick, any failed result shows 934083. A success with no draft
					// screen current changes nothing on screen.
					if (res.isOK && draftScene != null) { draftScene.Apply(); draftScene.OpenResult(); }
					else if (!res.isOK) MessageUI.Active(934083, 2f);
				}
				break;
			case PROTOCOL_TYPE.A_DRAFT_SLOT_OPEN:
				// Opening a slot and exchanging tokens both redraw through RefreshDraft, and only
				// while the draft screen is current.
				if (GProtocol.OnRecv_A_DRAFT_SLOT_OPEN(reader).isOK) RefreshDraft();
				break;
			case PROTOCOL_TYPE.A_DRAFT_EXCHANGE_TOKEN:
				{
					TakeNominationInfo useInfo = new TakeNominationInfo();
					if (GProtocol.OnRecv_A_DRAFT_EXCHANGE_TOKEN(reader, ref useInfo).isOK) RefreshDraft();
				}
				break;
			case PROTOCOL_TYPE.A_DRAFT_PLAYER_BASEPRICE:
				// Base prices feed the draft's search list only while the draft screen is current.
				if (GProtocol.OnRecv_A_DRAFT_PLAYER_BASEPRICE(reader).isOK && draftScene != null) draftScene.SetSearchPlayerList();
				break;
			case PROTOCOL_TYPE.A_DRAFT_PLAYER_DETAILPRICE:
				{
					Auction.WeeklyPrice graph;
					// The player tapped in the search list is the one the nomination will name.
					if (GProtocol.OnRecv_A_DRAFT_PLAYER_DETAILPRICE(reader, out graph).isOK && draftScene != null) { draftScene.setInfo.SetSelectSearchPlayer(graph.playerID); draftScene.SetAuctionGraph(graph); }
				}
				break;

			// Every reply type not handled here goes to the global handler, so shared replies
			// still work while this scene owns the callback.
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	void RefreshAuction() { if (auctionScene != null) auctionScene.Refresh(); }

	/// <summary>The listing box's OK: a new card is listed, an unsold one listed again, at the price set.</summary>
	void OnRegist(bool isReregist, Auction.TradeRecordInfo info)
	{
		if (isReregist)
		{
			// A relist sends the old trade number and the record's player, enchant and limit
			// break, with the price set in the box.
			GProtocol.OnSend_R_AUCTION_REREGIST(info.oldTradeNo, (byte)info.stat, info.defInfo.playerID, info.defInfo.enchant, info.userPrice, info.defInfo.breakValue);
			return;
		}
		// A new listing sends the card's lock state as 1 or 0; a card not found counts as 0.
		PlayerBase card = Singleton<CardManager>.Inst.FindCard(info.uID);
		GProtocol.OnSend_R_AUCTION_REGIST(info.uID, info.userPrice, (byte)(card != null && card.isLock ? 1 : 0));
	}

	/// <summary>The prices answer the list of players a tab asked for (search, favorites or roster):
	/// that tab lists them cheapest first.</summary>
	void ApplyBasePrice(List<Auction.DefaultInfo> lstInfo)
	{
		// Cheapest first: prices 300, 100, 200 come back ordered 100, 200, 300.
		lstInfo.Sort((a, b) => a.price.CompareTo(b.price));
		foreach (Auction.RecruitInfo info in new Auction.RecruitInfo[] { auctionMgr.recruitInfo, auctionMgr.favoriteInfo, auctionMgr.rosterRecruitInfo })
		{
			// A tab takes the list only when it has the same count and holds every returned player
			// ID, so a reply meant for another tab leaves it alone. Each matching tab replaces its
			// sorted list with the new one.
			if (info == null || info.lstPlayerID.Count != lstInfo.Count || !lstInfo.TrueForAll(x => info.lstPlayerID.Contains(x.playerID))) continue;
			info.lstSortByPrice.Clear();
			info.lstSortByPrice.AddRange(lstInfo);
		}
	}
	void RefreshScout() { if (scoutScene != null) scoutScene.Apply(); }
	void RefreshDraft() { if (draftScene != null) draftScene.Refresh(); }

	public void OnSend_R_RECRUIT_LOBBY_INFO() { GProtocol.OnSend_R_RECRUIT_LOBBY_INFO(); }
	public void OnSend_R_PIECE_INFO() { GProtocol.OnSend_R_PIECE_INFO(); }
	public void OnSend_R_ROSTER_PURCHASE(int rosterNo) { GProtocol.OnSend_R_ROSTER_PURCHASE(rosterNo); }

	public void OnSend_R_AUCTION_INITIAL_LIST() { GProtocol.OnSend_R_AUCTION_INITIAL_LIST(); }
	public void OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID) { GProtocol.OnSend_R_AUCTION_BASEPRICE(lstPlayerID); }
	public void OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant, int breakValue) { GProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, enchant, breakValue); }
	public void OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant, int breakValue) { GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(playerID, enchant, breakValue); }
	public void OnSend_R_AUCTION_BUY(Auction.DefaultInfo info)
	{
		// A null entry sends nothing, and breakValue is narrowed to a byte for the request.
		if (info != null) GProtocol.OnSend_R_AUCTION_BUY(info.playerID, info.enchant, info.price, (byte)info.breakValue);
	}
	public void OnSend_R_AUCTION_BUY_HISTORY() { GProtocol.OnSend_R_AUCTION_BUY_HISTORY(); }
	public void OnSend_R_AUCTION_HISTORY() { GProtocol.OnSend_R_AUCTION_HISTORY(); }
	public void OnSend_R_AUCTION_REGIST_HISTORY() { GProtocol.OnSend_R_AUCTION_REGIST_HISTORY(); }

	/// <summary>
	/// The card to list is looked up by its unique id for the player, enchant and limit break.
	/// </summary>
	public void OnSend_R_AUCTION_REGIST_INFO(int uniqueID)
	{
		PlayerBase card = Singleton<CardManager>.Inst.FindCard(uniqueID);
		// An unknown unique id sends no request, so no reply comes back and no listing box opens.
		if (card != null) GProtocol.OnSend_R_AUCTION_REGIST_INFO(uniqueID, card.playerID, card.playerEnchant, card.breakValue);
	}
	public void OnSend_R_AUCTION_REREGIST_INFO(long tradeNo) { GProtocol.OnSend_R_AUCTION_REREGIST_INFO(tradeNo); }
	public void OnSend_R_AUCTION_SOLD_RECV(List<long> lstTradeNo) { GProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo); }
	public void OnSend_R_AUCTION_SOLD_FAILED_RECV(long tradeNo) { GProtocol.OnSend_R_AUCTION_FAILED_RECV(tradeNo); }
	public void OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo) { GProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(tradeNo); }
	public void OnSend_R_AUCTION_EVENT_SELL(long tradeNo) { GProtocol.OnSend_R_AUCTION_EVENT_SELL(tradeNo); }

	public void OnSend_R_DRAFT_INFO() { GProtocol.OnSend_R_DRAFT_INFO(); }
	public void OnSend_R_DRAFT_START(byte draftType) { GProtocol.OnSend_R_DRAFT_START(draftType); }
	public void OnSend_R_DRAFT_PICK(int slotNo, int playerID, int useInvenUID, int useInvenCount) { GProtocol.OnSend_R_DRAFT_PICK(slotNo, playerID, useInvenUID, useInvenCount); }
	public void OnSend_R_DRAFT_RESULT() { GProtocol.OnSend_R_DRAFT_RESULT(); }
	public void OnSend_R_DRAFT_SLOT_OPEN(int slotNo) { GProtocol.OnSend_R_DRAFT_SLOT_OPEN(slotNo); }
	public void OnSend_R_DRAFT_EXCHANGE_TOKEN() { GProtocol.OnSend_R_DRAFT_EXCHANGE_TOKEN(); }
	public void OnSend_R_DRAFT_PLAYER_BASEPRICE(List<int> uIDs) { GProtocol.OnSend_R_DRAFT_PLAYER_BASEPRICE(uIDs); }
	public void OnSend_R_DRAFT_PLAYER_DETAILPRICE(int playerID) { GProtocol.OnSend_R_DRAFT_PLAYER_DETAILPRICE(playerID); }
}
