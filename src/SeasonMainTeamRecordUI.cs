/*
 * Fills a season team-record panel from a SeasonManager through two separate entry points. Apply
 * writes a round title, the regular record and the team's best record with dates, then relays out
 * the grid. Applyx writes a round title into another label, then the regular and the total record.
 * Init has to run first, because only SetDefaultUI writes the row captions; the apply methods
 * write values alone. Every value array is addressed by fixed indexes 0 to 14 in one shared row
 * order: games, win rate, wins, losses, draws, runs per game, average, hits, home runs, steals,
 * ERA, OBA, WHIP, strikeouts, BSD.
 */
using System;
using UnityEngine;

	public class SeasonMainTeamRecordUI : UIBase
	{
		/// <summary>
		/// Only Apply relays these out; Applyx changes labels without repositioning the grid.
		/// </summary>
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private UIGrid grid;

		[SerializeField]
		private UILabel label_RegularTitle;
		[SerializeField]
		private UILabel label_BestTitle;
		[SerializeField]
		private UILabel label_BestDateTimeTitle;

		[SerializeField]
		private UILabel label_RegularRecordTitle;
		[SerializeField]
		private UILabel label_RegularSeasonRoundNum;
		[SerializeField]
		private UILabel label_TotalRecordTitle;

		/// <summary>
		/// The caption arrays are written once in SetDefaultUI. The value arrays are rewritten on
		/// every apply and must hold at least fifteen labels.
		/// </summary>
		[SerializeField]
		private UILabel[] Label_RegularRecordArray;
		[SerializeField]
		private UILabel[] Label_RegularValueArray;
		[SerializeField]
		private UILabel[] label_BestValueArray;
		[SerializeField]
		private UILabel[] label_BestDateTimeArray;

		[SerializeField]
		private UILabel[] Label_TotalRecordArray;
		[SerializeField]
		private UILabel[] Label_TotalValueArray;
			
		/// <summary>
		/// The round title is written before the team check, so a null userTeam still updates the
		/// title and leaves every value label as it was.
		/// </summary>
		public void Apply(SeasonManager seasonMgr)
		{
			SetRoundNumber(seasonMgr.seriesType, seasonMgr.roundNumber);

			var team = seasonMgr.userTeam;
			if (team == null)
				return;

			SetRegularRecord(team);
			SetBestRecord(team);
			SetBestDateTime(team);

			// Runs after all labels are written, so the grid lays out their final contents; the
			// scroll view is then moved back to its start.
			grid.Reposition();
			scrollView.ResetPosition();
		}

		/// <summary>
		/// Best-record rates come back from GetRecord as integers scaled by 1000. For example, a
		/// stored win rate of 625 becomes 0.625 and prints as "0.625", and a stored PRuns of 3456
		/// prints as "3.46".
		/// </summary>
		private void SetBestRecord(Season.Team team)
		{
			// Without a best record, these labels keep whatever an earlier call wrote.
			if (team.bestRecord == null)
				return;

			SeasonTeamBestRocrd record = team.bestRecord;
			var gameCount = record.gameCount;

			UIUtil.SetLabel(label_BestValueArray[0], Manage.Utility.GetMoneyText(gameCount, false), null);
			UIUtil.SetLabel(
				label_BestValueArray[1],(record.GetRecord(BestRecordType.WinRate) / 1000.0f).ToString("0.000"), null);
			UIUtil.SetLabel(label_BestValueArray[2], Manage.Utility.GetMoneyText(record.winCount, false), null);
			UIUtil.SetLabel(label_BestValueArray[3], Manage.Utility.GetMoneyText(record.loseCount, false), null);
			UIUtil.SetLabel(label_BestValueArray[4], Manage.Utility.GetMoneyText(record.drawCount, false), null);

			// Runs per game divides total runs by the best record's own game count. For example,
			// 45 runs over 10 games gives "4.50".
			var runs = record.GetRecord(BestRecordType.Runs);
			UIUtil.SetLabel(label_BestValueArray[5], GetAvgString(runs, record.gameCount), null);
			UIUtil.SetLabel(
				label_BestValueArray[6], (record.GetRecord(BestRecordType.HitRate) / 1000.0f).ToString("0.000"), null);
			UIUtil.SetLabel(
				label_BestValueArray[7], Manage.Utility.GetMoneyText(record.GetRecord(BestRecordType.Hit), false), null);
			UIUtil.SetLabel(
				label_BestValueArray[8], Manage.Utility.GetMoneyText(record.GetRecord(BestRecordType.Homerun), false),
				null);
			UIUtil.SetLabel(
				label_BestValueArray[9], Manage.Utility.GetMoneyText(record.GetRecord(BestRecordType.Steal), false),
				null);
			UIUtil.SetLabel(label_BestValueArray[10],
				(record.GetRecord(BestRecordType.PRuns) / 1000.0f).ToString("0.00"), null);
			UIUtil.SetLabel(label_BestValueArray[11],
				(record.GetRecord(BestRecordType.PHitRate) / 1000.0f).ToString("0.000"), null);
			UIUtil.SetLabel(
				label_BestValueArray[12], (record.GetRecord(BestRecordType.WHIP) / 1000.0f).ToString("0.00"), null);
			UIUtil.SetLabel(
				label_BestValueArray[13], Manage.Utility.GetMoneyText(record.GetRecord(BestRecordType.PStrikeOut), false),
				null);
			UIUtil.SetLabel(
				label_BestValueArray[14], Manage.Utility.GetMoneyText(record.GetRecord(BestRecordType.BST), false), null);
		}

		/// <summary>
		/// Each call writes the next slot of label_BestDateTimeArray, because i is post-incremented
		/// from 0 to 14. Moving a line therefore moves its date to a different row.
		/// </summary>
		private void SetBestDateTime(Season.Team team)
		{
			if (team.bestRecord == null)
				return;

			SeasonTeamBestRocrd record = team.bestRecord;
			int i = 0;
			SetDateTime(i++, BestRecordType.Win, record);
			SetDateTime(i++, BestRecordType.WinRate, record);
			SetDateTime(i++, BestRecordType.Win, record);
			SetDateTime(i++, BestRecordType.Lose, record);
			SetDateTime(i++, BestRecordType.Draw, record);
			SetDateTime(i++, BestRecordType.Runs, record);
			SetDateTime(i++, BestRecordType.HitRate, record);
			SetDateTime(i++, BestRecordType.Hit, record);
			SetDateTime(i++, BestRecordType.Homerun, record);
			SetDateTime(i++, BestRecordType.Steal, record);
			SetDateTime(i++, BestRecordType.PRuns, record);
			SetDateTime(i++, BestRecordType.PHitRate, record);
			SetDateTime(i++, BestRecordType.WHIP, record);
			SetDateTime(i++, BestRecordType.PStrikeOut, record);
			SetDateTime(i++, BestRecordType.BST, record);
		}

		/// <summary>
		/// Shows one fixed string when no date is stored for the type, and otherwise a formatted
		/// year, month and day.
		/// </summary>
		private void SetDateTime(int index, BestRecordType type, SeasonTeamBestRocrd best)
		{
			if (!best.IsDateTime(type))
			{
				UIUtil.SetLabel(label_BestDateTimeArray[index], Manage.Utility.GetString(940040), null);
			}
			else
			{
				DateTime dateTime = best.GetDateTime(type);
				// Keeps the last two digits of the year as an int, so a leading zero is dropped
				// (05 is passed as 5) unless the format string pads it.
				int year = dateTime.Year%100;
				int month = dateTime.Month;
				int day = dateTime.Day;
				UIUtil.SetLabel(label_BestDateTimeArray[index], Manage.Utility.GetStringFormat(940034, year, month, day),
				                null);
			}
		}

		/// <summary>
		/// Regular-season series, those ordered before PostSeason_C, show roundNum - 1 in the
		/// title. Playoffs show a fixed string. With the default roundNum of 0 the title shows -1.
		/// </summary>
		private void SetRoundNumber(SeasonSeries type, int roundNum = 0)
		{
			var label = string.Empty;
			if (type < SeasonSeries.PostSeason_C)
				label = Manage.Utility.GetStringFormat(940031, roundNum - 1);
			else
				label = Manage.Utility.GetString(940033);

			UIUtil.SetLabel(label_RegularTitle, label, null);
			// These two titles are the same for every series type and are rewritten on each call.
			UIUtil.SetLabel(label_BestTitle, 940032, null);
			UIUtil.SetLabel(label_BestDateTimeTitle, 940035, null);
		}

		/// <summary>
		/// base.Init runs before the captions are written, and the color is applied to every
		/// best-value label after that.
		/// </summary>
		public override void Init()
		{
			base.Init();
			SetDefaultUI();

			foreach (var i in label_BestValueArray)
			{
				UIUtil.SetColor(i, ContentsColorTBL.GetColor(8));
			}
		}

		public override void Clear()
		{
			base.Clear();
		}

		private void SetDefaultUI()
		{
			UIUtil.SetLabel(label_RegularRecordTitle, 911074, null);
			UIUtil.SetLabel(label_TotalRecordTitle, 911075, null);

			// Both caption arrays get identical string IDs in the same order, so the regular and
			// total columns label the same rows.
			UIUtil.SetLabel(Label_RegularRecordArray[0], 900146, null);
			UIUtil.SetLabel(Label_RegularRecordArray[1], 900156, null);
			UIUtil.SetLabel(Label_RegularRecordArray[2], 900153, null);
			UIUtil.SetLabel(Label_RegularRecordArray[3], 900154, null);
			UIUtil.SetLabel(Label_RegularRecordArray[4], 900155, null);
			UIUtil.SetLabel(Label_RegularRecordArray[5], 911071, null);
			UIUtil.SetLabel(Label_RegularRecordArray[6], 900115, null);
			UIUtil.SetLabel(Label_RegularRecordArray[7], 900114, null);
			UIUtil.SetLabel(Label_RegularRecordArray[8], 900106, null);
			UIUtil.SetLabel(Label_RegularRecordArray[9], 900112, null);
			UIUtil.SetLabel(Label_RegularRecordArray[10], 900143, null);
			UIUtil.SetLabel(Label_RegularRecordArray[11], 900136, null);
			UIUtil.SetLabel(Label_RegularRecordArray[12], 900137, null);
			UIUtil.SetLabel(Label_RegularRecordArray[13], 900129, null);
			UIUtil.SetLabel(Label_RegularRecordArray[14], 900134, null);

			UIUtil.SetLabel(Label_TotalRecordArray[0], 900146, null);
			UIUtil.SetLabel(Label_TotalRecordArray[1], 900156, null);
			UIUtil.SetLabel(Label_TotalRecordArray[2], 900153, null);
			UIUtil.SetLabel(Label_TotalRecordArray[3], 900154, null);
			UIUtil.SetLabel(Label_TotalRecordArray[4], 900155, null);
			UIUtil.SetLabel(Label_TotalRecordArray[5], 911071, null);
			UIUtil.SetLabel(Label_TotalRecordArray[6], 900115, null);
			UIUtil.SetLabel(Label_TotalRecordArray[7], 900114, null);
			UIUtil.SetLabel(Label_TotalRecordArray[8], 900106, null);
			UIUtil.SetLabel(Label_TotalRecordArray[9], 900112, null);
			UIUtil.SetLabel(Label_TotalRecordArray[10], 900143, null);
			UIUtil.SetLabel(Label_TotalRecordArray[11], 900136, null);
			UIUtil.SetLabel(Label_TotalRecordArray[12], 900137, null);
			UIUtil.SetLabel(Label_TotalRecordArray[13], 900129, null);
			UIUtil.SetLabel(Label_TotalRecordArray[14], 900134, null);

			// Under CYVERA the draw row (index 4) is hidden. The matching value labels are hidden
			// again in SetRegularRecord and SetTotalRecord.
			if (Config.isCYVERA)
			{
				UIUtil.SetActive(Label_RegularRecordArray[4], false);
				UIUtil.SetActive(Label_TotalRecordArray[4], false);
			}
		}

		/// <summary>
		/// Unlike Apply, this writes no best record or dates and does not reposition the grid.
		/// </summary>
		public void Applyx(SeasonManager seasonMgr)
		{
			SetRoundNumerTitle(seasonMgr.seriesType, seasonMgr.roundNumber);

			var team = seasonMgr.userTeam;
			if (team == null)
				return;

			SetRegularRecord(team);
			SetTotalRecord(team);
		}

		/// <summary>
		/// Uses the same rule as SetRoundNumber, with roundNum - 1 for series ordered before
		/// PostSeason_C, but with different string IDs and a different target label.
		/// </summary>
		private void SetRoundNumerTitle(SeasonSeries type, int roundNum = 0)
		{
			var label = string.Empty;
			if (type < SeasonSeries.PostSeason_C)
				label = Manage.Utility.GetStringFormat(911073, roundNum - 1);
			else
				label = Manage.Utility.GetString(911044);

			UIUtil.SetLabel(label_RegularSeasonRoundNum, label, null);
		}

		private void SetRegularRecord(Season.Team team)
		{
			// ApplyTeamRecord runs on every entry before totalRecord is read. If totalRecord is
			// still null afterwards, no value label is written.
			team.recordInfo.ApplyTeamRecord();
			if (team.recordInfo.totalRecord == null)
				return;

			BatterRecord b = team.recordInfo.totalRecord.batterRecords;
			PitcherRecord p = team.recordInfo.totalRecord.pitcherRecords;

			// Game counts and the win rate come from rankInfo, while batting and pitching figures
			// come from recordInfo.totalRecord. rankInfo.winRate is already a fraction, so it is
			// formatted directly, without the divide by 1000 used for best records.
			UIUtil.SetLabel(Label_RegularValueArray[0], Manage.Utility.GetMoneyText(team.rankInfo.gameCount, false), null);
			UIUtil.SetLabel(Label_RegularValueArray[1], team.rankInfo.winRate.ToString("0.000"), null);
			UIUtil.SetLabel(Label_RegularValueArray[2], Manage.Utility.GetMoneyText(team.rankInfo.winCount, false), null);
			UIUtil.SetLabel(Label_RegularValueArray[3], Manage.Utility.GetMoneyText(team.rankInfo.loseCount, false), null);
			UIUtil.SetLabel(Label_RegularValueArray[4], Manage.Utility.GetMoneyText(team.rankInfo.drawCount, false), null);
			var runs = b.GetRecord(BatterRecord.Type.Runs);
			UIUtil.SetLabel(Label_RegularValueArray[5], GetAvgString(runs, team.rankInfo.gameCount), null);
			UIUtil.SetLabel(Label_RegularValueArray[6], b.AVG.ToString("0.000"), null);
			UIUtil.SetLabel(Label_RegularValueArray[7], Manage.Utility.GetMoneyText(b.HIT, false), null);
			UIUtil.SetLabel(Label_RegularValueArray[8], Manage.Utility.GetMoneyText(b.GetRecord(BatterRecord.Type.Homerun), false), null);
			UIUtil.SetLabel(Label_RegularValueArray[9], Manage.Utility.GetMoneyText(b.GetRecord(BatterRecord.Type.StealSuccess), false), null);
			UIUtil.SetLabel(Label_RegularValueArray[10], p.ERA.ToString("0.00"), null);
			UIUtil.SetLabel(Label_RegularValueArray[11], p.OBA.ToString("0.000"), null);
			UIUtil.SetLabel(Label_RegularValueArray[12], p.WHIP.ToString("0.00"), null);
			UIUtil.SetLabel(Label_RegularValueArray[13], Manage.Utility.GetMoneyText(p.GetRecord(PitcherRecord.Type.PStrikeOut), false), null);
			UIUtil.SetLabel(Label_RegularValueArray[14], Manage.Utility.GetMoneyText(p.BSD, false), null);


			// The draw value label is hidden again on every call to match the hidden caption row.
			if (Config.isCYVERA)
			{
				UIUtil.SetActive(Label_RegularValueArray[4], false);
			}
		}

		/// <summary>
		/// Reads team.totalResult and team.totalRecord, not recordInfo. Counts here are printed
		/// with plain ToString instead of GetMoneyText.
		/// </summary>
		private void SetTotalRecord(Season.Team team)
		{
			if (team.totalRecord == null)
				return;

			BatterRecord b = team.totalRecord.batterRecords;
			PitcherRecord p = team.totalRecord.pitcherRecords;

			// Win rate divides by rateCount and is guarded on it, so games that were all draws
			// give a rate of 0.
			int totalCount = team.totalResult.gameCount;
			// For example, 6 wins with a rateCount of 8 gives 0.75, which prints as "0.750".
			float winRate = (team.totalResult.rateCount > 0) ? ((float)team.totalResult.winCount) / (team.totalResult.rateCount) : 0.0f;
			UIUtil.SetLabel(Label_TotalValueArray[0], totalCount.ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[1], winRate.ToString("0.000"), null);
			UIUtil.SetLabel(Label_TotalValueArray[2], team.totalResult.winCount.ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[3], team.totalResult.loseCount.ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[4], team.totalResult.drawCount.ToString(), null);
			var runs = b.GetRecord(BatterRecord.Type.Runs);
			// Runs per game here is averaged over totalResult.gameCount and falls back to "0.00"
			// when that is zero.
			UIUtil.SetLabel(Label_TotalValueArray[5], GetAvgString(runs, team.totalResult.gameCount), null);
			UIUtil.SetLabel(Label_TotalValueArray[6], b.AVG.ToString("0.000"), null);
			UIUtil.SetLabel(Label_TotalValueArray[7], b.HIT.ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[8], b.GetRecord(BatterRecord.Type.Homerun).ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[9], b.GetRecord(BatterRecord.Type.StealSuccess).ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[10], p.ERA.ToString("0.00"), null);
			UIUtil.SetLabel(Label_TotalValueArray[11], p.OBA.ToString("0.000"), null);
			UIUtil.SetLabel(Label_TotalValueArray[12], p.WHIP.ToString("0.00"), null);
			UIUtil.SetLabel(Label_TotalValueArray[13], p.GetRecord(PitcherRecord.Type.PStrikeOut).ToString(), null);
			UIUtil.SetLabel(Label_TotalValueArray[14], p.BSD.ToString(), null);
			if (Config.isCYVERA)
			{
				UIUtil.SetActive(Label_TotalValueArray[4], false);
			}
		}

		/// <summary>
		/// Shared by all three record setters for runs per game. A count of zero or less returns
		/// "0.00" instead of dividing, which avoids the Infinity or NaN that float division would
		/// print. For example, 45 over 10 gives "4.50".
		/// </summary>
		private string GetAvgString(int value, int count)
		{
			if (count <= 0)
			{
				return "0.00";
			}

			return (((float) value/(float) count).ToString("0.00"));
		}
	}
