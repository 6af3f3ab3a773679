/*
 * Wraps the season in-game network messages as static calls that return bool. The OnSend methods
 * forward to Net.GProtocol and return its isOK. The OnRecv methods parse a packet with the current
 * match's game keeper or game manager, log the return code on failure and return false. gameMgr is
 * read from Match.Instance on every call, so these calls need a live match instance. Receiving a
 * player change answers the server at once with the hold condition of the side the parse reports.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SeasonMatchProtocol
{
	/// <summary>
	/// The game manager is read again on each access and is not cached, so it always follows
	/// Match.Instance.
	/// </summary>
	private static Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	/// <summary>
	/// 경기 턴 종료
	/// </summary>
	public static bool OnSend_N_SEASON_INGAME_TURNEND()
	{
		return Net.GProtocol.OnSend_N_SEASON_INGAME_TURNEND(gameMgr.gameKeeper).isOK;
	}

	/// <summary>
	/// 경기 초 전환
	/// </summary>
	public static bool OnSend_R_SEASON_INGAME_INNING_CHANGE()
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE(gameMgr.gameKeeper).isOK;
	}

	/// <summary>
	/// 경기 초 전환 결과
	/// </summary>
	public static bool OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader, gameMgr.gameKeeper);

		if (result.isOK)
		{
			return true;
		}
		else
		{
			// On failure the result's text form is logged and the caller gets false.
			Debug.LogErrorFormat("[INGAME] OnRecv_A_SEASON_INGAME_INNING_CHANGE :: ReturnNo = {0}", result.ToString());
			return false;
		}
	}

	/// <summary>
	/// 경기선수 교체
	/// </summary>
	public static bool OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList).isOK;
	}

	/// <summary>
	/// 경기선수 결과
	/// </summary>
	public static bool OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
	{
		// The type is set to Max before the out parameter fills it.
		FieldType fakeType = FieldType.Max;
		Net.Result result = Net.GProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader, gameMgr, out fakeType);

		if (result.isOK)
		{
			// 클라이언트가 응답해야 한다.
			OnSend_N_SEASON_UPDATE_HOLD_CONDITION(fakeType == FieldType.Away);
			return true;
		}
		else
		{
			// A failed parse sends no hold condition update.
			Debug.LogErrorFormat("[INGAME] OnRecv_A_SEASON_INGAME_PLAYER_CHANGE :: ReturnNo = {0}", result.ToString());
			return false;
		}
	}

	/// <summary>
	/// 홀드 조건을 갱신한다.
	/// </summary>
	public static bool OnSend_N_SEASON_UPDATE_HOLD_CONDITION(bool isAway)
	{
		FieldType fType = isAway ? FieldType.Away : FieldType.Home;
		// The hold condition is read from the game recorder's team on the same side as fType, so
		// the side and the value sent always agree.
		int holdCond = isAway ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;
		return Net.GProtocol.OnSend_N_SEASON_UPDATE_HOLD_CONDITION(fType, holdCond).isOK;
	}

	/// <summary>
	/// 경기 타격/주루 행동
	/// </summary>
	public static bool OnSend_N_SEASON_PLAYTYPE(Match.PlayType type)
	{
		return Net.GProtocol.OnSend_N_SEASON_PLAYTYPE(type).isOK;
	}

	/// <summary>
	/// 경기 코칭스텝 조정
	/// </summary>
	public static bool OnSend_R_SEASON_INGAME_STAFF_OPERATION(FieldType fType, int sID, int opID)
	{
		// This overload sends a single staff operation for one side; the overload below sends a
		// list in one message.
		return Net.GProtocol.OnSend_R_SEASON_INGAME_STAFF_OPERATION(fType, sID, opID).isOK;
	}

	/// <summary>
	/// 경기 코칭스텝 조정 - 복수개에 대응
	/// </summary>
	public static bool OnSend_R_SEASON_INGAME_STAFF_OPERATION(List<Match.StaffSkillSendData> lstSkills)
	{
		return Net.GProtocol.OnSend_R_SEASON_INGAME_STAFF_OPERATION(lstSkills).isOK;
	}

	/// <summary>
	/// 경기 코칭스텝 결과
	/// </summary>
	public static bool OnRecv_A_SEASON_INGAME_STAFF_OPERATION(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_SEASON_INGAME_STAFF_OPERATION(reader, gameMgr);

		if (result.isOK)
		{
			return true;
		}
		else
		{
			// The return code is logged in the same format as the other receive handlers.
			Debug.LogErrorFormat("[INGAME] OnRecv_A_SEASON_INGAME_STAFF_OPERATION :: ReturnNo = {0}", result.ToString());
			return false;
		}
	}
};
