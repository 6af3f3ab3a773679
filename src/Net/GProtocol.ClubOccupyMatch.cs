/*
 * Builds and reads the in-game messages of a club occupy match on the game server. The turn-end
 * notice packs the whole game state with the season match packers. The inning and player change
 * requests lock their protocol until the answer, or a failed send, unlocks it. The start answer
 * fills a DataLoader and hands both teams to the occupy manager's match data. The turn-end send
 * logs and resets the game keeper only after the packet went out, so a failed send leaves the
 * keeper's turn data in place.
 */
using System.Collections.Generic;
using Match;
using UnityEngine;

namespace Net
{
	/// <summary>
	/// In-game messages of a club occupy match. They carry what the season match sends for the same
	/// moments (turn end, inning change, player change), under the club occupy ids.
	/// </summary>
	public static partial class GProtocol
	{
		/// <summary>
		/// A notice: it takes no lock and awaits no answer, and unlike the requests it goes AES
		/// encrypted. The fields must keep this order, as the reader on the other side takes them
		/// in sequence.
		/// </summary>
		public static Result OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(GameKeeper gKeeper)
		{
			if (gKeeper == null)
			{
				Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_TURNEND: no game keeper");
				return new Result(0, 1001);
			}
			var pw = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
			pw.Serialize((byte)gKeeper.gameMgr.playType);
			pw.Serialize(gKeeper.playInningScore);
			pw.Serialize(gKeeper.pitcherStamina);
			pw.Serialize(gKeeper.pitchCount);
			pw.Serialize(gKeeper.batterIndex);
			pw.Serialize(gKeeper.outCount);
			pw.Serialize(gKeeper.strikeCount);
			pw.Serialize(gKeeper.ballCount);

			// Records go home before away, pitchers before batters. A streak block follows only
			// for a side whose team is marked as the user's.
			OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.pitcherRecords);
			OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.homeTeamData.batterRecords);
			OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.pitcherRecords);
			OnPack_N_SEASON_INGAME_RECORD(pw, gKeeper.awayTeamData.batterRecords);
			if (gKeeper.gameMgr.homeTeam.isMyTeam)
			{
				OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.homeTeamData.streakRecords);
			}
			if (gKeeper.gameMgr.awayTeam.isMyTeam)
			{
				OnPack_N_SEASON_INGAME_STREAK(pw, gKeeper.awayTeamData.streakRecords);
			}
			OnPack_N_SEASON_INGAME_SITUATION(pw, gKeeper);
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_01Base);
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_02Base);
			OnPack_N_SEASON_INGAME_RUNNER(pw, gKeeper.runner_03Base);
			pw.Serialize(gKeeper.winPitcherID);
			pw.Serialize(gKeeper.losePitcherID);
			pw.Serialize(gKeeper.savePitcherID);
			// Only the user team's pitcher stamina is sent, while both teams' lineups go in away
			// then home.
			OnPack_N_SEASON_INGAME_STAMINA(pw, gKeeper.userTeamData.pitcherStamina);
			OnPack_N_SEASON_INGAME_OPREFRESH(pw, gKeeper.gameMgr.awayTeam);
			OnPack_N_SEASON_INGAME_OPREFRESH(pw, gKeeper.gameMgr.homeTeam);

			if (!pw.SendPacketEx(false))
			{
				Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_TURNEND error!");
				return Result.Failed;
			}
			// Reached only after a successful send, so the logs still see this turn's data before
			// Reset.
			gKeeper.LOG_GameTurnEnd();
			gKeeper.LOG_GameRecords();
			gKeeper.LOG_GameSituations();
			gKeeper.Reset();
			return Result.OK;
		}

		public static Result OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE(GameKeeper gKeeper)
		{
			if (gKeeper == null)
			{
				return new Result(0, 1001);
			}
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE))
				return Result.Locked;

			var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			pw.Serialize((byte)gKeeper.playInningType);
			pw.Serialize(gKeeper.playInning);
			if (!pw.SendPacketEx(false))
			{
				// No answer will come for a packet that was not sent, so the lock is released
				// here, or later requests of this id would return Locked.
				Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);
				return Result.Failed;
			}
			gKeeper.LOG_GameInningChange();
			return Result.OK;
		}

		/// <summary>Result byte; on 0 the inning type and inning the server holds, checked against the game's.</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(PacketRead reader, GameKeeper gKeeper)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);
			// The inning change is unpaused whatever the result byte says, so the game goes on
			// after an error or a mismatch too.
			GameKeeper.UnPauseInningChange();
			byte result = reader.ReadByte();
			if (result == 0)
			{
				byte inningType = reader.ReadByte();
				byte inning = reader.ReadByte();
				// A difference from the server's inning is only logged; the server's result byte
				// is still returned unchanged.
				if (gKeeper != null && (gKeeper.playInning != inning || (int)gKeeper.playInningType != inningType))
				{
					Debug.LogError("[INGAME] OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE: inning differs from the server's");
				}
			}
			return new Result(result);
		}

		public static Result OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE))
				return Result.Locked;

			var pw = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Side byte 0 for away, 1 for home. Each change then sends the outgoing player's id
			// before the incoming one's.
			pw.Serialize((byte)(isAway ? 0 : 1));
			pw.Serialize((byte)changeList.Count);
			for (int i = 0; i < changeList.Count; ++i)
			{
				pw.Serialize(changeList[i].outPlayerID);
				pw.Serialize(changeList[i].inPlayerID);
			}
			if (!pw.SendPacketEx(false))
			{
				Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
				return Result.Failed;
			}
			return Result.OK;
		}

		/// <summary>
		/// The occupy match starts: result byte; on 0 the match number, the quick ticket used (its
		/// unique ID, one of it taken from the inventory; 0 for none), the two teams (names, user
		/// keys, team numbers, nations, away first), then away and home in turn: uniform, starter,
		/// players, synergies, added stats, occupied stadium and staff. The teams go into the occupy
		/// match data with the play options the player chose.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_MATCH_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START);
			WaitingUI.Active(false);
			byte result = reader.ReadByte();
			if (result != 0) return new Result(result);
			DataLoader loader = new DataLoader();
			loader.gameNo = reader.ReadInt32();
			int ticket = reader.ReadInt32();
			// The ticket is taken from the inventory before the match data is applied, so a
			// failure at ApplyMatchData still leaves it used.
			if (ticket > 0) itemMgr.UseItem(ticket, 1);
			loader.gameRule = GameRule.Normal;
			loader.gameInning = Season.Utility.gamePlayInning;
			// The array fixes the away-first order. Each header field is read for both teams
			// before the next field.
			xTeamLoadData[] teams = { loader.awayTeamData, loader.homeTeamData };
			foreach (xTeamLoadData t in teams) t.teamName = reader.ReadString();
			foreach (xTeamLoadData t in teams) { t.userID = reader.ReadInt32(); t.isUserTeam = t.userID == userBase.nUserKey; }
			foreach (xTeamLoadData t in teams) t.teamID = Manage.Utility.GetTeamIDFromTeamNO(reader.ReadByte());
			foreach (xTeamLoadData t in teams) t.countryCode = reader.ReadByte();
			// The per-team blocks come whole, away team first, then home.
			for (int i = 0; i < 2; ++i)
			{
				xTeamLoadData t = teams[i];
				OnRead_A_CLUB_OCCUPY_UNIFORM(reader, ref t);
				t.starter = reader.ReadByte();
				OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out t.players);
				OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref t.synergyIDs);
				OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref t.players);
				OnRead_A_CLUB_OCCUPY_STADIUM_BUFF(reader, ref t);
				OnRead_A_CLUB_OCCUPY_MATCH_S_LIST(reader, out t.staffs);
			}
			// The stadium and the DH rule both come from the home team.
			loader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(loader.homeTeamData.teamID);
			loader.isWithDH = Manage.Utility.IsWithDHFromTeamID(loader.homeTeamData.teamID);
			DataManager dataMgr = occupyMgr.matchDataMgr;
			// Code 1002 marks match data that could not be applied.
			if (!loader.ApplyMatchData(dataMgr, 0)) return new Result(0, 1002);
			dataMgr.ApplyGameModeInfo(ClubOccupyModeInfo.MakeModeInfo(occupyMgr));
			occupyMgr.RegLoad();
			return Result.OK;
		}
	}
}
