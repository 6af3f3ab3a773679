using System;

namespace Season
{
	/// <summary> 팀 순위 정보 </summary>
	[Serializable]
	public class TeamRankInfo
	{
		#region Constructor

		public TeamRankInfo(int tID, int sID, int league, int division)
		{
			teamID = tID;
			sortID = sID;
			this.league = league;
			this.division = division;
			// A new team starts ranked first, with no record, until a ranking pass runs.
			ranking = 1;
		}

		#endregion

		#region Properties

		/// <summary> 팀 ID </summary>
		public int teamID { get; private set; }

		/// <summary>
		/// 정렬사용
		/// 
		/// ※ 편하게 사용하시면 되는 번호입니다.
		///  - 포스트시즌에는 포스트시즌에 진입한 팀번호를 입력하면 됩니다.
		/// </summary>
		public int sortID { get; private set; }

		/// <summary> 소속 리그 </summary>
		public int league { get; private set; }

		/// <summary> 소속 디비전 </summary>
		public int division { get; private set; }

		/// <summary> 승리수 </summary>
		public int winCount { get; private set; }

		/// <summary> 패배수 </summary>
		public int loseCount { get; private set; }

		/// <summary> 무승부수 </summary>
		public int drawCount { get; private set; }

		/// <summary> 연승수 </summary>
		public int winContinue { get; private set; }

		/// <summary> 승률 </summary>
		public float winRate { get; private set; }

		/// <summary> 순위 </summary>
		public int ranking { get; private set; }

		/// <summary> 이전 순위 </summary>
		public int prevRanking { get; private set; }

		/// <summary> 1위와의 승차 </summary>
		public float gameBehind { get; private set; }

		/// <summary> 게임수 </summary>
		public int gameCount { get { return winCount + loseCount + drawCount; } }

		/// <summary> 승률 계산을 위해 필요한 경기수 </summary>
		public int rateCount { get { return winCount + loseCount; } }

		#endregion

		#region Extern Functions

		/// <summary> 복제 </summary>
		public TeamRankInfo Clone()
		{
			// The copy reads the live values at this moment; changes afterwards to either object
			// do not carry over.
			return new TeamRankInfo(teamID, sortID, league, division)
			{
				winCount = this.winCount,
				loseCount = this.loseCount,
				drawCount = this.drawCount,
				winContinue = this.winContinue,
				winRate = this.winRate,
				ranking = this.ranking,
				prevRanking = this.prevRanking,
				gameBehind = this.gameBehind
			};
		}

		/// <summary> 팀 전적 적용 </summary>
		public void ApplyTeamRecord(int win, int lose, int draw, int successive)
		{
			this.winCount = win;
			this.loseCount = lose;
			this.drawCount = draw;
			this.winContinue = successive;
			// Draws are left out of the rate; 6 wins, 4 losses and 2 draws gives 6/10 = 0.6. With
			// no decisions the rate is 0.
			this.winRate = this.rateCount > 0 ? (float)winCount / (float)this.rateCount : 0f;
		}
		/// <summary> 팀 전적 적용 </summary>
		public void ApplyGameResult(int deltaScore)
		{
			if (deltaScore > 0)
			{
				// A win after a losing streak restarts the count from zero, so the result is +1
				// rather than an extension of a negative run.
				if (winContinue < 0)
					winContinue = 0;

				this.winCount++;
				this.winContinue++;
			}
			else if (deltaScore < 0)
			{
				// winContinue is signed: positive for a winning streak, negative for a losing
				// streak; 3 wins then a loss gives -1.
				if (winContinue > 0)
					winContinue = 0;

				this.loseCount++;
				this.winContinue--;
			}
			else
			{
				this.drawCount++;
				// A draw breaks either streak.
				this.winContinue = 0;
			}

			this.winRate = this.rateCount > 0 ? (float)winCount / (float)this.rateCount : 0f;
		}

		/// <summary> 이전 랭킹 적용 </summary>
		public void ApplyPrevRanking(int rank)
		{
			this.prevRanking = rank;
		}
		/// <summary> 팀 랭킹 적용 </summary>
		public void ApplyTeamRanking(int rank)
		{
			this.ranking = rank;
		}

		/// <summary> 팀 랭킹 적용 </summary>
		public void ApplyTeamRanking(int rank, float gBehind)
		{
			this.ranking = rank;
			this.gameBehind = gBehind;
		}

		/// <summary> 팀 랭킹 적용 </summary>
		public void ApplyTeamRanking(TeamRankInfo topRankTeam, int rank)
		{
			// The rank being replaced is kept as the previous rank, so calling this twice in a row
			// loses the older value.
			this.prevRanking = this.ranking;
			this.ranking = rank;
			ApplyGameBehind(topRankTeam);
		}

		/// <summary> 게임 승차 계산 </summary>
		public void ApplyGameBehind(TeamRankInfo topRankTeam)
		{
			// Half the sum of win gap and loss gap; leader 10-5 against 8-6 gives
			// ((10-8)+(6-5))*0.5 = 1.5. Draws do not count, and a team ahead of the given top team
			// gets a negative value.
			this.gameBehind = (topRankTeam.winCount - this.winCount + (this.loseCount - topRankTeam.loseCount)) * 0.5f;
		}

		/// <summary> 팀 전적으로 비교
		/// 
		/// ※ 정렬 (승률/승/패) 
		/// </summary>
		public static int CompareByGameRecords(TeamRankInfo left, TeamRankInfo right)
		{
			// Returns 1 when left should come later, so sorting puts the best record first: higher
			// rate, then more wins, then fewer losses.
			if (left.winRate < right.winRate)
				return 1;
			else if (left.winRate > right.winRate)
				return -1;

			if (left.winCount < right.winCount)
				return 1;
			else if (left.winCount > right.winCount)
				return -1;

			if (left.loseCount > right.loseCount)
				return 1;
			else if (left.loseCount < right.loseCount)
				return -1;

			return 0;
		}

		/// <summary>
		/// 팀 전적 비교(Ex)
		/// 
		///  - 생성 순서 정렬 추가
		///  - 같은 기록의 팀이 있을수 있기때문에 생성 순서로 한번 더 정렬 한다.
		/// </summary>
		public static int CompareByGameRecordsEx(TeamRankInfo left, TeamRankInfo right)
		{
			int ret = CompareByGameRecords(left, right);
			if (ret != 0)
				return ret;

			// Equal records are ordered by ascending sortID so the order is stable from one sort
			// to the next.
			if (left.sortID > right.sortID)
				return 1;
			else if (left.sortID < right.sortID)
				return -1;
			return 0;
		}

		/// <summary> 팀 랭킹 비교 </summary>
		public static int CompareByTeamRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.ranking > right.ranking)
				return 1;
			else if (left.ranking < right.ranking)
				return -1;
			return 0;
		}

		/// <summary> 이전 랭킹 비교 </summary>
		public static int CompareByPrevRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.prevRanking > right.prevRanking)
				return 1;
			else if (left.prevRanking < right.prevRanking)
				return -1;
			return 0;
		}

		#endregion
	}
}
