/*
 * Builds and parses the client's auction and player-card protocol messages as pairs of an OnSend
 * request and an OnRecv response. Most OnSend methods first take a per-protocol lock with
 * Packet.Lock, show the waiting UI, write their fields and send. The matching OnRecv releases that
 * same lock and hides the UI before reading. Most responses start with a result code, and 0 gates
 * a payload whose fields must be read in the exact order and width the sender wrote them.
 * Successful responses push their effects into shared state: auction lobby counters, the user's
 * point or cash balance, inventory items and the player cards found by unique ID.
 */
using UnityEngine;
using Manage;

namespace Net
{
	public static partial class GProtocol
	{
        /// <summary>
        /// Asks the server to settle sold auction trades. The count is written as one byte ahead of
        /// the 8-byte trade numbers, so the list is expected to hold at most 255 entries.
        /// </summary>
        public static Result OnSend_R_AUCTION_SOLD_RECV(System.Collections.Generic.List<long> lstTradeNo)
        {
            // If Packet.Lock refuses this protocol type, the method returns Locked before the
            // waiting UI is shown or anything is written. OnRecv_A_AUCTION_SOLD_RECV releases the
            // lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV);
            serializer.Serialize((byte)lstTradeNo.Count);
            for (int i = 0; i < lstTradeNo.Count; ++i)
            {
                serializer.Serialize(lstTradeNo[i]);
            }
            // SendPacketEx decides between OK and Failed. The lock and waiting UI set above are
            // cleared only by the matching receive handler.
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader, out Auction.RegistReward info)
        {
            // Unlocking and hiding the waiting UI come before the result check, so they happen on
            // failure codes too.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV);
            WaitingUI.Active(false, true);
            // info is created before the result is read, so callers get a non-null object even
            // when the code is nonzero and every field stays default.
            info = new Auction.RegistReward();
            // Here the result code is a 4-byte int. The event-sell handlers below read theirs as a
            // single byte, so the widths are not interchangeable.
            int nResult = reader.ReadInt32();
            if (nResult == 0)
            {
                // The six settlement fields arrive in a fixed order of total, commission percent
                // and gold, discount percent and gold, then reward. Percents are single bytes and
                // amounts are 8-byte values.
                info.totalGold = reader.ReadInt64();
                info.commissionPercent = reader.ReadByte();
                info.commissionGold = reader.ReadInt64();
                info.discountPercent = reader.ReadByte();
                info.discountGold = reader.ReadInt64();
                info.rewardGold = reader.ReadInt64();

                // The new point balance precedes the trade list on the wire, but it is applied
                // only after the loop has consumed every trade number.
                long nPoint = reader.ReadInt64();
                byte count = reader.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    long sellTradeNo = reader.ReadInt64();
                    info.lstRewardTradeNo.Add(sellTradeNo);
                    // SetSellCount runs once per settled trade number. Three numbers in the packet
                    // mean three calls.
                    auctionMgr.lobbyInfo.SetSellCount();
                }
                // InitPrevExchange is called before every balance change in this class, and
                // Point_Change then takes the absolute value sent by the server.
                userBase.InitPrevExchange();
                userBase.Point_Change(nPoint);
            }
            // The raw server code is wrapped unchanged, so a nonzero value reaches the caller as
            // its error.
            return new Result(nResult);
        }

        /// <summary>
        /// Asks the server to settle a single trade that failed to sell. The body is just the
        /// 8-byte trade number.
        /// </summary>
        public static Result OnSend_R_AUCTION_FAILED_RECV(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV);
            serializer.Serialize(tradeNo);
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_FAILED_RECV(PacketRead reader, out Auction.DefaultInfo info)
        {
            // This releases the lock taken by OnSend_R_AUCTION_FAILED_RECV and hides the waiting
            // UI, whatever the result.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV);
            WaitingUI.Active(false, true);
            info = new Auction.DefaultInfo();
            int nResult = reader.ReadInt32();
            if (nResult == 0)
            {
                // On success the returned item is read as trade number, player ID, then enchant
                // and break value as bytes. The lobby sell count is refreshed once.
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.breakValue = reader.ReadByte();
                auctionMgr.lobbyInfo.SetSellCount();
            }
            return new Result(nResult);
        }

		/// <summary>
		/// 선수 즐겨찾기 추가.
		/// </summary>
		public static Result OnSend_N_AUCTION_FAVORITE_ADD(int playerID)
		{
			// Unlike the request methods above, the favorite messages take no lock, show no
			// waiting UI and return OK regardless of what SendPacketEx reports.
			PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_ADD);
			serializer.Serialize(playerID);
			serializer.SendPacketEx();
			return Result.OK;
		}

		/// <summary>
		/// 선수 즐겨찾기 제거.
		/// </summary>
		public static Result OnSend_N_AUCTION_FAVORITE_REMOVE(int playerID)
		{
			// This mirrors the add message, with only the protocol type differing. The body is
			// just the player ID.
			PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_REMOVE);
			serializer.Serialize(playerID);
			serializer.SendPacketEx();
			return Result.OK;
		}

        /// <summary>
        /// Requests base prices for several player and enchant combinations. The count is written
        /// as a two-byte short, so up to 32767 keys fit, unlike the byte counts used elsewhere.
        /// </summary>
        public static Result OnSend_R_AUCTION_BASEPRICE_EX(System.Collections.Generic.List<PriceKey> lstReq)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX);
            serializer.Serialize((short)lstReq.Count);
            for (int i = 0; i < lstReq.Count; ++i)
            {
                serializer.Serialize(lstReq[i].playerID);
                // enchant is narrowed to a byte on the wire. breakValue is written with whatever
                // Serialize overload matches its declared type.
                serializer.Serialize((byte)lstReq[i].enchant);
                serializer.Serialize(lstReq[i].breakValue);
            }
            // The send result is returned, so a failed send reports Failed as the other requests do.
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// This response carries no result code. It begins directly with a two-byte count, and the
        /// method always returns a result of 0.
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX);
            WaitingUI.Active(false, true);
            short count = reader.ReadInt16();
            for (int i = 0; i < count; ++i)
            {
                // Each entry is laid out as player ID (4 bytes), enchant (1), break value (1),
                // price (8) and count (4). Every entry goes straight into PlayerPriceManager
                // instead of being returned.
                int playerID = reader.ReadInt32();
                byte enchant = reader.ReadByte();
                byte breakValue = reader.ReadByte();
                long price = reader.ReadInt64();
                int count2 = reader.ReadInt32();
                Singleton<PlayerPriceManager>.Inst.Add(new PlayerPrice(playerID, enchant, breakValue, price, count2));
            }
            return new Result(0);
        }

        /// <summary>
        /// Requests current listings and the price history for one player, enchant and break value.
        /// The two int parameters are cast to single bytes, so values above 255 lose their high
        /// bits.
        /// </summary>
        public static Result OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant, int breakValue)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH);
            serializer.Serialize(playerID);
            serializer.Serialize((byte)enchant);
            serializer.Serialize((byte)breakValue);
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader, out System.Collections.Generic.List<Auction.DefaultInfo> lstInfo, out Auction.WeeklyPrice graph)
        {
            // Both out values are allocated before the result check, so on a nonzero code the
            // caller gets an empty list and an empty graph.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH);
            WaitingUI.Active(false, true);
            int nResult = reader.ReadInt32();
            lstInfo = new System.Collections.Generic.List<Auction.DefaultInfo>();
            graph = new Auction.WeeklyPrice();
            if (nResult == 0)
            {
                // The header gives the player, enchant, break value, today's date and today's
                // average price once, ahead of the listing and history sections.
                int playerID = reader.ReadInt32();
                int enchant = reader.ReadByte();
                byte breakValue = reader.ReadByte();
                int graphDate = reader.ReadInt32();
                long graphAVG = reader.ReadInt64();

                bool isSelectRecruitInfo = false;

                // Listing entries do not carry a player ID of their own. Each one copies the
                // header's playerID and reads only enchant, break value, price and count.
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    Auction.DefaultInfo itemInfo = new Auction.DefaultInfo();
                    itemInfo.playerID = playerID;
                    itemInfo.enchant = reader.ReadByte();
                    itemInfo.breakValue = reader.ReadByte();
                    itemInfo.price = reader.ReadInt64();
                    itemInfo.count = reader.ReadInt32();

                    // Once SetEquals returns true for one listing, it is not called for the rest.
                    // With three listings where the first matches, it is called only once.
                    if (!isSelectRecruitInfo)
                    {
                        isSelectRecruitInfo = auctionMgr.recruitSelectInfo.SetEquals(itemInfo);
                    }
                    lstInfo.Add(itemInfo);
                }

                graph.playerID = playerID;
                graph.enchant = enchant;
                graph.breakValue = breakValue;

                // Today's figures go in through SetToday, separately from the dated history
                // entries that follow.
                graph.SetToday(graphDate, graphAVG);

                byte count2 = reader.ReadByte();
                // Each history day is a 4-byte date and an 8-byte average. Sort runs after all
                // days are added, so the wire order does not matter.
                for (int i = 0; i < count2; i++)
                {
                    int date = reader.ReadInt32();
                    long avgPrice = reader.ReadInt64();
                    Auction.WeeklyPrice.DayInfo day = new Auction.WeeklyPrice.DayInfo(date, avgPrice);
                    graph.AddAuctionInfo(day);
                }
                graph.Sort();
            }
            return new Result(nResult);
        }

        /// <summary>
        /// Handles a server-pushed sale notice. It takes no lock, reads no result code, writes two
        /// lobby counters in place and always returns OK.
        /// </summary>
        public static Result OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader, out long tradeNo)
        {
            // The wire order is the btSell byte, then the 8-byte trade number, then the usSold
            // byte, and the reads must stay in this sequence.
            auctionMgr.lobbyInfo.btSell = reader.ReadByte();
            tradeNo = reader.ReadInt64();
            auctionMgr.lobbyInfo.usSold = reader.ReadByte();
            return Result.OK;
        }

        /// <summary>
        /// Requests the event-sale offer for one registered trade. The matching response handler
        /// fills an EventSellInfo.
        /// </summary>
        public static Result OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO);
            serializer.Serialize(tradeNo);
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader, out Auction.EventSellInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO);
            WaitingUI.Active(false, true);
            // This result code is a single byte, unlike the 4-byte codes in the other auction
            // responses.
            int nResult = reader.ReadByte();
            info = new Auction.EventSellInfo();
            if (nResult == 0)
            {
                // On success the player block is trade number, player ID, enchant, break value and
                // a string. Eight-byte prices and two one-byte commission fields follow.
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();
                info.playerInfo.breakValue = reader.ReadByte();
                info.playerInfo.breakTeamName = reader.ReadString();
                info.priceScout = reader.ReadInt64();
                info.priceSell = reader.ReadInt64();
                info.commisionBase = reader.ReadByte();
                info.commisiionPer = reader.ReadByte();
                info.priceMax = reader.ReadInt64();
                info.priceMin = reader.ReadInt64();
            }
            return new Result(nResult);
        }

        /// <summary>
        /// Confirms the event sale of one trade, identified only by its trade number.
        /// </summary>
        public static Result OnSend_R_AUCTION_EVENT_SELL(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL);
            serializer.Serialize(tradeNo);
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader, out Auction.EventSellResult info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL);
            WaitingUI.Active(false, true);
            // The result is again read as one byte. info is created before the check, so it is
            // non-null either way.
            int nResult = reader.ReadByte();
            info = new Auction.EventSellResult();
            if (nResult == 0)
            {
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();
                info.playerInfo.breakValue = reader.ReadByte();
                info.rewardGold = reader.ReadInt64();

                // The point value is applied only when positive. A zero or negative value leaves
                // the balance untouched, while SetSellCount below still runs on every success.
                long point = reader.ReadInt64();
                if (0 < point)
                {
                    userBase.InitPrevExchange();
                    userBase.Point_Change(point);
                }
                auctionMgr.lobbyInfo.SetSellCount();
            }
            return new Result(nResult);
        }

        /// <summary>
        /// The history request has an empty body. Only the protocol type identifies it.
        /// </summary>
        public static Result OnSend_R_AUCTION_HISTORY()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_HISTORY))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_HISTORY);
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// records is allocated before the result check, so a failure returns an empty list rather
        /// than null.
        /// </summary>
        public static Result OnRecv_A_AUCTION_HISTORY(PacketRead reader, out System.Collections.Generic.List<Auction.TradeRecordInfo> records)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_HISTORY);
            WaitingUI.Active(false, true);

            records = new System.Collections.Generic.List<Auction.TradeRecordInfo>();

            int nResult = reader.ReadInt32();
            if (nResult == 0)
            {
                // The first section holds purchase records tagged TabBuyHistory. Each one copies
                // its own trade number into oldTradeNo and has its expire time forced to 0.
                byte count1 = reader.ReadByte();
                for (int i = 0; i < count1; ++i)
                {
                    Auction.TradeRecordInfo record = new Auction.TradeRecordInfo();
                    record.recordType = (byte)Auction.ListTabType.TabBuyHistory;
                    record.defInfo.tradeNo = reader.ReadInt64();
                    record.defInfo.playerID = reader.ReadInt32();
                    record.defInfo.enchant = reader.ReadByte();
                    record.defInfo.breakValue = reader.ReadByte();
                    record.defInfo.buyDate = reader.ReadDouble();
                    record.defInfo.price = reader.ReadInt64();
                    record.expireTime = 0;    // 확장경매장 칩 시간제한 제거
                    record.oldTradeNo = record.defInfo.tradeNo;
                    records.Add(record);
                }

                // A lobby btSell byte sits between the first and second sections and must be read
                // at this point for the later fields to line up.
                auctionMgr.lobbyInfo.btSell = reader.ReadByte();
                byte count2 = reader.ReadByte();
                for (int i = 0; i < count2; ++i)
                {
                    Auction.TradeRecordInfo record = new Auction.TradeRecordInfo();
                    // Registration records carry three more fields than purchase records: a 4-byte
                    // expire time, a state byte cast to AuctionRegistState and two event bytes.
                    record.recordType = (byte)Auction.ListTabType.TabRegistState;
                    record.defInfo.tradeNo = reader.ReadInt64();
                    record.defInfo.playerID = reader.ReadInt32();
                    record.defInfo.enchant = reader.ReadByte();
                    record.defInfo.breakValue = reader.ReadByte();
                    record.defInfo.buyDate = reader.ReadDouble();
                    record.defInfo.price = reader.ReadInt64();
                    record.expireTime = reader.ReadInt32();
                    record.stat = (Auction.AuctionRegistState)reader.ReadByte();
                    record.btEventSell = reader.ReadByte();
                    record.btEventFees = reader.ReadByte();
                    records.Add(record);
                }

                // The registInfo.btEventSell byte separates the second and third sections.
                auctionMgr.registInfo.btEventSell = reader.ReadByte();
                byte count3 = reader.ReadByte();
                for (int i = 0; i < count3; ++i)
                {
                    Auction.TradeRecordInfo record = new Auction.TradeRecordInfo();
                    // The third section is also tagged TabBuyHistory with expire time 0, but
                    // unlike the first it leaves oldTradeNo at its default.
                    record.recordType = (byte)Auction.ListTabType.TabBuyHistory;
                    record.defInfo.tradeNo = reader.ReadInt64();
                    record.defInfo.playerID = reader.ReadInt32();
                    record.defInfo.enchant = reader.ReadByte();
                    record.defInfo.breakValue = reader.ReadByte();
                    record.defInfo.buyDate = reader.ReadDouble();
                    record.defInfo.price = reader.ReadInt64();
                    record.expireTime = 0;    // 확장경매장 칩 시간제한 제거
                    records.Add(record);
                }

                // All three sections share one list, which CompareByAuctionRegist orders after
                // everything is read. The caller never sees the wire order.
                records.Sort(Auction.TradeRecordInfo.CompareByAuctionRegist);
            }
            return new Result(nResult);
        }
        #region 선수

        #region 선수카드 재계약
        /// <summary>
        /// 선수카드를 재계약한다.
        /// 요청.
        /// </summary>
        /// <param name="uIDs"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_RECHARTER(System.Collections.Generic.List<int> uIDs)
        {
            // The recharter request follows the same lock and waiting-UI pattern as the auction
            // requests. Its release comes from OnRecv_A_TEAMCARD_RECHARTER.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);

            PacketWriter serializer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER);
            // The card count goes out as one byte, followed by each 4-byte unique ID.
            serializer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; i++)
            {
                serializer.Serialize(uIDs[i]);
            }
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드를 재계약한다. 
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader, ref RecharterResultInfo resultInfo)
        {
            // resultInfo is a ref parameter and is replaced only when the code is 0 and at least
            // one card is listed. Otherwise the caller's instance is kept.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER);
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                byte count = reader.ReadByte();
                // A success with zero cards returns a Result built from 0 and 1001 right away,
                // before the cash field is read and without touching the balance.
                if (count == 0)
                {
                    return new Result(0, 1001);
                }
                resultInfo = new RecharterResultInfo(count);
                for (int i = 0; i < count; ++i)
                {
                    // Each entry is a 4-byte unique ID and a one-byte recharter value. Both are
                    // read before the lookup, so the stream stays aligned even when a card is
                    // missing.
                    int uID = reader.ReadInt32();
                    int recharter = reader.ReadByte();
                    PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                    if (player != null)
                    {
                        resultInfo.Add(player, recharter);
                        Debug.LogFormat("[선수:재계약] uID.({0}) pID.({1}) name({2}) recharter({3}>{4})", player.uniqueID, player.playerID, player.name, player.remainRecharter, recharter);
                    }
                    else
                    {
                        Debug.LogErrorFormat("[선수:재계약] 재계약 선수가 존재하지 않습니다. ({0}:{1})", uID, recharter);
                    }
                }

                // The balance after the recharter arrives once, after every card entry, and is
                // applied with Point_Change.
                long remainCash = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(remainCash);
            }
            return new Result(nResult);
        }
        #endregion

        #region 선수카드 방출
        /// <summary>
        /// 선수카드를 방출한다.
        /// 요청.
        /// </summary>
        /// <param name="uIDs"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_RELEASE(System.Collections.Generic.List<int> uIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);

            // The release request has the same layout as recharter, a byte count followed by
            // 4-byte unique IDs.
            PacketWriter serializer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RELEASE);
            serializer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; i++)
            {
                serializer.Serialize(uIDs[i]);
            }
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드를 방출한다. 
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="players"></param>
        /// <returns></returns>
        public static Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref System.Collections.Generic.List<PlayerBase> players)
        {
            // The release response releases the lock and hides the waiting UI before reading,
            // whatever the result code.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE);
            // 로딩 닫기
            WaitingUI.Active(false, true);

            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                byte count = reader.ReadByte();
                if (count == 0)
                {
                    // As in the recharter response, an empty success returns the 0 and 1001 result
                    // without reading the balance or removing anything.
                    return new Result(0, 1001);
                }
                // The caller's list is replaced by a new one with capacity for every reported ID.
                // Cards that cannot be found are skipped without a log.
                players = new System.Collections.Generic.List<PlayerBase>(count);
                for (int i = 0; i < count; i++)
                {
                    int uID = reader.ReadInt32();

                    PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                    if (player != null)
                    {
                        // The clone is added before RemovePlayerCard runs, so the caller keeps a
                        // usable copy of each released card after it leaves the local collection.
                        players.Add(player.Clone());
                        Debug.LogFormat("[선수:방출] uID.({0}) pID.({1}) name({2})", player.uniqueID, player.playerID, player.name);

                        // 선수방출처리
                        Manage.Utility.RemovePlayerCard(player);
                    }
                }

                // The balance is applied once all cards are removed, and then the lineup notice
                // marks are rechecked.
                long remainCash = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(remainCash);

                // 라인업 알림 체크(체크되있어서 뜰 필요는 없지만)
                Manage.Utility.CheckNoticeMark_PlayerEnchantContents();
            }
            return new Result(nResult);
        }
        #endregion
        #region 선수카드 잠금
        /// <summary>
        /// 선수카드를 잠금하거나 잠금해제한다.
        /// 요청.
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="isLock"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
        {
            // Locks or unlocks one card. The packet is requested with AES encryption and uses the
            // list layout with a fixed count of 1.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);
            {
                serializer.Serialize((byte)1);
                serializer.Serialize(uID);
                // isLock ? 1 : 0 is an int expression, so the flag is written with the int
                // Serialize overload. The list overload writes it the same way.
                serializer.Serialize(isLock ? 1 : 0);
            }
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드를 잠금하거나 잠금해제한다.
        /// 요청.
        /// </summary>
        /// <param name="uIDs"></param>
        /// <param name="isLock"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_LOCK(System.Collections.Generic.List<int> uIDs, bool isLock)
        {
            // This list overload shares the protocol type and lock with the single-card version.
            // Only one of the two can be in flight at a time.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter serializer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);
            {
                // The layout is a one-byte count, each 4-byte unique ID, then the same int flag as
                // the single-card overload.
                serializer.Serialize((byte)uIDs.Count);
                for (int i = 0; i < uIDs.Count; i++)
                {
                    serializer.Serialize(uIDs[i]);
                }
                serializer.Serialize(isLock ? 1 : 0);
            }
            return serializer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드를 잠금하거나 잠금해제한다.
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="isLock"></param>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static Result OnRecv_A_TEAMCARD_LOCK(PacketRead reader, ref bool isLock, ref System.Collections.Generic.List<PlayerBase> lst)
        {
            // lst must be non-null on entry, because a successful response calls Clear on it
            // before filling it.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_LOCK);
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                byte is_Lock = reader.ReadByte();
                // Any nonzero byte counts as locked. isLock is overwritten only on success.
                isLock = is_Lock > 0 ? true : false;
                lst.Clear();
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int uID = reader.ReadInt32();
                    PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                    if (player != null)
                    {
                        Debug.LogFormat("[선수:{3}] uID.({0}) pID.({1}) name({2})", player.uniqueID, player.playerID, player.name, is_Lock > 0 ? "잠금" : "해제");
                        // The flag is set on the local card itself, and that same instance is
                        // added to lst rather than a clone. Later changes through lst therefore
                        // affect the card.
                        player.isLock = isLock;
                        lst.Add(player);
                    }
                    else
                    {
                        // Unknown IDs are logged and skipped. They still use up their 4 bytes, so
                        // later entries stay aligned.
                        Debug.LogErrorFormat("[선수:{0}] 라인업관리자에 존재하지 않습니다.", uID);
                    }
                }
            }
            return new Result(nResult);
        }
        #endregion
        #region 선수카드 스탯훈련
        /// <summary>
        /// 선수카드 스탯훈련
        /// 요청.
        /// </summary>
        /// <param name="nUniqueID"></param>
        /// <param name="addStatList"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_UPDATE_STAT(int nUniqueID, System.Collections.Generic.List<TrainingPoint> addStatList)
        {
            // Stat training sends the card's unique ID, then a byte count of training entries.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT);
            {
                writer.Serialize(nUniqueID);
                writer.Serialize((byte)addStatList.Count);
                for (int i = 0; i < addStatList.Count; i++)
                {
                    TrainingPoint point = addStatList[i];
                    // Each entry is two bytes: the stat type and its added value, both narrowed to
                    // byte. Values above 255 do not survive the cast.
                    writer.Serialize((byte)point.type);
                    writer.Serialize((byte)point.stat.statAddValue);
                }
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드 스탯훈련
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader, ref PlayerStatResultInfo resultInfo)
        {
            // The stat training response releases its lock and hides the waiting UI first, on
            // every result.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT);
            // 로딩 닫기.
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                int uID = reader.ReadInt32();
                // The card is looked up before the stat list is read. If it is missing, the method
                // returns the 0 and 1001 result and leaves resultInfo as the caller passed it.
                PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                if (player == null)
                {
                    return new Result(0, 1001);
                }

                resultInfo = new PlayerStatResultInfo(player);
                {
                    byte count = reader.ReadByte();
                    // Each stat pair is a type byte and a value byte passed to AddStat. The 4-byte
                    // training point total follows the list.
                    for (int i = 0; i < count; i++)
                    {
                        byte type = reader.ReadByte();
                        byte value = reader.ReadByte();
                        resultInfo.AddStat(type, value);
                    }
                    int nPoint = reader.ReadInt32();
                    resultInfo.SetTrainingPoint(nPoint);
                }
            }
            return new Result(nResult);
        }
        #endregion
        #region 선수카드 스탯훈련 초기화
        /// <summary>
        /// 선수카드 스탯초기화 
        /// 요청.
        /// </summary>
        /// <param name="nUniqueID"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_RESET_STAT(int nUniqueID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            // The reset request carries only the card's unique ID.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT);
            {
                writer.Serialize(nUniqueID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드 스탯초기화 
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        public static Result OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader, ref PlayerStatResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT);
            // 로딩 닫기.
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                // Unique ID, 8-byte cash and 4-byte training points are all read before the
                // lookup. A missing card returns early, and the cash is then never applied.
                int uID = reader.ReadInt32();
                long cash = reader.ReadInt64();
                int nPoint = reader.ReadInt32();

                PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                if (player == null)
                {
                    return new Result(0, 1001);
                }

                resultInfo = new PlayerStatResultInfo(player);
                {
                    // Every stat index from 0 up to, but not including, PlayerAddStat.Max is
                    // zeroed instead of reading per-stat values. With Max at 5, indexes 0 to 4 are
                    // cleared.
                    for (byte i = 0; i < (byte)PlayerAddStat.Max; i++)
                    {
                        resultInfo.SetStat(i, 0);
                    }
                    resultInfo.SetTrainingPoint(nPoint);
                }

                // Reset affects cash, applied with Cash_Change, whereas recharter and release
                // apply their balance with Point_Change.
                userBase.InitPrevExchange();
                userBase.Cash_Change(cash);
            }
            return new Result(nResult);
        }
        #endregion
        #region 선수카드 EXP
        /// <summary>
        /// 선수카드 경험치 추가
        /// 요청.
        /// </summary>
        /// <param name="nUniqueID"></param>
        /// <param name="useExpList"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_USE_EXPITEM(int nUniqueID, System.Collections.Generic.List<ExpPoint> useExpList)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM);
            {
                // The body is the card's unique ID, a byte count, then each item's inventory
                // unique ID and use count, written with their own Serialize overloads.
                writer.Serialize(nUniqueID);
                writer.Serialize((byte)useExpList.Count);
                for (int i = 0; i < useExpList.Count; i++)
                {
                    writer.Serialize(useExpList[i].invenUID);
                    writer.Serialize(useExpList[i].itemUseCount);
                }
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드 경험치 추가
        /// 응답.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        public static Result OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader, ref PlayerExpResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM);
            // 로딩 닫기.
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                // The item count is read before the card lookup, because PlayerExpResultInfo is
                // created with it as its expected number of items.
                int uID = reader.ReadInt32();
                byte count = reader.ReadByte();

                PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                if (player == null)
                {
                    return new Result(0, 1001);
                }

                resultInfo = new PlayerExpResultInfo(player, count);
                {
                    for (byte i = 0; i < count; i++)
                    {
                        int invenUID = reader.ReadInt32();
                        int useCount = reader.ReadInt32();
                        ItemData item = null;
                        // Only items found in the inventory are consumed and recorded. Unknown
                        // inventory IDs still use up their two 4-byte fields, so the stream stays
                        // aligned.
                        if (itemMgr.GetItemByUniqueID(invenUID, out item))
                        {
                            // item was fetched before UseItem, so AddUseItem receives the same
                            // ItemData reference after its use count has been applied.
                            itemMgr.UseItem(invenUID, useCount);
                            // 인벤토리 상태 변경 알림
                            resultInfo.AddUseItem(item, useCount);
                        }
                    }

                    // Experience and stat points come after the item list and are applied together
                    // through SetExpData, before the collection check looks at the updated card.
                    int nExp = reader.ReadInt32();
                    int nStatPoint = reader.ReadInt32();
                    resultInfo.SetExpData(nExp, nStatPoint);

                    // 업적(이달의 선수)
                    Singleton<CollectionManager>.Inst.CheckingCard(resultInfo.player);
                }
            }
            return new Result(nResult);
        }
        #endregion
        #region 선수카드 스킬 리롤

        /// <summary>
        /// 선수카드 스킬 리롤
        /// 요청
        /// </summary>
        /// <param name="pBaseUID"></param>
        /// <returns></returns>
        public static Result OnSend_R_TEAMCARD_SKILL_REGRANT(int pBaseUID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT))
            {
                return Result.Locked;
            }
            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT);
            {
                // The skill reroll request carries only the card's unique ID.
                writer.Serialize(pBaseUID);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 선수카드 스킬 리롤
        /// 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        public static Result OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader, ref PlayerSkillResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT);
            // 로딩 닫기.
            WaitingUI.Active(false, true);
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                int uID = reader.ReadInt32();
                int skillUID = reader.ReadInt32();
                // The cash balance is applied before the card lookup. It changes even when the
                // card is missing and the 0 and 1001 result is returned.
                long cashValue = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Cash_Change( cashValue);

                PlayerBase player = Manage.Utility.FindPlayerCard(uID);
                if (player == null)
                {
                    return new Result(0, 1001);
                }

                resultInfo = new PlayerSkillResultInfo(player);
                {
                    // Only the new skill ID is passed to the result. It is set on a
                    // PlayerStatResultInfo-style wrapper built around the found card.
                    resultInfo.SetSkill(skillUID);
                }
            }
            return new Result(nResult);
        }
        #endregion

        #region 선수케이스 선수기록

        /// <summary>
        /// 선수의 기록을 보여준다
        /// 요청
        /// </summary>
        /// <param name="nUniqueID"></param>
        /// <param name="bPitcher"></param>
        public static Result OnSend_R_TEAMCARD_RECORD(int nUniqueID, bool bPitcher)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECORD))
            {
                return Result.Locked;
            }

            // 로딩 출력.
            WaitingUI.Active(true, true);
            PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECORD);
            {
                writer.Serialize(nUniqueID);
                // The pitcher flag goes out as one byte, 1 for a pitcher record and 0 otherwise.
                writer.Serialize(bPitcher ? (byte)1 : (byte)0);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// 선수의 기록을 보여준다
        /// 응답
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        public static Result OnRecv_A_TEAMCARD_RECORD(PacketRead reader, ref PlayerRecordInfo resultInfo)
        {
            // This response has no result code. It starts with the unique ID, and the whole record
            // body is read before the card is looked up.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECORD);
            // 로딩 닫기.
            WaitingUI.Active(false, true);

            // All six buffers are sized by PitcherRecord.Type.RecordMax even for batters.
            // ApplyBatterRecord therefore relies on BatterRecord.Type.RecordMax being no larger.
            int[] curRecord = new int[(byte)PitcherRecord.Type.RecordMax];
            int[] totalRecord = new int[(byte)PitcherRecord.Type.RecordMax];
            int[] regularRecordA = new int[(byte)PitcherRecord.Type.RecordMax];
            int[] regularRecordB = new int[(byte)PitcherRecord.Type.RecordMax];
            int[] tournamentRecordA = new int[(byte)PitcherRecord.Type.RecordMax];
            int[] tournamentRecordB = new int[(byte)PitcherRecord.Type.RecordMax];
            int uID = reader.ReadInt32();
            for (int index = 0; index < (byte)PitcherRecord.Type.RecordMax; index++)
            {
                // Current-season values are 2-byte fields and totals are 4-byte fields. Each block
                // has exactly RecordMax entries.
                curRecord[index] = reader.ReadInt16();
            }
            for (int index = 0; index < (byte)PitcherRecord.Type.RecordMax; index++)
            {
                totalRecord[index] = reader.ReadInt32();
            }
            byte wordCount = reader.ReadByte();
            for (int word = 0; word < wordCount; word++)
            {
                // A gameType of 0 fills the regular buffer and any other value fills the
                // tournament buffer. A second block of the same type overwrites the first, and a
                // type that never appears leaves its buffer all zeros.
                byte gameType = reader.ReadByte();
                for (int index = 0; index < (byte)PitcherRecord.Type.RecordMax; index++)
                {
                    if (gameType == 0)
                    {
                        regularRecordA[index] = reader.ReadInt16();
                    }
                    else
                    {
                        tournamentRecordA[index] = reader.ReadInt16();
                    }
                }
            }
            // The second group has the same layout as the first, but with 4-byte values going into
            // the B buffers.
            wordCount = reader.ReadByte();
            for (int word = 0; word < wordCount; word++)
            {
                byte gameType = reader.ReadByte();
                for (int index = 0; index < (byte)PitcherRecord.Type.RecordMax; index++)
                {
                    if (gameType == 0)
                    {
                        regularRecordB[index] = reader.ReadInt32();
                    }
                    else
                    {
                        tournamentRecordB[index] = reader.ReadInt32();
                    }
                }
            }
            PlayerBase player = Manage.Utility.FindPlayerCard(uID);
            if (player == null)
            {
                // A missing card returns the 0 and 1001 result after the whole body has been read,
                // leaving resultInfo unchanged.
                return new Result(0, 1001);
            }

            resultInfo = new PlayerRecordInfo(player);
            {
                // The A buffers pair with the current record in SetRecord, and the B buffers pair
                // with the total in SetRecordTotal. Pitchers and batters differ only in the record
                // type built.
                if (player.IsPitcher() == true)
                {
                    PitcherRecord tmpCurR;
                    ApplyPitcherRecord(player, curRecord, out tmpCurR);

                    PitcherRecord tmpTotalR;
                    ApplyPitcherRecord(player, totalRecord, out tmpTotalR);

                    PitcherRecord tmpRegR;
                    ApplyPitcherRecord(player, regularRecordA, out tmpRegR);

                    PitcherRecord tmpRegFinR;
                    ApplyPitcherRecord(player, regularRecordB, out tmpRegFinR);

                    PitcherRecord tmpTourR;
                    ApplyPitcherRecord(player, tournamentRecordA, out tmpTourR);

                    PitcherRecord tmpTourFinR;
                    ApplyPitcherRecord(player, tournamentRecordB, out tmpTourFinR);

                    resultInfo.SetRecord(tmpCurR, tmpRegR, tmpTourR);
                    resultInfo.SetRecordTotal(tmpTotalR, tmpRegFinR, tmpTourFinR);
                }
                else
                {
                    BatterRecord tmpCurR;
                    ApplyBatterRecord(player, curRecord, out tmpCurR);

                    BatterRecord tmpTotalR;
                    ApplyBatterRecord(player, totalRecord, out tmpTotalR);

                    BatterRecord tmpRegR;
                    ApplyBatterRecord(player, regularRecordA, out tmpRegR);

                    BatterRecord tmpRegFinR;
                    ApplyBatterRecord(player, regularRecordB, out tmpRegFinR);

                    BatterRecord tmpTourR;
                    ApplyBatterRecord(player, tournamentRecordA, out tmpTourR);

                    BatterRecord tmpTourFinR;
                    ApplyBatterRecord(player, tournamentRecordB, out tmpTourFinR);

                    resultInfo.SetRecord(tmpCurR, tmpRegR, tmpTourR);
                    resultInfo.SetRecordTotal(tmpTotalR, tmpRegFinR, tmpTourFinR);
                }
            }
            // A found card always yields OK, since no server result code is part of this message.
            return Result.OK;
        }

        /// <summary>
        /// vecRecord의 투수 기록을 record로 변환해준다.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="vecRecord"></param>
        /// <param name="record"></param>
        private static void ApplyPitcherRecord(PlayerBase player, int[] vecRecord, out PitcherRecord record)
        {
            // The record is created with the card's unique and player IDs. Each buffer slot is
            // then stored under the enum value with the same index, so slot 3 becomes Type 3.
            record = new PitcherRecord(player.uniqueID, player.playerID);
            for (int index = 0; index < (byte)PitcherRecord.Type.RecordMax; index++)
            {
                record.SetRecord((PitcherRecord.Type)index, vecRecord[index]);
            }
            // Enchant, main position (as int) and break value are copied from the card after the
            // stat values are in place.
            record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition, player.breakValue);
        }

        /// <summary>
        /// vecRecord의 타자 기록을 record로 변환해준다.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="vecRecord"></param>
        /// <param name="record"></param>
        private static void ApplyBatterRecord(PlayerBase player, int[] vecRecord, out BatterRecord record)
        {
            // This is the batter counterpart of ApplyPitcherRecord. It loops to
            // BatterRecord.Type.RecordMax, so vecRecord must have at least that many entries.
            record = new BatterRecord(player.uniqueID, player.playerID);
            for (int index = 0; index < (byte)BatterRecord.Type.RecordMax; index++)
            {
                record.SetRecord((BatterRecord.Type)index, vecRecord[index]);
            }
            // The base info copied from the card is the same as in the pitcher version: enchant,
            // main position as int, and break value.
            record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition, player.breakValue);
        }

        #endregion


        #endregion
    }
}
