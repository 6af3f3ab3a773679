/*
 * Supplies comparison functions that order baseball player records for rankings, plus helpers that
 * decide whether a record counts for a statistic and that turn ranking-screen indices into record
 * types. Each comparer casts both IRecord arguments with "as" to PitcherRecord or BatterRecord.
 * Passing the other kind gives null and throws NullReferenceException on the first member access.
 * A result of 1 means left sorts after right, so most counting stats put larger values first,
 * while team, position, lineup and ERA, OBA and WHIP put smaller values first. Ties on pitchers
 * usually fall back to Outs, with more ranked first, and ties on batters to AB, with fewer ranked
 * first. GetSortRecords pairs each PlayerRecord value with one of these comparers for List.Sort.
 */
using System;
using System.Collections.Generic;

namespace Integration.Record {
	/// <summary>
	/// Every member is static and the comparers keep no state between calls, reading only the two
	/// records they are given.
	/// </summary>
	public static class Utility {

		//팀 정렬
		public static int CompareByTeam_Pitcher(IRecord left, IRecord right)
		{
			// Ascending by teamID. With IDs 3 and 5, left 3 returns -1, so team 3 lists first.
			// Equal IDs return 0, and because List.Sort is not stable, players on the same team
			// may come out in any order.
			if ((left as PitcherRecord).teamID > (right as PitcherRecord).teamID)
				return 1;
			else if ((left as PitcherRecord).teamID < (right as PitcherRecord).teamID)
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by games with no tiebreak. Left 10 and right 12 returns 1, so the 12-game
		/// pitcher moves ahead. Equal counts return 0 and may be reordered by the unstable sort.
		/// </summary>
		public static int CompareByGame_Pitcher(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Game) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Game))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Game) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Game))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by Outs. The same Outs ordering is reused as the tiebreak in many pitcher
		/// comparers below, and CompareByInning repeats this exact comparison.
		/// </summary>
		public static int CompareByOuts(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by wins, so 12 wins ranks ahead of 9 because left 9 against right 12 returns
		/// 1.
		/// </summary>
		public static int CompareByWin(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Win) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Win))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Win) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Win))
				return -1;
            else
            {
                // Tiebreak on equal wins: more Outs ranks higher. With both at 5 wins and Outs of
                // 90 and 60, left 90 returns -1 and stays ahead. Only equal Outs makes the pair
                // compare as 0.
                if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return 1;
                else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return -1;
                else
                    return 0;
            }
		}

		/// <summary>
		/// Descending by losses with no tiebreak, so the pitcher with the most losses lists first
		/// and equal counts return 0.
		/// </summary>
		public static int CompareByLose(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Lose) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Lose))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Lose) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Lose))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by holds. Listed here, but GetSortRecords reaches it through the last case of
		/// its switch.
		/// </summary>
		public static int CompareByHold(IRecord left, IRecord right)
		{
            if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Hold) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Hold))
                return 1;
            else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Hold) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Hold))
                return -1;
            else
            {
                // Equal holds fall back to Outs descending. Holds of 10 and 10 with Outs of 30 and
                // 45 return 1, placing the 45-Out pitcher first.
                if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return 1;
                else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return -1;
                else
                    return 0;
            }
		}

		/// <summary>
		/// Descending by saves.
		/// </summary>
		public static int CompareBySave(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Save) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Save))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Save) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Save))
				return -1;
			else
			{
				// Equal saves are split by Outs, with more Outs first. This is the same nested
				// pattern as the win, hold, strikeout, QS, CG and SHO comparers.
				if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return 1;
				else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by the OpponentBat counter with no tiebreak.
		/// </summary>
		public static int CompareByOpponentBat(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.OpponentBat) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.OpponentBat))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.OpponentBat) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.OpponentBat))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the pitcher's SacrificeHit counter. This is separate from
		/// CompareBySacrificeHit_Batter, which reads BatterRecord.Type.
		/// </summary>
		public static int CompareBySacrificeHit_Pitcher(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.SacrificeHit) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.SacrificeHit))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.SacrificeHit) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.SacrificeHit))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by PHit, so the pitcher with the larger count lists first. There is no Outs
		/// tiebreak here, unlike the strikeout comparer.
		/// </summary>
		public static int CompareByPHit(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PHit) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.PHit))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PHit) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.PHit))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by PHomerun with no tiebreak.
		/// </summary>
		public static int CompareByPHomerun(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PHomerun) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.PHomerun))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PHomerun) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.PHomerun))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by PRuns with no tiebreak.
		/// </summary>
		public static int CompareByPRuns(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PRuns) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.PRuns))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PRuns) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.PRuns))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by PStrikeOut. The tie branch below is an ordinary else block despite its
		/// deeper indentation.
		/// </summary>
		public static int CompareByPStrikeOut(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PStrikeOut) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.PStrikeOut))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.PStrikeOut) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.PStrikeOut))
				return -1;
			else
                {
                    // Equal strikeouts fall back to Outs descending. 100 strikeouts each with Outs
                    // of 150 and 120 puts the 150-Out pitcher first.
                    if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                        return 1;
                    else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                        return -1;
                    else
                        return 0;
                }
		}

		/// <summary>
		/// Descending by the pitcher Balls counter with no tiebreak.
		/// </summary>
		public static int CompareByBalls_Pitcher(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Balls) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Balls))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Balls) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Balls))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the pitcher BallD counter with no tiebreak.
		/// </summary>
		public static int CompareByBallD_Pitcher(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.BallD) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.BallD))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.BallD) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.BallD))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by QS.
		/// </summary>
		public static int CompareByQS(IRecord left, IRecord right)
		{
            if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.QS) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.QS))
                return 1;
            else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.QS) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.QS))
                return -1;
            else
            {
                // Equal QS counts fall back to more Outs first. Only equal Outs returns 0.
                if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return 1;
                else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return -1;
                else
                    return 0;
            }
		}

		/// <summary>
		/// Descending by CG, with ties split by Outs below.
		/// </summary>
		public static int CompareByCG(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.CG) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.CG))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.CG) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.CG))
				return -1;
            else
            {
                // More Outs ranks higher when CG counts match.
                if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return 1;
                else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return -1;
                else
                    return 0;
            }
		}

		/// <summary>
		/// Descending by SHO, with ties split by Outs below.
		/// </summary>
		public static int CompareBySHO(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.SHO) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.SHO))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.SHO) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.SHO))
				return -1;
            else
            {
                // More Outs ranks higher when SHO counts match. 0 is returned only if both
                // counters are equal.
                if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return 1;
                else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
                    return -1;
                else
                    return 0;
            }
		}

		/// <summary>
		/// Orders by Outs, not by a separate inning value, so the inning ranking is descending by
		/// Outs exactly like CompareByOuts.
		/// </summary>
		public static int CompareByInning(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
				return 1;
			else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the BSD property rather than a GetRecord counter. There is no tiebreak.
		/// </summary>
		public static int CompareByBSD(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).BSD < (right as PitcherRecord).BSD)
				return 1;
			else if ((left as PitcherRecord).BSD > (right as PitcherRecord).BSD)
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Ascending by ERA, the reverse direction of the counting stats. ERA 2.50 against 3.10
		/// returns -1, so 2.50 lists first.
		/// </summary>
		public static int CompareByERA(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).ERA > (right as PitcherRecord).ERA)
				return 1;
			else if ((left as PitcherRecord).ERA < (right as PitcherRecord).ERA)
				return -1;
			else
			{
				// When ERA is equal, more Outs ranks higher. Two 3.00 ERAs with Outs of 180 and 90
				// put the 180-Out pitcher first.
				if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return 1;
				else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Ascending by OBA, so a lower OBA ranks higher.
		/// </summary>
		public static int CompareByOBA(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).OBA > (right as PitcherRecord).OBA)
				return 1;
			else if ((left as PitcherRecord).OBA < (right as PitcherRecord).OBA)
				return -1;
			else
			{
				// Equal OBA is split by Outs descending, the same tiebreak used for ERA and WHIP.
				if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return 1;
				else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Ascending by WHIP, so a lower WHIP ranks higher.
		/// </summary>
		public static int CompareByWHIP(IRecord left, IRecord right)
		{
			if ((left as PitcherRecord).WHIP > (right as PitcherRecord).WHIP)
				return 1;
			else if ((left as PitcherRecord).WHIP < (right as PitcherRecord).WHIP)
				return -1;
			else
			{
				// Equal WHIP falls back to more Outs first.
				if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) < (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return 1;
				else if ((left as PitcherRecord).GetRecord(PitcherRecord.Type.Outs) > (right as PitcherRecord).GetRecord(PitcherRecord.Type.Outs))
					return -1;
				else
					return 0;
			}
		}

		//투수 포지션 타입
		public static int CompareByPotision(IRecord left, IRecord right)
		{
			// Ascending by the pitcher's order field. Order 1 before order 2, and equal values
			// return 0.
			if ((left as PitcherRecord).order > (right as PitcherRecord).order)
				return 1;
			else if ((left as PitcherRecord).order < (right as PitcherRecord).order)
				return -1;
			else
				return 0;
		}

		public static int CompareByTeam_Batter(IRecord left, IRecord right)
		{
			// Ascending by teamID for batter records, mirroring CompareByTeam_Pitcher but casting
			// to BatterRecord.
			if ((left as BatterRecord).teamID > (right as BatterRecord).teamID)
				return 1;
			else if ((left as BatterRecord).teamID < (right as BatterRecord).teamID)
				return -1;
			else
				return 0;
		}

		public static int CompareByGame_Batter(IRecord left, IRecord right)
		{
			// Descending by games for batters with no tiebreak.
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Game) < (right as BatterRecord).GetRecord(BatterRecord.Type.Game))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Game) > (right as BatterRecord).GetRecord(BatterRecord.Type.Game))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the Bat counter with no tiebreak.
		/// </summary>
		public static int CompareByBat(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Bat) < (right as BatterRecord).GetRecord(BatterRecord.Type.Bat))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Bat) > (right as BatterRecord).GetRecord(BatterRecord.Type.Bat))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the batter SacrificeHit counter with no tiebreak.
		/// </summary>
		public static int CompareBySacrificeHit_Batter(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.SacrificeHit) < (right as BatterRecord).GetRecord(BatterRecord.Type.SacrificeHit))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.SacrificeHit) > (right as BatterRecord).GetRecord(BatterRecord.Type.SacrificeHit))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by Hit1 with no tiebreak.
		/// </summary>
		public static int CompareByHit1(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit1) < (right as BatterRecord).GetRecord(BatterRecord.Type.Hit1))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit1) > (right as BatterRecord).GetRecord(BatterRecord.Type.Hit1))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by Hit2 with no tiebreak.
		/// </summary>
		public static int CompareByHit2(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit2) < (right as BatterRecord).GetRecord(BatterRecord.Type.Hit2))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit2) > (right as BatterRecord).GetRecord(BatterRecord.Type.Hit2))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by Hit3 with no tiebreak.
		/// </summary>
		public static int CompareByHit3(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit3) < (right as BatterRecord).GetRecord(BatterRecord.Type.Hit3))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Hit3) > (right as BatterRecord).GetRecord(BatterRecord.Type.Hit3))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by Homerun. Ties go to CompareBySLG, which then falls back to AB ascending,
		/// so the full chain is Homerun, then SLG, then fewer AB.
		/// </summary>
		public static int CompareByHomerun(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Homerun) < (right as BatterRecord).GetRecord(BatterRecord.Type.Homerun))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Homerun) > (right as BatterRecord).GetRecord(BatterRecord.Type.Homerun))
				return -1;
			else
				return CompareBySLG(left, right);
		}

		/// <summary>
		/// Descending by RBI.
		/// </summary>
		public static int CompareByRBI(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.RBI) < (right as BatterRecord).GetRecord(BatterRecord.Type.RBI))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.RBI) > (right as BatterRecord).GetRecord(BatterRecord.Type.RBI))
				return -1;
			else
			{
				// Equal RBI favors fewer AB. Both at 40 RBI with AB of 120 and 150 returns -1, so
				// the 120-AB batter lists first. This is opposite to CompareByAB's descending
				// order.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by Runs.
		/// </summary>
		public static int CompareByRuns(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Runs) < (right as BatterRecord).GetRecord(BatterRecord.Type.Runs))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Runs) > (right as BatterRecord).GetRecord(BatterRecord.Type.Runs))
				return -1;
			else
			{
				// Equal runs favor fewer AB, the same tiebreak as RBI.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by StrikeOut with no tiebreak.
		/// </summary>
		public static int CompareByStrikeOut(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.StrikeOut) < (right as BatterRecord).GetRecord(BatterRecord.Type.StrikeOut))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.StrikeOut) > (right as BatterRecord).GetRecord(BatterRecord.Type.StrikeOut))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the batter Balls counter.
		/// </summary>
		public static int CompareByBalls_Batter(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.Balls) < (right as BatterRecord).GetRecord(BatterRecord.Type.Balls))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.Balls) > (right as BatterRecord).GetRecord(BatterRecord.Type.Balls))
				return -1;
			else
			{
				// Equal Balls counts favor fewer AB.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by the batter BallD counter.
		/// </summary>
		public static int CompareByBallD_Batter(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.BallD) < (right as BatterRecord).GetRecord(BatterRecord.Type.BallD))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.BallD) > (right as BatterRecord).GetRecord(BatterRecord.Type.BallD))
				return -1;
			else
			{
				// Equal BallD counts favor fewer AB.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by StealTry with no tiebreak.
		/// </summary>
		public static int CompareByStealTry(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealTry) < (right as BatterRecord).GetRecord(BatterRecord.Type.StealTry))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealTry) > (right as BatterRecord).GetRecord(BatterRecord.Type.StealTry))
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by StealSuccess. The unbraced else below governs the whole following
		/// if/else-if chain.
		/// </summary>
		public static int CompareByStealSuccess(IRecord left, IRecord right)
		{
			// Equal successes favor fewer attempts. 20 steals each on 22 and 25 tries returns -1
			// for the 22-try runner, who lists first.
			if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealSuccess) < (right as BatterRecord).GetRecord(BatterRecord.Type.StealSuccess))
				return 1;
			else if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealSuccess) > (right as BatterRecord).GetRecord(BatterRecord.Type.StealSuccess))
				return -1;
			else
				if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealTry) > (right as BatterRecord).GetRecord(BatterRecord.Type.StealTry))
					return 1;
				else if ((left as BatterRecord).GetRecord(BatterRecord.Type.StealTry) < (right as BatterRecord).GetRecord(BatterRecord.Type.StealTry))
					return -1;
				else
					return 0;
		}

		/// <summary>
		/// Descending by AB, so more at-bats ranks higher here even though AB ranks fewer-first
		/// when used as a tiebreak elsewhere.
		/// </summary>
		public static int CompareByAB(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).AB < (right as BatterRecord).AB)
				return 1;
			else if ((left as BatterRecord).AB > (right as BatterRecord).AB)
				return -1;
			else
				return 0;
		}

		/// <summary>
		/// Descending by the HIT property.
		/// </summary>
		public static int CompareByHIT(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).HIT < (right as BatterRecord).HIT)
				return 1;
			else if ((left as BatterRecord).HIT > (right as BatterRecord).HIT)
				return -1;
			else
			{
				// Equal HIT favors fewer AB. 50 hits in 150 AB ranks ahead of 50 hits in 180 AB.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by AVG.
		/// </summary>
		public static int CompareByAVG(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).AVG < (right as BatterRecord).AVG)
				return 1;
			else if ((left as BatterRecord).AVG > (right as BatterRecord).AVG)
				return -1;
			else
			{
				// Equal AVG favors fewer AB. Two .300 hitters with 100 and 200 AB put the 100-AB
				// batter first.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by OBP, with ties split by fewer AB.
		/// </summary>
		public static int CompareByOBP(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).OBP < (right as BatterRecord).OBP)
				return 1;
			else if ((left as BatterRecord).OBP > (right as BatterRecord).OBP)
				return -1;
			else
			{
				// Fewer AB first when OBP matches.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by SLG. CompareByHomerun also calls this to settle equal home run counts.
		/// </summary>
		public static int CompareBySLG(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).SLG < (right as BatterRecord).SLG)
				return 1;
			else if ((left as BatterRecord).SLG > (right as BatterRecord).SLG)
				return -1;
			else
			{
				// Fewer AB first when SLG matches, which also ends the Homerun tie chain.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Descending by OPS, with ties split by fewer AB.
		/// </summary>
		public static int CompareByOPS(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).OPS < (right as BatterRecord).OPS)
				return 1;
			else if ((left as BatterRecord).OPS > (right as BatterRecord).OPS)
				return -1;
			else
			{
				// Fewer AB first when OPS matches.
				if ((left as BatterRecord).AB > (right as BatterRecord).AB)
					return 1;
				else if ((left as BatterRecord).AB < (right as BatterRecord).AB)
					return -1;
				else
					return 0;
			}
		}

		/// <summary>
		/// Ascending by lineup, then by order within the same lineup. Lineup 2 order 1 sorts before
		/// lineup 2 order 3.
		/// </summary>
		public static int CompareByLineupNo(IRecord left, IRecord right)
		{
			if ((left as BatterRecord).lineup > (right as BatterRecord).lineup)
				return 1;
			else if ((left as BatterRecord).lineup < (right as BatterRecord).lineup)
				return -1;
			else
			{
				// Within an equal lineup value, a lower order comes first. Both fields equal
				// return 0.
				if ((left as BatterRecord).order > (right as BatterRecord).order)
					return 1;
				else if ((left as BatterRecord).order < (right as BatterRecord).order)
					return -1;
				else
					return 0;
			}
		}

        static private IntegrationRecordManager integrationRecMgr { get { return Singleton<IntegrationRecordManager>.Inst; } }
        
        //타입에 맞춰서 기록 정렬
        public static List<IRecord> GetSortRecords(int mode, UnitEnum.PlayerRecord recType)
        {
            ModeRecordInfo recInfo = null;
            if (recInfo != null) { 
               
                List<IRecord> records = new List<IRecord>();

                // Each PlayerRecord case selects the matching comparer above. Any value with no
                // case, such as None, skips sorting and leaves the list in its existing order.
                switch (recType)
                {
                    //타자
                    case UnitEnum.PlayerRecord.B_Game: records.Sort(CompareByGame_Batter); break;
					case UnitEnum.PlayerRecord.B_Bat: records.Sort(CompareByBat); break;//타수
					case UnitEnum.PlayerRecord.B_SacrificeHit: records.Sort(CompareBySacrificeHit_Batter); break;//희생타
					case UnitEnum.PlayerRecord.B_Hit1: records.Sort(CompareByHit1); break;//단타
					case UnitEnum.PlayerRecord.B_Hit2: records.Sort(CompareByHit2); break;//2루타
					case UnitEnum.PlayerRecord.B_Hit3: records.Sort(CompareByHit3); break;//3루타
					case UnitEnum.PlayerRecord.B_Homerun: records.Sort(CompareByHomerun); break;//홈런
					case UnitEnum.PlayerRecord.B_RBI: records.Sort(CompareByRBI); break;//타점
					case UnitEnum.PlayerRecord.B_Runs: records.Sort(CompareByRuns); break;//득점
					case UnitEnum.PlayerRecord.B_StrikeOut: records.Sort(CompareByStrikeOut); break;//삼진
					case UnitEnum.PlayerRecord.B_Balls: records.Sort(CompareByBalls_Batter); break;//사구
					case UnitEnum.PlayerRecord.B_BallD: records.Sort(CompareByBallD_Batter); break;//볼넷
					case UnitEnum.PlayerRecord.B_StealTry: records.Sort(CompareByStealTry); break;//도루시도
					case UnitEnum.PlayerRecord.B_StealSuccess: records.Sort(CompareByStealSuccess); break;//도루성공

					case UnitEnum.PlayerRecord.B_AB: records.Sort(CompareByAB); break;
					case UnitEnum.PlayerRecord.B_HIT: records.Sort(CompareByHIT); break;
					case UnitEnum.PlayerRecord.B_AVG: records.Sort(CompareByAVG); break;
					case UnitEnum.PlayerRecord.B_OBP: records.Sort(CompareByOBP); break;
					case UnitEnum.PlayerRecord.B_SLG: records.Sort(CompareBySLG); break;
					case UnitEnum.PlayerRecord.B_OPS: records.Sort(CompareByOPS); break;
  
					//투수
					case UnitEnum.PlayerRecord.P_Game: records.Sort(CompareByGame_Pitcher); break;//경기
					case UnitEnum.PlayerRecord.P_Outs: records.Sort(CompareByOuts); break;
					case UnitEnum.PlayerRecord.P_Win: records.Sort(CompareByWin); break;//승리
					case UnitEnum.PlayerRecord.P_Lose: records.Sort(CompareByLose); break;//패
					case UnitEnum.PlayerRecord.P_Save: records.Sort(CompareBySave); break;//세이브
					case UnitEnum.PlayerRecord.P_OpponentBat: records.Sort(CompareByOpponentBat); break;//상대타자
					case UnitEnum.PlayerRecord.P_SacrificeHit: records.Sort(CompareBySacrificeHit_Pitcher); break;//희생타
					case UnitEnum.PlayerRecord.P_PHit: records.Sort(CompareByPHit); break;//피안타
					case UnitEnum.PlayerRecord.P_PHomerun: records.Sort(CompareByPHomerun); break;//피홈런
					case UnitEnum.PlayerRecord.P_PRuns: records.Sort(CompareByPRuns); break;//실점
					case UnitEnum.PlayerRecord.P_PStrikeOut: records.Sort(CompareByPStrikeOut); break;//탈삼진
					case UnitEnum.PlayerRecord.P_Balls: records.Sort(CompareByBalls_Pitcher); break;//사구
					case UnitEnum.PlayerRecord.P_BallD: records.Sort(CompareByBallD_Pitcher); break;//볼넷
					case UnitEnum.PlayerRecord.P_QS: records.Sort(CompareByQS); break;//QS
					case UnitEnum.PlayerRecord.P_CG: records.Sort(CompareByCG); break;//완투
					case UnitEnum.PlayerRecord.P_SHO: records.Sort(CompareBySHO); break;//완봉
					case UnitEnum.PlayerRecord.P_Inning: records.Sort(CompareByInning); break;//이닝
					case UnitEnum.PlayerRecord.P_BSD: records.Sort(CompareByBSD); break;
					case UnitEnum.PlayerRecord.P_ERA: records.Sort(CompareByERA); break;
					case UnitEnum.PlayerRecord.P_OBA: records.Sort(CompareByOBA); break;
					case UnitEnum.PlayerRecord.P_WHIP: records.Sort(CompareByWHIP); break;
					case UnitEnum.PlayerRecord.P_Hold: records.Sort(CompareByHold); break;//Hold
				}

				return records;
            }
            return null;
		}
		private static bool IsValidBatterRecord(UnitEnum.PlayerRecord type, IRecord record)
		{
			// refCount takes games played from whichever record kind this is. A recordType that is
			// neither Batter nor Pitcher leaves it at 0, so the method returns false.
			int refCount = 0;
			switch (record.recordType)
			{
				case RecordType.Batter: refCount = (record as BatterRecord).GetRecord(BatterRecord.Type.Game); break;
				case RecordType.Pitcher: refCount = (record as PitcherRecord).GetRecord(PitcherRecord.Type.Game); break;
			}
			//경기에 출장하지 않은 타자는 기록을 가지지 못함
			if (0 < refCount)
			{
				// With at least one game, a record qualifies only when the counter checked for the
				// requested type is positive. B_Game and P_Game accept any record that reached
				// this point, and AVG, OBP, SLG and OPS all require at least one Bat.
				switch (type)
				{
					case UnitEnum.PlayerRecord.B_Game: return true;
					// Each case casts to the class matching its prefix. Asking a B_ type of a
					// pitcher record gives null from "as" and throws when its counter is read.
					case UnitEnum.PlayerRecord.B_Bat: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Bat);
					case UnitEnum.PlayerRecord.B_SacrificeHit: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.SacrificeHit);
					case UnitEnum.PlayerRecord.B_Hit1: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Hit1);
					case UnitEnum.PlayerRecord.B_Hit2: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Hit2);
					case UnitEnum.PlayerRecord.B_Hit3: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Hit3);
					case UnitEnum.PlayerRecord.B_Homerun: return 0 <(record as BatterRecord).GetRecord(BatterRecord.Type.Homerun);
					case UnitEnum.PlayerRecord.B_RBI: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.RBI);
					case UnitEnum.PlayerRecord.B_Runs: return 0 <( record as BatterRecord).GetRecord(BatterRecord.Type.Runs);
					case UnitEnum.PlayerRecord.B_StrikeOut: return 0 <(record as BatterRecord).GetRecord(BatterRecord.Type.StrikeOut);
					case UnitEnum.PlayerRecord.B_Balls: return 0 <(record as BatterRecord).GetRecord(BatterRecord.Type.Balls);
					case UnitEnum.PlayerRecord.B_BallD: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.BallD);
					case UnitEnum.PlayerRecord.B_StealTry: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.StealTry);
					case UnitEnum.PlayerRecord.B_StealSuccess: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.StealSuccess);

					case UnitEnum.PlayerRecord.B_AB: return 0 < (record as BatterRecord).AB;
					case UnitEnum.PlayerRecord.B_HIT: return 0 < (record as BatterRecord).HIT;
					case UnitEnum.PlayerRecord.B_AVG: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Bat);
					case UnitEnum.PlayerRecord.B_OBP: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Bat);
					case UnitEnum.PlayerRecord.B_SLG: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Bat);
					case UnitEnum.PlayerRecord.B_OPS: return 0 < (record as BatterRecord).GetRecord(BatterRecord.Type.Bat);

					//투수
					case UnitEnum.PlayerRecord.P_Game: return true;
					case UnitEnum.PlayerRecord.P_Outs: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_Win: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Win);
					case UnitEnum.PlayerRecord.P_Lose: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Lose);
					case UnitEnum.PlayerRecord.P_Hold: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Hold);
					case UnitEnum.PlayerRecord.P_Save: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Save);
					case UnitEnum.PlayerRecord.P_OpponentBat: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.OpponentBat);
					case UnitEnum.PlayerRecord.P_SacrificeHit: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_PHit: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_PHomerun: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_PRuns: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_PStrikeOut: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_Balls: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_BallD: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_QS: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.QS);
					case UnitEnum.PlayerRecord.P_CG: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.CG);
					case UnitEnum.PlayerRecord.P_SHO: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.SHO);
					case UnitEnum.PlayerRecord.P_Inning: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_BSD: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_ERA: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_OBA: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
					case UnitEnum.PlayerRecord.P_WHIP: return 0 < (record as PitcherRecord).GetRecord(PitcherRecord.Type.Outs);
				}
			}
			// Reached when no games were played or the requested type has no case.
			return false;
		}

        /// <summary>
        /// Casts the index directly to MainPitcherRankingType. C# permits any int in this cast, so
        /// an out-of-range index falls to the default branch and yields None.
        /// </summary>
        public static UnitEnum.PlayerRecord TranslatePitcherRankRecordType(int typeIdx) { return TranslatePitcherRankRecordType((MainPitcherRankingType)typeIdx); }
        public static UnitEnum.PlayerRecord TranslatePitcherRankRecordType(MainPitcherRankingType type)
        {
            // Five ranking entries map to record types: ERA, Win, Hold, Save and PStrikeOut. Every
            // other value becomes None, which has no case in GetSortRecords' switch.
            switch (type)
            {
                case MainPitcherRankingType.P_ERA: return UnitEnum.PlayerRecord.P_ERA;
                case MainPitcherRankingType.P_Win: return UnitEnum.PlayerRecord.P_Win;
                case MainPitcherRankingType.P_Hold: return UnitEnum.PlayerRecord.P_Hold;
                case MainPitcherRankingType.P_Save: return UnitEnum.PlayerRecord.P_Save;
                case MainPitcherRankingType.P_PStrikeOut: return UnitEnum.PlayerRecord.P_PStrikeOut;
                default: return UnitEnum.PlayerRecord.None;
            }
        }

        /// <summary>
        /// Same direct int-to-enum cast as the pitcher overload, so an undefined index reaches the
        /// default branch and returns None.
        /// </summary>
        public static UnitEnum.PlayerRecord TranslateBatterRankRecordType(int typeIdx) { return TranslateBatterRankRecordType((MainBatterRankingType)typeIdx); }
        public static UnitEnum.PlayerRecord TranslateBatterRankRecordType(MainBatterRankingType type)
        {
            // AVG, HIT, Homerun, StealSuccess and RBI map to record types of the same name.
            // Unlisted values return None, and PlayerRecord.None has no case in GetSortRecords'
            // switch.
            switch(type)
            {
                case MainBatterRankingType.B_AVG: return UnitEnum.PlayerRecord.B_AVG;
                case MainBatterRankingType.B_HIT: return UnitEnum.PlayerRecord.B_HIT;
                case MainBatterRankingType.B_Homerun: return UnitEnum.PlayerRecord.B_Homerun;
                case MainBatterRankingType.B_StealSuccess: return UnitEnum.PlayerRecord.B_StealSuccess;
                case MainBatterRankingType.B_RBI: return UnitEnum.PlayerRecord.B_RBI;
                case MainBatterRankingType.B_Max: return UnitEnum.PlayerRecord.B_Runs;
                default: return UnitEnum.PlayerRecord.None;
            }
        }
    }
}
