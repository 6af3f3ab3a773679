/*
 * Client-side handlers for one group of server protocols: club occupation party matches,
 * collection rewards, comeback and daily missions, and player-card equipment (equip, unequip, mix,
 * tuning, exp-up, enchant). Each OnSend_R method first takes the per-protocol lock from
 * Packet.Lock and returns Result.Locked if it is already held; it then shows the waiting UI,
 * serializes its fields in a fixed order and sends. The matching OnRecv_A handler releases that
 * lock and hides the waiting UI before anything else. It then reads a result byte and, in most
 * handlers, reads the rest of the payload only when that byte is zero, applying it to the shared
 * managers reached through GProtocol. OnRecv_E handlers are server pushes that take no lock and
 * read no result byte. Codes such as Result(0, 1001) signal that a local lookup failed.
 */
using System.Collections.Generic;
using Club;
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using Manage;
using Utility = Manage.Utility;

namespace Net
{
    public static partial class GProtocol
	{
		/// <summary>
		/// Builds a new OccupyMatch from the reply and installs it through matchInfo.Setting.
		/// fieldIdx and stadiumID are read before the result check, so the caller receives them
		/// even when the result is nonzero; in that case nothing else is read. Every field below
		/// must be read in exactly the server's order, because any skipped or extra read shifts all
		/// later values.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_INFO(PacketRead reader, out int fieldIdx, out int stadiumID)
		{
			// Unlocking and hiding the waiting UI happen before any return, so every exit path
			// below leaves this protocol unlocked.
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();//IResult
			Club.OccupyMatch occupyMatch = new Club.OccupyMatch();
			fieldIdx = reader.ReadByte();//点
			stadiumID = reader.ReadInt32();
			if (result == 0)//IResult OK
			{
				
				byte sideFlag = reader.ReadByte();//是否队伍类型
				// A sideFlag of 0 makes the away side the local club and the home side the
				// opponent; any other value swaps the two roles.
				Club.OccupyMatchClub myClub = ((sideFlag == 0) ? occupyMatch.awayClub : occupyMatch.homeClub);//自己
				Club.OccupyMatchClub opponentClub = ((sideFlag == 0) ? occupyMatch.homeClub : occupyMatch.awayClub);//对手
				// When the manager has no club base, myClub keeps the clubBase that the new
				// OccupyMatch gave it, and the division write further down goes to that object.
				if (GProtocol.clubMgr.clubBase != null)
				{
					myClub.clubBase = GProtocol.clubMgr.clubBase.Clone();
				}
				myClub.field.stadiumID = stadiumID;
				myClub.field.fieldIdx = fieldIdx;
				myClub.field.rank = reader.ReadByte();//排名
				myClub.party.fieldIdx = fieldIdx;
				myClub.party.matchIdx = reader.ReadInt32();//matchID
				long myOccupyPoint = reader.ReadInt64();//份额
				// The side's isMyClub flag is passed along with the point, so one SetOccupyPoint
				// call serves both the local club here and the opponent further down.
				occupyMatch.SetOccupyPoint(myOccupyPoint, myClub.isMyClub);
				myClub.party.partyPoint.win = reader.ReadInt32();//胜
				myClub.party.partyPoint.draw = reader.ReadInt32();//平
				myClub.party.partyPoint.lose = reader.ReadInt32();//败
				int nextMatchTime = reader.ReadInt32();//下次比赛时间
				
				myClub.field.newMatchTime = nextMatchTime;
				myClub.clubBase.division = reader.ReadByte();//联赛
				
				byte memberCount = reader.ReadByte();//成员数量
				
				// Each local member record is a fixed sequence: a slot byte, a user key (int32),
				// points (int64), win, draw and lose (int32 each), registSec (int32), then two
				// bytes. A count of 0 skips the loop.
				for (byte i = 0; i < memberCount; i += 1)
				{
					OccupyUser occupyUser = new OccupyUser();
					occupyUser.btBlindInfo = 0;
					occupyUser.fieldIdx = fieldIdx;
					occupyUser.slotIdx = reader.ReadByte();//位置
					occupyUser.userKey = reader.ReadInt32();//UID
					occupyUser.point.point = reader.ReadInt64();//得分
					occupyUser.point.win = reader.ReadInt32();//胜
					occupyUser.point.draw = reader.ReadInt32();//平
					occupyUser.point.lose = reader.ReadInt32();//负
					occupyUser.registSec = reader.ReadInt32();
					occupyUser.btMatching = reader.ReadByte();//是否已经比完了
					occupyUser.playCount = reader.ReadByte();//比赛场次
					occupyUser.isMyUser = true;
					// A record whose userKey is 0 or less is still read in full, which keeps the
					// stream aligned, but it is not added to the party.
					if (0 < occupyUser.userKey)
					{
						Club.User user = GProtocol.clubMgr.members.Find(occupyUser.userKey);
						if (user != null)
						{
							// The entry joins the party only after the matching club member is
							// found and passed to CopyTo.
							occupyUser.CopyTo(user);
							myClub.party.users.Add(occupyUser);
						}
						else
						{
							
							// This exit leaves the rest of the packet unread and never reaches
							// Setting, so the previously stored match info stays in place.
							return new Result(0, 1001);
						}
					}
				}
				// The opponent block follows the last local member record directly; it carries
				// club identity, emblem, rank, points, record and a blind-open count.
				opponentClub.field.stadiumID = stadiumID;
				opponentClub.field.fieldIdx = fieldIdx;
				opponentClub.clubBase.clubKey = reader.ReadInt32();//俱乐部UID
				opponentClub.clubBase.division = reader.ReadByte();//联赛
				opponentClub.clubBase.clubName = reader.ReadString();//名称
				opponentClub.clubBase.emblemKey = reader.ReadInt32();//徽章UID
				opponentClub.clubBase.emblem.stadiumID = reader.ReadInt32();//徽章体育场ID
				opponentClub.clubBase.emblem.winCount = reader.ReadByte();//获胜数
				opponentClub.clubBase.nationNO = reader.ReadByte();//国家NO
				opponentClub.clubBase.level = reader.ReadByte();//Lvel
				opponentClub.field.rank = reader.ReadByte();//排名
				long opponentOccupyPoint = reader.ReadInt64();//份额
				occupyMatch.SetOccupyPoint(opponentOccupyPoint, opponentClub.isMyClub);
				opponentClub.party.partyPoint.win = reader.ReadInt32();//胜
				opponentClub.party.partyPoint.draw = reader.ReadInt32();//平
				opponentClub.party.partyPoint.lose = reader.ReadInt32();//负
				opponentClub.blindOpenCtn = reader.ReadByte();//消耗的解除比赛数
				
				byte opponentMemberCount = reader.ReadByte();//成员数量
				
				// Opponent member records are longer than local ones: they add name, authority
				// level, team, nation, overall, blind state and a reward record. Every one is
				// added to the party, marked as not the local user and tagged with the opponent
				// club key read above.
				for (byte i = 0; i < opponentMemberCount; i += 1)
				{
					OccupyUser opponentUser = new OccupyUser();
					opponentUser.fieldIdx = fieldIdx;
					opponentUser.slotIdx = reader.ReadByte();//位置ID
					opponentUser.userKey = reader.ReadInt32();//用户UID
					opponentUser.divisionNo = reader.ReadByte();//联赛
					opponentUser.userName = reader.ReadString();//用户名
					opponentUser.authLevel = (ClubMemberLevel)reader.ReadByte();//Level
					opponentUser.teamNO = reader.ReadByte();//模式ID
					opponentUser.nationNO = reader.ReadByte();//国家ID
					opponentUser.overall = reader.ReadByte();//etcLevel
					opponentUser.btBlindInfo = reader.ReadByte();//解除状态
					opponentUser.rewardPoint.win = reader.ReadInt32();//胜
					opponentUser.rewardPoint.draw = reader.ReadInt32();//平
					opponentUser.rewardPoint.lose = reader.ReadInt32();//负
					int num4 = reader.ReadInt32();
					opponentUser.point.point = reader.ReadInt64();//份额
					opponentUser.point.win = reader.ReadInt32();//胜
					opponentUser.point.draw = reader.ReadInt32();//平
					opponentUser.point.lose = reader.ReadInt32();//败
					opponentUser.isMyUser = false;
					opponentUser.clubKey = opponentClub.clubBase.clubKey;
					opponentClub.party.users.Add(opponentUser);
				}
				// Setting always receives home first and away second, whichever of the two is the
				// local club.
				GProtocol.clubMgr.occupyMgr.matchInfo.Setting(occupyMatch.homeClub, occupyMatch.awayClub);
			}
			return new Result(result);
		}

		/// <summary>
		/// Wire layout: stadiumID (int32), fieldIdx (byte), level (byte), matchCount (int32).
		/// Because of the byte casts, fieldIdx 3 sends as 3 but 300 sends as 44. This request uses
		/// the PROTOCOL_TYPE_CX enum and SendPacketCx, unlike the collection, mission and equipment
		/// requests below.
		/// </summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(int stadiumID, int fieldIdx, int level, int matchCount)
		{			
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(stadiumID);
			packetWriter.Serialize((byte)fieldIdx);
			packetWriter.Serialize((byte)level);
			packetWriter.Serialize(matchCount);
            if (!packetWriter.SendPacketCx(false))
            {
                return Result.Failed;
            }
            return Result.OK;
		}
        
		/// <summary>
		/// partyMatchInfo is always a fresh object, so on a nonzero result the caller receives one
		/// with default fields. On success it combines the three values read here with the current
		/// stadium, submission and club state held by the managers.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader, out GProtocol.LogOccupyPartyMatchInfo partyMatchInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH);
			WaitingUI.Active(false, true, null);
			partyMatchInfo = new GProtocol.LogOccupyPartyMatchInfo();
			byte result = reader.ReadByte();//IResult
            if (result == 0)//IResult OK
			{
				long clubPoint = reader.ReadInt64();//份额
				int matchRound = reader.ReadInt32();//Round
				int matchClubKey = reader.ReadInt32();//对手俱乐部UID
				// A clubPoint of -1 or lower leaves the stored value alone, while 0 or more is
				// written. For example, -1 skips the update and 0 sets it.
				if (-1L < clubPoint)
				{
					GProtocol.clubMgr.userClub.clubBase.SetClubPoint(clubPoint);
				}
				partyMatchInfo.stadiumAreaNo = GProtocol.clubMgr.mainInfo.currOccupy.fieldID;
				partyMatchInfo.submitStadiumID = GProtocol.clubMgr.occupyMgr.submitStadiumID;
				partyMatchInfo.clubKey = GProtocol.clubMgr.clubKey;
				partyMatchInfo.submitTurnCount = GProtocol.occupyMgr.submitTurnCount;
				partyMatchInfo.matchClubKey = matchClubKey;
				partyMatchInfo.matchRound = matchRound;
				// remainClubMoney is taken from clubMgr.clubBase after the update above.
				partyMatchInfo.remainClubMoney = GProtocol.clubMgr.clubBase.clubPoint;
			}
			return new Result(result);
		}

		/// <summary>
		/// A push that announces a new match at a stadium and field; it only hands the two values
		/// back and changes no state.
		/// </summary>
		public static Result OnRecv_E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader, out int stadiumID, out int fieldIdx)
		{
            stadiumID = reader.ReadInt32();
			fieldIdx = reader.ReadByte();//点
			
			return Result.OK;
		}

		/// <summary>
		/// A push that lifts the blind on one slot. The refresh runs only while stored match info
		/// has a local club whose party matchIdx equals the pushed one; otherwise the field and
		/// slot are just returned.
		/// </summary>
		public static Result OnRecv_E_CLUB_OCCUPY_BLIND_OFF(PacketRead reader, out int fieldIdx, out int slotIdx)
		{
			int num = reader.ReadInt32();
			int matchIdx = reader.ReadInt32();
			fieldIdx = reader.ReadByte();//点
			slotIdx = reader.ReadByte();//位置ID
			bool isHomeTeam = GProtocol.clubMgr.occupyMgr.matchInfo.IsHomeTeam();
			OccupyMatchClub occupyMatchClub = (isHomeTeam ? GProtocol.clubMgr.occupyMgr.matchInfo.homeClub : GProtocol.clubMgr.occupyMgr.matchInfo.awayClub);
			if (GProtocol.occupyMgr.matchInfo.userClub != null && GProtocol.occupyMgr.matchInfo.userClub.party.matchIdx == matchIdx)
			{
				// The refreshed side is the opponent: the away club when the local club is home,
				// otherwise the home club.
				GProtocol.clubMgr.occupyMgr.matchInfo.Refresh_UserInfo(isHomeTeam ? GProtocol.clubMgr.occupyMgr.matchInfo.awayClub : GProtocol.clubMgr.occupyMgr.matchInfo.homeClub, fieldIdx, slotIdx, 0);
			}

            return Result.OK;
		}

		/// <summary>
		/// A push sent when a club member finishes a match. When the member is the local user, it
		/// returns Result(0, 1001) and changes nothing.
		/// </summary>
		public static Result OnRecv_E_CLUB_OCCUPY_MATCH_END(PacketRead reader)
		{
			int userKey = reader.ReadInt32();
			int matchIdx = reader.ReadInt32();
			// Two trailing bytes are read only to consume the rest of the payload.
			reader.ReadByte();
			reader.ReadByte();
			if (userKey == GProtocol.userBase.nUserKey)
			{
				return new Result(0, 1001);
			}
			Club.OccupyMatchClub userClub = GProtocol.occupyMgr.matchInfo.userClub;
			// The update applies only when the local club's party is in the same match as the
			// pushed matchIdx.
			if (userClub != null && userClub.party != null && userClub.party.matchIdx == matchIdx)
			{
				Club.OccupyUser occupyUser = userClub.party.At(userKey);
				if (occupyUser != null)
				{
					occupyUser.playCount++;
					// Once isAllGame is true after this increment, newMatchTime is cleared to 0.
					if (userClub.party.isAllGame)
					{
						userClub.field.newMatchTime = 0;
					}
				}
			}
			return Result.OK;
		}

        /// <summary>
        /// The new club money is stored only while clubMgr.isJoin is true; otherwise the value is
        /// read and dropped.
        /// </summary>
        public static Result OnRecv_E_CLUB_MONEY(PacketRead reader)
        {
            long clubPoint = reader.ReadInt64();//份额
           
            if (GProtocol.clubMgr.isJoin)
            {
                GProtocol.clubMgr.clubBase.clubPoint = clubPoint;
            }
            return Result.OK;
        }

        /// <summary>
        /// Two local checks run before the lock is taken: an unknown collection returns 1001 and a
        /// collection with no cards returns 1002, so neither path locks the protocol or shows the
        /// waiting UI.
        /// </summary>
        public static Result OnSend_R_COLLECTION_REWARD(int collectionUID)
		{
			CollectionData myCollectionInfo = GProtocol.collectionMgr.GetMyCollectionInfo(collectionUID);
			if (myCollectionInfo == null)
			{
				return new Result(0, 1001);
			}
			List<CollectionListItemData> cardInfo = myCollectionInfo.GetCardInfo();
			if (cardInfo == null || cardInfo.Count == 0)
			{
				return new Result(0, 1002);
			}
			if (!Packet.Lock(PROTOCOL_TYPE.R_COLLECTION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_COLLECTION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(collectionUID);
			// The card count goes out as one byte, followed by each card's InvenCardUID.
			packetWriter.Serialize((byte)cardInfo.Count);
			for (int i = 0; i < cardInfo.Count; i++)
			{
				packetWriter.Serialize(cardInfo[i].InvenCardUID);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// On success collectionUID is overwritten with the server's value before the collection is
		/// marked rewarded and its notice mark is rechecked. On failure the caller's value is left
		/// unchanged.
		/// </summary>
		public static Result OnRecv_A_COLLECTION_REWARD(PacketRead reader, ref int collectionUID)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COLLECTION_REWARD);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				collectionUID = reader.ReadInt32();
				GProtocol.collectionMgr.SettingRewardCollection(collectionUID);
				Utility.CheckNoticeMark_Collection();
			}
			return new Result(result);
		}

		public static Result OnSend_R_COMEBACK_USER_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            if (!packetWriter.SendPacketEx(false))
            {
                return Result.Failed;
            }
            return Result.OK;
		}

		/// <summary>
		/// Five bytes and an int32 are read in wire order but passed to Apply in a different order.
		/// The current loginCnt goes in as the second argument because the reply does not carry it.
		/// </summary>
		public static Result OnRecv_A_COMEBACK_USER_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte missionOpenVal = reader.ReadByte();
				byte shutterCnt = reader.ReadByte();
				byte winCnt = reader.ReadByte();
				byte missionClearCount = reader.ReadByte();
				byte boosterItemCnt = reader.ReadByte();

				int left_tick = reader.ReadInt32();
				GProtocol.newDailyData.Apply(missionOpenVal, GProtocol.newDailyData.loginCnt,
				                        left_tick, shutterCnt, winCnt, missionClearCount, boosterItemCnt);
			}
			return new Result(result);
		}

		/// <summary>
		/// Stores the pushed clear count on the user's daily data, then refreshes the notice mark
		/// with the same count.
		/// </summary>
		public static Result OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader)
		{
			byte missionClearCount = reader.ReadByte();
			GProtocol.userBase.newDailyData.mission_ClearCount = missionClearCount;
			Utility.CheckNoticeMark_NewDailyMission(missionClearCount);
			return Result.OK;
		}
		/// <summary>
		/// The only payload is the current mission value from the user's daily data.
		/// </summary>
		public static Result OnSend_R_COMEBACK_MISSION_REWARD()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(GProtocol.userBase.newDailyData.mission_Current);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// On success the reward item is built first, then the mission receive count and notice
		/// mark are refreshed, and finally the three int64 balances are applied.
		/// </summary>
		public static Result OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader, ref ItemUnitEx rewardItem)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
            if (result == 0)
            {
                int itemID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                rewardItem = new ItemUnitEx(itemID, itemCount);
                GProtocol.newDailyData.RefeshMissionRecvCnt();
                Utility.CheckNoticeMark_NewDailyMission(0);
                long point = reader.ReadInt64();
                long cash = reader.ReadInt64();
                long mileage = reader.ReadInt64();
                // InitPrevExchange runs before the balance changes; every balance update in this
                // file uses this order.
                GProtocol.userBase.InitPrevExchange();
                GProtocol.userBase.Point_Change(point);
                GProtocol.userBase.Cash_Change(cash);
                GProtocol.userBase.Mileage_Change(mileage);
            } 
            return new Result(result);
		}
        
        #region 日常任务
        public static Result OnSend_R_DAILY_MISSION_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The result byte is read but never checked, and the method always returns Result.OK, so
		/// the mission list is rebuilt from whatever follows.
		/// </summary>
		public static Result OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
			WaitingUI.Active(false, true, null);
			reader.ReadByte();
			// Resetting comes before any record is applied, and sorting comes only after all
			// records are in.
			GProtocol.missionDailyMgr.ResetMissionDaily();
			byte missionCount = reader.ReadByte();
			for (byte i = 0; i < missionCount; i += 1)
			{
				int missionUID = reader.ReadInt32();
				byte clearCountIndex = reader.ReadByte();
				byte state = reader.ReadByte();
				GProtocol.missionDailyMgr.ApplyDailyMission(missionUID, clearCountIndex, state);
			}
            GProtocol.missionDailyMgr.SortDailyMission();
			// The event fields arrive in the order accept, count, complete, but are passed to
			// ApplyEventMissionData as accept, complete, count.
			byte eventMissionAccept = reader.ReadByte();
			byte dailyMissionCount = reader.ReadByte();
			byte btComplete = reader.ReadByte();
			int eventItemUID = reader.ReadInt32();
			int eventItemCount = reader.ReadInt32();
			GProtocol.missionDailyMgr.ApplyEventMissionData(eventMissionAccept, btComplete, dailyMissionCount, eventItemUID, eventItemCount);
			return Result.OK;
		}

		/// <summary>
		/// The mission count goes out as one byte, followed by each mission UID as an int32.
		/// </summary>
		public static Result OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)nMissionUID.Count);
			for (int i = 0; i < nMissionUID.Count; i++)
			{
				packetWriter.Serialize(nMissionUID[i]);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// dailyMission is always replaced with a new list, so the caller gets an empty list on
		/// failure. Only missions for which CompleteDailyMission returns true are added.
		/// </summary>
		public static Result OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader, ref List<MissionDailyData> dailyMission)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
			WaitingUI.Active(false, true, null);
			dailyMission = new List<MissionDailyData>();
            byte result = reader.ReadByte();
			if (result == 0)
			{
				byte receiveCount = reader.ReadByte();
				for (int i = 0; i < receiveCount; i++)
				{
					int missionUID = reader.ReadInt32();
					if (GProtocol.missionDailyMgr.CompleteDailyMission(missionUID))
					{
						dailyMission.Add(GProtocol.missionDailyMgr.GetMissionDailyData(missionUID));
					}
				}
				GProtocol.missionDailyMgr.SortDailyMission();
				GProtocol.missionDailyMgr.CheckFinishMission();
				// receiveCount is reused for a second list whose entries are two int32 values
				// each; they are read only to move past them to the event fields.
				receiveCount = reader.ReadByte();
				for (int j = 0; j < receiveCount; j++)
				{
					int num2 = reader.ReadInt32();
					int num3 = reader.ReadInt32();
				}
				byte btEventMissionAccept = reader.ReadByte();
				byte btEventMissionComplete = reader.ReadByte();
				// After the event state, the three int64 balances are applied in the same way as
				// the other reward replies.
				GProtocol.missionDailyMgr.ApplyEventMissionData(btEventMissionAccept, btEventMissionComplete);
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				long mileage = reader.ReadInt64();
				GProtocol.userBase.InitPrevExchange();
				GProtocol.userBase.Point_Change(point);
				GProtocol.userBase.Cash_Change(cash);
				GProtocol.userBase.Mileage_Change(mileage);
			}
			return new Result(result);
		}

		public static Result OnSend_R_DAILY_MISSION_EVENT_REWARD()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// On success the reward item is handed back, the event mission is marked complete, and the
		/// three balances are updated.
		/// </summary>
		public static Result OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader, ref ItemUnitEx item)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int itemID = reader.ReadInt32();
				int itemCount = reader.ReadInt32();
				item = new ItemUnitEx(itemID, itemCount);
				GProtocol.missionDailyMgr.CompleteEventMission();
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				long mileage = reader.ReadInt64();
				GProtocol.userBase.InitPrevExchange();
				GProtocol.userBase.Point_Change(point);
				GProtocol.userBase.Cash_Change(cash);
				GProtocol.userBase.Mileage_Change(mileage);
			}
			return new Result(result);
		}

		/// <summary>
		/// The ref values and the daily-mission notice mark are updated before the UID check. A UID
		/// of 0 or less therefore still changes them and then returns Result(0, 1001).
		/// </summary>
		public static Result OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader, ref int nMissionUID, ref byte btNeedClearCount)
		{
			nMissionUID = reader.ReadInt32();
			btNeedClearCount = reader.ReadByte();
			Utility.CheckNoticeMark_DailyMission(GProtocol.noticeMarkMgr.GetNotiData(NoticeType.DailyMission), 1);
            if (nMissionUID <= 0)
			{
				return new Result(0, 1001);
			}
            return Result.OK;
		}

        #endregion

        #region 球员装备
        /// <summary>
        /// Wire layout: the player card UID, then the equipment UID, each as an int32.
        /// </summary>
        public static Result OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(pBaseUID);
			packetWriter.Serialize(eqBaseUID);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The two lookups run in order: a missing player card returns 1001 and a missing equipment
		/// item returns 1002, both before resultInfo or the equipment manager is touched. The two
		/// bytes after equipType are read only to consume the payload.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int pBaseUID = reader.ReadInt32();
				int EqUID = reader.ReadInt32();
				byte equipType = reader.ReadByte();
				byte btB = reader.ReadByte();
				byte btC = reader.ReadByte();
				PlayerBase pBase = Utility.FindPlayerCard(pBaseUID);
				if (pBase == null)
				{
					return new Result(0, 1001);
				}
				EquipBase equipBase = GProtocol.equipMgr.FindEquip(EqUID);
				if (equipBase == null)
				{
					return new Result(0, 1002);
				}
				// resultInfo is built from the card and records the equip before equipMgr.OnEquip
				// updates the manager.
				resultInfo = new PlayerEquipResultInfo(pBase);
				resultInfo.OnEquip(equipType, equipBase);
				GProtocol.equipMgr.OnEquip(EqUID, pBaseUID);
			}
			return new Result(result);
		}

		/// <summary>
		/// Wire layout: the player card UID, a count byte, then each equipment UID.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] eqUIDs)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(pBaseUID);
			packetWriter.Serialize((byte)eqUIDs.Length);
			for (int i = 0; i < eqUIDs.Length; i++)
			{
				packetWriter.Serialize(eqUIDs[i]);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The balances are applied before the card lookup, so a 1001 return still leaves the new
		/// point and cash in place.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader, ref PlayerEquipResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();
				GProtocol.userBase.InitPrevExchange();
				GProtocol.userBase.Point_Change(point);
				GProtocol.userBase.Cash_Change(cash);
				int pbaseUID = reader.ReadInt32();
				PlayerBase pBase = Utility.FindPlayerCard(pbaseUID);
				if (pBase == null)
				{
					return new Result(0, 1001);
				}
				PlayerEquipData pEquipData = new PlayerEquipData();
				resultInfo = new PlayerEquipResultInfo(pBase);
				byte equipCount = reader.ReadByte();
				// A missing equipment UID returns 1003 partway through the loop, after every
				// earlier item in the list has already been unequipped.
				for (byte i = 0; i < equipCount; i += 1)
				{
					int eqUID = reader.ReadInt32();
					EquipBase equipBase = GProtocol.equipMgr.FindEquip(eqUID);
					if (equipBase == null)
					{
						return new Result(0, 1003);
					}
					resultInfo.UnEquip(equipBase.equipType, equipBase.itemID);
					GProtocol.equipMgr.UnEquip(equipBase);
				}
			}
			return new Result(result);
		}

		/// <summary>
		/// Wire layout: a count byte, then each equipment UID to combine.
		/// </summary>
		public static Result OnSend_R_EQUIP_ITEM_MIX(int[] eqUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)eqUID.Length);
			for (int i = 0; i < eqUID.Length; i++)
			{
				packetWriter.Serialize(eqUID[i]);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// NewUid starts at -1 and nMatrialList starts empty, so both keep those values on failure.
		/// The reply carries point and mileage as int64 but cash as int32, and every one of them
		/// must be read to reach the consume count.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader, out int NewUid, out List<int> nMatrialList)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);
			WaitingUI.Active(false, true, null);
			nMatrialList = new List<int>();
            NewUid = -1;
            byte result = reader.ReadByte();
			if (result == 0)
			{
                int eqUID = reader.ReadInt32();
				int nItemID = reader.ReadInt32();
				int ownerUserKey = reader.ReadInt32();
				long point = reader.ReadInt64();
				int cash = reader.ReadInt32();
				long mileage = reader.ReadInt64();

                NewUid = eqUID;
				// The new item is added with two zero arguments before the consumed materials are
				// removed. Each removed material UID is also returned in nMatrialList.
				GProtocol.equipMgr.AddEquip(eqUID, nItemID, 0, 0);
				byte consumeCount = reader.ReadByte();
				for (byte i = 0; i < consumeCount; i++)
				{
					int materialUID = reader.ReadInt32();
					GProtocol.equipMgr.RemoveEquip(materialUID);
					nMatrialList.Add(materialUID);
				}
				GProtocol.userBase.InitPrevExchange();
				GProtocol.userBase.Point_Change(point);
				GProtocol.userBase.Cash_Change(mileage);
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", new object[]
				{
					result
				});
			}
			return new Result(result);
		}

		/// <summary>
		/// The tuning ID is written first as one byte and the equipment UID second, which is the
		/// reverse of the parameter order.
		/// </summary>
		public static Result OnSend_R_EQUIP_TUNING(int eqUID, int tuningID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_TUNING))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_TUNING, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize((byte)tuningID);
			packetWriter.Serialize(eqUID);
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// tuningInfo must be a non-null instance because fields are assigned on it directly. A
		/// missing equipment item returns Result.Failed after the header is read. prevBase holds a
		/// Clone taken before any change, while currBase is the live object.
		/// </summary>
		public static Result OnRecv_A_EQUIP_TUNING(PacketRead reader, ref EquipTuningResultInfo tuningInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_TUNING);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte tuningType = reader.ReadByte();
				int eqUID = reader.ReadInt32();
				int stat = reader.ReadByte();
				int grade = reader.ReadByte();
				EquipBase equipBase = GProtocol.equipMgr.FindEquip(eqUID);
				if (equipBase == null)
				{
					return Result.Failed;
				}
				tuningInfo.prevBase = equipBase.Clone();
				tuningInfo.currBase = equipBase;
				tuningInfo.tuningType = tuningType;
                tuningInfo.SetStat(stat, grade);

				byte consumeCount = reader.ReadByte();
				for (int i = 0; i < consumeCount; i++)
				{
					int invenUid = reader.ReadInt32();
					int stack = reader.ReadInt32();
					ItemData itemData;
				
					// stack is the count that remains after tuning, so an item that had 10 and
					// comes back as 7 records 3 used. Items not found locally are skipped,
					// including their ChangeItemCount.
					if (GProtocol.itemMgr.GetItemByUniqueID(invenUid, out itemData))
					{
						int usedCount = itemData.nStackCount - stack;
						GProtocol.itemMgr.ChangeItemCount(invenUid, stack);
						tuningInfo.AddUseItemInfo(itemData.nItemID, usedCount);
					}
				}
				byte moneyType = reader.ReadByte();
				long moneyValue = reader.ReadInt64();
				GProtocol.userBase.InitPrevExchange();
				// The money type byte picks the currency through GetMoneyCostType, and SetMoney
				// writes the new value.
				GProtocol.userBase.SetMoney(Utility.GetMoneyCostType(moneyType), moneyValue);
				// If the item is equipped to a player card that can be found, that card is told
				// about the tuned item; otherwise no card is updated.
				PlayerBase pBase = Utility.FindPlayerCard(equipBase.playerUniqueID);
				if (pBase != null)
				{
					pBase.EquipTuning(equipBase);
				}
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_TUNING Error {0}", new object[]
				{
					result
				});
			}
			return new Result(result);
		}

		/// <summary>
		/// Copies the list into an array of the same length and hands off to the array overload,
		/// which does the locking, serializing and sending.
		/// </summary>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
		{
			// Returns Failed when the list is null. An empty list still goes out: items or card
			// packs alone may give the exp.
			if (srcEquipUIDs == null)
			{
				return Result.Failed;
			}
			int[] srcEquipUIDArray = new int[srcEquipUIDs.Count];
			for (int i = 0; i < srcEquipUIDs.Count; i++)
			{
				srcEquipUIDArray[i] = srcEquipUIDs[i];
			}
			return GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDArray, itemDatas, packDatas);
		}

		/// <summary>
		/// Wire layout: eqUID; a count byte and source equipment UIDs; a count byte and (nUniqueID,
		/// nStackCount) pairs for items; the same for card packs. itemDatas and packDatas must be
		/// non-null because their Count is read directly.
		/// </summary>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXPUP))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXPUP, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(eqUID);
			packetWriter.Serialize((byte)srcEquipUIDs.Length);
			for (int i = 0; i < srcEquipUIDs.Length; i++)
			{
				packetWriter.Serialize(srcEquipUIDs[i]);
			}
			packetWriter.Serialize((byte)itemDatas.Count);
			for (int j = 0; j < itemDatas.Count; j++)
			{
				packetWriter.Serialize(itemDatas[j].nUniqueID);
				packetWriter.Serialize(itemDatas[j].nStackCount);
			}
			packetWriter.Serialize((byte)packDatas.Count);
			for (int k = 0; k < packDatas.Count; k++)
			{
				packetWriter.Serialize(packDatas[k].nUniqueID);
				packetWriter.Serialize(packDatas[k].nStackCount);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// _eqInfo must be non-null on the success path. The target equipment is looked up before
		/// any source equipment is removed.
		/// </summary>
		public static Result OnRecv_A_EQUIP_EXPUP(PacketRead reader, ref EquipExpUpResultInfo _eqInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXPUP);
			WaitingUI.Active(false, true, null);
			byte result = reader.ReadByte();
			switch (result)
			{
			case 0:
			{
				int eqUID = reader.ReadInt32();
				EquipBase equipBase = GProtocol.equipMgr.FindEquip(eqUID);
				byte srcEquipCount = reader.ReadByte();
				for (int i = 0; i < srcEquipCount; i++)
				{
					int srcEquipUID = reader.ReadInt32();
					EquipBase srcEquipBase = GProtocol.equipMgr.FindEquip(srcEquipUID);
					// A source item's ID is recorded only when the item is found, but RemoveEquip
					// is called either way.
					if (srcEquipBase != null)
					{
						_eqInfo.AddDelItemID(srcEquipBase.itemID);
					}
					GProtocol.equipMgr.RemoveEquip(srcEquipUID);
				}
				byte itemCount = reader.ReadByte();
				for (int j = 0; j < itemCount; j++)
				{
					int invenUid = reader.ReadInt32();
					int stack = reader.ReadInt32();
					ItemData itemData;
					if (GProtocol.itemMgr.GetItemByUniqueID(invenUid, out itemData))
					{
						// The item ID is recorded once per used unit. For example, a stack of 5
						// that comes back as 2 records the ID three times. ChangeItemCount runs
						// even when the local lookup fails.
						int usedCount = itemData.nStackCount - stack;
						for (int k = 0; k < usedCount; k++)
						{
							_eqInfo.AddDelItemID(itemData.nItemID);
						}
					}
					GProtocol.itemMgr.ChangeItemCount(invenUid, stack);
				}
				byte packCount = reader.ReadByte();
				for (int l = 0; l < packCount; l++)
				{
					int invenUid = reader.ReadInt32();
					int stack = reader.ReadInt32();
					ItemData itemData = null;
					if (GProtocol.itemMgr.GetItemByUniqueID(invenUid, out itemData))
					{
						// Card packs are recorded once with their used count, not once per unit.
						int stackCount = itemData.nStackCount - stack;
						_eqInfo.AddCardPack(itemData.nItemID, stackCount);
					}
					GProtocol.itemMgr.ChangeItemCount(invenUid, stack);
				}
				int newExp = reader.ReadInt32();
				if (equipBase != null)
				{
					// rewardExp is computed before SetExp overwrites the old value. For example,
					// an exp of 120 and a newExp of 300 give 180. When the target equipment is not
					// found, the new exp is read and ignored.
					_eqInfo.rewardExp = newExp - equipBase.exp;
					equipBase.SetExp(newExp);
					_eqInfo.SetEquipBase(equipBase);
				}
				break;
			}
			// Results 1 to 3 return without reading further or logging; any other nonzero value is
			// logged as an error.
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			default:
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", new object[]
				{
					result
				});
				break;
			}
			return new Result(result);
		}

		/// <summary>
		/// Wire layout: eqUID, a count byte, then each source item's uID as an int32.
		/// </summary>
		public static Result OnSend_R_EQUIP_ENCHANT(int eqUID, List<TranscendItemInfo> srcItems)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ENCHANT))
			{
				return Result.Locked;
			}
			WaitingUI.Active(true, true, null);
			PacketWriter packetWriter = GProtocol.netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);
			packetWriter.Serialize(eqUID);
			packetWriter.Serialize((byte)srcItems.Count);
			for (int i = 0; i < srcItems.Count; i++)
			{
				packetWriter.Serialize(srcItems[i].uID);
			}
			if (!packetWriter.SendPacketEx(false))
			{
				return Result.Failed;
			}
			return Result.OK;
		}
        #endregion
	}
}
