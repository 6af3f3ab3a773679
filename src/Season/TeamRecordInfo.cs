using System;
using UnityEngine;

namespace Season
{
	/// <summary> 타 구단 기록 </summary>
	[Serializable]
	public class OtherRecord
	{
		public OtherRecord()
		{ }

		/// <summary> 승리수 </summary>
		public int winCount { get; set; }

		/// <summary> 패배수 </summary>
		public int loseCount { get; set; }

		/// <summary> 무승부수 </summary>
		public int drawCount { get; set; }

		/// <summary> 전체 경기수 </summary>
		public int gameCount { get { return winCount + loseCount + drawCount; } }
		
		/// <summary> 승률 계산을 위해 필요한 경기수 </summary>
		public int rateCount { get { return winCount + loseCount; } }

		/// <summary> 초기화 </summary>
		public void Reset(int win, int lose, int draw)
		{
			winCount = win;
			loseCount = lose;
			drawCount = draw;
		}
		/// <summary> 결과 적용 </summary>
		public void Result(int deltaScore)
		{
			if (deltaScore > 0)
				winCount++;
			else if (deltaScore < 0)
				loseCount++;
			else
				drawCount++;
		}
	}

	/// <summary> 팀 기록 정보 </summary>
	[Serializable]
	public class TeamRecordInfo : TeamRecord
	{
		#region Constructor

		/// <summary>
		/// Both record ids are the team id, and the running total is built only when asked for.
		/// </summary>
		public TeamRecordInfo(int tID, bool isUser, bool isBuildTotalRecord) : base(tID, tID, isUser)
		{
			otherRecord = new OtherRecord();
			this.totalRecord = null;
			if (isBuildTotalRecord)
				this.totalRecord = new TeamTotalRecord(tID, tID);
		}

		#endregion

		#region Properties

		/// <summary> 타 구단에 대한 승패 기록 </summary>
		public OtherRecord otherRecord { get; private set; }

		/// <summary> 팀 타자, 투수 기록 누적 </summary>
		public TeamTotalRecord totalRecord { get; private set; }

		#endregion

		#region Extern Funtions

		/// <summary> 타 구단 기록 적용 </summary>
		public void ApplyOtherRecord(int win, int lose, int draw)
		{
			otherRecord.Reset(win, lose, draw);
		}

		/// <summary> 타 구단 결과 적용 </summary>
		public void ApplyOtherResult(int userTeamScore, int aiTeamScore)
		{
			// Positive difference counts as a win for the user team, negative as a loss, zero as a
			// draw.
			otherRecord.Result(userTeamScore - aiTeamScore);
		}

		/// <summary> 팀 시즌 기록에 누적하기 </summary>
		public void ApplyGameRecord(TeamRecord record, bool isUserTeam)
		{
			// 타자
			foreach (BatterRecord batter in record.batterRecords)
			{
				// Totals take every batter, including ones skipped below for the user team.
				if (totalRecord != null)
					totalRecord.Add(batter);

				BatterRecord batterRecord = batter;
				if (isUserTeam)
				{
					var card = CardManager.Inst.FindCard(batterRecord.uID);
					// For the user team a record is kept only if its card still exists and holds
					// the same player; otherwise it is dropped from this record but stays in the
					// totals above.
					if (null == card || card.playerID != batterRecord.subID)
						continue;

					if (card.playerEnchant != batterRecord.enchant)
					{
						// Copied before changing enchant and break value, so the game record
						// passed in stays as it was.
						batterRecord = batterRecord.Clone();
						batterRecord.SetBaseInfo(card.playerEnchant, batterRecord.position, card.breakValue);
					}
				}
				this.AddBatterRecord(batterRecord);
			}

			// 투수
			foreach (PitcherRecord pitcher in record.pitcherRecords)
			{
				if (totalRecord != null)
					totalRecord.Add(pitcher);

				PitcherRecord pitcherRecord = pitcher;
				if (isUserTeam)
				{
					var card = CardManager.Inst.FindCard(pitcherRecord.uID);
					if (null == card || card.playerID != pitcherRecord.subID)
						continue;

					if (card.playerEnchant != pitcherRecord.enchant)
					{
						pitcherRecord = pitcherRecord.Clone();
						pitcherRecord.SetBaseInfo(card.playerEnchant, pitcherRecord.position, card.breakValue);
					}
				}
				this.AddPitcherRecord(pitcherRecord);
			}

			// 연속
			if (record.streakRecords != null)
			{
				foreach (var other in record.streakRecords)
					this.CopyStreakRecord(other, true);
			}
		}

		/// <summary> 팀 시즌 기록 적용하기 </summary>
		public void ApplyTeamRecord()
		{
			// NOTE: 과거 버전에서는 팀 기록을 저장하지 않아서 계산해서 보여줌.
			if (totalRecord == null)
			{
				// Built from the records already stored here, and only when no total exists, so an
				// existing total is never rebuilt.
				totalRecord = new TeamTotalRecord(teamID, teamID);

				foreach (var item in batterRecords)
				{
					totalRecord.Add(item);
				}

				foreach (var item in pitcherRecords)
				{
					totalRecord.Add(item);
				}
			}
		}

		#endregion
	}
}
