// Stand-in for the game server: what the games played leave on the account for the records, rank
// and history screens (versus games, batting and pitching lines).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One versus game played: the opponent, the score, the result (0 loss, 1 win, 2 draw),
    /// the rank point after it, the match type (rule) and the day (yyyymmdd).</summary>
    public class VersusGame
    {
        public byte mode;
        public int teamID;
        public string teamName = "";
        public byte nation;
        public int homeScore, awayScore;
        public byte result;
        public int rankPoint;
        public byte matchType;
        public int day;
    }

    public partial class Account
    {
        /// <summary>Batting and pitching lines by mode ("versus0", "versus1", "season", "seasonGame"
        /// the season game in play, "survival", "homerun") and card unique id: the 18 values of BatterRecord.Type / PitcherRecord.Type summed.</summary>
        public Dictionary<string, Dictionary<int, int[]>> batting = new Dictionary<string, Dictionary<int, int[]>>();
        public Dictionary<string, Dictionary<int, int[]>> pitching = new Dictionary<string, Dictionary<int, int[]>>();
        /// <summary>The versus games played, oldest first.</summary>
        public List<VersusGame> versusGames = new List<VersusGame>();
        /// <summary>The season game whose lines "seasonGame" holds (season number * 1000 + round).</summary>
        public int seasonLineGame;
        /// <summary>The week the hall of fame's weekly records count from, and each kind's record then; the last
        /// ended week with each kind's record in it, and the last ended week paid its rewards.</summary>
        public int hofWeek, hofEndedWeek, hofPaidWeek;
        public Dictionary<int, long> hofWeekBase = new Dictionary<int, long>(), hofEnded = new Dictionary<int, long>();
        /// <summary>Turn versus: the team's lines in the turn in play as its last play told them
        /// (card unique id to the values so far in the turn), and as they stood at the last half
        /// inning's end.</summary>
        public Dictionary<int, int[]> turnBat = new Dictionary<int, int[]>(), turnPit = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> turnBatBase = new Dictionary<int, int[]>(), turnPitBase = new Dictionary<int, int[]>();
        /// <summary>Turn versus: the staff skills used (tickets handed out).</summary>
        public int turnTickets;
        /// <summary>The season's lines of all its players (HRDerbyHandlers.Lines: player id, batters and
        /// pitchers) for the season seasonLinesNo, and its homerun derby under way.</summary>
        public Dictionary<int, int[]> seasonLines = new Dictionary<int, int[]>(), seasonPitchLines = new Dictionary<int, int[]>();
        public int seasonLinesNo;
        public HRDerbyHandlers.Derby hrDerby;
        /// <summary>The season match in play (its state as the last turn told it), kept so a restart goes on with it.</summary>
        public SeasonHandlers.SeasonMatch seasonMatch;

        public const int RECORD_SIZE = 18;

        public Dictionary<int, int[]> Lines(bool pitcher, string mode)
        {
            Dictionary<string, Dictionary<int, int[]>> all = pitcher ? pitching : batting;
            Dictionary<int, int[]> d;
            if (!all.TryGetValue(mode, out d)) all[mode] = d = new Dictionary<int, int[]>();
            return d;
        }

        /// <summary>Adds a game's line of a card to the mode's lines.</summary>
        public void AddLine(bool pitcher, string mode, int uid, int[] values)
        {
            AddLine(Lines(pitcher, mode), uid, values);
        }

        /// <summary>Adds a game's line of a card to the lines given.</summary>
        public static void AddLine(Dictionary<int, int[]> d, int uid, int[] values)
        {
            int[] sum;
            if (!d.TryGetValue(uid, out sum)) d[uid] = sum = new int[RECORD_SIZE];
            for (int i = 0; i < Math.Min(values.Length, RECORD_SIZE); ++i) sum[i] += values[i];
        }

        /// <summary>A card's line summed over the modes given (all modes when none).</summary>
        public int[] LineOf(bool pitcher, int uid, params string[] modes)
        {
            int[] sum = new int[RECORD_SIZE];
            foreach (KeyValuePair<string, Dictionary<int, int[]>> m in pitcher ? pitching : batting)
            {
                int[] v;
                if ((modes.Length == 0 || Array.IndexOf(modes, m.Key) >= 0) && m.Value.TryGetValue(uid, out v))
                    for (int i = 0; i < RECORD_SIZE; ++i) sum[i] += v[i];
            }
            return sum;
        }
    }
}
