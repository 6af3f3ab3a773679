namespace Net
{
	/// <summary>
	/// Club buffs and club mission checks on the game server.
	/// </summary>
	public static partial class GProtocol
	{
		/// <summary>Asks for the club's five buff slots (answered by A_CLUB_BUFF_INFO).</summary>
		public static Result OnSend_R_CLUB_BUFF_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO))
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_BUFF_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Result byte; on 0 the five buff slots follow as in E_LOAD_CLUBINFO (buff id and level,
		/// two Int32 each) and replace the equipped buffs.
		/// </summary>
		public static Result OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 0)
			{
				clubMgr.buffs.Initialize(clubMgr.clubBase.level);
				for (int i = 0; i < 5; ++i)
				{
					int id = reader.ReadInt32();
					int lv = reader.ReadInt32();
					clubMgr.buffs.Equip(i, id, lv);
				}
			}
			return new Result(result);
		}

		/// <summary>A club mission's progress pushed by the game server; read like E_CLUB_MISSION.</summary>
		public static Result OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader, ref int uID, ref int clearValue)
		{
			uID = reader.ReadInt32();
			clearValue = reader.ReadInt32();

			if (uID <= 0) return new Result(0, 1001);

			return Result.OK;
		}
	}
}
