/*
 * Collects the state of a match at turn, game and inning boundaries and hands it to the scene
 * protocol of the current game mode. Take copies the counts, inning, scores, the pitcher's stamina
 * and pitch count, the batting order, the three base runners, the decision pitchers and the
 * pending situations. TeamData flattens each team's non-zero batting, pitching and streak records
 * plus pitcher stamina into lists. The static OnSend_* methods find the keeper through the game
 * manager and the protocol through the current scene, call Take where the send carries state, and
 * switch on the mode. Reset clears the situations after a send.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;

namespace Match
{
	/// <summary>
	/// Keeps the state of a server-kept match (season, turn versus, homerun mode, club occupy):
	/// at each turn end it takes the count, the runners, the stamina, every player's records and
	/// the new situations from the game, and the mode's protocol sends them. The static OnSend_*
	/// calls of the play modules route to the protocol of the match's mode; a match without a
	/// keeper sends nothing.
	/// </summary>
	public class GameKeeper
	{
		/// <summary>Per team: the records and the pitchers' stamina sent with a turn.</summary>
		public class TeamData
		{
			public List<xPlayerRecord>	batterRecords	= new List<xPlayerRecord>();
			public List<xPlayerRecord>	pitcherRecords	= new List<xPlayerRecord>();
			public List<xStreakRecord>	streakRecords	= new List<xStreakRecord>();
			public List<xPlayerValue>	pitcherStamina	= new List<xPlayerValue>();

			public void Clear()
			{
				batterRecords.Clear();
				pitcherRecords.Clear();
				streakRecords.Clear();
				pitcherStamina.Clear();
			}

			/// <summary>
			/// Rebuilds the lists from scratch: batters first, then any pitcher not already among
			/// them, so a player who is both is read once. Records equal to zero are left out, so a
			/// missing entry means zero. Streaks are gathered only for the user's team, and a
			/// streak with both ongoing and maximum at zero is skipped.
			/// </summary>
			public void Take(Team team)
			{
				Clear();
				if (team == null) return;
				List<Player> players = new List<Player>();
				if (team.batters != null) players.AddRange(team.batters);
				if (team.pitchers != null) foreach (Player p in team.pitchers) if (!players.Contains(p)) players.Add(p);
				foreach (Player p in players)
				{
					if (p == null) continue;
					// The enum index t is sent as the record id, so reordering BatterRecord.Type
					// or PitcherRecord.Type changes what each sent id means.
					for (int t = 0; t < (int)BatterRecord.Type.RecordMax; ++t)
					{
						int v = p.batterRec.GetRecord((BatterRecord.Type)t);
						if (v != 0) batterRecords.Add(new xPlayerRecord(p.playerID, t, v));
					}
					for (int t = 0; t < (int)PitcherRecord.Type.RecordMax; ++t)
					{
						int v = p.pitcherRec.GetRecord((PitcherRecord.Type)t);
						if (v != 0) pitcherRecords.Add(new xPlayerRecord(p.playerID, t, v));
					}
					if (team.isMyTeam)
					{
						StreakRecord.Value[] values = p.recorder.streakRecord.record;
						for (int t = 0; t < values.Length; ++t)
							if (values[t].ongoing != 0 || values[t].maximum != 0)
								streakRecords.Add(new xStreakRecord(p.playerID, t, values[t]));
					}
					if (p.isPitcher)
					{
						xPlayerValue st = new xPlayerValue();
						st.playerID = p.playerID;
						// Stamina is rounded to an int here without clamping, unlike the byte
						// pitcherStamina filled in GameKeeper.Take.
						st.statValue = Mathf.RoundToInt(p.StaminaValue);
						pitcherStamina.Add(st);
					}
				}
			}
		}

		/// <summary>
		/// Static so the static routing methods can set it; it takes the result of the
		/// inning-change send and is cleared by UnPauseInningChange, the constructor and Clear.
		/// </summary>
		static bool pauseInningChange;
		/// <summary>Sends the game end of a simulated match (no match scene to send through).</summary>
		public static System.Func<bool> onSendGameEnd { get; set; }

		public GameManager		gameMgr			{ get; private set; }
		public uint				gameNo			{ get; set; }
		public byte				playInning		{ get; private set; }
		public InningType		playInningType	{ get; private set; }
		public byte				playInningScore	{ get; private set; }
		public byte				pitcherStamina	{ get; private set; }
		public byte				pitchCount		{ get; private set; }
		public byte				batterIndex		{ get; private set; }
		public byte				outCount		{ get; private set; }
		public byte				strikeCount		{ get; private set; }
		public byte				ballCount		{ get; private set; }
		public int				awayTeamScore	{ get; private set; }
		public int				homeTeamScore	{ get; private set; }
		public TeamData			awayTeamData	{ get; private set; }
		public TeamData			homeTeamData	{ get; private set; }
		/// <summary>
		/// Picks home or away data by which team is flagged as the user's, reading gameMgr on each
		/// access.
		/// </summary>
		public TeamData			userTeamData	{ get { return gameMgr.homeTeam.isMyTeam ? homeTeamData : awayTeamData; } }
		public xRunnerData		runner_01Base	{ get; private set; }
		public xRunnerData		runner_02Base	{ get; private set; }
		public xRunnerData		runner_03Base	{ get; private set; }
		public int				winPitcherID	{ get; private set; }
		public int				losePitcherID	{ get; private set; }
		public int				savePitcherID	{ get; private set; }

		readonly List<GameSituationInfo> situations = new List<GameSituationInfo>();
		/// <summary>
		/// The count goes out as a byte, so it stops at 255 even when more situations are held;
		/// GetSituation returns null for an index out of range instead of throwing.
		/// </summary>
		public byte situationCount { get { return (byte)Mathf.Min(situations.Count, 255); } }
		public GameSituationInfo GetSituation(int i) { return (0 <= i && i < situations.Count) ? situations[i] : null; }

		public GameKeeper(GameManager gameMgr)
		{
			this.gameMgr = gameMgr;
			awayTeamData = new TeamData();
			homeTeamData = new TeamData();
			pauseInningChange = false;
		}

		/// <summary>Takes the state of the game after a turn.</summary>
		public void Take()
		{
			// Inning, inning score and the counts are cast straight to byte, while stamina and
			// pitch count are clamped to 0..255 first; a missing pitcher gives 0 for both.
			GameInfo info = gameMgr.gameInfo;
			playInning = (byte)info.inning;
			playInningType = info.inningType;
			playInningScore = (byte)info.inningScore;
			outCount = (byte)info.outCount;
			strikeCount = (byte)info.strikeCount;
			ballCount = (byte)info.ballCount;
			awayTeamScore = info.awayScore;
			homeTeamScore = info.homeScore;
			Player pitcher = gameMgr.defenseTeam != null ? gameMgr.defenseTeam.pitcher : null;
			pitcherStamina = (byte)(pitcher != null ? Mathf.Clamp(Mathf.RoundToInt(pitcher.StaminaValue), 0, 255) : 0);
			pitchCount = (byte)(pitcher != null ? Mathf.Clamp(pitcher.pitchCount, 0, 255) : 0);
			// A negative batting order index is stored as 0.
			batterIndex = (byte)(gameMgr.attackTeam != null ? Mathf.Max(0, gameMgr.attackTeam.curBattingOrder) : 0);
			awayTeamData.Take(gameMgr.awayTeam);
			homeTeamData.Take(gameMgr.homeTeam);
			runner_01Base = Runner(E_PLAYER_POSITION.ePP_RUNNER_1B, pitcher);
			runner_02Base = Runner(E_PLAYER_POSITION.ePP_RUNNER_2B, pitcher);
			runner_03Base = Runner(E_PLAYER_POSITION.ePP_RUNNER_3B, pitcher);
			// Without a game recorder the decision pitchers keep the values from the previous
			// Take.
			if (gameMgr.gameRecorder != null)
			{
				winPitcherID = gameMgr.gameRecorder.winPitcherUID;
				losePitcherID = gameMgr.gameRecorder.losePitcherUID;
				savePitcherID = gameMgr.gameRecorder.savePitcherUID;
			}
			// Situations are copied afresh on each Take from the game's send buffer; the buffer
			// itself is emptied only by Reset.
			situations.Clear();
			GameSituation send = gameMgr.sendSituation;
			if (send != null)
				for (int i = 0; i < send.count; ++i)
					situations.Add(send[i]);
		}

		/// <summary>
		/// An empty base, a runner without attack AI, or one already out or scored gives the (0, 0)
		/// record; otherwise the runner's ID is paired with the current pitcher's ID, or 0 when
		/// there is no pitcher.
		/// </summary>
		xRunnerData Runner(E_PLAYER_POSITION pos, Player pitcher)
		{
			Player runner = (gameMgr.playerMgr != null) ? gameMgr.playerMgr.GetPlayer(pos) : null;
			if (runner == null || runner.aiAttack == null || runner.aiAttack.isOut || runner.aiAttack.isScore)
				return new xRunnerData(0, 0);
			return new xRunnerData(runner.playerID, pitcher != null ? pitcher.playerID : 0);
		}

		/// <summary>Clears what was sent (called after a successful send).</summary>
		public void Reset()
		{
			// Empties both the copied list and the game's send buffer, so situations already sent
			// are not picked up again by the next Take.
			situations.Clear();
			if (gameMgr.sendSituation != null)
				gameMgr.sendSituation.Initialize();
		}

		/// <summary>A simulated match sends everything at once: take the final state.</summary>
		public void ResetSimul()
		{
			// ChangeScore is called before Take, so whatever it updates on the recorder is in the
			// final snapshot.
			if (gameMgr.gameRecorder != null)
				gameMgr.gameRecorder.ChangeScore();
			Take();
		}

		public void Clear()
		{
			// Unlike Reset, this also empties both teams' lists and drops the simulated game-end
			// callback and the inning pause.
			Reset();
			awayTeamData.Clear();
			homeTeamData.Clear();
			onSendGameEnd = null;
			pauseInningChange = false;
		}

		public void LOG_GameTurnEnd()
		{
			// The log methods print the values of the last Take, not the live game.
			Debug.Log(string.Format("[KEEPER] turn {0}{1} out {2} S{3} B{4} score {5}:{6}", playInning, playInningType, outCount, strikeCount, ballCount, awayTeamScore, homeTeamScore));
		}

		public void LOG_GameRecords()
		{
			Debug.Log(string.Format("[KEEPER] records away {0}/{1} home {2}/{3}", awayTeamData.batterRecords.Count, awayTeamData.pitcherRecords.Count, homeTeamData.batterRecords.Count, homeTeamData.pitcherRecords.Count));
		}

		public void LOG_GameSituations()
		{
			Debug.Log(string.Format("[KEEPER] situations {0}", situations.Count));
		}

		public void LOG_GameInningChange()
		{
			Debug.Log(string.Format("[KEEPER] inning change {0}{1}", playInning, playInningType));
		}

		#region routing to the protocol of the mode
		/// <summary>
		/// These are read on every call, so routing follows the current match. The turn, game-end,
		/// inning, player-change, play-type and staff sends return early on a null keeper; the home
		/// run derby sends do not check it.
		/// </summary>
		static GameManager manager { get { return Instance.gameMgr; } }
		static GameKeeper keeper { get { return manager != null ? manager.gameKeeper : null; } }
		static GameMode mode { get { return Instance.gameMode; } }

		static GamePlaySceneProtocol protocol
		{
			get
			{
				// The current app scene is tried first, with FindObjectOfType as the fallback; no
				// scene or no protocol makes the send a no-op.
				GamePlayScene scene = AppScene.scene as GamePlayScene;
				if (scene == null) scene = GameObject.FindObjectOfType<GamePlayScene>();
				return scene != null ? scene.sceneProtocol : null;
			}
		}


		public static void OnSend_INGAME_TURNEND()
		{
			if (keeper == null) return;
			keeper.Take();
			GamePlaySceneProtocol p = protocol;
			if (p == null) return;
			// A mode not listed falls through and sends nothing, although Take has already run.
			switch (mode)
			{
				case GameMode.Season:		p.OnSend_N_SEASON_INGAME_TURNEND(); break;
				case GameMode.TurnVersus:	p.OnSend_N_TURNVERSUS_MATCH_TURN_END(); break;
				case GameMode.ClubOccupy:	p.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(); break;
			}
		}

		public static void OnSend_INGAME_GAMEEND()
		{
			if (keeper == null) return;
			keeper.Take();
			// When onSendGameEnd is set it replaces the protocol send entirely, and its bool
			// result is not used here.
			if (onSendGameEnd != null)
			{
				onSendGameEnd();
				return;
			}
			GamePlaySceneProtocol p = protocol;
			if (p == null) return;
			switch (mode)
			{
				case GameMode.Season:		p.OnSend_N_SEASON_INGAME_TURNEND(); break;
				case GameMode.TurnVersus:	p.OnSend_N_TURNVERSUS_MATCH_TURN_END(); break;
				case GameMode.ClubOccupy:	p.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(); break;
			}
		}

		/// <summary>The match waits (IsPauseInningChange) until the server answers the change.</summary>
		public static void OnSend_INGAME_INNING_CHANGE()
		{
			if (keeper == null) return;
			keeper.Take();
			GamePlaySceneProtocol p = protocol;
			if (p == null) return;
			bool sent = false;
			switch (mode)
			{
				case GameMode.Season:		sent = p.OnSend_R_SEASON_INGAME_INNING_CHANGE(); break;
				case GameMode.TurnVersus:	sent = p.OnSend_R_TURNVERSUS_MATCH_INNING_END(); break;
				case GameMode.ClubOccupy:	sent = p.OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE(); break;
			}
			// The pause follows the send's result, so a mode outside the switch or a send
			// returning false leaves the match unpaused.
			pauseInningChange = sent;
		}

		public static bool IsPauseInningChange() { return pauseInningChange; }
		public static void UnPauseInningChange() { pauseInningChange = false; }

		public static void OnSend_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
		{
			// These sends only forward their arguments; they do not call Take, so the keeper's
			// snapshot is unchanged.
			GamePlaySceneProtocol p = protocol;
			if (keeper == null || p == null) return;
			switch (mode)
			{
				case GameMode.Season:		p.OnSend_R_SEASON_INGAME_PLAYER_CHANGE(isAway, changeList); break;
				case GameMode.TurnVersus:	p.OnSend_R_TURNVERSUS_MATCH_PLAYER_CHANGE(isAway, changeList); break;
				case GameMode.ClubOccupy:	p.OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(isAway, changeList); break;
			}
		}

		public static void OnSend_INGAME_PLAYTYPE(PlayType type)
		{
			GamePlaySceneProtocol p = protocol;
			if (keeper == null || p == null) return;
			switch (mode)
			{
				// Only Season and ClubOccupy are routed; TurnVersus sends nothing for a play type.
				case GameMode.Season:		p.OnSend_N_SEASON_PLAYTYPE(type); break;
				case GameMode.ClubOccupy:	p.OnRecv_N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE(type); break;
			}
		}

		public static void OnSend_INGAME_STAFF_OPERATION(FieldType fieldType, int staffID, int skillID)
		{
			GamePlaySceneProtocol p = protocol;
			if (keeper == null || p == null) return;
			switch (mode)
			{
				case GameMode.Season:		p.OnSend_R_SEASON_INGAME_STAFF_OPERATION(fieldType, staffID, skillID); break;
				case GameMode.TurnVersus:	p.OnSend_R_TURNVERSUS_MATCH_STAFF_OPERATION(fieldType, staffID, skillID); break;
				case GameMode.ClubOccupy:	p.OnSend_R_CLUB_OCCUPY_MATCH_STAFF_OPERATION(fieldType, staffID, skillID); break;
			}
		}

		public static void OnSend_R_SEASON_HRDERBY_MATCHSTART()
		{
			GamePlaySceneProtocol p = protocol;
			// The home run derby messages go out only in Season mode.
			if (p != null && mode == GameMode.Season) p.OnSend_R_SEASON_HRDERBY_MATCHSTART();
		}

		public static void OnSend_R_SEASON_HRDERBY_MATCHEND()
		{
			GamePlaySceneProtocol p = protocol;
			if (p != null && mode == GameMode.Season) p.OnSend_R_SEASON_HRDERBY_MATCHEND();
		}

		public static void OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
		{
			GamePlaySceneProtocol p = protocol;
			if (p != null && mode == GameMode.Season) p.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
		}

		public static void OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
		{
			GamePlaySceneProtocol p = protocol;
			if (p != null && mode == GameMode.Season) p.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
		}
		#endregion
	}
}
