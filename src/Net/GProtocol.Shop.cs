/*
 * Handlers for the shop, draft-agent, mission-package, mission-lobby and hall-of-fame packets,
 * each pairing an OnSend that writes a request with an OnRecv that parses the reply field by
 * field. A send first takes Packet.Lock for its protocol type and returns early if the lock is
 * already held; the matching receive releases that same type with Packet.Unlock, so a second
 * request of one type cannot go out while the first is pending. Most pairs also switch the
 * WaitingUI overlay on when sending and off when receiving. Parsed goods go into the shared
 * goodsMgr, and list replies end with SortGoods. Every receive reads fields in the exact wire
 * order, so one skipped or reordered read shifts every later value.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Collections.Generic;
using LitJson;
using Garlania.Wrapper;

namespace Net
{
    public static partial class GProtocol
    {
        #region Goods & Shopping
        /// <summary>
        /// Parses the general shop list: a mileage-reset timer, then up to 255 goods records, then
        /// one trailing byte. Each record is a fixed header, slotMaxCount price slots, then tag,
        /// limit and state fields. Goods are merged into goodsMgr and sorted once at the end.
        /// </summary>
        public static Result OnRecv_A_SHOP_LIST(PacketRead reader)
        {
            // The unlock uses the request type R_SHOP_LIST, not the reply type, because the send
            // side locked under the request type.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST);
            WaitingUI.Active(false,true,null);                        

            // The reset time is the first field of the reply and must be read before the goods
            // count.
            int mileageResetTime = reader.ReadInt32();
            goodsMgr.mileageReset.SetTimer(mileageResetTime);

            // The count is one byte, so a single reply carries at most 255 goods.
            byte goodsCnt = reader.ReadByte();
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // Always reads slotMaxCount slot records of six Int32 values each, 24 bytes per
                // slot, whether they hold data or not. Only slots with a positive saleCount are
                // kept. Example: sale counts 10, 0, 30 leave two entries, and list index 1 then
                // holds the third wire slot.
                for (byte j = 0; j < GoodsData.slotMaxCount; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)
                goods.btTag = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 좋아요, 2 : 추천! , 3 : NEW , 4 : Hot! , 5 : BEST 
                goods.tagText = reader.ReadString(); // 상품 테그용
                goods.tagTitle = reader.ReadString(); // 상품 테그 표시 문구
                goods.btBackGround = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 상품 배경 활성화
                goods.order = reader.ReadInt32();

                // The event, limit, state, display and club-level fields follow in this order only
                // in this reply. Other list replies drop some of them or swap nEndSaleTime and
                // limitNowCount.
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.limitCount2 = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();
                goods.limitNowCount2 = reader.ReadInt32();
                goods.btGoodsState = reader.ReadByte();
                goods.btShowData = reader.ReadByte();
                goods.clubLevel = reader.ReadByte();

                // The whole record is already consumed before this lookup. Skipping an unknown
                // itemUID therefore drops that goods without disturbing the read position of the
                // next record.
                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }

                // This check sits outside the table test. A free goods with positive remaining
                // expiry seconds is handed to LocalPush whether or not it was added to goodsMgr.
                if (goods.IsFree() && 0 < goods.expireTimer.totalSeconds)                
                    Singleton<LocalPush>.Inst.SendGoods(goods);
            }

            // This byte comes after all goods records, so it can only be read once the loop has
            // consumed every record.
            goodsMgr.nextOverall = reader.ReadByte();

            // Sorting once after the loop avoids re-sorting on each AddGoods call.
            goodsMgr.SortGoods();
            return Result.OK;
        }

        /// <summary>
        /// Returns nothing. When the lock is already held, the call silently does nothing and the
        /// caller gets no signal. Unlike the special, monthly and comeback requests, it clears no
        /// goods category before sending.
        /// </summary>
        public static void OnSend_R_SHOP_USERCASE_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_USERCASE_LIST)) return;
            WaitingUI.Active(true,true,null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_USERCASE_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.SendPacketEx(false);
        }

        /// <summary>
        /// Parses the user-case goods list. The number of records read is written back through
        /// goodsCnt, so the caller learns the wire count even when some records are dropped by the
        /// item-table check.
        /// </summary>
        public static Result OnRecv_A_SHOP_USERCASE_LIST(PacketRead reader, ref byte goodsCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_USERCASE_LIST);
            WaitingUI.Active(false,true,null);

            goodsCnt = reader.ReadByte();
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // The slot count is the literal 3 here, not GoodsData.slotMaxCount. The parse
                // stays aligned only while the server sends exactly three slots per record.
                for (byte j = 0; j < 3; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                // This layout has no btTag, tagText or tagTitle fields. The background byte
                // follows chargeTag directly.
                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)

                goods.btBackGround = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 상품 배경 활성화
                goods.order = reader.ReadInt32();

                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                // In this reply limitNowCount comes before nEndSaleTime, the reverse of the
                // monthly and chain layouts.
                goods.limitNowCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();

                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();
            return Result.OK;
        }

        /// <summary>
        /// Requests one category of special goods. The single category byte is the only payload.
        /// Returns Locked when a special-list request is still pending, otherwise OK or Failed from
        /// the send.
        /// </summary>
        public static Result OnSend_R_SHOP_SPACIAL_LIST(byte category)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST)) return Result.Locked;
            // Existing Spacial goods are removed only after the lock is won, so the reply's
            // AddGoods calls rebuild that category from empty instead of adding to stale entries.
            goodsMgr.RemoveGoods(GoodsCategory.Spacial);
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(category);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Same record layout as the general list, minus limitCount2, limitNowCount2, btGoodsState,
        /// btShowData and clubLevel. Like the user-case reply, it puts limitNowCount before
        /// nEndSaleTime.
        /// </summary>
        public static Result OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader, ref byte goodsCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST);
            WaitingUI.Active(false, true, null);

            goodsCnt = reader.ReadByte();
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                for (byte j = 0; j < 3; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)
                goods.btTag = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 좋아요, 2 : 추천! , 3 : NEW , 4 : Hot! , 5 : BEST 
                goods.tagText = reader.ReadString(); // 상품 테그용
                goods.tagTitle = reader.ReadString(); // 상품 테그 표시 문구
                goods.btBackGround = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 상품 배경 활성화
                goods.order = reader.ReadInt32();

                // Only limitCount, limitNowCount and nEndSaleTime follow here, in that order.
                // Reading limitCount2 or the state bytes as the general list does would consume
                // the next record's goodsID.
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();

                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();
            return Result.OK;
        }

        /// <summary>
        /// Clears the Monthly category, then sends a request with no payload. The reply repopulates
        /// the category.
        /// </summary>
        public static Result OnSend_R_SHOP_MONTHLY_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST)) return Result.Locked;
            goodsMgr.RemoveGoods(GoodsCategory.Monthly);
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Monthly records carry no subCategory byte: btBuyMethod follows btGoodsCategory directly.
        /// After the limit fields, each record ends with a btPurchase byte.
        /// </summary>
        public static Result OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader, ref byte goodsCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
            WaitingUI.Active(false, true, null);

            goodsCnt = reader.ReadByte();
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();
                for (byte j = 0; j < 3; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)
                goods.btTag = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 좋아요, 2 : 추천! , 3 : NEW , 4 : Hot! , 5 : BEST 
                goods.tagText = reader.ReadString(); // 상품 테그 내용
                // There is no tagTitle or background byte in this layout; order follows tagText
                // directly.
                goods.order = reader.ReadInt32();

                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();
                // btPurchase is the last field of each monthly record, after limitNowCount.
                goods.btPurchase = reader.ReadByte();

                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();
            return Result.OK;
        }

        /// <summary>
        /// Clears ComebackPakage goods before sending the empty request, following the same pattern
        /// as the monthly list.
        /// </summary>
        public static Result OnSend_R_SHOP_COMEBACK_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST)) return Result.Locked;
            goodsMgr.RemoveGoods(GoodsCategory.ComebackPakage);
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Unlike the other list replies, this one starts with a result byte. The goods are still
        /// parsed and added whatever that byte is, and the byte becomes the returned Result.
        /// </summary>
        public static Result OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
            WaitingUI.Active(false, true, null);

            // The result code is only returned at the end. A non-zero code does not stop the
            // record loop.
            byte resultCode = reader.ReadByte();
            byte goodsCnt = reader.ReadByte();
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();
                for (byte j = 0; j < 3; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                // Comeback records stop after limitNowCount. There are no tag, background,
                // end-time or state fields.
                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)

                goods.order = reader.ReadInt32();

                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();

                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();
            // Result(resultCode) is built after the goods are stored, so even a failing code
            // leaves the parsed goods in goodsMgr.
            return new Result(resultCode);
        }

        /// <summary>
        /// Chain lists use an N_/E_ pair and show no WaitingUI overlay. The lock and Chain clear
        /// work as in the other list requests.
        /// </summary>
        public static Result OnSend_N_SHOP_CHAIN_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST)) return Result.Locked;
            goodsMgr.RemoveGoods(GoodsCategory.Chain);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses the chain-goods reply: a status byte, the current chain index, a timer, then
        /// goods records. After adding the goods it calls InitChainGoods(index, timer) and sorts.
        /// </summary>
        public static Result OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST);

            byte itemUsageType = reader.ReadByte();
            // A non-zero first byte ends parsing at once and becomes the Result. No goods are
            // added, and the Chain category stays cleared from the send.
            if (itemUsageType != 0) return new Result(itemUsageType);

            byte index = reader.ReadByte();
            int timer = reader.ReadInt32();            

            byte goodsCnt = reader.ReadByte();
            // An empty list returns Result(0,1001) before InitChainGoods runs, so the chain index
            // and timer are not applied.
            if (goodsCnt == 0) return new Result(0,1001);
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();

                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();
                // Chain records lack subCategory, like the monthly layout, but read
                // GoodsData.slotMaxCount slots rather than a literal 3.
                for (byte j = 0; j < GoodsData.slotMaxCount; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        goods.slotData.Add(slotData);
                    }
                }

                goods.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)
                goods.btTag = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 좋아요, 2 : 추천! , 3 : NEW , 4 : Hot! , 5 : BEST 
                goods.tagText = reader.ReadString(); // 상품 테그 내용

                goods.order = reader.ReadInt32();

                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();
                goods.btGoodsState = reader.ReadByte();                

                ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
                if (null != itemData)
                {
                    goodsMgr.AddGoods(goods);
                }
            }
            // InitChainGoods runs after every record is added, so the index it receives can point
            // into the freshly stored Chain goods.
            goodsMgr.InitChainGoods(index, timer);            
            goodsMgr.SortGoods();
            // The index is checked against the wire count, not the number of goods that passed the
            // table check. With goodsCnt 3, index 2 returns OK and index 3 returns Result(0,1002).
            // Either way InitChainGoods has already run.
            if (goodsCnt <= index)
                return new Result(0,1002);

            return Result.OK;
        }

        #endregion

        #region 드래프트 교체권

        /// <summary>
        /// Starts a draft agent session for one goods; the goodsID is the only payload. The reply
        /// is parsed by OnRecv_A_AGENT_START.
        /// </summary>
        public static Result OnSend_R_AGENT_START(int goodsID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AGENT_START)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AGENT_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(goodsID);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses the agent-info reply into a new DraftAgentInfo with 5 as its constructor
        /// argument, and resolves the goods by goodsID. Each card record is 21 bytes: index byte,
        /// player Int32, enchant byte, skill Int32, rental byte, recharter byte, price Int64 and
        /// having byte.
        /// </summary>
        public static Result OnRecv_A_AGENT_INFO(PacketRead reader, out DraftAgentInfo info, out GoodsData goods)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AGENT_INFO);
            WaitingUI.Active(false, true, null);
            goods = null;
            // info is created before the result check, so callers always receive a non-null info.
            // goods stays null on every early return.
            info = new DraftAgentInfo(5);
            byte resultCode = reader.ReadByte();
            // A non-zero result returns before goodsID is read. Callers must check the Result
            // before using info or goods.
            if (resultCode != 0) return new Result(resultCode);
            
            int goodsID = reader.ReadInt32();
            byte reOpenCount = reader.ReadByte();
            int remainTimer = reader.ReadInt32();

            byte cardCount = reader.ReadByte();
            // Zero cards returns Result(0,1001) before the goods lookup, so goods stays null in
            // that case.
            if (cardCount == 0) return new Result(0, 1001);

            // The goods comes from GoodsManager's current list. It can be null if that goodsID was
            // not loaded by an earlier shop-list reply.
            goods = Singleton<GoodsManager>.Inst.GetGoodsData(goodsID);            

            info.reOpenCount = reOpenCount;            
            info.ApplyTimer(remainTimer);            
            for (int i = 0; i < cardCount; ++i)
            {
                byte cardIndex = reader.ReadByte();
                int playerID = reader.ReadInt32();
                int playerEnchant = reader.ReadByte();
                byte playerSkillLv = 0;
                // The skill value must be read to keep the record aligned. The built card's
                // skillUID is then set to 0, so the wire value does not reach the card.
                int playerSkillUID = reader.ReadInt32();                
                byte rentalState = reader.ReadByte();                
                int remainRecharter = reader.ReadByte();
                long price = reader.ReadInt64();                
                byte havingState = reader.ReadByte();             

                // When BuildNewCard returns null, that card is skipped. Its bytes are already
                // consumed, so later cards still parse correctly.
                PlayerBase cardData = PlayerFactory.BuildNewCard(playerID, playerEnchant, 0, playerSkillLv);
                if( cardData != null)
                {
                    cardData.uniqueID = cardIndex;
                    cardData.remainRecharter = remainRecharter;
                    cardData.SetRentalState(rentalState);
                    cardData.isLock = false;
                    cardData.skillUID = 0;
                    cardData.price = price;
                    // A havingState of 1 or more marks the card as held; 0 passes false.
                    info.ApplyCards(cardData, havingState > 0 ? true : false);
                }
            }
            return Result.OK;
        }

        /// <summary>
        /// Same card layout as the info reply, including reOpenCount and havingState. After the
        /// cards come three Int64 balances that update the user's point, cash and mileage.
        /// </summary>
        public static Result OnRecv_A_AGENT_UPDATE(PacketRead reader, out DraftAgentInfo info, out GoodsData goods)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AGENT_UPDATE);
            WaitingUI.Active(false, true, null);
            goods = null;
            info = new DraftAgentInfo(5);
            byte resultCode = reader.ReadByte();
            if (resultCode != 0) return new Result(resultCode);

            int goodsID = reader.ReadInt32();
            byte reOpenCount = reader.ReadByte();
            int remainTimer = reader.ReadInt32();

            byte cardCount = reader.ReadByte();
            if (cardCount == 0) return new Result(0, 1001);

            goods = Singleton<GoodsManager>.Inst.GetGoodsData(goodsID);

            info.reOpenCount = reOpenCount;
            info.ApplyTimer(remainTimer);
            for (int i = 0; i < cardCount; ++i)
            {
                byte cardIndex = reader.ReadByte();
                int playerID = reader.ReadInt32();
                int playerEnchant = reader.ReadByte();
                byte playerSkillLv = 0;
                int playerSkillUID = reader.ReadInt32();
                byte rentalState = reader.ReadByte();
                int remainRecharter = reader.ReadByte();
                long price = reader.ReadInt64();
                byte havingState = reader.ReadByte();
                
                PlayerBase cardData = PlayerFactory.BuildNewCard(playerID, playerEnchant, playerSkillLv, 0);
                if( cardData != null)
                {
                    cardData.uniqueID = cardIndex;
                    cardData.remainRecharter = remainRecharter;
                    cardData.SetRentalState(rentalState);
                    cardData.isLock = false;
                    cardData.skillUID = 0;
                    cardData.price = price;
                    info.ApplyCards(cardData, havingState > 0 ? true : false);
                }                
            }

            // The balances follow the last card record. They are read only when the result is zero
            // and at least one card exists, because the early returns skip them.
            long remainPoint = reader.ReadInt64();
            long remainCash = reader.ReadInt64();
            long remainMileage = reader.ReadInt64();
            // InitPrevExchange runs before the three changes, presumably so the previous amounts
            // are captured before they are overwritten.
            userBase.InitPrevExchange();
            userBase.Point_Change(remainPoint);
            userBase.Cash_Change(remainCash);
            userBase.Mileage_Change(remainMileage);

            return Result.OK;
        }

        /// <summary>
        /// The start reply has no reOpenCount byte, and its card records are 20 bytes because there
        /// is no havingState field.
        /// </summary>
        public static Result OnRecv_A_AGENT_START(PacketRead reader, out DraftAgentInfo info, out GoodsData goods)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AGENT_START);
            WaitingUI.Active(false, true, null);
            goods = null;
            info = new DraftAgentInfo(5);
            byte resultCode = reader.ReadByte();
            if (resultCode != 0) return new Result(resultCode);

            int goodsID = reader.ReadInt32();
            int remainTimer = reader.ReadInt32();

            byte cardCount = reader.ReadByte();
            if (cardCount == 0) return new Result(0, 1001);

            goods = Singleton<GoodsManager>.Inst.GetGoodsData(goodsID);
            
            info.ApplyTimer(remainTimer);
            for (int i = 0; i < cardCount; ++i)
            {
                byte cardIndex = reader.ReadByte();
                int playerID = reader.ReadInt32();
                int playerEnchant = reader.ReadByte();
                byte playerSkillLv = 0;
                int playerSkillUID = reader.ReadInt32();
                byte rentalState = reader.ReadByte();
                int remainRecharter = reader.ReadByte();
                // The price is the final field of each start card record. Reading a havingState
                // byte here as the other agent replies do would shift the next card by one byte.
                long price = reader.ReadInt64();
                
                PlayerBase cardData = PlayerFactory.BuildNewCard(playerID, playerEnchant, playerSkillLv, 0);
                if( cardData != null)
                {
                    cardData.uniqueID = cardIndex;
                    cardData.remainRecharter = remainRecharter;
                    cardData.SetRentalState(rentalState);
                    cardData.isLock = false;
                    cardData.skillUID = 0;
                    cardData.price = price;
                    // Every card from a fresh start is applied as not held (false).
                    info.ApplyCards(cardData, false);
                }                
            }          

            return Result.OK;
        }

        /// <summary>
        /// Requests the current agent state for one goods; parsed by OnRecv_A_AGENT_INFO.
        /// </summary>
        public static Result OnSend_R_AGENT_INFO(int goodsID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AGENT_INFO)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AGENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(goodsID);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Sends the goodsID, a byte card count, then one record per protected card. protectList
        /// must be non-null because Count is read without a check.
        /// </summary>
        public static Result OnSend_R_AGENT_UPDATE(int goodsID, List<PlayerBase> protectList)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AGENT_UPDATE)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AGENT_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(goodsID);
            // The count is cast to byte, so the list must hold fewer than 256 cards. A list of 256
            // would be sent as a count of 0 while all 256 records are still written.
            writer.Serialize((byte)protectList.Count);
            // Each record mirrors the card fields the agent replies carry, in that order but
            // without price or having state. uniqueID, playerEnchant and remainRecharter are
            // narrowed to bytes, so a value of 300 would go out as 44.
            for (int i = 0; i < protectList.Count; ++i)
            {
                writer.Serialize((byte)protectList[i].uniqueID);    // 카드 인덱스
                writer.Serialize(protectList[i].playerID);          // 카드 아이디
                writer.Serialize((byte)protectList[i].playerEnchant);   // 카드 강화수치
                writer.Serialize(protectList[i].skillUID);          // 부여스킬 고유번호
                writer.Serialize(protectList[i].isRentalCard == true ? (byte)1 : (byte)0);    // 카드가 대여카드 인지
                writer.Serialize((byte)protectList[i].remainRecharter);
            }
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }


        /// <summary>
        /// Writes goodsID, slotIndex as a byte, exactly four option bytes, then clubAuthLevel.
        /// slotIndex is narrowed to one byte, so it must stay within 0 to 255.
        /// </summary>
        public static Result OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] buyOption, byte clubAuthLevel = 0)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(goodsID);
            writer.Serialize((byte)slotIndex);
            // A null buyOption sends four zero bytes. A non-null array must hold at least four
            // elements, or indexing it throws before anything is sent.
            for (int i = 0; i < 4; ++i)
            {
                writer.Serialize(buyOption == null ? (byte)0 : buyOption[i]);                
            }
            // clubAuthLevel defaults to 0 when callers omit it and is always the last byte of the
            // request.
            writer.Serialize(clubAuthLevel);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses a purchase reply. It reads the full body whatever the result, optionally
        /// refreshes balances, advances shop state for the accepted result codes, then adds any
        /// granted item to the inventory. data is always assigned, so callers can inspect it even
        /// on failure.
        /// </summary>
        public static Result OnRecv_A_SHOP_BUY(PacketRead reader, out GoodsBuyData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY);
            WaitingUI.Active(false, true, null);

            // The result byte is kept aside and used only for the switch and the returned Result.
            // Every later field is read regardless of its value.
            byte resultCode = reader.ReadByte();
            data = new GoodsBuyData();

            data.refreshMoney = reader.ReadByte();
            data.goodsID = reader.ReadInt32();
            data.slotIndex = reader.ReadByte();
            data.remainPoint = reader.ReadInt64();
            data.remainCash = reader.ReadInt64();
            data.remainMileage = reader.ReadInt64();
            data.remainClubGold = reader.ReadInt64();
            data.changeClubGold = reader.ReadInt32();
            data.itemInvenUID = reader.ReadInt32();
            data.itemUID = reader.ReadInt32();
            data.itemCount = reader.ReadInt32();
            data.expireTime = reader.ReadInt32();

            // When the extend flag is 1, the waiting overlay turned off above is switched back on,
            // so the caller is left with the overlay showing.
            byte isExtend = reader.ReadByte();
            if( isExtend == 1 )
                WaitingUI.Active(true,true,null);

            // Balances are applied only when the reply asks for a refresh, with InitPrevExchange
            // first, as in the agent update reply.
            if (data.isRefreshMoney)
            {
                userBase.InitPrevExchange();
                // A negative balance is skipped, leaving that currency unchanged. Zero is applied
                // as a real balance.
                if (0 <= data.remainCash) userBase.Cash_Change(data.remainCash);
                if (0 <= data.remainPoint) userBase.Point_Change(data.remainPoint);
                if (0 <= data.remainMileage) userBase.Mileage_Change(data.remainMileage);
                // The club's point total is overwritten with remainClubGold only when
                // changeClubGold is non-zero. A reply with no club gold change leaves it
                // untouched.
                if (0 != data.changeClubGold)  clubMgr.clubBase.clubPoint = data.remainClubGold;
            }            

            // Six result codes count as an applied purchase and advance shop state. Any other code
            // skips this block but still reaches the item grant below.
            switch (resultCode)
            {
                case (byte)BUYRESULT_TYPE.BUY_SUCCESS:
                case (byte)BUYRESULT_TYPE.BUY_LIMIT_OVER:
                case (byte)BUYRESULT_TYPE.BUY_OUTKEY:
                case (byte)BUYRESULT_TYPE.BUY_MILEAGE_OK:
                case (byte)BUYRESULT_TYPE.ALREADY_PURCHASED:
                case (byte)BUYRESULT_TYPE.BUY_ALREADY_BLESS:
                    {
                        GoodsData goods = goodsMgr.GetGoodsData(data.goodsID);
                        if (null != goods)
                        {
                            // Goods with order 0 trigger a Shop_Buy refresh here. An order-0
                            // Spacial or UserCase goods then triggers a second one in the category
                            // switch.
                            if( goods.order == 0)
                                RefreshUI.Action(RefreshType.Shop_Buy);

                            // Event goods state is adjusted from the buy data before the category
                            // handling.
                            Singleton<GoodsManager>.Inst.Adjust_EventGoodsState(goods, data);
                            // Chain goods step to the next chain entry. Spacial and UserCase
                            // refresh the shop UI. SurvivalItem and any unlisted category take no
                            // further action.
                            switch (goods.category)
                            {
                                case GoodsCategory.Chain: goodsMgr.NextChainGoods(); break;
                                case GoodsCategory.Spacial: 
                                case GoodsCategory.UserCase:
                                    RefreshUI.Action(RefreshType.Shop_Buy);
                                    break;
                                case GoodsCategory.SurvivalItem:
                                    break;
                            }
                        }
                    } break;
            }

            // An itemInvenUID of 0 or less means no item to add. The check does not depend on the
            // result code.
            if (0 < data.itemInvenUID)
            {
                ItemTBLData itemData = ItemTBL.GetData(data.itemUID);
                if (null != itemData)
                {
					// For items whose itemProperty is 3, itemCount is treated as a number of days
					// and one item is added with that lifetime in seconds. Example: itemCount 7
					// gives TimeSpan(7,0,0,0), whose TotalSeconds is 604800, and expireTime is
					// ignored.
					if(itemData.itemProperty == 3)
					{
						TimeSpan ts = new TimeSpan(data.itemCount, 0, 0, 0);
                        itemMgr.AddItem(data.itemInvenUID, itemData.uID, 1, false, (int)ts.TotalSeconds, 0);
					}
                    else
                        Singleton<ItemManager>.Inst.AddItem(data.itemInvenUID, itemData.uID, data.itemCount, false, data.expireTime, 0);
                    // The inventory notice mark is raised for every granted item except Uniform
                    // and PlayerEquip effect categories.
                    if(itemData.effectCategory != ITEM_EFFECT_CATEGORY.Uniform &&
                       itemData.effectCategory != ITEM_EFFECT_CATEGORY.PlayerEquip)
                        Manage.Utility.CheckNoticeMark_Inventory(true);
                }
            }

            // The returned Result carries the raw result byte, so callers distinguish the accepted
            // codes themselves.
            return new Result(resultCode);
        }

        #endregion

        #region 미션패키지

        /// <summary>
        /// Requests the mission package list with an empty payload. It clears nothing on the client
        /// before sending.
        /// </summary>
        public static Result OnSend_R_SHOP_MISSION_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses two sections in order: package goods records, then purchase records. Package
        /// goods go to missionPackageMgr without an item-table check, so every record read is
        /// stored.
        /// </summary>
        public static Result OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);
            WaitingUI.Active(false, true, null);

            // Package records have no category or subCategory bytes; btBuyMethod follows goodsID
            // directly.
            byte packageCnt = reader.ReadByte();
            for (int i = 0; i < packageCnt; ++i)
            {
                GoodsData packageData = new GoodsData();

                packageData.goodsID = reader.ReadInt32();
                packageData.btBuyMethod = reader.ReadByte();
                packageData.itemUID = reader.ReadInt32();
                packageData.chargeID = reader.ReadInt32();

                for (byte j = 0; j < GoodsData.slotMaxCount; ++j)
                {
                    GoodsSlotData slotData = new GoodsSlotData();

                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();

                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();
                    slotData.bonusMileage = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                    {
                        packageData.slotData.Add(slotData);
                    }
                }

                packageData.chargeTag = reader.ReadByte(); // 한정 수량 가분판매 flag (0 없음, 1 있음)
                packageData.btTag = reader.ReadByte(); // 상품 테그 표시 정보 0 : 없음, 1 : 좋아요, 2 : 추천! , 3 : NEW , 4 : Hot! , 5 : BEST 
                packageData.tagText = reader.ReadString(); // 상품 테그 내용

                packageData.order = reader.ReadInt32();

                packageData.btGoodsEventType = reader.ReadByte();
                packageData.limitCount = reader.ReadInt32();
                packageData.nEndSaleTime = reader.ReadInt32();
                packageData.limitNowCount = reader.ReadInt32();
                packageData.btGoodsState = reader.ReadByte();

                // Packages are added as read. This method does not clear them first, so any
                // earlier entries stay in missionPackageMgr alongside the new ones.
                missionPackageMgr.AddGoodsData(packageData);
            }

            // Purchase data is cleared after the package section and before the purchase count, so
            // the purchase list reflects only this reply.
            missionPackageMgr.ClearPurchaseData();
            byte purchaseCnt = reader.ReadByte();
            for (int i = 0; i < purchaseCnt; ++i)
            {
                PackagePurchaseData pakcageInfo = new PackagePurchaseData();

                pakcageInfo.nMissionProductUID = reader.ReadInt32();
                pakcageInfo.nCurrentAchievementCount = reader.ReadInt32();
                pakcageInfo.btCurrentRecvCount = reader.ReadByte();
                int remainTime = reader.ReadInt32();
                // The remaining time starts the record's expire timer. Every record in this
                // section is marked as purchased.
                pakcageInfo.expireTime.Active(remainTime);
                pakcageInfo.isPurchased = true;
                missionPackageMgr.AddPurchaseData(pakcageInfo);
            }
            return Result.OK;
        }

        /// <summary>
        /// Requests a reward step from a purchased mission package. The product UID and receive
        /// index are the whole payload.
        /// </summary>
        public static Result OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(missionProductUID);
            writer.Serialize(recvIndex);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On a non-zero result the caller's data reference is set to null. On success, data must
        /// already be non-null, because its fields are written directly, and the manager's record
        /// for the same product is refreshed with the new receive count.
        /// </summary>
        public static Result OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader, ref PackagePurchaseData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV);
            WaitingUI.Active(false, true, null);
            byte resultCode = reader.ReadByte();
            if (resultCode != 0)
            {
                data = null;
                return new Result(resultCode); 
            }
            
            int missionProductUID = reader.ReadInt32();
            byte count = reader.ReadByte();
            // The UID and count come from the reply, not from the request, so data matches what
            // the server recorded.
            data.nMissionProductUID = missionProductUID;
            data.btCurrentRecvCount = count;
            missionPackageMgr.RefreshPurchaseData(missionProductUID, count);
            return new Result(resultCode);
        }
        
        #endregion

        #region 미션 랭킹
        /// <summary>
        /// Requests the mission lobby summary under the R_MISSION_LOBBY_INFO lock despite the A_ in
        /// the method name; parsed by OnRecv_A_MISSION_LOBBY_INFO.
        /// </summary>
        public static Result OnSend_A_MISSION_LOBBY_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads three Int16 counts, widened to int for the out parameters, then an Int32 that
        /// starts the hall-of-fame weekly rank expiry timer.
        /// </summary>
        public static Result OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader, out int daily, out int achievement, out int collection)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
            WaitingUI.Active(false, true, null);
            daily = reader.ReadInt16();
            achievement = reader.ReadInt16();
            collection = reader.ReadInt16();
            // The timer value is read inline, after the three counts, as the last field of the
            // reply.
            Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.Active(reader.ReadInt32());
            return Result.OK;
        }
        #endregion

        #region 명예의 전당
        /// <summary>
        /// Requests the hall-of-fame list with an empty payload, using the same lock and overlay
        /// pattern as the other sends.
        /// </summary>
        public static Result OnSend_R_HOF_LIST()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_HOF_LIST)) return Result.Locked;
            WaitingUI.Active(true, true, null);
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOF_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
