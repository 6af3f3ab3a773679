namespace Season
{
    /// <summary> 팀 정보 </summary>
    public class Team
    {
        #region Constructor

        /// <summary>
        /// Only the user team's regular record builds a running total; the simulation record never
        /// does, and the season total and result stay null until set.
        /// </summary>
        public Team(int tID, int sID, int league, int division, bool isUser)
        {
            isUserTeam = isUser;
            teamID = tID;
            seedNo = 0;
            rankInfo = new TeamRankInfo(tID, sID, league, division);
            recordInfo = new TeamRecordInfo(tID, isUser, isUser);
            recordInfoPS = new TeamRecordInfo(tID, false, false);
            totalRecord = null;
            totalResult = null;
            bestRecord = new SeasonTeamBestRocrd();
        }

        #endregion

        #region Properties

        public bool isUserTeam { get; private set; }
        public int teamID { get; private set; }

        /// <summary> 토너먼트 시드번호 </summary>
        public int seedNo { get; private set; }

        /// <summary> 팀 순위 정보 </summary>
        public TeamRankInfo rankInfo { get; private set; }

        /// <summary> 팀 기록 정보 </summary>
        public TeamRecordInfo recordInfo { get; private set; }

        /// <summary> 팀 기록 정보(플레이 시뮬레이션) </summary>
        public TeamRecordInfo recordInfoPS { get; private set; }

        /// <summary> 팀 시즌 전체 기록 </summary>
        public TeamTotalRecord totalRecord { get; private set; }

        /// <summary> 팀 시즌 전체 결과 </summary>
        public OtherRecord totalResult { get; private set; }

        /// <summary> 팀 시즌 기록 </summary>
        public SeasonTeamBestRocrd bestRecord { get; private set; }

        /// <summary> 게임 수 </summary>
        public int gameCount { get; private set; }

        /// <summary>
        /// 선발 투수 순서
        /// 5게임 중 선발 투수 순서 1선발(0), 2선발(1), 3선발(2), 4선발(3), 5선발(4)
        /// </summary>
        public int starter
        {
            get
            {
                // Rotates through five starters by games played, so 0..4; with 7 games played this
                // gives 2, the third starter.
                return gameCount % (int)Value.MaxStarter;
            }
        }

        /// <summary> 현재 순위 </summary>
        public int ranking
        {
            get
            {
                return rankInfo.ranking;
            }
        }

        /// <summary> 소속 리그 </summary>
        public int league
        {
            get
            {
                return rankInfo.league;
            }
        }

        /// <summary> 소속 디비전 </summary>
        public int division
        {
            get
            {
                return rankInfo.division;
            }
        }

        #endregion

        #region Extern Functions

        /// <summary> 토너먼트 시드번호 설정 </summary>
        public void SetSeedNo(int no)
        {
            seedNo = no;
        }

        /// <summary> 팀 게임수 설정 </summary>
        public void SetGameCount(int count)
        {
            gameCount = count;
        }

        /// <summary> 팀 순위 정보에서 게임 수 설정 </summary>
        public void SetGameCountFromRankInfo()
        {
            gameCount = rankInfo.gameCount;
        }

        /// <summary> 팀 시즌 전체 기록 설정 </summary>
        public void SetTotalSeasonRecord(TeamTotalRecord rec)
        {
            totalRecord = rec;
        }

        /// <summary> 팀 시즌 전체 결과 설정 </summary>
        public void SetTotalSeasonResult(OtherRecord rec)
        {
            totalResult = rec;
        }

        /// <summary> 팀 시즌 최고 기록 설정 </summary>
        public void SetBestSeasonRecore(SeasonTeamBestRocrd rec)
        {
            bestRecord = rec;
        }

        #endregion

        /// <summary>
        /// Cycle length of the starting rotation used by starter.
        /// </summary>
        enum Value
        {
            MaxStarter = 5,
        }
    }
}
