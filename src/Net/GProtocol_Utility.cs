/*
 * Builds and parses the client's network packets for event rewards, language and push options,
 * achievements, step missions and the auction house. Each OnSend_R_ method first calls Packet.Lock
 * for its protocol type, turns on WaitingUI, writes its fields and sends them. The matching
 * OnRecv_A_ method unlocks the same request type, turns WaitingUI off, reads the fields in the
 * exact order the server wrote them, and pushes them into the shared managers (achievementMgr,
 * stepMissionMgr, auctionMgr, cardMgr, userBase). N_ notifications send without a lock or waiting
 * UI, and E_ handlers only read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Manager;

namespace Net
{
    // 이벤트 팝업 정보 요청
    public static partial class GProtocol
    {
        // 이벤트 팝업 팩킷보내기
        public static Result OnSend_R_EVENT_POPUP_INFO(byte isAuto = 0)
        {
            // When Packet.Lock reports false for this protocol type, the method returns Locked
            // before the waiting UI is shown or any packet is built, so nothing reaches the wire.
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO)) {
                return Result.Locked;
            }
            // The waiting UI opened here is closed only by the matching receive handler's
            // WaitingUI.Active(false, true) call.
            WaitingUI.Active(true, true);
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EVENT_POPUP_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // isAuto is the whole payload: a single byte, 0 when the caller passes nothing.
            writer.Serialize(isAuto);

            // The bool from SendPacketEx is mapped to OK or Failed; Locked can only come from the
            // check above.
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }



        // 이벤트 보상 요청
        public static Result OnRecv_A_EVENT_RECV_REWARD(PacketRead reader, ref int eventType, ref int eventUID)
        {
            // Unlocks using the request's protocol type R_EVENT_RECV_REWARD, the same key that
            // OnSend_R_EVENT_RECV_REWARD locked, not an answer type.
            Packet.Unlock(PROTOCOL_TYPE.R_EVENT_RECV_REWARD);
            WaitingUI.Active(false, true);

            // Wire layout is a status byte, then eventType as a byte, then eventUID as an int32;
            // the byte is widened into the int ref parameters, and the status byte becomes the
            // returned Result.
            var    result = reader.ReadByte();
            eventType = reader.ReadByte();
            eventUID = reader.ReadInt32();
            return new Result(result);
        }
        // 이벤트 보상 요청
        public static Result OnSend_R_EVENT_RECV_REWARD(byte eventType, int eventUID)
        {
			// Same lock-then-wait pattern as the popup request; a refused lock returns Locked with
			// no side effects.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_EVENT_RECV_REWARD))
            {
                return Result.Locked;
            }
            WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EVENT_RECV_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
            // eventType goes out as one byte and eventUID as an int32, the same widths the answer
            // handler reads back.
            writer.Serialize(eventType);
            writer.Serialize(eventUID);
            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }
    }


    /// <summary>
	/// 언어, 푸시 설정 관련
	/// </summary>
    public static partial class GProtocol
	{
        /// <summary>
        /// 유저 언어 설정 
        /// </summary>
        public static void OnSend_N_UPDATE_USER_LANGUAGE_OPTION(byte language)
        {
            // No Packet.Lock and no waiting UI here, because no answer is handled for this
            // notification and so nothing would ever unlock or close them.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_LANGUAGE_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(language);

            // 응답처리 없음.
            writer.SendPacketEx(false);
        }

        /// <summary>
        /// 유저 푸시 설정 
        /// </summary>
        public static void OnSend_N_UPDATE_USER_PUSH_OPTION(int optionType,bool nightPush)
        {
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_PUSH_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            // optionType is narrowed to a byte, so only its low 8 bits are sent; for example 258
            // goes out as 2.
            writer.Serialize((byte)optionType);
            // nightPush is written through the bool overload of Serialize, right after the option
            // byte.
            writer.Serialize(nightPush);

            // 응답처리 없음.
            writer.SendPacketEx(false);
        }
    }

	public static partial class GProtocol
	{
		// 업적정보 요청.
		public static Result OnSend_R_ACHIEVEMENT_INFO()
		{
			// Achievement info request; the packet carries only its protocol header and no
			// payload.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}


		// 업적정보 응답.
		public static Result OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO);
			WaitingUI.Active(false, true);


			// The entry count is a single byte, so at most 255 entries; each entry is an int32
			// uID, an int32 progress count and a byte clear level, 9 bytes in all.
			var count = reader.ReadByte();

			for (byte i = 0 ; i < count ; i++)
			{
				var uID = reader.ReadInt32();
				var count2 = reader.ReadInt32();
				var clearLevel = reader.ReadByte();

				// Each entry is applied one at a time as it is read, so a truncated packet leaves
				// the earlier entries applied.
				achievementMgr.ApplyAchievementData(uID, count2, clearLevel);
			}

			// CheckCompleteCount runs once, after every entry has been applied, so it sees the
			// whole updated set.
			achievementMgr.CheckCompleteCount();

			return Result.OK;
		}


		// 업적 보상 받기.
		public static Result OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			{
				// The count is written as a byte and both lists are walked by the same index, so
				// btLevel must hold at least as many items as nAchieveUID or the indexer throws.
				writer.Serialize((byte)nAchieveUID.Count);
				for (int i = 0; i < nAchieveUID.Count; i++)
				{
					writer.Serialize(nAchieveUID[i]);
					// Each entry is an int32 achievement UID followed by its level narrowed to a
					// byte.
					writer.Serialize((byte)btLevel[i]);
				}
			}

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}


		// 업적 보상 요청 응답.
		public static Result OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader, ref List<AchievementData> datalist)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD);
			WaitingUI.Active(false, true);

			// datalist is replaced with a fresh list before the status is read, so on failure the
			// caller gets an empty list rather than its old contents.
			datalist = new List<AchievementData>();

			var result = reader.ReadByte();

			// Only a C_SUCCEED status carries a body; any other status returns at once with
			// nothing else read.
			if (result == (byte)ERROR_CODE.C_SUCCEED)
			{
				//다음달성레벨 -> 현재 달성레벨.
				var achieveCount = reader.ReadByte();

				// The loop counter is an int compared against a byte count, so the count is read
				// as 0 to 255.
				for (var i = 0; i < achieveCount; i++)
				{
					int uid = reader.ReadInt32();
					byte nextLevel = reader.ReadByte();

					// If any uid has no local achievement record, the method returns Result(0,
					// 1001) at once: entries processed before it stay applied and in datalist, and
					// the rest of the packet is left unread.
					AchievementData achieveData = achievementMgr.GetAchievementData(uid);
					if (achieveData == null)
					{
						return new Result(0, 1001);
					}
					// The received level is stored plus one; for example a received 2 becomes
					// nClearLevel 3.
					achieveData.nClearLevel = nextLevel + 1;

					achievementMgr.ApplyAchievementData(achieveData);

					datalist.Add(achieveData);
				}

				//***** 업적 미션 강제 완료 부분 *****
				achieveCount = reader.ReadByte();
				// Each entry in this second block is two int32 values; reading them keeps the
				// reader aligned with the three int64 totals that follow.
				for(var i = 0; i < achieveCount; i++)
				{
					var uid = reader.ReadInt32();
					var missoonUID = reader.ReadInt32();
				}

				// Complete counts are recomputed only after both blocks have been consumed.
				achievementMgr.CheckCompleteCount();


				// The three int64 totals arrive as point, cash, then mileage; InitPrevExchange is
				// called before any of the three change calls.
				long p = reader.ReadInt64();
				long c = reader.ReadInt64();
				long n = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(p);
				userBase.Cash_Change(c);
				userBase.Mileage_Change(n);
			}

			return new Result(result);
		}


		// 게임에서 업적 체크 메세지.
		public static Result OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader, out AchievementCheckInfo checkInfo)
		{
			// Reads uID as int32, count as int32 and level as byte; this handler touches neither
			// Packet.Unlock nor the waiting UI and changes no manager.
			checkInfo = new AchievementCheckInfo();
			checkInfo.uID = reader.ReadInt32();
			checkInfo.count = reader.ReadInt32();
			checkInfo.level = reader.ReadByte();


			return Result.OK;
		}

		// 업적체크 ... 구글플레이 게임에서 온건.
		public static Result OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader, out AchievementCheckInfo checkInfo)
		{
			// Same layout as E_ACHIEVEMENT_CHECK minus the level byte, so level is set to 0 here
			// instead of being read.
			checkInfo = new AchievementCheckInfo();
			checkInfo.uID = reader.ReadInt32();
			checkInfo.count = reader.ReadInt32();
			checkInfo.level = 0;

			return Result.OK;
		}


		/// <summary>
		/// Profile Achievement 스텝 미션 요청
		/// </summary>
		public static Result OnSend_R_STEP_MISSION_INFO()
		{
			// Step mission info request with no payload; locks and shows the waiting UI like the
			// other requests.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_STEP_MISSION_INFO)) {
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STEP_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Profile Achievement 스텝 미션 응답
		/// 에러가 없다면 반드시 현재 , 과거 Misssion 정보가 온다.
		/// </summary>
		public static Result OnRecv_A_STEP_MISSION_INFO(PacketRead reader)
		{
            // Unlock and hide the waiting UI before reading, so they happen whatever status the
            // answer carries.
            Packet.Unlock(PROTOCOL_TYPE.R_STEP_MISSION_INFO);
			WaitingUI.Active(false, true);

			byte result = reader.ReadByte();
            // The manager is cleared before the status is checked, so a failed answer leaves
            // stepMissionMgr empty.
            stepMissionMgr.Clear();

            if ( result == (byte)ERROR_CODE.C_SUCCEED )
            {
                // C# evaluates arguments left to right, so the reads happen in parameter order:
                // four int32, three bytes, two int32, the same layout OnRecv_A_STEP_MISSION_START
                // reads into named locals.
                stepMissionMgr.ApplyData(
                    reader.ReadInt32(),
                    reader.ReadInt32(),
                    reader.ReadInt32(),
                    reader.ReadInt32(),
                    reader.ReadByte(),
                    reader.ReadByte(),
                    reader.ReadByte(),
                    reader.ReadInt32(),
                    reader.ReadInt32()
                );
            }
			return new Result(result);
		}

		/// <summary>
		/// Profile Achievement 스텝 미션 시작
		/// </summary>
		public static Result OnSend_R_STEP_MISSION_START(int _id, byte _select)
		{
			// Starting a step mission sends the mission id and a selection value.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_STEP_MISSION_START)) {
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STEP_MISSION_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Wire order is _id as int32 then _select as one byte.
            writer.Serialize(_id);
            writer.Serialize(_select);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Profile Achievement 스텝 미션 시작 응답
		/// </summary>
		public static Result OnRecv_A_STEP_MISSION_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STEP_MISSION_START);
			WaitingUI.Active(false, true);

			byte result = reader.ReadByte();
            // As in the info answer, the old mission state is cleared before the status check,
            // even on failure.
            stepMissionMgr.Clear();

			if (result == (byte)ERROR_CODE.C_SUCCEED)
			{
				// 미션 진행 정보가 들어온다.
				int uid = reader.ReadInt32();
				int start = reader.ReadInt32();
				int end = reader.ReadInt32();
				int current = reader.ReadInt32();
				// The two index fields arrive as bytes and are widened to int before ApplyData.
				int totalRecvMission = reader.ReadByte();
				int currentRecvIndex = reader.ReadByte();
                // finish stays a byte and is passed through unchanged.
                byte finish = reader.ReadByte();
				int remainTimeSec = reader.ReadInt32();
				int extraValue = reader.ReadInt32();

				// 스텝 미션 정보 적용.
                stepMissionMgr.ApplyData(uid, start, end, current, totalRecvMission, currentRecvIndex, finish, remainTimeSec, extraValue);
			}

			return new Result(result);
		}

		/// <summary>
		/// Profile Achievement 스텝 미션 보상 획득, 다음 미션 시작.
		/// </summary>
		public static Result OnSend_R_STEP_MISSION_REWARD(int _recvIndex)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_STEP_MISSION_REWARD)) {
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STEP_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			// _recvIndex is sent as an int32, while the answer returns the new index as a single
			// byte.
			writer.Serialize(_recvIndex);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Profile Achievement 스텝 미션 보상 획득, 다음 미션 시작 응답
		/// </summary>
		public static Result OnRecv_A_STEP_MISSION_REWARD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STEP_MISSION_REWARD);
			WaitingUI.Active(false, true);

			int result = reader.ReadByte();

			if (result == (byte)ERROR_CODE.C_SUCCEED)
			{
				// 보상 때문에 돈의 양이 변경된다.
                stepMissionMgr.currentRecvIndex = reader.ReadByte();
                // The received int32 is passed on plus one; for example 59 becomes 60.
                stepMissionMgr.nextTime.Active(reader.ReadInt32() + 1);

                // Totals arrive as point, cash, mileage, the same order as the achievement reward
                // answer.
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
			}

			return new Result(result);
		}

		/// <summary>
		/// Profile Achievement 완료된 스톱 미션 수령 요청
		/// </summary>
		public static Result OnSend_R_STEP_MISSION_FINISH()
		{
			// Claim request for a finished step mission; no payload.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_STEP_MISSION_FINISH)) {
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STEP_MISSION_FINISH, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Profile Achievement 완료된 스텝 미션 수령 응답 
		/// </summary>
		public static Result OnRecv_A_STEP_MISSION_FINISH(PacketRead reader, ref int pUID, ref int mID, out SteppMissionFinishInfo finishInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STEP_MISSION_FINISH);
			WaitingUI.Active(false, true);

			// finishInfo is created right after the status byte, so the out parameter is assigned
			// on every path, including failure.
			byte errorCode = reader.ReadByte();
            finishInfo = new SteppMissionFinishInfo();
			if ( errorCode == (byte)ERROR_CODE.C_SUCCEED)
			{
                // mID is taken from stepMissionMgr.uID before Clear is called on the manager.
                mID = stepMissionMgr.uID;
                stepMissionMgr.Clear();

                // 데이터 플레이어 베이스 만들기.
                var uid = reader.ReadInt32();
                // Card layout is uid and tid as int32, training level as byte, recharge count as
                // byte, an int32, price as int64, rental state as byte.
                var tid = reader.ReadInt32();
                int trainingLv = reader.ReadByte();
                // skillGrade is not on the wire; 0 is passed to BuildCard.
                byte skillGrade = 0;
                int remainRecharge = reader.ReadByte();
                var sell = reader.ReadInt32();
                var price = reader.ReadInt64();
                var rental_state = reader.ReadByte();

                // 기초 수련 추가.
                var trainingExp = reader.ReadInt32();
                // Training exp and training point, both int32, follow the rental byte.
                var trainingPoint = reader.ReadInt32();


                // 선수 정보 생성 및 초기화.
                PlayerBase playerBase = cardMgr.BuildCard(uid, tid, trainingLv, skillGrade);
                // If BuildCard returns null, pUID keeps the caller's value, finishInfo gets no
                // player, and the equipment block is not read.
                if (playerBase != null)
                {
                    pUID                 = uid;
                    playerBase.trainingEXP = trainingExp;
                    playerBase.trainingPoint = trainingPoint;
                    playerBase.remainRecharter = remainRecharge;
                    playerBase.SetRentalState(rental_state);
                    playerBase.isLock    = false;
                    // skillUID receives the int32 that was read into sell.
                    playerBase.skillUID  = sell;
                    playerBase.price     = price;

                    // CheckingCard runs after every card field above has been set.
                    collectionMgr.CheckingCard(playerBase);

                    // 장비 적용.
                    int equipmentCnt = reader.ReadByte();
                    for (int i = 0; i < equipmentCnt; i++)
                    {
                        var equipmentUID = reader.ReadInt32();
                        var equipment_item_id = reader.ReadInt32();

                        EquipBase equip = new EquipBase(equipmentUID, equipment_item_id);
                        if (equip != null)
                        {
                            playerBase.OnEquip(equip);

							// Besides equipping on the card, each item is added to the
							// EquipManager singleton and bound to the player's uniqueID.
							Singleton<EquipManager>.Inst.AddEquip(equip);
							Singleton<EquipManager>.Inst.OnEquip(equip.uniqueID, playerBase.uniqueID);
                        }

                        // The item id is recorded in finishInfo whether or not it was equipped.
                        finishInfo.equipItemIDs.Add(equipment_item_id);
                    }

                    // The player is attached to finishInfo only after all equipment has been
                    // applied.
                    finishInfo.SetPlayerBase(playerBase);
                }
			}

			return new Result(errorCode);
		}


		// 실시간으로 변경되는 가격정보
		public static Result OnSend_R_AUCTION_INITIAL_LIST()
		{
			// Request for the live price lists; no payload.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}


		/// <summary>
		/// No status field is read here, and the method returns OK whatever the lists contain.
		/// </summary>
		public static Result OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
		{
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST);
			WaitingUI.Active(false, true);

			// The hot-player lists are cleared first, then filled from three sections, each
			// prefixed by its own byte count.
			auctionMgr.hotPlayerList.Clear();

            byte count1 = reader.ReadByte();
            for (int i = 0; i < count1; i++)
            {
				var data = new Auction.HotRankListData();
				// rankType tags each entry with its section: 1 quick price, 2 top price, 3 best
				// seller.
				data.rankType = 1;
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
                data.breakValue = reader.ReadByte();
                data.prevPrice = reader.ReadInt64();
                // The wire carries a delta, so risePrice is prevPrice plus it; for example
                // prevPrice 1000 and delta 250 give 1250.
                data.risePrice = data.prevPrice + reader.ReadInt64();
                data.rate = reader.ReadFloat();

                auctionMgr.hotPlayerList.quickPriceList.Add(data);
            }


            byte count2 = reader.ReadByte();
            for (int i = 0; i < count2; i++ )
            {
				var data = new Auction.HotRankListData();
				data.rankType = 2;
				data.playerID = reader.ReadInt32();
				data.enchant = reader.ReadByte();
                data.breakValue = reader.ReadByte();
                // Top-price entries carry a single int64 price instead of the prev/rise pair and
                // rate.
                data.price = reader.ReadInt64();

                auctionMgr.hotPlayerList.topPriceList.Add(data);
            }


            byte count3 = reader.ReadByte();
            for (int i = 0; i < count3; i++)
            {
				var data = new Auction.HotRankListData();
				data.rankType = 3;
				data.playerID = reader.ReadInt32();
                // Best-seller entries carry only playerID and an int32 soldCount.
                data.soldCount = reader.ReadInt32();

                auctionMgr.hotPlayerList.bestSellerList.Add(data);
            }

			// A double update time follows the three lists, then the same two sell bytes that
			// OnRecv_A_AUCTION_REGIST_COUNT reads.
			auctionMgr.hotPlayerList.lastUpdateTime = reader.ReadDouble();

			auctionMgr.lobbyInfo.btSellMax = reader.ReadByte();
            auctionMgr.lobbyInfo.btSell = reader.ReadByte();

			return Result.OK;
		}


		// 최근 경매로 거래된 선수의 가격.
		public static Result OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
        {
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The id count goes out as Int16, and the answer prefixes its list with an Int16 count
            // too.
            writer.Serialize((Int16)lstPlayerID.Count);
            for ( int i=0 ; i<lstPlayerID.Count ; i++ )
            {
                writer.Serialize(lstPlayerID[i]);
            }
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }


        /// <summary>
        /// No status field here; the answer is just a count and the list.
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE(PacketRead reader, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE);
            WaitingUI.Active(false, true);

            // The count is a signed Int16; a negative value would make the List constructor throw
            // ArgumentOutOfRangeException.
            var count = reader.ReadInt16();
            lstInfo = new List<Auction.DefaultInfo>(count);
            for ( int i=0 ; i<count ; i++ )
            {
                var info = new Auction.DefaultInfo();
                info.playerID = reader.ReadInt32();
                // Each entry is an int32 player id and an int64 price.
                info.price = reader.ReadInt64();

                lstInfo.Add(info);
            }

			return Result.OK;
        }



		// 최근 주간 가격정보 요청 (팝업 상세정보, 경매장 구매)
		public static Result OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant, int breakValue)
        {
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(playerID);
            // enchant and breakValue are narrowed to bytes after the int32 player id.
            writer.Serialize((byte)enchant);
            writer.Serialize((byte)breakValue);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        // 최근 주간 가격정보 응답 (팝업 상세정보, 경매장 구매)
        public static Result OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader, out Auction.WeeklyPrice info)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE);
			WaitingUI.Active(false, true);

            // Auction answers start with an int32 status, unlike the byte status of the
            // achievement and step mission answers.
            int result = reader.ReadInt32();
            info = new Auction.WeeklyPrice();

            if (result == (int)ERROR_CODE.C_SUCCEED)
            {
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.breakValue = reader.ReadByte();

                long todayPrice = reader.ReadInt64();
                int todayCount = reader.ReadInt32();
                // The wire order is price then count, but SetToday takes count first.
                info.SetToday(todayCount, todayPrice);

                // 최근 주일 가격 정보 초기화.
                byte dayCount = reader.ReadByte();
                for (int day = 0; day < dayCount; day++)
                {
                    // Each day is an int32 tag and an int64 price; the day count is a byte.
                    int tag = reader.ReadInt32();

                    long price = reader.ReadInt64();

                    Auction.WeeklyPrice.DayInfo dayInfo = new Auction.WeeklyPrice.DayInfo(tag, price);
                    info.AddAuctionInfo(dayInfo);
                }

                // Days are sorted once, after all have been added.
                info.Sort();


				// The shared price cache is refreshed only on success, using the parsed player,
				// enchant, break value and today's price.
				Manage.Utility.RefreshPlayerPrice(info.playerID, info.enchant, info.breakValue, info.todayPrice);
            }

            return new Result(result);
        }




        // 최근 구매내역 요청
        public static Result OnSend_R_AUCTION_BUY_HISTORY()
        {
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }


        // 최근 구매내역 응답
        public static Result OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader, out List<Auction.TradeRecordInfo> lstInfo)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY);
			WaitingUI.Active(false, true);

            int result = reader.ReadInt32();
            lstInfo = new List<Auction.TradeRecordInfo>();

            if (result == (int)ERROR_CODE.C_SUCCEED)
            {
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    Auction.TradeRecordInfo info = new Auction.TradeRecordInfo();
                    // recordType 1 marks buy-history records; the registration lists use 2.
                    info.recordType = 1;
                    info.defInfo.tradeNo = reader.ReadInt64();
                    info.defInfo.playerID = reader.ReadInt32();
                    info.defInfo.enchant = reader.ReadByte();
                    info.defInfo.price = reader.ReadInt64();

                    lstInfo.Add(info);
                }
            }

            return new Result(result);
        }




		/// <summary>
		/// Direct purchase request; the reply handler is OnRecv_A_AUCTION_BUY.
		/// </summary>
		public static Result OnSend_R_AUCTION_BUY(int playerID, int enchant, long price, byte breakValue)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(playerID);
            // Wire order is playerID, enchant byte, breakValue byte, then price, so price goes
            // last although it is the third argument.
            writer.Serialize((byte)enchant);
            writer.Serialize(breakValue);
			writer.Serialize(price);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

        // 경매장 구매 응답 
        public static Result OnRecv_A_AUCTION_BUY(PacketRead reader, out Auction.DefaultInfo info)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY);
			WaitingUI.Active(false, true);

            int result = reader.ReadInt32();
            info = new Auction.DefaultInfo();

            if (result == (int)ERROR_CODE.C_SUCCEED)
            {
                info.tradeNo    = reader.ReadInt64();
                info.playerID   = reader.ReadInt32();
                info.enchant    = reader.ReadByte();
				info.breakValue = reader.ReadByte();
				// A string sits between the break value and the price; reading out of order would
				// shift every later field.
				info.breakTeamName = reader.ReadString();
				info.price      = reader.ReadInt64();

                // Only the point total follows a purchase, so only Point_Change runs after
                // InitPrevExchange.
                long p = reader .ReadInt64();
                
                userBase.InitPrevExchange();
                userBase.Point_Change(p);
            }

            return new Result(result);
        }







		/// <summary>
		/// 거래등록 목록의 최대 페이지와 현재 등록된 수
		/// </summary>
		public static Result OnSend_R_AUCTION_REGIST_COUNT()
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		// 거래 등록 목록의 최대 페이지와 현재 등록된 수
		public static Result OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);
			WaitingUI.Active(false, true);

			// The same max and current sell bytes also close the initial list answer; both writers
			// overwrite lobbyInfo.
			auctionMgr.lobbyInfo.btSellMax = reader.ReadByte();
			auctionMgr.lobbyInfo.btSell = reader.ReadByte();

			return Result.OK;
		}
		/// <summary>
		/// 경매장 판매 등록 선수정보 리스트 ( 팝업 상세 정보 - 판매버튼 클릭 )
		/// </summary>
		public static Result OnSend_R_AUCTION_REGIST_INFO(int uniqueID, int playerID, int enchant, int breakValue)
        {
			// Lock check and early return written on one line; same behavior as the other
			// requests.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO))	{ return Result.Locked; }
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(uniqueID);
			writer.Serialize(playerID);
			// enchant and breakValue are narrowed to single bytes after the two int32 ids.
			writer.Serialize((byte)enchant);
            writer.Serialize((byte)breakValue);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

		/// <summary>
		/// 경매장 판매 등록 선수정보 리스트 ( 팝업 상세 정보 - 판매버튼 클릭 )
		/// </summary>
		public static Result OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader, out Auction.TradeRecordInfo info, out List<Auction.DefaultInfo>  lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);
			WaitingUI.Active(false, true);

            int result = reader.ReadInt32();

			info = new Auction.TradeRecordInfo();
			lstInfo = new List<Auction.DefaultInfo>();

            if ( result == (int)ERROR_CODE.C_SUCCEED )
            {
                info.uID = reader.ReadInt32();	// 매각신청 UID
				// The sell-request UID is also kept on auctionMgr.registUID, beside the copy in
				// info.
				auctionMgr.registUID = info.uID;
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.breakValue = reader.ReadByte();
				info.defInfo.breakTeamName = reader.ReadString();
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();

                // Each list entry omits the player id, so it is copied from the header's playerID.
                byte count = reader.ReadByte();
                for (int i=0 ; i<count ; i++)
                {
                    Auction.DefaultInfo playerlist = new Auction.DefaultInfo();
                    playerlist.playerID = info.defInfo.playerID;
                    playerlist.enchant = reader.ReadByte();
                    playerlist.breakValue = reader.ReadByte();
                    playerlist.price = reader.ReadInt64();
                    playerlist.count = reader.ReadInt32();

                    lstInfo.Add(playerlist);
                }

				// 강화별로 정렬한다.
				lstInfo.Sort(auctionMgr.MultyCompareByEnchantPrice);
            }

            return new Result(result);
        }

		// 경매장 판매 등록 요청.
		public static Result OnSend_R_AUCTION_REGIST(int uniqueID, long price, byte isLock)
        {
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uniqueID);
            // Wire order is uniqueID int32, price int64, isLock byte.
            writer.Serialize(price);
            writer.Serialize(isLock);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        // 경매장 판매 등록 응답
        public static Result OnRecv_A_AUCTION_REGIST(PacketRead reader, out Auction.TradeRecordInfo info)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST);
			WaitingUI.Active(false, true);

            int result = reader.ReadInt32();
            info = new Auction.TradeRecordInfo();

			if (result == (int)ERROR_CODE.C_SUCCEED)
			{
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                // The answer order is playerID, enchant, this UID, tradeNo, current sell count,
                // then the point total.
                info.uID = reader.ReadInt32(); // 이건 수신했던 매각신청 Uid 다
                info.defInfo.tradeNo = reader.ReadInt64();
                // The current sell count in lobbyInfo is updated from the answer.
                auctionMgr.lobbyInfo.btSell = reader.ReadByte();
                
                long p = reader .ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(p);
			}

            return new Result(result);
        }





        

		//재판매 경매 정보 요청
		public static Result OnSend_R_AUCTION_REREGIST_INFO(long tradeNo)
        {
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        // 경매장 재판매 정보 응답
        public static Result OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader, out Auction.TradeRecordInfo info, out List<Auction.DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO);
			WaitingUI.Active(false, true);


			// Both out values are created before the status is read, so callers get empty objects
			// on failure.
			info		= new Auction.TradeRecordInfo();
			lstInfo = new List<Auction.DefaultInfo>();

            int result = reader.ReadInt32();

            if ( result == (int)ERROR_CODE.C_SUCCEED )
            {
                info.defInfo.playerID   = reader.ReadInt32();
				info.defInfo.enchant = reader.ReadByte();
				info.defInfo.breakValue = reader.ReadByte();
				info.defInfo.breakTeamName = reader.ReadString();
				info.defInfo.tradeNo = reader.ReadInt64();
				// oldTradeNo starts equal to the current tradeNo.
				info.oldTradeNo      = info.defInfo.tradeNo;
				info.prevPrice = reader.ReadInt64();
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();
                // The byte is cast straight to AuctionRegistState; C# allows values with no named
                // member.
                info.stat = (Auction.AuctionRegistState)reader.ReadByte();

                byte count = reader.ReadByte();
                for (int i=0 ; i<count ; i++)
                {
                    Auction.DefaultInfo playerlist = new Auction.DefaultInfo();
					playerlist.playerID   = info.defInfo.playerID;
					// As in the regist info answer, each entry reuses the header's playerID
					// because the wire omits it.
					playerlist.enchant    = reader.ReadByte();
					playerlist.breakValue = reader.ReadByte();
					playerlist.price      = reader.ReadInt64();
					playerlist.count      = reader.ReadInt32();

					lstInfo.Add(playerlist);
                }
            }

            return new Result(result);
        }




		/// <summary>
		/// 경매장 재판매 등록
		/// </summary>
		public static Result OnSend_R_AUCTION_REREGIST(long tradeNo, byte stat, int playerID, int enchant, long rePrice,  int breakValue)
		{
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Wire order is tradeNo, stat, playerID, enchant byte, breakValue byte, rePrice;
            // breakValue is the last argument but goes out before the price.
            writer.Serialize(tradeNo);
            writer.Serialize(stat);

            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            writer.Serialize((byte)breakValue);

            writer.Serialize(rePrice);

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

        // 경매장 재판매 등록 
        public static Result OnRecv_A_AUCTION_REREGIST(PacketRead reader, out Auction.TradeRecordInfo info)
        {
			Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST);
			WaitingUI.Active(false, true);

			info = new Auction.TradeRecordInfo();
			int result  = reader.ReadInt32();

			if (result == (int)ERROR_CODE.C_SUCCEED)
			{
                // recordType 2 and stat set to Sale are fixed here rather than read from the
                // packet.
                info.recordType = 2;
                // The answer carries both trade numbers: the old one first, then the new one.
                info.oldTradeNo = reader.ReadInt64();
                info.defInfo.tradeNo = reader.ReadInt64();
                info.expireTime = reader.ReadInt32();
                info.defInfo.playerID   = reader.ReadInt32();
                info.defInfo.enchant    = reader.ReadByte();
				info.defInfo.breakValue = reader.ReadByte();
				info.defInfo.price = reader.ReadInt64();
				// btEventFees is a byte read right after the int64 price.
				info.btEventFees = reader.ReadByte();
                info.stat = Auction.AuctionRegistState.Sale;
                auctionMgr.lobbyInfo.btSell = reader.ReadByte();
                
                // A trailing int64 point total updates the user's points, as in the buy and regist
                // answers.
                long p = reader .ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(p);
            }

            return new Result(result);
        }






		/// <summary>
		/// 경매장 판매 등록 목록
		/// </summary>
		public static Result OnSend_R_AUCTION_REGIST_HISTORY()
		{
			// Request for the user's own sale registrations; no payload.
			if (false == Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// 경매장 판매 등록 목록
		/// </summary>
		public static Result OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader, out List<Auction.TradeRecordInfo> info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY);
			WaitingUI.Active(false, true);

			int result = reader.ReadInt32();
            info = new List<Auction.TradeRecordInfo>();

			if (result == (int)ERROR_CODE.C_SUCCEED)
			{
                // The current sell count comes before the record count.
                auctionMgr.lobbyInfo.btSell = reader.ReadByte();

                byte count = reader.ReadByte();
                for (int i=0 ; i<count ; i++)
                {
                    Auction.TradeRecordInfo data = new Auction.TradeRecordInfo();
                    // recordType 2 marks these as registration records, the same tag the
                    // re-register answer sets.
                    data.recordType = 2;
                    data.defInfo.tradeNo = reader.ReadInt64();
                    data.defInfo.playerID = reader.ReadInt32();
                    data.defInfo.enchant = reader.ReadByte();
                    data.defInfo.price = reader.ReadInt64();
                    data.expireTime = reader.ReadInt32();
                    // Each record ends with the state byte, btEventSell and btEventFees.
                    data.stat = (Auction.AuctionRegistState)reader.ReadByte();
                    data.btEventSell = reader.ReadByte();
					data.btEventFees = reader.ReadByte();

					info.Add(data);
                }
				// One more byte follows the whole list and is stored on registInfo.btEventSell,
				// apart from each record's own btEventSell.
				auctionMgr.registInfo.btEventSell = reader.ReadByte();
			}

            return new Result(result);
        }
	}
}
