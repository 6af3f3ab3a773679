using System.Collections.Generic;
using Club;

namespace Net
{
	/// <summary>
	/// Club missions (daily and weekly) on the game server: the mission list with each mission's
	/// progress, and the rewards of cleared missions.
	/// </summary>
	public static partial class GProtocol
	{
		public static Result OnSend_R_CLUB_MISSION_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO))
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(clubMgr.clubBase.clubKey);
			return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Result byte (1: the club is gone); on 0 the daily then the weekly missions, each a count
		/// byte and per mission its id, progress (Int32) and whether its reward was taken (byte).
		/// Missions the tables do not know are skipped.
		/// </summary>
		public static Result OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result != 0)
			{
				return new Result(result);
			}

			Mission mission = clubMgr.mission;
			mission.Clear();

			int dailyCount = reader.ReadByte();
			for (int i = 0; i < dailyCount; ++i)
			{
				Club.MissionDailyData daily = new Club.MissionDailyData();
				daily.uID = reader.ReadInt32();
				daily.condition = reader.ReadInt32();
				daily.btRecv = reader.ReadByte();
				if (daily.Setting())
				{
					mission.AddDaily(daily);
				}
			}

			int weeklyCount = reader.ReadByte();
			for (int i = 0; i < weeklyCount; ++i)
			{
				Club.MissionWeeklyData weekly = new Club.MissionWeeklyData();
				weekly.uID = reader.ReadInt32();
				weekly.condition = reader.ReadInt32();
				weekly.btRecv = reader.ReadByte();
				if (weekly.Setting())
				{
					mission.AddWeekly(weekly);
				}
			}

			mission.SortDailyMission();
			mission.SortWeeklyMission();
			return Result.OK;
		}

		public static Result OnSend_R_CLUB_MISSION_REWARD(List<int> uIDs)
		{
			return SendClubMissionReward(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD, uIDs);
		}

		public static Result OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> uIDs)
		{
			return SendClubMissionReward(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD, uIDs);
		}

		static Result SendClubMissionReward(PROTOCOL_TYPE id, List<int> uIDs)
		{
			if (!Packet.Lock(id))
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter packet = netMgr.PacketEx(id, PACKET_ENCRYPT_TYPE.pET_NONE);
			packet.Serialize(clubMgr.clubBase.clubKey);
			// The count goes as one byte; a null list sends none.
			packet.Serialize((byte)(uIDs != null ? uIDs.Count : 0));
			if (uIDs != null)
			{
				foreach (int uID in uIDs)
				{
					packet.Serialize(uID);
				}
			}
			return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		public static Result OnResv_A_CLUB_MISSION_REWARD(PacketRead reader, out List<int> uidList, out List<MissionReward> itemList, out List<MissionReward> refundList, out int actionPoint, out int clubPoint)
		{
			return ReadClubMissionReward(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD, reader, out uidList, out itemList, out refundList, out actionPoint, out clubPoint);
		}

		public static Result OnResv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader, out List<int> uidList, out List<MissionReward> itemList, out List<MissionReward> refundList, out int actionPoint, out int clubPoint)
		{
			return ReadClubMissionReward(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD, reader, out uidList, out itemList, out refundList, out actionPoint, out clubPoint);
		}

		/// <summary>
		/// Result byte (1: the club is gone, 2: a wrong count); on 0 a count byte and per cleared
		/// mission its id, the reward item and count and the refund item and count (Int32 each),
		/// then the action points and club points gained, then the point, cash and mileage balances.
		/// </summary>
		static Result ReadClubMissionReward(PROTOCOL_TYPE request, PacketRead reader, out List<int> uidList, out List<MissionReward> itemList, out List<MissionReward> refundList, out int actionPoint, out int clubPoint)
		{
			Packet.Unlock(request);
			WaitingUI.Active(false);

			uidList = new List<int>();
			itemList = new List<MissionReward>();
			refundList = new List<MissionReward>();
			actionPoint = 0;
			clubPoint = 0;

			byte result = reader.ReadByte();
			if (result != 0)
			{
				return new Result(result);
			}

			int count = reader.ReadByte();
			for (int i = 0; i < count; ++i)
			{
				uidList.Add(reader.ReadInt32());
				int rewardID = reader.ReadInt32();
				int rewardCount = reader.ReadInt32();
				int refundID = reader.ReadInt32();
				int refundCount = reader.ReadInt32();
				itemList.Add(new MissionReward(rewardID, rewardCount));
				refundList.Add(new MissionReward(refundID, refundCount));
			}
			actionPoint = reader.ReadInt32();
			clubPoint = reader.ReadInt32();

			userBase.InitPrevExchange();
			userBase.Point_Change(reader.ReadInt64());
			userBase.Cash_Change(reader.ReadInt64());
			userBase.Mileage_Change(reader.ReadInt64());
			return Result.OK;
		}
	}
}
