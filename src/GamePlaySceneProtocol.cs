/*
 * Routes the network messages a gameplay scene receives and wraps the match requests it sends for
 * season, homerun derby, homerun mode, turn-versus and club-occupy play. Initialize binds the
 * scene and hands OnRecvMessage and OnRecvMessageAx to NetworkManager. Destroy hands null to both
 * registrations and unlocks all AX packets, so the two calls are meant to be paired. Known
 * protocol types go to per-type handlers and any other type goes to GlobalProtocol. AX messages
 * get latency handling first, then MatchProtocol, then GlobalProtocol. Senders mostly forward to
 * SeasonMatchProtocol or Net.GProtocol and report a bool; some receive handlers then change game
 * state, refresh the staff skill UI or send a follow-up hold-condition message.
 */
using Match;
using System.Collections.Generic;
using UnityEngine;

public class GamePlaySceneProtocol : IProtocol
{
	/// <summary>
	/// Set by Initialize and cleared by Destroy. sceneUI dereferences it, so sceneUI is usable only
	/// between those two calls.
	/// </summary>
	private GamePlayScene scene { get; set; }
	private GamePlaySceneUI sceneUI { get { return scene.sceneUI; } }
	/// <summary>
	/// These accessors look up their singletons on every read rather than caching them, so they
	/// always reach whatever instance is current.
	/// </summary>
	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
	private MatchProtocol matchProtocol { get { return Match.Instance.matchProtocol; } }

	/// <summary>
	/// Counts consecutive latency reports whose gap exceeds PingInsecurityLimit; any report at or
	/// under the limit resets it. With a limit of 250, gaps of 300, 400 and 100 leave it at 1, 2,
	/// then 0.
	/// </summary>
	private int pingInsecurityLimitCount;
	/// <summary>
	/// Same consecutive count as above, measured against the PingInsecurityWarning threshold
	/// instead.
	/// </summary>
	private int PingInsecurityWarningCount;

	public bool Initialize(IScene obj)
	{
		// The `as` cast gives null for a null or non-GamePlayScene argument; in that case the
		// method returns false before any receive callback is registered.
		scene = obj as GamePlayScene;
		if(null == scene)
		{
			Debug.LogError("[PROTOCOL] gameplay scene object failed!");
			return false;
		}

		netMgr.CallBackRecv(OnRecvMessage);
		netMgr.CallBackRecvAx(OnRecvMessageAx);
		return true;
	}

	public void Destroy()
	{
		scene = null;

		// Mirrors Initialize by passing null to both registration calls; AX packets are then
		// unlocked in bulk.
		netMgr.CallBackRecv(null);
		netMgr.CallBackRecvAx(null);
		Packet.UnlockAllAX();
	}

	/// <summary>
	/// Entry point for ordinary protocol messages. A_SEASON_INGAME_STAFF_OPERATION sits in the
	/// club-occupy group but goes to the season handler.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			// ======================================
			// 시즌 매칭 관련
			// ======================================
			case PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE:
				OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader);
				break;
			case PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE:
				OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader);
				break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART:
				OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
				break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND:
				OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);
				break;


			// ======================================
			// 턴 대결 관련
			// ======================================
			case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE:
				OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader);
				break;
			case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_STAFF_OPERATION:
				OnRecv_A_TURNVERSUS_MATCH_STAFF_OPERATION(reader);
				break;
			case PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END:
				OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader);
				break;

			// ======================================
			// 클럽 오큐파이 관련
			// ======================================
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_INNING_CHANGE:
				OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(reader);
				break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE:
				OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(reader);
				break;
			case PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_STAFF_OPERATION:
				OnRecv_A_CLUB_OCCUPY_MATCH_STAFF_OPERATION(reader);
				break;
			case PROTOCOL_TYPE.A_SEASON_INGAME_STAFF_OPERATION:
				OnRecv_A_SEASON_INGAME_STAFF_OPERATION(reader);
				break;

			// Any type not listed above is passed on unchanged to the shared global handler.
			default:
				//디폴트
				GlobalProtocol.OnRecvMessage(pType, reader);
				break;
		}
	}

	public void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		// Latency probes are answered here and never reach MatchProtocol or GlobalProtocol,
		// because of the early return.
		if(pType == PROTOCOL_TYPE_AX.E_MATCH_LATENCY)
		{
			// The two fields must be read in this order: the start time first, then the measured
			// gap.
			uint pingStartTime = reader.ReadUInt32();
			uint latencyGap = reader.ReadUInt32();

			// The streak counters stay frozen while the game is in StartWait. The display update
			// and the reply below still run in every state.
			if(StateType.StartWait != gameMgr.GetGameState())
			{
				if(latencyGap > GameCommonTBL.GetData(GameCommonData.PingInsecurityLimit))
					++pingInsecurityLimitCount;
				else
					pingInsecurityLimitCount = 0;

				if(latencyGap > GameCommonTBL.GetData(GameCommonData.PingInsecurityWarning))
					++PingInsecurityWarningCount;
				else
					PingInsecurityWarningCount = 0;
			}

			// The on-screen value shows the latest gap whatever the game state is.
			FPSDisplay.latencyGap = latencyGap;

			// The received start time is echoed back unchanged in the reply packet.
			PacketWriter writer =  Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY);
			writer.Serialize(pingStartTime);
			writer.SendPacketAx();

			return;
		}

		// MatchProtocol returns false for messages it does not handle, and only those fall through
		// to GlobalProtocol.
		if (!matchProtocol.OnRecvMessageAx(pType, reader))
			GlobalProtocol.OnRecvMessageAx(pType, reader);
	}

	// ==============================================================================
	// 여기서부터 protocol 전송 처리
	// ==============================================================================


	// 공통
	#region SEASONMATCH
	public bool OnSend_N_SEASON_INGAME_TURNEND()
	{
		return SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND();
	}

	public bool OnSend_R_SEASON_INGAME_INNING_CHANGE()
	{
		// Passes the season sender's result straight through.
		if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_INNING_CHANGE())
			return true;
		return false;
	}
	void OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader)
	{
		SeasonMatchProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE(reader);
	}
	public bool OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		// The waiting overlay is shown only if the request actually went out. The matching answer
		// handler hides it again.
		if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList))
		{
			WaitingUI.Active(true, true, null);
			return true;
		}
		return false;
	}
	void OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader)
	{
		// The overlay is hidden before the season handler runs, so it closes whatever that
		// handler's result is.
		WaitingUI.Active(false, true, null);
		SeasonMatchProtocol.OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(reader);
	}
	public bool OnSend_N_SEASON_PLAYTYPE(PlayType type)
	{
		return SeasonMatchProtocol.OnSend_N_SEASON_PLAYTYPE(type);
	}
	public bool OnSend_R_SEASON_HRDERBY_MATCHSTART()
	{
		// Returns true no matter what the underlying send does. The other derby and homerun-mode
		// senders below do the same.
		Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
		return true;
	}
	void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
	{
		// On success the game moves to MatchInfo; on failure the state is left unchanged and only
		// an error is logged.
		Net.Result _Result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);

		if (_Result.isOK)
			gameMgr.SetGameState(StateType.MatchInfo);
		else
			Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHSTART error({0})", _Result.ToString());

	}
	public bool OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
	{
		Net.GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
		return true;
	}
	public bool OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
	{
		Net.GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
		return true;
	}
	public bool OnSend_R_SEASON_HRDERBY_MATCHEND()
	{
		Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
		return true;
	}
	void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
	{
		// On success the game moves to GameEnd; on failure only an error is logged.
		Net.Result _Result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);

		if (_Result.isOK)
			gameMgr.SetGameState(StateType.GameEnd);
		else
			Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHEND error({0})", _Result.ToString());
	}

	// 홈런모드
	public bool OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
	{
		Net.GProtocol.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, combo, distance);
		return true;
	}

	// 공격
	public bool OnSend_R_SEASON_INGAME_STAFF_OPERATION(FieldType fType, int sID, int opID)
	{
		if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_STAFF_OPERATION(fType, sID, opID))
			return true;
		return false;
	}
	public bool OnSend_R_SEASON_INGAME_STAFF_OPERATION(List<StaffSkillSendData> lstSkills)
	{
		if (SeasonMatchProtocol.OnSend_R_SEASON_INGAME_STAFF_OPERATION(lstSkills))
			return true;
		return false;
	}
	void OnRecv_A_SEASON_INGAME_STAFF_OPERATION(PacketRead reader)
	{
		// The staff skill UI is refreshed only when the season handler reports success.
		if (SeasonMatchProtocol.OnRecv_A_SEASON_INGAME_STAFF_OPERATION(reader))
			gameMgr.gameInterface.OnRefreshStaffSkillUI();
	}
	#endregion

	#region 턴대결
	/// <summary>
	/// 턴종료
	/// </summary>
	/// <returns></returns>
	public bool OnSend_N_TURNVERSUS_MATCH_TURN_END()
	{
		// Turn-versus senders pass gameMgr.gameKeeper or gameMgr along and return only the isOK
		// flag of the Net.Result.
		return Net.GProtocol.OnSend_N_TURNVERSUS_MATCH_TURN_END(gameMgr.gameKeeper).isOK;
	}

	/// <summary>
	/// 스태프 스킬 사용(box)
	/// </summary>
	/// <returns></returns>
	public bool OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
	{
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(fieldType, staffID, skillID).isOK;
	}

	/// <summary>
	/// 스태프 스킬 사용(invoke)
	/// </summary>
	/// <param name="lstSkills"></param>
	/// <returns></returns>
	public bool OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(List<StaffSkillSendData> lstSkills)
	{
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(lstSkills).isOK;
	}

	void OnRecv_A_TURNVERSUS_MATCH_STAFF_OPERATION(PacketRead reader)
	{
		if (Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_STAFF_OPERATION(reader, gameMgr).isOK)
		{
			gameMgr.gameInterface.OnRefreshStaffSkillUI();
		}
	}

	/// <summary>
	/// 선수 교체
	/// </summary>
	/// <param name="changeList">변경내용(holdingID, targetID)</param>
	/// <returns></returns>
	public bool OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(isAway, changeList).isOK;
	}

	/// <summary>
	/// 응답받은 변경 후 홀딩컨디션 요청
	/// </summary>
	/// <param name="isAway"></param>
	/// <returns></returns>
	private bool OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(bool isAway)
	{
		return Net.GProtocol.OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(isAway, gameMgr).isOK;
	}

	void OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(PacketRead reader)
	{
		// FieldType.Max is only a starting value. The out parameter sets the real side, and Away
		// maps to isAway = true.
		var _TypeFType = FieldType.Max;

		if (Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_PLAYER_CHANGE(reader, gameMgr, out _TypeFType).isOK)
		{
			// The hold-condition notice is sent only after a successful player change, for the
			// side the answer named.
			OnSend_N_TURNVERSUS_MATCH_HOLD_CONDITION(_TypeFType == FieldType.Away);
		}
	}

	public bool OnSend_R_TURNVERSUS_MATCH_INNING_END()
	{
		// The first argument is always 0u from this caller.
		return Net.GProtocol.OnSend_R_TURNVERSUS_MATCH_INNING_END(0u, gameMgr).isOK;
	}

	void OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader)
	{
		// The reward is filled in through the ref parameter and is used only when the result is
		// OK.
		TurnVersus.MatchReward turnMatchReward = null;
		if (Net.GProtocol.OnRecv_A_TURNVERSUS_MATCH_INNING_END(reader, ref turnMatchReward).isOK)
		{
			// The result popup opens only if the scene UI and its turn-versus panel both exist;
			// logging and the money refresh happen either way.
			if (sceneUI != null && sceneUI.uiTurnVersus != null)
			{
				sceneUI.uiTurnVersus.resultUI.Open(turnMatchReward);
			}

			var UserTeam = Singleton<TurnVersusManager>.Inst.matchDataMgr.userTeamInfo;
			var AITeam = Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.GetAITeam();

			// Both log calls take the same arguments except the two scores. homeScore comes first
			// when homeTeam.bPlay is set, and awayScore comes first otherwise.
			if (Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.homeTeam.bPlay)
				Log.LogSystem.OnSend_TuneVersusEnd_Log(Singleton<UserBase>.Inst.TeamName, AITeam.teamName, AITeam.GetLineupTotalOverall(), Singleton<TurnVersusManager>.Inst.matchDataMgr.gameLoader.playInning, (int)Singleton<TurnVersusManager>.Inst.matchDataMgr.gameLoader.playInningType,
					Match.Instance.gameMgr.gameInfo.homeScore,
					Match.Instance.gameMgr.gameInfo.awayScore, UserTeam.occupyStadiumID);
			else
				Log.LogSystem.OnSend_TuneVersusEnd_Log(Singleton<UserBase>.Inst.TeamName, AITeam.teamName, AITeam.GetLineupTotalOverall(), Singleton<TurnVersusManager>.Inst.matchDataMgr.gameLoader.playInning, (int)Singleton<TurnVersusManager>.Inst.matchDataMgr.gameLoader.playInningType,
					Match.Instance.gameMgr.gameInfo.awayScore,
					Match.Instance.gameMgr.gameInfo.homeScore, UserTeam.occupyStadiumID);

			// Refreshes the displayed currency after the turn-versus result has been processed.
			MainTopUI.RefreshMyMoney();
		}

	}

	#endregion

	#region 클럽 오큐파이
	/// <summary>
	/// 턴종료
	/// </summary>
	/// <returns></returns>
	public bool OnSend_N_CLUB_OCCUPY_MATCH_TURNEND()
	{
		return Net.GProtocol.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(gameMgr.gameKeeper).isOK;
	}

	public bool OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE()
	{
		return Net.GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE(gameMgr.gameKeeper).isOK;
	}
	void OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(PacketRead reader)
	{
		Net.Result _Result = Net.GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(reader, gameMgr.gameKeeper);
	}
	public bool OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
	{
		return Net.GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(isAway, changeList).isOK;
	}
	void OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(PacketRead reader)
	{
		FieldType _FType = FieldType.Max;
		// Follows the same pattern as the turn-versus player change: on success, the
		// hold-condition update goes out for the side given by _FType.
		Net.Result _Result = Net.GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(reader, gameMgr, out _FType);

		if( _Result.isOK)
			OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(_FType == FieldType.Away);
	}
	/// <summary>
	/// 응답받은 변경 후 홀딩컨디션 요청
	/// </summary>
	/// <param name="isAway"></param>
	/// <returns></returns>
	public bool OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(bool isAway)
	{
		return Net.GProtocol.OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(isAway, gameMgr).isOK;
	}
	public bool OnRecv_N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE(PlayType type)
	{
		return Net.GProtocol.OnRecv_N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE(type).isOK;
	}


	/// <summary>
	/// 스태프 스킬 사용(box)
	/// </summary>
	/// <returns></returns>
	public bool OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
	{
		return Net.GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(fieldType, staffID, skillID).isOK;
	}

	/// <summary>
	/// 스태프 스킬 사용(invoke)
	/// </summary>
	/// <param name="lstSkills"></param>
	/// <returns></returns>
	public bool OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(List<StaffSkillSendData> lstSkills)
	{
		return Net.GProtocol.OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(lstSkills).isOK;
	}

	void OnRecv_A_CLUB_OCCUPY_MATCH_STAFF_OPERATION(PacketRead reader)
	{
		// The staff skill UI is refreshed only when the answer is OK.
		if (Net.GProtocol.OnRecv_A_CLUB_OCCUPY_MATCH_STAFF_OPERATION(reader, gameMgr).isOK)
		{
			gameMgr.gameInterface.OnRefreshStaffSkillUI();
		}
	}
	#endregion
}
