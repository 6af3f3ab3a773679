/*
 * Holds one side of a match: who controls it, which field side it plays and its uniforms. Its
 * players array places each player in the lineup through pitcherIndex and batterIndex. Lookups
 * scan players in order, skip null entries and return the first match or null, so players must be
 * assigned before any lookup or starter property is read. The lineup arrays have fixed sizes of 15
 * batters and 11 pitchers, and overall averages use integer division.
 */
namespace Match
{
    public class TeamInfo
    {
        public TeamDeck.IDs teamDeckIDs;
        public Synergy.IDs synergyIDs;
        public StaffRoster staffs;

        public TeamInfo()
        {
        }

        // 유저유무
        public bool bPlay { get; set; }
        public int userCode { get; set; }
        public UserInfo userInfo { get; set; }

        // 필드 타입 어웨이,홈
        public FieldType fieldType { get; set; }

        // 팀명
        public string teamName { get; set; }
        public int teamID { get; set; }
        public int teamNo { get; set; } //lineupNo = 'LineupDeck No' = 'lineup No'
        public PlayerBase[] players { get; set; }

        /// <summary>
        /// These are fixed slot counts; a player whose index is outside 0..14 or 0..10 is left out
        /// of the lineup arrays.
        /// </summary>
        public int batterCount { get { return 15; } }
        public int pitcherCount { get { return 11; } }

        // 선발투수
        public int starter { get; set; }

        // 유니폼 아이디
        public int teamUniformID { get; set; }
        public int awayUniformID { get; set; }
        public int homeUniformID { get; set; }
        /// <summary>
        /// The Away side uses awayUniformID, and any other field type uses homeUniformID.
        /// </summary>
        public int uniformID
        {
            get
            {
                return (int)fieldType == (int)FieldType.Away ? awayUniformID : homeUniformID;
            }
        }

        // 국가
        public int countryCode { get; set; }

        // 선발투수 타입
        public PlayerBase startPitcher
        {
            get
            {
                // starter is a pitcher slot index, not a player ID; if no player holds that slot,
                // the result is null.
                return GetLineupPitcher(starter);
            }
        }
        public int startPitcherID
        {
            get
            {
                // Returns 0 when no player holds the starter slot.
                if (startPitcher != null)
                    return startPitcher.uniqueID;
                return 0;
            }
        }

        // 유저팀인지
        public bool isUserTeam { get { return bPlay; } }

        // 홈경기장 등록 ID
        public int occupyStadiumID { get; set; }

        /// <summary> 투수 요청 : 선발 라인업 투수가 아닌 경우 null을 리턴한다. </summary>
        public PlayerBase GetLineupPitcher(int index)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] == null) continue;
                // If two players share a slot, the one earlier in players is returned.
                if (players[i].pitcherIndex == index)  // 선발투수 체크...
                    return players[i];
            }
            return null;
        }

        /// <summary> 타자 요청 : 선발 라인업 타자가 아닌 경우 null을 리턴한다. </summary>
        public PlayerBase GetLineupBatter(int index)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] == null) continue;
                if (players[i].batterIndex == index)
                    return players[i];
            }
            return null;
        }

        public PlayerBase[] GetLineupPitchers()
        {
            // Empty slots stay null, and for a duplicated index the later player wins, unlike
            // GetLineupPitcher.
            PlayerBase[] arr = new PlayerBase[pitcherCount];
            foreach (PlayerBase ap in players)
            {
                if (ap == null) continue;
                if (0 <= ap.pitcherIndex && ap.pitcherIndex < pitcherCount)
                {
                    arr[ap.pitcherIndex] = ap;
                }
            }
            return arr;
        }

        public PlayerBase[] GetLineupBatters()
        {
            PlayerBase[] arr = new PlayerBase[batterCount];
            foreach (PlayerBase ap in players)
            {
                if (ap == null) continue;
                if (0 <= ap.batterIndex && ap.batterIndex < batterCount)
                {
                    arr[ap.batterIndex] = ap;
                }
            }
            return arr;
        }

        public PlayerBase FindPlayer(int playerID)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].playerID == playerID)
                    return players[i];
            }
            return null;
        }

        public int GetLineupTotalOverall(bool bPitcher)
        {
            // Only filled slots are averaged: overalls 80, 75 and 70 give 225 / 3 = 75, while 80
            // and 75 give 155 / 2 = 77 after truncation.
            PlayerBase[] arr = bPitcher ? GetLineupPitchers() : GetLineupBatters();
            if (arr.Length > 0)
            {
                int count = 0, sum = 0;

                foreach (PlayerBase bp in arr)
                {
                    if (bp == null) continue;

                    sum += bp.overall;
                    count++;
                }
                return count > 0 ? sum / count : 0;
            }
            return 0;
        }

        /// <summary>
        /// Averages every non-null entry in players, including those without a lineup index; an
        /// empty or all-null array gives 0.
        /// </summary>
        public int GetLineupTotalOverall()
        {
            if (players.Length > 0)
            {
                int count = 0, sum = 0;
                foreach (PlayerBase bp in players)
                {
                    if (bp == null) continue;

                    sum += bp.overall;
                    count++;
                }
                return count > 0 ? sum / count : 0;
            }
            return 0;
        }

    }
}
