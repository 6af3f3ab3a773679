/*
 * Record shapes for a finished or running match: substitutions, player and streak records, runner
 * pairs, per-inning scores, per-team totals and staff skill logs. xChangeData.Compare orders
 * substitutions by seqNO. A team's total score is summed from its inning list on each read.
 */
using System.Collections.Generic;


namespace Match
{
    public class xChangeData
    {
        public int seqNO;
        public int inPlayerID;
        public int outPlayerID;

        /// <summary>
        /// Orders by seqNO ascending and returns 0 for equal numbers, so it fits a
        /// Comparison&lt;xChangeData&gt; such as List.Sort expects.
        /// </summary>
        public static int Compare(xChangeData left, xChangeData right)
        {
            if (left.seqNO > right.seqNO) { return 1; }
            else if (left.seqNO < right.seqNO) { return -1; }

            return 0;
        }
    }

    public class xPlayerRecord
    {
        public int playerID;
        public int recordType;
        public int recordValue;

        public xPlayerRecord(int pID = 0, int type = 0, int value = 0) { playerID = pID; recordType = type; recordValue = value; }
    }
    
    public class xStreakRecord
    {
        public int playerID;
        public int recordType;
        public StreakRecord.Value recordValue;

        public xStreakRecord(int pID, int type, StreakRecord.Value value) { playerID = pID; recordType = type; recordValue = value; }
        /// <summary>
        /// Wraps the plain int in a StreakRecord.Value and forwards to the other constructor.
        /// </summary>
        public xStreakRecord(int pID, int type, int value) : this(pID, type, new StreakRecord.Value(value)) { }
    }
    
    public struct xRunnerData
    {
        public int playerID;
        public int pitcherID;
        public xRunnerData(int playerID, int pitcherID) { this.playerID = playerID; this.pitcherID = pitcherID; }

        /// <summary>
        /// Formats as player ID, slash, pitcher ID: player 15 with pitcher 3 gives "15/3".
        /// </summary>
        public string ToString() { return string.Format("{0}/{1}", playerID, pitcherID); }
    }

    public struct xInningScore
    {
        public ushort inning;
        public ushort score;

        /// <summary>
        /// Both values are narrowed to ushort, so only 0..65535 keep their value.
        /// </summary>
        public xInningScore(int inning, int score) { this.inning = (ushort)inning; this.score = (ushort)score; }
    }
    
    public class xTeamLoadInfo
    {
        public int userID;
        public int teamID;

        public int errorCount;
        public int hitCount;
        public int ballCount;

        public int runCount;
        public List<xInningScore> inningScore = new List<xInningScore>(12);
        /// <summary>
        /// Recomputed on every read and independent of runCount: innings scoring 1, 0 and 2 give 3.
        /// </summary>
        public int score { get { int s = 0; foreach (xInningScore i in inningScore) { s += i.score; } return s; } }

        public int pitchCount;

        public int batterIndex;
        public int holdCondition;

        public List<xPlayerData> players;
        public List<xPlayerRecord> batterRecords;
        public List<xPlayerRecord> pitcherRecords;

        public List<xStreakRecord> streakRecords;

        public List<xChangeData> changeDatas;

        public List<IRecord> seasonRecords;
    }

    #region AI::Staff::Active
    public class xStaffSkillLog
    {
        public int ticketID;
        public int staffSkillID;
        public int staffID;
        public int currentTime;
    }

    public class xStaffSkillData
    {
        public List<xStaffSkillLog> skillLogs = new List<xStaffSkillLog>();
    }
    #endregion
}
