/*
 * Client-side packet handlers for account login, team creation, the initial data load and daily
 * attendance. Each send method takes a per-protocol lock with Packet.Lock, shows WaitingUI, writes
 * fields in a fixed order and sends; most matching receive methods release that lock, hide
 * WaitingUI and read a status byte first. A successful login or team creation locks the four
 * E_LOAD protocols and stores a GSERVER ticket. The card, item and club load handlers each unlock
 * their protocol, fill the managers and call GServer.OnLogin once GServer's load counter reaches
 * loadCompleteCount. The game-info handler unlocks and counts but does not make that check.
 * PacketRead is read in sequence, so every handler must consume fields in exactly the server's
 * order, even fields it does not use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Garlania.Service;
using Garlania.Service.Patch;
using Garlania;
using Manage;
using Result = Net.Result;

namespace Net
{
	public static partial class GProtocol
	{
		public static bool isLogin { get; private set; } 
		public static int loadDataCount { get; private set; } 

		//
		// LoadDataCount
		//
		public static int loadCompleteCount { get {
				// game, card, item, club
				return 4;
			}
		}



		//
		// CheckTeamName
		//
		public static Result OnSend_R_TEAMNAME_CHECK(string teamName)
		{
			// Lock fails while a check is already pending, so the method returns Locked before
			// showing the waiting UI or sending a second request; OnRecv_A_TEAMNAME_CHECK releases
			// the lock.
			if(!Packet.Lock(PROTOCOL_TYPE.R_TEAMNAME_CHECK))
			{
				return Result.Locked;
			}

			// The waiting indicator shown here is hidden by OnRecv_A_TEAMNAME_CHECK when the
			// answer arrives.
			WaitingUI.Active(true, true, null);

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMNAME_CHECK, PACKET_ENCRYPT_TYPE.pET_AES);
			// The name is trimmed before sending, so "  Aces " is checked as "Aces";
			// OnSend_R_TEAM_CREATE trims the same way, so the checked name and the created name
			// agree.
			packet.Serialize(teamName.Trim());
			// OK only means the packet went out; the server's verdict comes later through
			// OnRecv_A_TEAMNAME_CHECK.
			return packet.SendPacketEx() ? Result.OK : Result.Failed;
		}


		/// <summary>
		/// The reply is a single status byte wrapped into a Result; the caller decides what each
		/// code means.
		/// </summary>
		public static Result OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
		{
			// Releases the lock taken in OnSend_R_TEAMNAME_CHECK, so a new check can be sent after
			// this reply.
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMNAME_CHECK);

			WaitingUI.Active(false, true, null);

			byte ret = reader.ReadByte();
			Debug.LogWarning("##Network A_TEAMNAME_CHECK "+ret);

			return new Result(ret);
		}


		//
		// 
		//
		public static Result OnSend_R_TEAM_CREATE(TeamCreateInfo teamInfo)
        {
            // Same guard as the name check: a create request already in flight makes this return
            // Locked without sending.
            if(!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE))
			{
				return Result.Locked;
			}


            WaitingUI.Active(true, true, null);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE, PACKET_ENCRYPT_TYPE.pET_AES);
            // teamNo is cast to byte with unchecked wrapping, so it must stay within 0–255; for
            // example, 256 would be sent as 0.
            packet.Serialize((byte)teamInfo.teamNo);
            packet.Serialize(teamInfo.teamName.Trim());

            // to server
            List<TeamCreateInfo.PlayerInfo> batters = teamInfo.batters;
			// The count is one byte while the loop writes every entry, so each list must hold at
			// most 255 players for the count to match the entries that follow.
			packet.Serialize((byte)batters.Count);
			foreach(TeamCreateInfo.PlayerInfo batter in batters)
			{
                // Each batter takes four fields: the Int32 player ID, slot and position as bytes,
                // then a constant byte 1.
                packet.Serialize(batter.playerID);
                packet.Serialize((byte)batter.slotIndex);
                packet.Serialize((byte)batter.position);
                packet.Serialize((byte)1);
            }

            // Pitchers follow the batters in the same four-field layout, each list with its own
            // count byte.
            List<TeamCreateInfo.PlayerInfo> pitchers = teamInfo.pitchers;
			packet.Serialize((byte)pitchers.Count);
			foreach(TeamCreateInfo.PlayerInfo pitcher in pitchers)
			{
                packet.Serialize(pitcher.playerID);
                packet.Serialize((byte)pitcher.slotIndex);
                packet.Serialize((byte)pitcher.position);
                packet.Serialize((byte)1);
            }

			return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }


		/// <summary>
		/// On success this receive handler also arms the initial data load.
		/// </summary>
		public static Result OnRecv_A_TEAM_CREATE(PacketRead reader)
        {
            // Releases the create lock; the E_LOAD locks below are separate protocols.
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CREATE);

            WaitingUI.Active(false, true, null);

            byte ret = reader.ReadByte();
            Debug.LogWarning("##Network A_TEAM_CREATE "+ret);

            // Status 0 means the team was created. Only then does the packet carry a ticket, and
            // the four E_LOAD protocols are locked until their handlers run. This is the same set
            // that OnRecv_A_GAMEACCOUNT_LOGIN locks.
            if(ret == 0)
            {
                // lock
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

                // load
				int ticket = reader.ReadInt32();
				// The new ticket replaces the one in the GSERVER token slot that FindToken
				// reports.
				int index = netMgr.FindToken(SERVER_TYPE.GSERVER);
				netMgr.UpdateTicket(SERVER_TYPE.GSERVER, index, ticket);
            }
            
            return new Result(ret);
        }

        //
        // Load GInfo
        //
        public static Result OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
        {
            // Releases the lock set at login or at team creation; the rest of the packet is one
            // long record read strictly in order.
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);

            // # USERINFO
            userBase.TeamNo = reader.ReadByte();
            // TeamNo, TeamName and nNation are stored first because the club load later copies
            // them into the player's own member entry.
            userBase.TeamName = reader.ReadString();

            userBase.nNation = reader.ReadByte();

            // Balances arrive as three Int64 values in the order point, cash, mileage.
            userBase.SetMoney(E_GAME_MONEY.eGM_POINT, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_CASH, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_MILEAGE, reader.ReadInt64()); 

            byte loginFlag = reader.ReadByte();
            // The inventory sizes are held in locals and applied through ResetInvenCount only
            // after the rest of the packet has been read.
            byte cardInvenCount = reader.ReadByte();
            byte staffInvenCount = reader.ReadByte();

            // # USER_KEY
            userBase.nUserKey = reader.ReadInt32();

            // # NOTI_DATA
            Utility.ClearNotiData();
            // Old notice flags are cleared first. Then exactly 37 Int16 values are read, and each
            // one is passed with its index cast to NoticeType; 37 reads are needed whatever their
            // values, to stay aligned.
            for(byte i = 0; i < 37; i++)
            {
                int LogoutTimeValue = reader.ReadInt16();
                Utility.CheckCondition((NoticeType)i, LogoutTimeValue);
            }

			// Only club notice index 0 is checked, with value 0; nothing is read from the packet
			// here.
			for (byte i = 0; i < 1; i++)
			{
				Utility.CheckCondition((ClubNoticeType)i, 0);
			}

            // collection
            List<int> lstCollectionRank = new List<int>();
            // The Int16 count is followed by that many Int32 ranks; a count of zero or less leaves
            // the list empty.
            short sizeCollectionRank = reader.ReadInt16();
            for(int i = 0; i < sizeCollectionRank; i++) 
                lstCollectionRank.Add(reader.ReadInt32());

            //Ver3.0 추가 일일 출석Data 
            byte eLogin = reader.ReadByte();
            // The attendance block (twelve bytes, one Int32, one byte) stays in locals and is
            // applied after the draft and mission data are read.
            byte nMonLoginCnt = reader.ReadByte();
            byte tmpPeriodItemFlag = reader.ReadByte();
            byte nTotLoginCnt = reader.ReadByte();
            byte attendanceTerm = reader.ReadByte();
            byte attendanceCnt = reader.ReadByte();
            byte newDailyAttendCondi = reader.ReadByte();
            byte newDailyGift = reader.ReadByte();
            byte gachaCumulativeTerm = reader.ReadByte();
            byte newDailyGachaCnt = reader.ReadByte();
            byte gachaCumulativeCnt = reader.ReadByte();
            byte newDailyGachaCondi = reader.ReadByte();
            int exchangeCnt = reader.ReadInt32();
            byte tutorialCompleteCount = reader.ReadByte();

            //
            OnRecv_LOAD_DirectBannerEvent(reader);

            // One count byte, then two Int32 values for each monthly pass; for example, a count of
            // 2 consumes 16 more bytes.
            int monthlyDataCnt = reader.ReadByte();
            List<MonthlyPassData> lstMonthlyData = new List<MonthlyPassData>();
            for (int i = 0; i < monthlyDataCnt; ++i)
            {
                MonthlyPassData data = new MonthlyPassData();
                data.monthlyPassID = reader.ReadInt32();
                data.monthlyPassSeconds = reader.ReadInt32();
                lstMonthlyData.Add(data);
            }

			// isJoin is checked right after clubKey is stored. When it is false, the club load
			// lock is released and the counter is bumped here, so the count of four can still be
			// reached.
			clubMgr.clubBase.clubKey = reader.ReadInt32();
			if(!clubMgr.clubBase.isJoin)
			{
				Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
				GServer.OnAddLoadDataCount();
			}

            // weeklyReset
             int weeklyResetTime = reader.ReadInt32();
            // Weekly mileage reset arrives as an Int32 and is handed to the timer unchanged.
            Singleton<GoodsManager>.Inst.mileageReset.SetTimer(weeklyResetTime);

			// player draft
			int mileageBeingTime = reader.ReadInt32();
			// All six draft fields are read before any setter runs; the setters then apply them
			// type first, then pick, times and token.
			int mileageEndTime = reader.ReadInt32();
			int tokenNextTime = reader.ReadInt32();
			int draftID = reader.ReadInt32();
			byte draftType = reader.ReadByte();
			byte pickNo = reader.ReadByte();

			draftMgr.SetDraftType(draftID, draftType);
			draftMgr.SetPickNo(pickNo);
			draftMgr.SetBeingTime(mileageBeingTime);
			draftMgr.SetEndTime(mileageEndTime);
			draftMgr.SetRemainToken(tokenNextTime);
			Utility.CheckNoticeMark_PlayerDraft();
            // SECTION : Step Mission
            stepMissionMgr.ApplyLogin(reader.ReadInt32(), reader.ReadByte() > 0 ? true : false);

            // Counts the game-info load. Unlike the other load handlers, this one does not compare
            // the result with loadCompleteCount.
            GServer.OnAddLoadDataCount();

            // Daily Data
            byte nChecked = 0; // 0(healthy), 1(애매한 상태), 2(이상함)
            // nChecked is fixed at 0, so isLoadDailyCheck is set true, and newDailyData below
            // receives true for the same flag.
            dailyData.SetLoginData(eLogin, nTotLoginCnt, nMonLoginCnt, tmpPeriodItemFlag);
            dailyData.isLoadDailyCheck = nChecked == 0;
            continueDailyData.SetContinueAttend(attendanceTerm, attendanceCnt);

            // game info
            collectionMgr.SettingInitCollection(lstCollectionRank);
            // The inventory sizes read near the top of the packet are applied here.
            cardMgr.ResetInvenCount(cardInvenCount);
			staffMgr.ResetInvenCount(staffInvenCount);
            noticeMarkMgr.CheckNoticeMark();

            //
            userBase.lstMonthlyData = lstMonthlyData;

            // Arguments follow Apply's parameter order, not the wire order; exchangeCnt fills the
            // cumulative-count slot.
            userBase.newDailyData.Apply(newDailyAttendCondi, nTotLoginCnt, exchangeCnt, gachaCumulativeTerm, gachaCumulativeCnt,
                                        newDailyGachaCondi, newDailyGachaCnt, nChecked == 0, newDailyGift);

            // item
            itemMgr.Initialize();

			// tutorial
			Singleton<TutorialManager>.Inst.init();
			Singleton<TutorialManager>.Inst.CompleteCount = tutorialCompleteCount;

			return Result.OK;
        }

        //
        // Load Card
        //
        public static Result OnRecv_E_LOAD_CARDINFO(PacketRead reader)
        {
            // Releases the card load lock; the sections below appear in the order decks, cards,
            // training stats, lineup, training slots, auction watch.
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CARDINFO);

            // team deck
            byte nTeamDeck = reader.ReadByte();
            // Each deck gives a roster index byte; BuildRoster supplies the roster, and
            // OnRead_TEAMDECK fills its teamDeckIDs through ref.
            for(int i = 0; i < nTeamDeck; i++)
            {
                int rosterIndex = reader.ReadByte();
                Roster deckRoster = rosterMgr.BuildRoster(rosterIndex);
                OnRead_TEAMDECK(reader, ref deckRoster.teamDeckIDs);
            }

            // card
            byte nCards = reader.ReadByte();
            // All thirteen card fields are read before BuildCard, so a null result only skips the
            // assignments and the stream stays aligned for the next card.
            for(int i = 0; i < nCards; i++)
            {
                int playerID = reader.ReadInt32();
                int uniqueID = reader.ReadInt32();
                byte playerpos = reader.ReadByte();
                int trnExp = reader.ReadInt32();
                int trnPoint = reader.ReadInt32();
                int rechartPoint = reader.ReadByte();
                // Any nonzero byte means locked.
                bool lockFlag = 0 < reader.ReadByte() ? true : false;
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                byte rentalLog = reader.ReadByte();
				int playerEnchantPoint = reader.ReadInt32();
				byte tradeHistoryCount = reader.ReadByte();
				int breakPoint = reader.ReadInt32();
				string breakTeamName = reader.ReadString();


                PlayerBase player = cardMgr.BuildCard(uniqueID, playerID, playerpos, tradeHistoryCount);
                if(player != null)
                {
					player.trainingEXP = trnExp;
                    player.trainingPoint = trnPoint;
                    player.remainRecharter = rechartPoint;
                    player.SetRentalState(rentalLog);
                    player.isLock = lockFlag;
                    player.skillUID = skillUID;
                    player.price = price;
					player.playerEnchantPoint = playerEnchantPoint;
					player.breakPoint = breakPoint;
					player.breakTeamName = breakTeamName;
				}
            }
            
            // training stat
            PlayerBase card = null;
            // Training stats arrive as flat entries. The last card found is reused while uniqueID
            // repeats, so entries for 501, 501, 502 cost two FindCard calls instead of three.
            ushort cntTotalPlayerTraining = reader.ReadUInt16();
            for(int i = 0; i < cntTotalPlayerTraining; i++)
            {
                int uniqueID = reader.ReadInt32();
                int ePlayerTrainingType = reader.ReadByte();
                int amount = reader.ReadByte();
                if(card == null || card.uniqueID != uniqueID)
                {
                    card = cardMgr.FindCard(uniqueID);
                }
                if(card != null)
                {
                    card.trainingStatus.Set((PlayerAddStat)ePlayerTrainingType, amount);
                }
                else
                {
                    // An unknown card is logged and DebugBreak is called, but the loop goes on
                    // because that entry's bytes were already consumed.
                    Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uniqueID);
                    Debug.DebugBreak();
                }
            }
            
            // line up
            Roster roster = null;
            // Lineup entries cache the roster the same way, looking it up again only when
            // rosterIndex changes.
            byte totalPositionCount = reader.ReadByte();
            for(int i = 0; i < totalPositionCount; i++)
            {
                int rosterIndex = reader.ReadByte();
                int pPos = reader.ReadByte();
                int reservPPos = reader.ReadByte();
                int playerUID = reader.ReadInt32();
                bool reservPPosIsDefault = 0 < reader.ReadByte() ? true : false;

                if(roster == null || roster.rosterNo != rosterIndex)
                {
                    roster = rosterMgr.FindRoster(rosterIndex);
                }
                // Every field of the entry was read before this check, so skipping with continue
                // keeps the stream aligned.
                if(roster == null)
                {
                    Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", rosterIndex);
                    Debug.DebugBreak();
                    continue;
                }

                PlayerBase user = null;
                // A playerUID of 0 or less means an empty slot, and ApplyLineup receives a null
                // user; a positive UID that cannot be found skips the entry.
                if(0 < playerUID)
                {
                    user = cardMgr.FindCard(playerUID);
                    if(user == null)
                    {
                        Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", playerUID);
                        Debug.DebugBreak();
                        continue;
                    }
                }
                roster.ApplyLineup(reservPPos, (PlayerPosition)pPos, user, reservPPosIsDefault);
            }

            // training status
            byte cntTotalTraningUID = reader.ReadByte();
            // Each entry is slot, card UID and minutes; only the training flag is applied, but all
            // three fields must be read.
            for(int i = 0; i < cntTotalTraningUID; i++)
            {
                byte trainingSlot = reader.ReadByte();
                int nTraininguniqueID = reader.ReadInt32();
                int nTrainingMin = reader.ReadInt32();

                PlayerBase putCard = cardMgr.FindCard(nTraininguniqueID);
                if(putCard != null)
                {
                    putCard.SetTrainingState(true);
                }
            }
            
            collectionMgr.CheckingCardLogin(cardMgr.cards.cards);
            Utility.CheckNoticeMark_PlayerEnchantContents();

            // OnAddLoadDataCount returns the updated count, so whichever of card, item or club
            // finishes last triggers login. For example, game(1), club skipped(2), item(3), then
            // card(4) calls OnLogin here.
            if(GServer.OnAddLoadDataCount() >= loadCompleteCount)
            {
                GServer.OnLogin();
            }

			// The auction watch list comes after the login check, so OnLogin has already run when
			// these favorites are appended.
			byte auctionWatchCnt = reader.ReadByte();
			for(int i = 0; i < auctionWatchCnt; ++i)
			{
				int auctionWatchPlayerID = reader.ReadInt32();
				auctionMgr.favoriteInfo.lstPlayerID.Add(auctionWatchPlayerID);
			}
            

            return Result.OK;
        }


        //
        // Load Use Item
        //
        public static Result OnRecv_E_LOAD_ITEMINFO(PacketRead reader, ref List<ItemTBLData> deleteItems)
        {
            // Releases the item load lock; the sections are owned items, deleted items, then the
            // equip data read by two helpers.
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
            
            // have item
            ushort total = reader.ReadUInt16();
            // Six fields per item; a nonzero isUse byte marks the item as in use.
            for(ushort i = 0; i < total; i++)
            {
                int uidx = reader.ReadInt32();
                int prdid = reader.ReadInt32();
                int useAmt = reader.ReadInt32();
                byte isUse = reader.ReadByte();
                int leftMin = reader.ReadInt32();
                int regTime = reader.ReadInt32();

                bool isUseItem = isUse == 0 ? false : true;
                itemMgr.AddItem(uidx, prdid, useAmt, isUseItem, leftMin, regTime);
            }

            // delete
            deleteItems = new List<ItemTBLData>();
            // deleteItems is replaced with a new list for the caller. IDs that ItemTBL.GetData
            // does not find are dropped, but their Int32 is still consumed.
            byte itemDeleteCnt = reader.ReadByte();
            for(int i = 0; i < itemDeleteCnt; ++i)
            {
                int itemID = reader.ReadInt32();

                ItemTBLData delData = ItemTBL.GetData(itemID);
                if(delData != null)
                {
                    deleteItems.Add(delData);
                }
            }

            // The equipped and used-equip sections must be read after the delete list, in this
            // order.
            OnRead_A_EQUIP_ITEMs(reader);
			OnRead_A_USED_EQUIPs(reader);

            // Same completion check as the card and club loads.
            if(GServer.OnAddLoadDataCount() >= loadCompleteCount)
            {
                GServer.OnLogin();
            }

            return Result.OK;
        }


		//
		// Load ClubInfo
		//
		public static Result OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
		{
			// Releases the club load lock; the leading club fields are present only for a joined
			// club.
			Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);


			Club.ClubBase clubBase = clubMgr.clubBase;
			// When not joined, the packet starts directly with the buff slots and the clubBase
			// fields keep their current values.
			if(clubBase.isJoin)
			{
				clubBase.clubPoint      = reader.ReadInt64();
				clubBase.clubName           = reader.ReadString();
				clubBase.emblem.emblemKey            = reader.ReadInt32();
				clubBase.emblem.stadiumID      = reader.ReadInt32();
				clubBase.emblem.winCount            = reader.ReadByte();
				clubBase.level             = reader.ReadByte();
				clubBase.curMemberCnt          = reader.ReadByte();
				clubBase.maxMemberCnt          = reader.ReadByte();
			}

			// Buffs are initialized with the club level, then exactly five slots follow, each an
			// Int32 ID and an Int32 level, equipped by slot index 0–4.
			clubMgr.buffs.Initialize(clubBase.level);
			int buffCnt = 5;
			for (int i = 0; i < buffCnt; ++i)
			{
				int id = reader.ReadInt32();
				int lv = reader.ReadInt32();
				clubMgr.buffs.Equip(i, id, lv);
			}

			// The player's own member entry mixes packet values with userBase values filled by
			// OnRecv_E_LOAD_GAMEINFO, so that handler's data is expected to be in place.
			clubMgr.myMemberInfo.clubKey = clubBase.clubKey;
			clubMgr.myMemberInfo.userKey = userBase.nUserKey;
			clubMgr.myMemberInfo.userName = userBase.TeamName;
			clubMgr.myMemberInfo.teamNO = (byte)userBase.TeamNo;
			clubMgr.myMemberInfo.authLevel = (ClubMemberLevel)reader.ReadByte();
			clubMgr.myMemberInfo.nationNO = (byte)userBase.nNation;
			clubMgr.myMemberInfo.accExp = reader.ReadInt64();
			// joinDate arrives as an Int32 and is converted by Club.Utility.GetLocalTime.
			clubMgr.myMemberInfo.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());
            clubMgr.myMemberInfo.divisionNo = reader.ReadByte();
            clubMgr.myMemberInfo.isLogin = true;
			// Adds the player's own entry to the member list.
			clubMgr.members.Add(clubMgr.myMemberInfo);

			// Same completion check as the card and item loads; the club notices below are read
			// after any OnLogin call.
			if(GServer.OnAddLoadDataCount() >= loadCompleteCount)
			{
				GServer.OnLogin();
			}

            byte nNotiCount = reader.ReadByte();

            // Each club notice is a type byte and an Int16 value passed to CheckCondition.
            for(int i = 0; i < nNotiCount; ++i)
            {
                ClubNoticeType noticeType = (ClubNoticeType)reader.ReadByte();
                int val = reader.ReadInt16();
                Utility.CheckCondition(noticeType, val);
            }

			return Result.OK;
		}


		//
		// Load StaffInfo
		//
		public static Result OnRecv_E_LOAD_STAFFCARDINFO(PacketRead reader)
		{
			// The staff load is not one of the four counted loads: it never calls
			// OnAddLoadDataCount.
			Packet.Unlock(PROTOCOL_TYPE.E_LOAD_STAFFCARDINFO);

			int iInvenCount = reader.ReadByte();
			staffMgr.ResetInvenCount(iInvenCount);

			byte nTeamDeck = reader.ReadByte();
			// Staff rosters are built with numbers starting at 1, so a count of 3 builds rosters
			// 1, 2 and 3.
			for(int i = 0; i < nTeamDeck; i++)
			{
				int index = i + 1;
				staffMgr.BuildRoster(index);
			}

			byte nCards = reader.ReadByte();
			// Six fields per staff card; the raw lock byte is stored unchanged in bLock.
			for(int i = 0; i < nCards; i++)
			{
				int staffID = reader.ReadInt32();
				int uniqueID = reader.ReadInt32();
				int staffExp = reader.ReadInt32();
				byte trainingCount = reader.ReadByte();
				int breakPoint = reader.ReadInt32();
				byte lockFlag = reader.ReadByte();

				StaffBase staff = staffMgr.BuildCard(staffID, uniqueID, trainingCount);
				if(staff != null)
				{
					staff.exp.current = staffExp;
					staff.bLock = lockFlag;
					staff.enchantDeck.Apply(breakPoint);
				}
			}

			byte nTotalPosition = reader.ReadByte();
			for(int i = 0; i < nTotalPosition; i++)
			{
				byte rosterIndex = reader.ReadByte();
				// position
				byte reservPPos = reader.ReadByte();
				int staffUniqueID = reader.ReadInt32();
				// A roster that BuildRoster cannot supply skips the equip; the entry's fields are
				// already read.
				if(staffMgr.BuildRoster(rosterIndex) == null)
				{
					continue;
				}

				staffMgr.Equip(rosterIndex, staffUniqueID);
			}

			// Skill entries are UID, slot and skill ID; entries for unknown staff are read and
			// ignored.
			int skillReadCount = reader.ReadUInt16();
			for(int i = 0; i < skillReadCount; i++)
			{
				int staffUID = reader.ReadInt32();
				byte skillSlot = reader.ReadByte();
				int skillID = reader.ReadInt32();

				StaffBase staff = staffMgr.cards.GetStaff(staffUID);
				if(staff != null)
				{
					staff.skill.Add(skillSlot, skillID);
				}
			}


			int nStatCont = reader.ReadUInt16();
			// Stat entries are grouped per staff UID first. For example, UID 7 with (type 2, value
			// 5) and (type 4, value 1) becomes one StaffStat with index 2 = 5 and index 4 = 1.
			Dictionary<int, StaffStat> dicStat = new Dictionary<int, StaffStat>();
			for(int i = 0; i < nStatCont; i++)
			{
				int nUID = reader.ReadInt32();
				byte eType = reader.ReadByte();
				byte nVal = reader.ReadByte();
				if(!dicStat.ContainsKey(nUID))
				{
					dicStat.Add(nUID, new StaffStat());
				}
				dicStat[nUID][(PlayerAddStat)eType] = nVal;
			}

			foreach(KeyValuePair<int, StaffStat> statInfo in dicStat)
			{
				StaffBase staff = staffMgr.cards.GetStaff(statInfo.Key);
				if(staff == null)
				{
					continue;
				}
				// Indices 0–13 are all copied, so types that were not sent take whatever value a
				// new StaffStat holds.
				for(int i = 0; i < 14; ++i)
				{
					staff.stat[(PlayerAddStat)i] = statInfo.Value[(PlayerAddStat)i];
				}
			}

			// training
			byte nTotalTraningUID = reader.ReadByte();
			// As with cards, only the training flag is applied; slot and minutes are read to keep
			// alignment.
			for(int i = 0; i < nTotalTraningUID; i++)
			{
				byte slotIndex = reader.ReadByte();
				int nTrainingUID = reader.ReadInt32();
				int nTrainingMin = reader.ReadInt32();

				StaffBase staff = staffMgr.FindCard(nTrainingUID);
				if(staff != null)
				{
					staff.isTraining = true;
				}
			}
			Utility.CheckNoticeMark_StaffContents();


			return Result.OK;
		}


		//# SECTION : Login
		public static Result OnSend_R_GAMEACCOUNT_LOGIN(string PID, string UID, string UDID, string ADID, string gameToken, string versionName, byte buildMarket, string country_cd, string language_cd, string DeviceName, byte language, int pushOption, bool nightPush, double deviceTime)
		{
			// Locks the login request; OnRecv_A_GAMEACCOUNT_LOGIN unlocks it. No waiting UI is
			// shown here.
			if(!Packet.Lock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN))
			{
				return Result.Locked;
			}

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);

			// The strings use SerializeA and the scalars use Serialize; the field order must match
			// what the server reads.
			packet.SerializeA(PID);
			packet.SerializeA(UID);
			packet.SerializeA(UDID);
			packet.SerializeA(ADID);
			packet.SerializeA(gameToken);
			packet.SerializeA(versionName);
            packet.Serialize(buildMarket);
            packet.SerializeA(country_cd);
            packet.SerializeA(language_cd);
            packet.SerializeA(DeviceName);
			packet.SerializeA(Garlania.Analytics.ClientIP);
            packet.Serialize(language);
            // pushOption is narrowed to a byte, so only its low eight bits are sent.
            packet.Serialize((byte)pushOption);
            packet.Serialize(nightPush);
            packet.Serialize(deviceTime);
			
			// The literal is sent when the resources JSON file is missing; otherwise the crc32 of
			// its "tbl" entry is sent.
			string tbl_crc32 = "tblcrc32";
			if(System.IO.File.Exists(PatchDir.resourcesJsonPath))
			{
				ResourcesData resourcesData = new ResourcesData(System.IO.File.ReadAllText(PatchDir.resourcesJsonPath));
				tbl_crc32 = resourcesData["tbl"].crc32;
			}
			packet.SerializeA(tbl_crc32);

			return packet.SendPacketEx() ? Result.OK : Result.Failed;
		}

		//# SECTION : Account
		public static Result OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader, ref string securityToken)
		{
			// Releases the login lock before the status byte is read, so every outcome frees it.
			Packet.Unlock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN);
			
			NetworkManager networkManager = Singleton<NetworkManager>.Inst;
			
			byte ret = reader.ReadByte();
			Debug.LogWarningFormat("##Network A_GAMEACCOUNT_LOGIN {0}", ret);

            // Codes 0 and 77 take the full-load path, 1 and 78 the quick path, and any other code
            // fails.
            switch (ret)
            {
			case 0: /*@ Normal Login @*/
			case 77:/*@ Force Login @*/
				// The full path locks the same four load protocols as team creation; their
				// handlers then count up to loadCompleteCount.
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
				Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

				int serverTicket = reader.ReadInt32();
				string gameServerIp = reader.ReadString();
				ushort gamServerPort = reader.ReadUInt16();
				// The security token is returned through ref and read with ReadStringA, matching
				// the SerializeA strings sent.
				securityToken = reader.ReadStringA();
				
				networkManager.UpdateAddress(SERVER_TYPE.GSERVER, gameServerIp, gamServerPort);
				int serverTicketIndex = networkManager.FindToken(SERVER_TYPE.GSERVER);
				networkManager.UpdateTicket(SERVER_TYPE.GSERVER, serverTicketIndex, serverTicket);
				break;
					
			// The quick path reads the same four fields but locks no loads; it calls OnLogin at
			// once and passes 0 to OnLoadDataCount.
			case 1: /*@ Quick Login @*/
			case 78:/*@ Quick Force Login @*/
				int quickTicket = reader.ReadInt32();
				string quickServerIp = reader.ReadString();
				ushort quickPort = reader.ReadUInt16();
				securityToken = reader.ReadStringA();
				
				networkManager.UpdateAddress(SERVER_TYPE.GSERVER, quickServerIp, quickPort);
				int quickTicketIndex = networkManager.FindToken(SERVER_TYPE.GSERVER);
				networkManager.UpdateTicket(SERVER_TYPE.GSERVER, quickTicketIndex, quickTicket);

				GServer.OnLogin();
				GServer.OnLoadDataCount(0);
				break;
			// Any other code disconnects GSERVER and CSERVER; the code is still returned to the
			// caller.
			default: /*@ default failed login @*/
				networkManager.Disconnect(SERVER_TYPE.GSERVER);
				networkManager.Disconnect(SERVER_TYPE.CSERVER);
				break;
            }
			
			return new Result(ret);
		}

		//# SECTION : N_GAMEACCOUNT_Login
		public static Result OnSend_N_GAMEACCOUNT_VERIFY(string strCert)
		{
			// Sent without a lock or waiting UI, so repeated calls each send a packet.
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_GAMEACCOUNT_VERIFY, PACKET_ENCRYPT_TYPE.pET_AES);
			packet.SerializeA(strCert);

			return packet.SendPacketEx() ? Result.OK : Result.Failed;
		}
		
		//# SECTION : logout
		public static Result OnRecv_E_USER_LOGOUT(PacketRead reader)
		{
			// The status byte is logged and returned after both connections are dropped.
			byte ret = reader.ReadByte();
			Debug.LogWarningFormat("##Network E_USER_LOGOUT {0}", ret);
			
			netMgr.Disconnect(SERVER_TYPE.GSERVER);
			netMgr.Disconnect(SERVER_TYPE.CSERVER);
			return new Result(ret);
		}

		//-----------------------------
		// SECTION : Daily
		// 게임 접속 갱신용 패킷
		//-----------------------------
		public static Result OnSend_N_DAILY_UPDATE(byte btOverallA, byte btOverallB, int eventPopupID)
		{
			// Wire order differs from parameter order: eventPopupID is written first, then A and
			// B, unencrypted.
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.N_DAILY_UPDATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(eventPopupID);
			packet.Serialize(btOverallA);
			packet.Serialize(btOverallB);

			return packet.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_E_DAILY_UPDATE(PacketRead reader, ref bool bEventPopup)
		{
			Debug.LogWarning("##Network E_DAILY_UPDATE");
			
			// Every daily field is read even when loginChanged is 0, so the banner section that
			// follows starts at the right offset.
			byte loginChanged = reader.ReadByte();
			byte eLogin = reader.ReadByte();
			byte nMonLoginCnt = reader.ReadByte();
			byte contAttendanceCnt = reader.ReadByte();
			byte sendCash = reader.ReadByte();
			byte nTotLoginCnt = reader.ReadByte();
			
			byte attendanceTerm = reader.ReadByte();
			byte attendanceCnt = reader.ReadByte();
			byte contAttendanceTerm = reader.ReadByte();
			
			byte newDailyAttendCondi = reader.ReadByte();
			byte newDailyGift = reader.ReadByte();
			byte gachaCumulativeTerm = reader.ReadByte();
			byte newDailyGachaCnt = reader.ReadByte();
			byte gachaCumulativeCnt = reader.ReadByte();
			byte newDailyGachaCondi = reader.ReadByte();
			int newDailyCumulativeCnt = reader.ReadInt32();


			// Special banners are cleared and rebuilt from this packet, one type byte, item ID,
			// title and timer each.
			Singleton<BannerManager>.Inst.ClearSpacialBanner();

			byte specialBannerCnt = reader.ReadByte();
			for(byte i = 0; i < specialBannerCnt; ++i)
			{
				BannerSpacialData specialData = new BannerSpacialData();
				specialData.type = (BannerSpacialData.E_BANNER_TYPE)reader.ReadByte();
				specialData.itemID = reader.ReadInt32();
				specialData.titleName = reader.ReadString();
                specialData.expireTimer.Active(reader.ReadInt32());
				Singleton<BannerManager>.Inst.Add(specialData);
			}

			byte overallPrdActive = reader.ReadByte();
			byte overallPrdID     = reader.ReadByte();
			int overallValueA     = reader.ReadInt32();
			int overallValueB     = reader.ReadInt32();
			// The active byte becomes a bool: any nonzero value means active.
			Singleton<BannerManager>.Inst.AddOverall(overallPrdActive > 0, overallPrdID, overallValueA, overallValueB);

			// 로그인 중에 변경된 데이터: newly login -> login w/o 'N_DAILY_UPDATE'
			if(loginChanged > 0)
			{
				// Applied only when loginChanged is nonzero. Unlike the initial load,
				// isLoadDailyCheck is set false here and Apply receives false for the same flag.
				dailyData.SetLoginData(eLogin, nTotLoginCnt, nMonLoginCnt, sendCash);
				dailyData.isLoadDailyCheck = false;
				continueDailyData.SetContinueAttend(attendanceTerm, attendanceCnt);

				userBase.newDailyData.Apply(newDailyAttendCondi, nTotLoginCnt, newDailyCumulativeCnt, gachaCumulativeTerm, gachaCumulativeCnt,
				                            newDailyGachaCondi, newDailyGachaCnt, false, newDailyGift);
				// A nonzero continuous-attendance count calls Mileage_Change(0).
				if(0 < contAttendanceCnt)
				{
					userBase.Mileage_Change(0);
				}
			}

			// bEventPopup is only ever set to true here, so when the byte is 0 the caller's own
			// value is kept.
			byte mailValue = reader.ReadByte();
			if(mailValue > 0)
				bEventPopup = true;

			return Result.OK;
		}



		
		//
		// Daily banner
		//
		private static bool OnRecv_LOAD_DirectBannerEvent(PacketRead reader)
		{
            // Called from the middle of OnRecv_E_LOAD_GAMEINFO, so its reads must line up exactly
            // with that packet's layout; all banners are cleared first.
            Singleton<BannerManager>.Inst.Clear();

            byte bannerCount = reader.ReadByte();
            for(int i = 0; i < bannerCount; i++)
            {
                BannerData data = new BannerData();
                data.uIDx = reader.ReadInt32();
                data.bannername = reader.ReadString();
                data.openSceneCode = reader.ReadInt16();
                data.openSceneSubCode = reader.ReadInt16();
                data.moveSceneCode = reader.ReadInt16();
                data.moveSceneSubCode = reader.ReadInt16();
                data.userCase = reader.ReadByte();
				data.prdID = reader.ReadInt32();
				data.expireTimer.Active(reader.ReadInt32());

                Singleton<BannerManager>.Inst.Add(data);
            }

            // The second banner list follows, each entry a type byte, timer, three strings and two
            // Int16 links.
            byte bannerCountDB = reader.ReadByte();
            for(int i = 0; i < bannerCountDB; i++)
            {
                BannerData2 data = new BannerData2();
                data.eventType = reader.ReadByte();
				data.expireTimer.Active(reader.ReadInt32());
                data.title = reader.ReadString();
                data.desc = reader.ReadString();
                data.url = reader.ReadString();
                data.mainLink = reader.ReadInt16();
                data.subLink = reader.ReadInt16();
                
                Singleton<BannerManager>.Inst.Add(data);
            }
			
			// Returns true on every path.
			return true;
		}

		//
		// attendance
		//
		public static void OnSend_R_DAILY_UPDATE_ATTENDANCE()
		{
			// Returns silently while a request is pending; there is no Result to report the lock.
			if(!Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE))
			{
				return;
			}
			
			WaitingUI.Active(true, true, null);
			
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.SendPacketEx();
		}
		
		public static Result OnRecv_A_DAILY_UPDATE_ATTENDANCE(PacketRead reader, ref byte attendanceTerm, ref byte attendanceCnt, ref byte contAttendanceTerm, ref byte contAttendanceCnt)
		{
			// Releases the lock and hides the waiting UI before the status byte is read.
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);
			WaitingUI.Active(false, true, null);
			
			byte ret = reader.ReadByte();
			Debug.LogWarning("##Network A_DAILY_UPDATE_ATTENDANCE"+ret);
			
			// On success, four attendance bytes and three Int64 balances follow; InitPrevExchange
			// runs before the balances are applied.
			if(ret == 0)
			{
				attendanceTerm = reader.ReadByte();
				attendanceCnt = reader.ReadByte();
				contAttendanceTerm = reader.ReadByte();
				contAttendanceCnt = reader.ReadByte(); 
				long nPoints = reader.ReadInt64();
				long nCash = reader.ReadInt64();
				long nMileage = reader.ReadInt64();

                userBase.InitPrevExchange();
				userBase.Point_Change(nPoints);
				userBase.Cash_Change(nCash);
				userBase.Mileage_Change(nMileage);
			}
			return new Result(ret);
		}

		//
		// dailygift
		// 
		public static void OnSend_R_DAILY_GIFT_ADD()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD))
			{
				return;
			}
			
			WaitingUI.Active(true, true, null);
			
			PacketWriter packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_DAILY_GIFT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Sends the next login count as one byte: a count of 5 sends 6, and 255 wraps to 0.
			packet.Serialize((byte)(dailyData.GetLoginCount() + 1));
			packet.SendPacketEx();
		}
		
		public static Result OnRecv_A_DAILY_GIFT_ADD(PacketRead reader, ref byte loginMonth, ref byte loginCount, ref long remainCash)
		{
			// Hides the UI and releases the lock taken in OnSend_R_DAILY_GIFT_ADD.
			WaitingUI.Active(false, true, null);
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD);
			
			byte ret = reader.ReadByte();
			if(ret == 0)
			{
				// On success, reads month and count bytes, then three Int64 values; the second one
				// is also returned to the caller as remainCash.
				loginMonth = reader.ReadByte();
				loginCount = reader.ReadByte();
				long nCash = reader.ReadInt64();
				remainCash = reader.ReadInt64();
				long nMileage = reader.ReadInt64();
				
                userBase.InitPrevExchange();
                userBase.Point_Change(nCash);
                userBase.Cash_Change(remainCash);
				userBase.Mileage_Change(nMileage);
			}
			return new Result(ret);
		}

		public static void OnSend_R_DAILY_UPDATE_COMEBACK()
		{
			// Same guard as the other daily requests: returns silently while one is pending.
			if(!Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK))
			{
				return;
			}
			
			WaitingUI.Active(true, true, null);
			
			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.SendPacketEx();
		}
		
		public static Result OnRecv_A_DAILY_UPDATE_COMEBACK(PacketRead reader, ref byte attendanceCnt, ref int rewardItemCnt, ref int rewardCnt)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK);
			WaitingUI.Active(false, true, null);
			
			byte ret = reader.ReadByte();
			Debug.LogWarning("##Network A_DAILY_UPDATE_COMEBACK"+ret);
			
			// On success, reads a count byte, two Int32 reward values returned through ref, then
			// three Int64 balances applied after InitPrevExchange.
			if(ret == 0)
			{
				attendanceCnt = reader.ReadByte();
				rewardItemCnt = reader.ReadInt32();
				rewardCnt = reader.ReadInt32();
				long nPoints = reader.ReadInt64();
				long nCash = reader.ReadInt64();
				long nMileage = reader.ReadInt64();
				
                userBase.InitPrevExchange();
                userBase.Point_Change(nPoints);
                userBase.Cash_Change(nCash);
				userBase.Mileage_Change(nMileage);
			}
			return new Result(ret);
		}
	}
}
