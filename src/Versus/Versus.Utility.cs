using UnityEngine;
using Match;

namespace Versus
{
	/// <summary>
	/// Versus helpers: the mode and play type numbers the server uses, the rank type bytes, the
	/// ticket limits of the versus define table and the roster saved for each mode.
	/// </summary>
	public static class Utility
	{
		static VersusDefineData define { get { return VersusDefineTBL.GetData(); } }

		public static int userTeamID { get { return Singleton<UserBase>.Inst.TeamID; } }

		/// <summary>
		/// Weekly goals a mode shows at once.
		/// </summary>
		public static int maxGoalCount { get { return 3; } }

		public static int maxTicketCount { get { return (define != null) ? define.maxVersusTicketCount : 0; } }
		public static int ticketRefilleTime { get { return (define != null) ? define.ticketRefillTime : 0; } }
		public static bool IsFullTicket(int ticketCount) { return maxTicketCount <= ticketCount; }

		/// <summary>
		/// Seconds the matching screen stays before the match scene loads, from the define table.
		/// </summary>
		public static float matchingSceneCount { get { return (define != null) ? define.matchingSceneCount : 0f; } }

		/// <summary>
		/// Emoticons are shown in versus matches unless the user turned them off.
		/// </summary>
		public static bool emoticonShow
		{
			get { return PlayerPrefs.GetInt("VERSUS_EMOTICON_SHOW", 1) == 1; }
			set { PlayerPrefs.SetInt("VERSUS_EMOTICON_SHOW", value ? 1 : 0); PlayerPrefs.Save(); }
		}

		//-----------------------------------------------------------------------------//
		// server numbers: versus type 1 action, 2 simulation, 3 friendly, 4 survival
		public static eModeType GetModeType(byte versusType)
		{
			int mode = versusType - 1;
			if (mode < (int)eModeType.Action || mode >= (int)eModeType.Max) return eModeType.Action;
			return (eModeType)mode;
		}

		/// <summary>
		/// The match server's join and result replies name the mode by the match type; a stadium the
		/// players chose (stadium type 1) makes it a friendly match, played as its match type says.
		/// </summary>
		public static eModeType GetModeType(byte matchType, byte matchRule, byte stadiumType) { return stadiumType == 1 ? eModeType.Friendly : GetModeType(matchType); }

		/// <summary>
		/// The ranked mode a play type is counted in: simulated and watched simulated matches in
		/// Simulation, every other in Action.
		/// </summary>
		public static eModeType GetModeType(PlayType playType)
		{
			return (playType == PlayType.Simul || playType == PlayType.WatchSimul) ? eModeType.Simulation : eModeType.Action;
		}

		public static byte GetVersusType(PlayType playType)
		{
			return (byte)(playType == PlayType.Play ? 1 : 2);
		}

		public static PlayType GetPlayType(byte versusType)
		{
			return versusType == 1 ? PlayType.Play : PlayType.Simul;
		}

		public static PlayType GetDefaultPlayType(eModeType mode)
		{
			return mode == eModeType.Simulation ? PlayType.Simul : PlayType.Play;
		}

		/// <summary>
		/// A ranked match is counted in the mode of how it is played.
		/// </summary>
		public static eModeType ConvertModeType(eModeType mode, PlayType playType)
		{
			if (mode != eModeType.Action && mode != eModeType.Simulation) return mode;
			return playType == PlayType.Play ? eModeType.Action : eModeType.Simulation;
		}

		/// <summary>
		/// The module a match is played or viewed in: a watcher (Watch) views a simulation in the AI
		/// module its player has (the mode set is the match's), any other match in the view module.
		/// </summary>
		public static PlayModuleType GetModuleType(PlayType playType)
		{
			switch (playType)
			{
				case PlayType.Play: return PlayModuleType.Network;
				case PlayType.Simul: return PlayModuleType.NetworkAI;
				case PlayType.Watch: return Singleton<VersusManager>.Inst.curModeType == eModeType.Simulation ? PlayModuleType.NetworkAI : PlayModuleType.NetworkView;
				default: return PlayModuleType.NetworkView;
			}
		}

		/// <summary>
		/// AI level of a match against an AI team by the match type byte (0 easiest).
		/// </summary>
		public static GameLevel GetAILevel(byte matchType)
		{
			return (GameLevel)Mathf.Clamp(matchType, (int)GameLevel.VeryEasy, (int)GameLevel.VeryHard);
		}

		public static byte ConvertToRankTypeByByte(eRankType rankType) { return (byte)rankType; }

		public static eRankType ConvertToByteByRankType(byte rankType)
		{
			return (rankType < (byte)eRankType.Max) ? (eRankType)rankType : eRankType.RankPoint;
		}

		//-----------------------------------------------------------------------------//
		// saved roster of each mode
		static string RosterKey(eModeType mode) { return "VERSUS_PLAY_ROSTER_" + (int)mode; }

		public static int LoadPlayRoster(eModeType mode) { return PlayerPrefs.GetInt(RosterKey(mode), Roster.defRosterNo); }

		public static void SavePlayRoster(eModeType mode, int roster)
		{
			PlayerPrefs.SetInt(RosterKey(mode), roster);
			PlayerPrefs.Save();
		}
	}
}
