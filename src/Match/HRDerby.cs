using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The homerun derby as the match plays it: the round being played (roundNumber), the
	/// bracket (rounds), the play clock and concentration (info) and the user's derby items
	/// (hrInfo: buffs, shields, the burning gauge).
	/// </summary>
	public class HRDerby
	{
		public class Info
		{
			public float	playTime;
			public int		concentrate;
			public bool		isDrawRound;
			public bool		isEnding;
		}

		public class HRInfo
		{
			public List<HomerunBuffItemData> buffs = new List<HomerunBuffItemData>();
			public int		shieldCount;
			/// <summary>The burning gauge (0..1) runs down over the play time; at 0 the burning bonus ends.</summary>
			public float	burning;
			public float	burningTime = 10f;

			/// <summary>A shield spent: a miss that does not break the combo.</summary>
			public void DecShieldCount()
			{
				if (shieldCount > 0) --shieldCount;
			}

			public void UpdateBurning()
			{
				if (burning <= 0f) return;
				burning = Mathf.Max(0f, burning - Time.deltaTime / Mathf.Max(0.1f, burningTime));
			}
		}

		public Info				info			{ get; private set; }
		public HRInfo			hrInfo			{ get; private set; }
		public HRDerbyRounds	rounds			{ get; private set; }
		public int				roundNumber		{ get; set; }
		public int				resultRound		{ get; set; }
		/// <summary>The user's homeruns over the rounds decided.</summary>
		public int				homerunCount	{ get { int n = 0; for (int i = 1; i <= rounds.noMaxRound; ++i) foreach (HRDerbyRound r in rounds.GetRounds(i)) n += r.isResult && r.GetUserPlayer() != null ? r.GetUserPlayer().totalCount : 0; return n; } }
		public bool				isEnding		{ get { return info.isEnding; } set { info.isEnding = value; } }
		public int				noMaxRound		{ get { return rounds.noMaxRound; } }

		public HRDerby()
		{
			info = new Info();
			hrInfo = new HRInfo();
			rounds = new HRDerbyRounds();
			roundNumber = 1;
		}

		public void ApplyRounds(HRDerbyRounds bracket)
		{
			if (bracket != null) rounds = bracket;
		}

		/// <summary>The user's match in the current round.</summary>
		public HRDerbyRound GetPlayerRound()
		{
			foreach (HRDerbyRound r in rounds.GetRounds(roundNumber))
				if (r.isUserCtrl) return r;
			return null;
		}

		/// <summary>The other matches of the current round (simulated).</summary>
		public List<HRDerbyRound> GetOhterRounds()
		{
			return rounds.GetRounds(roundNumber).FindAll(r => !r.isUserCtrl);
		}

		/// <summary>
		/// The homerun mode: the user's chosen batter (away, batting) against the pitcher of the
		/// chosen hand (home), in a one-round derby of his own with the mode's play time.
		/// </summary>
		public static bool ApplyHomerunMode(DataManager data, Homerun.GameSetInfo set)
		{
			if (data == null || set == null) return false;
			PlayerBase batter = Singleton<CardManager>.Inst.FindCard(set.selectBatterUniqueID);
			if (batter == null)
			{
				List<PlayerBase> batters = Singleton<CardManager>.Inst.GetRosterBatters();
				if (batters.Count == 0) return false;
				batter = batters[0];
			}
			int teamID = Season.Utility.userTeamID;
			int pitcherID = (int)HomerunDefineTBL.GetData(set.selectPitcherType == Homerun.SelectPitcherType.Right_Hand ? eHomerunDefine.eHomerunDefine_PitcherRight : eHomerunDefine.eHomerunDefine_PitcherLeft);
			data.Initialize();
			data.SetPlayRoster(set.selectRoster);
			data.SetModuleType(PlayModuleType.HomerunMode);
			if (!TeamFactory.BuildSeasonHRDerby(data, FieldType.Away, teamID, batter, true, pitcherID, 0)
				|| !TeamFactory.BuildSeasonHRDerby(data, FieldType.Home, teamID, batter, false, pitcherID, 0))
				return false;

			HRDerby derby = new HRDerby();
			HRDerbyRound round = new HRDerbyRound(1, 0);
			round.SetPlayer(false, new HRDerbyPlayer(batter, 1, teamID, true), HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime));
			derby.rounds.Add(round);
			derby.info.playTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime);
			data.ApplyHRDerby(derby);
			return true;
		}

		/// <summary>Puts the user's opponent of the round in the field: his card is the AI batter's.</summary>
		public void AdjustAIPlayer(GameManager gameMgr, int round)
		{
			roundNumber = round;
			HRDerbyRound r = GetPlayerRound();
			if (r == null) return;
			if (Instance.gameMode == GameMode.HomerunMode) r.OnPlaying(); // a season round plays once the server starts it
			float playTime = Instance.gameMode == GameMode.HomerunMode ? HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime)
				: info.isDrawRound ? SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch) : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
			info.playTime = playTime;
			HRDerbyPlayerEx user = r.GetUserPlayer();
			if (user != null && user.remainTime <= 0f) user.remainTime = playTime;
			HRDerbyPlayerEx ai = r.GetAIPlayer();
			if (ai != null && ai.remainTime <= 0f) ai.remainTime = playTime;
		}
	}
}
