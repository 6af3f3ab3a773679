/*
 * Builds and parses the client side of request and reply packets for a home-run derby season mode
 * and for staff cards (inventory size, release, enchant, experience, lock, training slots and
 * lineup), and applies each successful reply to shared managers such as sHRDerbyMgr, staffMgr,
 * sTrainingMgr, itemMgr and userBase. Most senders take a per-protocol Packet.Lock, switch
 * WaitingUI on, write fields with a PacketWriter and report whether SendPacketEx succeeded. The
 * matching OnRecv handler usually releases the same lock, switches WaitingUI off, reads a leading
 * result byte and parses the body only when that byte equals Result.OK. PacketRead is sequential,
 * so every handler must read fields in exactly the server's order and width; one skipped read
 * shifts every later value. Early returns inside a handler leave the rest of that reply unread.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Net;

namespace Net
{
	public static partial class GProtocol
	{
		#region Packets
        /* seqTAG_SEASON */ 
        #region [Season][마이날 홈런]
        public static Result OnSend_R_SEASON_HRDERBY_LOAD()
        {
            // Packet.Lock gates a second request of the same protocol type. When it returns false,
            // nothing is written or sent and Result.Locked goes back to the caller. Only
            // OnRecv_A_SEASON_HRDERBY_LOAD calls the matching Unlock; this method does not call it
            // on the Failed path.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD) == false)
            {
                return Result.Locked;
            }
            WaitingUI.Active(true, true);

            // The request has no body, so only what PacketEx builds for the protocol goes out.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
        {
            // Unlock and WaitingUI off run before the result byte is checked, so they also happen
            // for failed replies.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_LOAD);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                // Three bytes and then eight Int32 values are read in a fixed order. sHomeContact
                // and reserved are read only to keep the reader aligned with the fields that
                // follow them.
                int sHomeContact = reader.ReadByte();
                int sHomeListed = reader.ReadByte();
                int sAwayListed = reader.ReadByte();
                int homeHomerun = reader.ReadInt32();
                int awayHomerun = reader.ReadInt32();
                int homePoint = reader.ReadInt32();
                int awayPoint = reader.ReadInt32();
                // The received integer is scaled by 0.001f, so 2500 becomes 2.5f.
                float keepTime = reader.ReadInt32() * 0.001f;
                int reserved = reader.ReadInt32();
                int remainSecond = reader.ReadInt32();
                int playState = reader.ReadInt32();

                Match.HRDerbyRound hrdRound = sHRDerbyMgr.GetUserPlayRound();
                
                // The reply is applied only when the local round exists, is valid, and its away
                // and home player numbers equal the listed bytes from the server. Otherwise the
                // reply does not match the round being played.
                if(hrdRound != null && hrdRound.isValid == true && hrdRound.awayPlayer.number == sAwayListed && hrdRound.homePlayer.number == sHomeListed)
                {                    
                    // Both players get the same keepTime, remainSecond and playState, and only
                    // their point and home-run values differ. SetSimul gets 0f and SetHomerun gets
                    // zeros for its last two arguments.
                    hrdRound.awayPlayer.SetSimul(awayPoint, 0f);                             
                    hrdRound.awayPlayer.SetHomerun(awayHomerun, keepTime, 0, 0);    
                    hrdRound.awayPlayer.SetPlaying(remainSecond, playState);

                    hrdRound.homePlayer.SetSimul(homePoint, 0f);                             
                    hrdRound.homePlayer.SetHomerun(homeHomerun, keepTime, 0, 0);    
                    hrdRound.homePlayer.SetPlaying(remainSecond, playState);

                    // OnPlaying runs after both players have been updated, so it sees the complete
                    // state for the round.
                    hrdRound.OnPlaying();
                }
                else
                {
                    // Debug.Break pauses the Unity editor. The handler then returns a Result built
                    // from 0 and 1001 rather than from the server's result byte.
                    Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Debug.Break();
                    return new Result(0, 1001);
                }
            }

            return new Result(seqResult);
        }   

        /// <summary>
        /// Sent without Packet.Lock or WaitingUI, so repeated calls during play are not blocked.
        /// </summary>
        public static Result OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(remainSecond);
            writer.Serialize(concentrate);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        public static Result OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
        {
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body order is: a side flag as one byte (1 for home, 0 for away), remaining seconds,
            // concentrate, distance as a scaled Int32, and the home-run count as a byte.
            writer.Serialize((byte)(isHome == true ? 1 : 0));
            writer.Serialize(remainSecond);
            writer.Serialize(concentrate);
            // Distance is multiplied by 1000 and truncated toward zero by the int cast, so 12.5f
            // is sent as 12500 and 0.0009f is sent as 0.
            writer.Serialize((int)(distance * 1000f));
            // The count is cast to byte, so values above 255 wrap; for example, 256 is sent as 0.
            writer.Serialize((byte)homerunCount);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Uses the same lock and WaitingUI pairing as the load request, and
        /// OnRecv_A_SEASON_HRDERBY_MATCHEND releases the lock.
        /// </summary>
        public static Result OnSend_R_SEASON_HRDERBY_MATCHEND()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND) == false)
            {
                return Result.Locked;
            }
            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);

            Match.HRDerbyRound currRound = sHRDerbyMgr.GetUserPlayRound();
            // When the current round is finished and marked as a draw, the literal 0 is written in
            // place of a round list. In every other case, all rounds from GetPlayRounds(true) are
            // written.
            if(currRound != null && currRound.isResult == true && currRound.isDraw == true)
            {
                writer.Serialize(0);
            }
            else
            {
                List<Match.HRDerbyRound> listRounds = sHRDerbyMgr.GetPlayRounds(true);

                // The round count is written as one byte, so a list longer than 255 rounds would
                // wrap.
                writer.Serialize((byte)listRounds.Count);

                for(int i = 0, count = listRounds.Count; i < count; ++i)
                {
                    Match.HRDerbyRound round = listRounds[i];

                    // For each round, the body holds the home player number byte, the away player
                    // number byte, and then the home and away totalCount values in their declared
                    // width.
                    writer.Serialize((byte)round.homePlayer.number);
                    writer.Serialize((byte)round.awayPlayer.number);
                    writer.Serialize(round.homePlayer.totalCount);
                    writer.Serialize(round.awayPlayer.totalCount);
                }
            }

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                // The three bytes arrive as home contact, winner, then away contact, but ApplyInfo
                // takes the winner first. Keep this reordering in step if either side changes.
                int homeContact = reader.ReadByte();
                int winAwayListed = reader.ReadByte();
                int awayContact = reader.ReadByte();

                int resultValue = reader.ReadInt32();

                // This runs only when the result byte is OK; any other result leaves the derby
                // manager untouched.
                sHRDerbyMgr.ApplyInfo(winAwayListed, homeContact, awayContact, resultValue);
            }

            return new Result(seqResult);
        }

        public static Result OnSend_R_SEASON_HRDERBY_END()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END) == false)
            {
                return Result.Locked;
            }
            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_HRDERBY_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// rewards must be a non-null list supplied by the caller. Reward items are appended to
        /// whatever it already holds, and the list is never cleared here.
        /// </summary>
        public static Result OnRecv_A_SEASON_HRDERBY_END(PacketRead reader, ref List<ItemUnit> rewards)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_HRDERBY_END);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                // teamPwer is read only to advance past that field, and the rank arrives as a
                // single byte.
                int teamPwer = reader.ReadInt32();
                long curPoint = reader.ReadInt64();
                int curRank = reader.ReadByte();

                int rewardCount = reader.ReadByte();
                // A zero count skips the loop. Each reward entry is an Int32 item id followed by
                // an Int32 count.
                if (0 < rewardCount)
                {                    
                    for(int i = 0; i < rewardCount; ++i)
                    {
                        int ItemID = reader.ReadInt32();
                        int ItemCount = reader.ReadInt32();

                        rewards.Add(new ItemUnit(ItemID, ItemCount));
                    }
                }

                // As in every currency update in this file, InitPrevExchange runs before the
                // balance is changed. The derby rank is then stored before OnStatus switches to
                // HRDerbyResult.
                userBase.InitPrevExchange();
				userBase.Point_Change(curPoint);                
                seasonMgr.SetHRDerby(curRank);
                seasonMgr.OnStatus(SeasonStatus.HRDerbyResult);
            }

            return new Result(seqResult);
        }   
        #endregion
        /* seqTAG_SEASON */

        private static bool ConvertBoolToByte(PacketRead reader)
        {
            // Consumes exactly one byte. Any nonzero value yields true and only 0 yields false, so
            // 1 and 2 both read as true.
            byte val = reader.ReadByte();

            if (0 < val)
                return true;
            else
                return false;
        }

        /* seqTAG_STAFF*/
        #region [Staff][코치 인벤토리 확장]
        public static Result OnSend_R_STAFF_INVENTORY_EXTEND()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true, true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The request body is the current inventory count from the StaffManager singleton; its
            // width follows the declared type of invenCount.
            writer.Serialize(Singleton<StaffManager>.Inst.invenCount);
			
			return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// The caller's invenCount is overwritten from the reply whatever the result byte says.
		/// </summary>
		public static Result OnRecv_A_STAFF_INVENTORY_EXTEND(PacketRead reader, ref byte invenCount)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND);
			WaitingUI.Active(false, true);
			
			byte seqResult = reader.ReadByte();
			// Every field in this reply, including cash and point, is read and applied without
			// checking seqResult. remainCount and addCost are read only to stay aligned.
			invenCount = reader.ReadByte();
			int remainCount = reader.ReadInt32();
			int addCost = reader.ReadInt32();
			long cash = reader.ReadInt64();
			long point = reader.ReadInt64();
			
			userBase.InitPrevExchange();
            userBase.Cash_Change(cash);
			userBase.Point_Change(point);
			
			return new Result(seqResult);
		}   
        #endregion

        #region [Staff][코치 방출]
        /// <summary>
        /// uIDs must be non-null. Its count goes out as one byte, followed by one Int32 per id.
        /// </summary>
        public static Result OnSend_R_STAFF_RELEASE(List<int> uIDs)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_RELEASE) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true, true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)uIDs.Count);
            for(int i = 0; i < uIDs.Count; ++i)
                writer.Serialize(uIDs[i]);
			
			return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_STAFF_RELEASE(PacketRead reader, ref List<StaffBase> staffs)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_RELEASE);
			WaitingUI.Active(false, true);
			
			byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                byte relCount = reader.ReadByte();
                // An OK reply with zero released cards returns a Result built from 0 and 1001
                // before the inventory and currency fields are read, so no balance changes.
                if(relCount == 0)
                {
                    return new Result(0, 1001);
                }

                // staffs is replaced with a new list sized to relCount, and any list the caller
                // passed in is discarded.
                staffs = new List<StaffBase>(relCount);

                for (int i = 0, count = relCount; i < count; ++i)
                {
                    int uid = reader.ReadInt32();

                    // Each card is cloned before staffMgr.Remove, so the caller keeps its data
                    // after the card leaves the manager. An id with no local card is still read
                    // and then skipped.
                    StaffBase staff = staffMgr.FindCard(uid);
                    if (staff != null)
                    {
                        staffs.Add(staff.Clone());
                        Debug.LogFormat("[코치:방출] uID.({0}) sID.({1}) name({2})", staff.uniqueID, staff.staffID, staff.name);
                        staffMgr.Remove(uid);
                    }
                }

                // Both inventory counts are read but not stored. Cash and point follow as Int64
                // values.
                int invenCount = reader.ReadInt32();
                int needForInvenCount = reader.ReadInt32();

                long cash = reader.ReadInt64();
			    long point = reader.ReadInt64();

			    userBase.InitPrevExchange();
                userBase.Cash_Change(cash);
			    userBase.Point_Change(point);

                // The staff notice marks are recomputed after the removals and the balance
                // updates.
                Manage.Utility.CheckNoticeMark_StaffContents();
            }
			
			return new Result(seqResult);
		}   
        #endregion

        #region [Staff][코치 강화]
        public static Result OnSend_R_STAFF_ENCHANT(int uID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_ENCHANT) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true, true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uID);
			
			return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// upgradeResult and its lstAddStatType list must already exist, because both are written
		/// to without a null check.
		/// </summary>
		public static Result OnRecv_A_STAFF_ENCHANT(PacketRead reader, ref ResultStaffUpgrade upgradeResult)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_ENCHANT);
			WaitingUI.Active(false, true);
			
			byte seqResult = reader.ReadByte();

			if (seqResult == (byte)Result.OK)
			{
                int uID = reader.ReadInt32();
                byte grade = reader.ReadByte();
				
                // A missing card returns Failed and leaves the skill, stat, enchant and currency
                // fields unread.
                StaffBase staffCard = staffMgr.cards.GetStaff(uID);
                if (staffCard == null)
                {
                    Debug.LogErrorFormat("[STAFF] Failed. Not exsit staff card in list !! ( {0} )", uID);
                    return Result.Failed;
                }

                // prevBase is a clone taken before any change, so it keeps the old grade, skills
                // and stats to compare with currBase.
                upgradeResult.prevBase = staffCard.Clone();

                // Enchanting resets current experience to 0 and then sets the grade from the
                // reply.
                staffCard.exp.current = 0;
                staffCard.SetGrade(grade, false);

                // The skill set is cleared and rebuilt from the reply, so any skill absent from
                // the reply is dropped.
                staffCard.skill.Clear();
                int cntSkill = reader.ReadByte();
                for (int j = 0; j < cntSkill; ++j)
                {
                    byte index = reader.ReadByte();
                    int itemID = reader.ReadInt32();

                    staffCard.skill.Add(index, itemID);
                }

                int cntStat = reader.ReadByte();
                for (int i = 0; i < cntStat; ++i)
                {
                    byte idx = reader.ReadByte();
                    byte value = reader.ReadByte();

                    // Stat values from the reply are added to the existing values, not assigned; a
                    // stat at 3 with a reply value of 2 becomes 5. Each touched stat type is also
                    // recorded in lstAddStatType, and a type repeated in the reply is recorded
                    // twice.
                    staffCard.stat[(PlayerAddStat)idx] += value;
                    upgradeResult.lstAddStatType.Add((PlayerAddStat)idx);
                }                

                int enchantItemID = reader.ReadInt32();
                staffCard.enchantDeck.Apply(enchantItemID);

                // currBase is cloned after all changes, so later edits to the live card do not
                // alter it.
                upgradeResult.currBase = staffCard.Clone();

				// The inventory counts are read only to keep the reader aligned with the Int64
				// cash and point fields that follow.
				int invenCount = reader.ReadInt32();
				int needForInvenCount = reader.ReadInt32();
				long cash = reader.ReadInt64();
				long point  = reader.ReadInt64();
				
				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);

                Manage.Utility.CheckNoticeMark_StaffContents();
			}
			
			return new Result(seqResult);
		}   
        #endregion

        #region [Staff][코치 승급]
        /// <summary>
        /// dstUID is the card whose experience changes, and srcUIDs are the material cards. Each
        /// pack in packDatas is sent as its unique id plus an Int32 count, and both list counts are
        /// written as single bytes.
        /// </summary>
        public static Result OnSend_R_STAFF_EXPUP(int dstUID, List<int> srcUIDs, List<ItemUnit> packDatas)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_EXPUP) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true, true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_EXPUP, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(dstUID);
            // 코치카드
            writer.Serialize((byte)srcUIDs.Count);
            for(int i = 0; i < srcUIDs.Count; ++i)
                writer.Serialize(srcUIDs[i]);
            // 팩
            writer.Serialize((byte)packDatas.Count);
            for(int i = 0; i < packDatas.Count; ++i)
            {
                writer.Serialize(packDatas[i].uniqueID);
                writer.Serialize((int)packDatas[i].itemCount);
            }
			
			return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_STAFF_EXPUP(PacketRead reader, out ResultStaffExpup resultExp)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_EXPUP);
			WaitingUI.Active(false, true);

            // resultExp is always created, so callers get a non-null object even when the result
            // byte is not OK.
            resultExp = new ResultStaffExpup();
			
			byte seqResult = reader.ReadByte();
			
			if (seqResult == (byte)Result.OK)
			{
				int uID = reader.ReadInt32();
				int currExp = reader.ReadInt32();

                // If the target card is not found, prevBase and currBase stay unset, but the
                // materials and packs are still processed.
                StaffBase staff = staffMgr.cards.GetStaff(uID);
                if(staff != null)
                {
                    resultExp.prevBase = staff.Clone();

                    staff.currExp = currExp;

                    // currBase is the live card rather than a clone, so it reflects any later
                    // change made to that card.
                    resultExp.currBase = staff;
                }

				int cntMaterials = reader.ReadByte();
				for (int i = 0; i < cntMaterials; ++i)
				{
                    int uid = reader.ReadInt32();

                    // Each material is cloned before removal so resultExp keeps its data. A Remove
                    // that fails is logged, and the loop moves on to the next id.
                    StaffBase staffMaterial = staffMgr.FindCard(uid);
                    
                    if (staffMaterial != null)
                    {
                        resultExp.AddMaterial(staffMaterial.Clone());
                    }

                    if(staffMgr.Remove(uid) == false)
                    {
                        Debug.LogErrorFormat("[STAFF] Remove Failed. Not exsit staff card in list !! ( {0} )", uid);
                        continue;
                    }
				}

                int cntUsedPack = reader.ReadByte();
                for(int i = 0; i < cntUsedPack; ++i)
                {
                    int uid = reader.ReadInt32();
                    int usedCount = reader.ReadInt32();

                    // The item is looked up before UseItem consumes usedCount. That lookup result
                    // is passed to AddCardPack whether or not it was found.
                    ItemData item = itemMgr.GetItemByUniqueID(uid);
                    resultExp.AddCardPack(item, usedCount);

                    itemMgr.UseItem(uid, usedCount);
                }

				// InitPrevExchange is called here although this reply carries no currency fields
				// to apply.
				userBase.InitPrevExchange();

                Manage.Utility.CheckNoticeMark_StaffContents();
			}
			
			return new Result(seqResult);
		}  
        #endregion

        #region [Staff][코치 잠금]
        /// <summary>
        /// btIsLock is written raw after the id list, and the reply treats any nonzero value as
        /// locked.
        /// </summary>
        public static Result OnSend_R_STAFF_LOCK(List<int> uIDs, byte btIsLock)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_LOCK) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true, true);
			
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_LOCK, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)uIDs.Count);
            for(int i = 0; i < uIDs.Count; ++i)
                writer.Serialize(uIDs[i]);

            writer.Serialize(btIsLock);
			
			return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_STAFF_LOCK(PacketRead reader, ref bool isLock, ref int uID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_LOCK);
			WaitingUI.Active(false, true);
			
			byte seqResult = reader.ReadByte();

			if (seqResult == (byte)Result.OK)
			{
                byte btLock = reader.ReadByte();
                // Any nonzero byte sets isLock to true. The raw byte, not the bool, is what gets
                // stored on each card.
                isLock = btLock > 0 ? true : false;
				
				int targetCount = reader.ReadByte();
				for (int i = 0; i < targetCount; ++i)
				{
                    // uID is overwritten on each pass, so after the loop it holds the last id in
                    // the reply; it stays as passed in when targetCount is 0. Ids with no local
                    // card are skipped.
                    uID = reader.ReadInt32();
                    StaffBase card = staffMgr.cards.GetStaff(uID);
                    if(card != null)
                    {
                        card.bLock = btLock;
                    }
				}

                Manage.Utility.CheckNoticeMark_StaffContents();
			}
			
			return new Result(seqResult);
		}   
        #endregion

        #region [Staff][코치 훈련]
        public static Result OnSend_R_STAFF_TRAINING_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_INFO) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_STAFF_TRAINING_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_INFO);
            WaitingUI.Active(false, true);

            // This reply has no leading result byte: it starts with the slot count, and the method
            // returns Result.OK unconditionally.
            int cnt = reader.ReadByte();
            // Reset clears the slots before the server's list is rebuilt, so a slot missing from
            // the reply does not survive locally.
            sTrainingMgr.Reset();
            for (int i = 0; i < cnt; ++i)
            {
                byte slotIdx = reader.ReadByte();
                int uID = reader.ReadInt32();
                int endTime = reader.ReadInt32();
                byte isProtectStaffCard = reader.ReadByte();
                byte isProtectSkill = reader.ReadByte();

                // All five fields are read before Add is called, so when Add returns null the
                // reader stays aligned and only that entry is dropped.
                StaffTrainingSlot slot = sTrainingMgr.Add(slotIdx);
                if (slot != null)
                {
                    slot.Apply(uID);
                    slot.OnStart(endTime);
                    slot.protectData.SetProtectDeck(isProtectStaffCard > 0 ? true : false);
                    slot.protectData.SetProtectSkill(isProtectSkill > 0 ? true : false);
                }
            }

            // The second list marks protected stats per slot index. It relies on Get finding the
            // slots created above; an index with no slot is read and skipped.
            cnt = reader.ReadByte();
            for (int i = 0; i < cnt; ++i)
            {
                byte staffSlotIdx = reader.ReadByte();
                byte addStatIdx = reader.ReadByte();

                StaffTrainingSlot slot = sTrainingMgr.Get(staffSlotIdx);
				if(slot != null)
				{
                	slot.protectData.SetProtectStat((PlayerAddStat)addStatIdx, true);
				}
            }

            return Result.OK;
        }

        /// <summary>
        /// lstStat must be non-null and hold at most 255 entries, because its count is written as
        /// one byte.
        /// </summary>
        public static Result OnSend_R_STAFF_TRAINING_START(int uID, byte slotIndex, bool isDeck, bool isSkill, List<PlayerAddStat> lstStat)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_START) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_START, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(slotIndex);
            writer.Serialize(uID);
            // The skill flag is written before the deck flag, the reverse of the parameter order.
            // The reply is read back in the same skill-then-deck order.
            writer.Serialize((byte)(isSkill == true ? 1 : 0));
            writer.Serialize((byte)(isDeck == true ? 1 : 0));
            writer.Serialize((byte)(lstStat.Count));
            for (int i = 0; i < lstStat.Count; ++i)
                writer.Serialize((byte)lstStat[i]);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// slotIdx is set from the reply before the slot lookup. The caller therefore sees it even
        /// when a missing slot returns a Result built from seqResult and 1001.
        /// </summary>
        public static Result OnRecv_A_STAFF_TRAINING_START(PacketRead reader, ref byte slotIdx)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_START);
			WaitingUI.Active(false, true);

			byte seqResult = reader.ReadByte();

			if (seqResult == (byte)Result.OK)
			{
				slotIdx = reader.ReadByte();

                StaffTrainingSlot slot = sTrainingMgr.Get(slotIdx);
                if (slot == null)
                {
                    return new Result(seqResult, 1001);
                }

                int staffUID = reader.ReadInt32();
                bool bSkill = reader.ReadByte() > 0 ? true : false;
                bool bDeck = reader.ReadByte() > 0 ? true : false;

                // The slot is reset before the new staff and protections are applied, so nothing
                // from an earlier training carries over.
                slot.Reset();
                slot.Apply(staffUID);
                slot.protectData.SetProtectDeck(bDeck);
                slot.protectData.SetProtectSkill(bSkill);

                int lstCount = reader.ReadByte();
                for (int i = 0; i < lstCount; ++i)
                {
                    int lstStat = reader.ReadByte();

                    slot.protectData.SetProtectStat((PlayerAddStat)lstStat, true);
                }

                int endTime = reader.ReadInt32();
				slot.OnStart(endTime);

                // The card is flagged as training, and a local push is scheduled from slotIdx,
                // endTime, the card and the team name. A card not found locally gets neither.
                StaffBase staff = staffMgr.FindCard(staffUID);
                if(staff != null)
                {
                    staff.isTraining = true;

                    Singleton<Garlania.Wrapper.LocalPush>.Inst.SendStaffTraining(slotIdx, endTime, staff, userBase.TeamName);
                }

                int needPointAmount = reader.ReadInt32();
                int needOBAmount = reader.ReadInt32();
				long point  = reader.ReadInt64();
				long cash = reader.ReadInt64();
				
				userBase.InitPrevExchange();
                // Point and cash are each applied only when the reply reports a positive need
                // amount for it. Both values are still read, so a zero amount leaves that local
                // balance untouched.
                if (0 < needPointAmount)
                    userBase.Point_Change(point);

                if (0 < needOBAmount)
                    userBase.Cash_Change(cash);
			}

            return new Result(seqResult);
        }

        /// <summary>
        /// Parses the same reply as OnRecv_A_STAFF_TRAINING_START, with these differences: it reads
        /// each protected stat as an Int32, sets the training flag before the stats are read,
        /// schedules no local push, and has no slot index parameter.
        /// </summary>
        public static Result OnRecv_A_STAFF_TRAINING_STARTx(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_START);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                byte slotIdx = reader.ReadByte();

                StaffTrainingSlot slot = sTrainingMgr.Get(slotIdx);
                if (slot == null)
                {
                    return new Result(seqResult, 1001);
                }

                int staffUID = reader.ReadInt32();
                bool bSkill = reader.ReadByte() > 0 ? true : false;
                bool bDeck = reader.ReadByte() > 0 ? true : false;

                slot.Reset();
                slot.Apply(staffUID);
                slot.protectData.SetProtectDeck(bDeck);
                slot.protectData.SetProtectSkill(bSkill);
                StaffBase card = staffMgr.FindCard(staffUID);
                if(card != null)
                {
                    card.isTraining = true;
                }
                int lstCount = reader.ReadByte();
                for (int i = 0; i < lstCount; ++i)
                {
                    int lstStat = reader.ReadInt32();

                    slot.protectData.SetProtectStat((PlayerAddStat)lstStat, true);
                }

                int endTime = reader.ReadInt32();
                slot.OnStart(endTime);

                int needPointAmount = reader.ReadInt32();
                int needOBAmount = reader.ReadInt32();
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();

                userBase.InitPrevExchange();
                if (0 < needPointAmount)
                    userBase.Point_Change(point);

                if (0 < needOBAmount)
                    userBase.Cash_Change(cash);
            }

            return new Result(seqResult);
        }

        public static Result OnSend_R_STAFF_TRAINING_END(byte slotIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(slotIndex);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// trainingEnd is always created. On OK, the slot index is stored before the lookups, so it
        /// is set even when a missing slot or card returns InvalidData101 or InvalidData102.
        /// </summary>
        public static Result OnRecv_A_STAFF_TRAINING_END(PacketRead reader, out StaffTrainingEnd trainingEnd)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_END);
			WaitingUI.Active(false, true);

            trainingEnd = new StaffTrainingEnd();

			byte seqResult = reader.ReadByte();

			if (seqResult == (byte)Result.OK)
			{
                byte slotIdx = reader.ReadByte();
                int uid = reader.ReadInt32();

                trainingEnd.slotIndex = slotIdx;

                StaffTrainingSlot slot = sTrainingMgr.Get(slotIdx);
                if (slot == null)
                {
                    return new Result(0, Result.Code.InvalidData101);
                }

                StaffBase staff = staffMgr.FindCard(uid);
                if (staff == null)
                {
                    return new Result(0, Result.Code.InvalidData102);
                }
                // prevBase is cloned before the reply is applied, and currBase is set to the live
                // card afterwards.
                trainingEnd.prevBase = staff.Clone();
                // apply
                {
                    // After the uid, the fields are the enchant item id, the skill list and the
                    // stat list. Unlike enchanting, stats are reset and then assigned, so a stat
                    // the reply omits keeps whatever Reset leaves.
                    int enchantItemID = reader.ReadInt32();
                    staff.enchantDeck.Apply(enchantItemID);

                    staff.skill.Clear();
                    int cntSkill = reader.ReadByte();
                    for (int i = 0; i < cntSkill; ++i)
                    {
                        int idx = reader.ReadByte();
                        int itemID = reader.ReadInt32();

                        staff.skill.Add(idx, itemID);
                    }

                    int cntStat = reader.ReadByte();
                    staff.stat.Reset();
                    for (int i = 0; i < cntStat; ++i)
                    {
                        int statIdx = reader.ReadByte();
                        int statValue = reader.ReadByte();

                        staff.stat[(PlayerAddStat)statIdx] = statValue;
                    }

                    // isTraining is cleared and then the slot is reset. This reply carries no
                    // currency fields, so balances are not touched.
                    staff.isTraining = false;

                    trainingEnd.currBase = staff;
                }

                slot.Reset();
			}
            return new Result(seqResult);
		}

        public static Result OnSend_R_STAFF_TRAINING_QUICK_FINISH(byte slotIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_QUICK_FINISH) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_QUICK_FINISH, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(slotIndex);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_STAFF_TRAINING_QUICK_FINISH(PacketRead reader, out StaffTrainingEnd trainingEnd)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_QUICK_FINISH);
            WaitingUI.Active(false, true);

            trainingEnd = new StaffTrainingEnd();

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                byte slotIdx = reader.ReadByte();
                int uid = reader.ReadInt32();

                trainingEnd.slotIndex = slotIdx;

                StaffTrainingSlot slot = sTrainingMgr.Get(slotIdx);
                if (slot == null)
                {
                    return new Result(0, Result.Code.InvalidData101);
                }

                StaffBase staff = staffMgr.FindCard(uid);
                if (staff == null)
                {
                    return new Result(0, Result.Code.InvalidData102);
                }

				// The scheduled local push for this slot is cancelled before the card is updated;
				// OnRecv_A_STAFF_TRAINING_END does not cancel it.
				Singleton<Garlania.Wrapper.LocalPush>.Inst.CancelStaffTraining(slotIdx);

				trainingEnd.prevBase = staff.Clone();
                // apply
                {
                    int enchantItemID = reader.ReadInt32();
                    staff.enchantDeck.Apply(enchantItemID);

                    staff.skill.Clear();
                    int cntSkill = reader.ReadByte();
                    for (int i = 0; i < cntSkill; ++i)
                    {
                        int idx = reader.ReadByte();
                        int itemID = reader.ReadInt32();

                        staff.skill.Add(idx, itemID);
                    }

                    int cntStat = reader.ReadByte();
                    staff.stat.Reset();
                    for (int i = 0; i < cntStat; ++i)
                    {
                        int statIdx = reader.ReadByte();
                        int statValue = reader.ReadByte();

                        staff.stat[(PlayerAddStat)statIdx] = statValue;
                    }

                    staff.isTraining = false;

                    trainingEnd.currBase = staff;
                }
				
                // After the same card update as a normal end, the reply carries needPointAmount,
                // needOBAmount, point and cash in that order. Each balance is applied only when
                // its amount is positive.
                slot.Reset();

                int needPointAmount = reader.ReadInt32();
                int needOBAmount = reader.ReadInt32();
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();

                userBase.InitPrevExchange();
                if (0 < needPointAmount)
                    userBase.Point_Change(point);

                if (0 < needOBAmount)
                    userBase.Cash_Change(cash);
            }

            return new Result(seqResult);
        }

        public static Result OnSend_R_STAFF_TRAINING_CANCEL(byte slotIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_CANCEL) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(slotIndex);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_STAFF_TRAINING_CANCEL(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_CANCEL);
			WaitingUI.Active(false, true);

			byte seqResult = reader.ReadByte();

			if (seqResult == (byte)Result.OK)
			{
                byte slotIdx = reader.ReadByte();

                StaffTrainingSlot slot = sTrainingMgr.Get(slotIdx);
                // The card is found through the unique id still stored in the slot. The card is
                // cleared and its push cancelled before the null-slot check.
                StaffBase card = slot != null ? staffMgr.FindCard(slot.uniqueID) : null;
                if(card != null)
                {
                    card.isTraining = false;
					Singleton<Garlania.Wrapper.LocalPush>.Inst.CancelStaffTraining(slotIdx);
                }

                // With no slot, card is also null, so nothing above changed; the Result pairs
                // seqResult with InvalidData101.
                if (slot == null)
                {
                    return new Result(seqResult, Result.Code.InvalidData101);
                }

                slot.Reset();
            }

            return new Result(seqResult);
        }

        public static Result OnSend_R_STAFF_TRAINING_SLOT_ADD(byte slotIndex)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_TRAINING_SLOT_ADD) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_TRAINING_SLOT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(slotIndex);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }
        public static Result OnRecv_A_STAFF_TRAINING_SLOT_ADD(PacketRead reader, ref byte slotIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_TRAINING_SLOT_ADD);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                // slotIndex is set only on an OK reply, and the slot returned by Add is not used
                // further.
                slotIndex = reader.ReadByte();

                StaffTrainingSlot slot = sTrainingMgr.Add(slotIndex);

                // This reply sends needOBAmount before needPointAmount and cash before point,
                // unlike the training start and quick-finish replies. Each balance is applied only
                // when its amount is positive.
                int needOBAmount = reader.ReadInt32();
                int needPointAmount = reader.ReadInt32();
                long cash = reader.ReadInt64();
                long point = reader.ReadInt64();

                userBase.InitPrevExchange();
                if (0 < needPointAmount)
                    userBase.Point_Change(point);

                if (0 < needOBAmount)
                    userBase.Cash_Change(cash);
            }

            return new Result(seqResult);
        }
        #endregion

        #region [Staff][코치 출장 라인업]
        public static Result OnSend_R_STAFF_LINEUP_REGIST(int uID, byte rosterNO, byte position)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(uID);
            writer.Serialize(rosterNO);
            writer.Serialize(position);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_STAFF_LINEUP_REGIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                int uID = reader.ReadInt32();
                byte rosterNO = reader.ReadByte();
                byte position = reader.ReadByte();
				
                // position is read only to keep the reader aligned; Equip receives just rosterNO
                // and uID.
                staffMgr.Equip(rosterNO, uID);
            }

            return new Result(seqResult);
        }

        public static Result OnSend_R_STAFF_LINEUP_REGIST_CANCLE(byte rosterNO, byte position)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST_CANCLE) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true, true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST_CANCLE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(rosterNO);
            writer.Serialize(position);

            return writer.SendPacketEx(false) == true ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_STAFF_LINEUP_REGIST_CANCLE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST_CANCLE);
            WaitingUI.Active(false, true);

            byte seqResult = reader.ReadByte();

            if (seqResult == (byte)Result.OK)
            {
                byte rosterNO = reader.ReadByte();
                byte position = reader.ReadByte();

                // Cancelling unequips by roster number and position; no staff id is sent or read.
                staffMgr.UnEquip(rosterNO, position);
            }

            return new Result(seqResult);
        }   
        #endregion
        /* seqTAG_STAFF*/
        #endregion
    }
}
