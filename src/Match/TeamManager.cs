/*
 * Keeps the teams of the current match in a list and looks them up by user code, by field side, or
 * by whether a user plays them. AddTeam replaces any team with the same userCode, so user codes
 * stay unique in the list; field sides and bPlay flags are not checked. Each lookup scans in
 * insertion order and returns the first match or null. Initialize, Destroy and Cleanup all just
 * empty the list.
 */
using System.Collections.Generic;

namespace Match
{
    public class TeamManager
    {
        public TeamManager()
        {
            // A capacity of 2 fits a home and an away team; the list still grows if more are
            // added.
            this.gameTeams = new List<TeamInfo>(2);
        }

        public List<TeamInfo> gameTeams { get; private set; }
        public int teamCount { get { return gameTeams.Count; } }
        public TeamInfo awayTeam { get { return GetTeam(FieldType.Away); } }
        public TeamInfo homeTeam { get { return GetTeam(FieldType.Home); } }
        /// <summary>
        /// These IDs fall back to 0 when no team holds that side.
        /// </summary>
        public int awayTeamID { get { return awayTeam != null ? awayTeam.teamID : 0; } }
        public int homeTeamID { get { return homeTeam != null ? homeTeam.teamID : 0; } }


        public bool Initialize()
        {
            gameTeams.Clear();
            return true;
        }
        public void Destroy()
        {
            gameTeams.Clear();
        }
        public void Cleanup()
        {
            gameTeams.Clear();
        }

        public void AddTeam(TeamInfo team)
        {
            if (team != null)
            {
                // Removing first keeps one entry per userCode, and the re-added team goes to the
                // end of the list.
                RemoveTeam(team.userCode);
                gameTeams.Add(team);
            }
        }

        public void RemoveTeam(int userCode)
        {
            TeamInfo team = GetTeam(userCode);
            if (team == null) return;
            gameTeams.Remove(team);
        }

        public TeamInfo GetTeam(int userCode)
        {
            foreach (TeamInfo ti in gameTeams)
            {
                if (ti.userCode == userCode) return ti;
            }
            return null;
        }

        public TeamInfo GetTeam(FieldType type)
        {
            foreach (TeamInfo ti in gameTeams)
            {
                if (ti.fieldType == type) return ti;
            }
            return null;
        }

        public TeamInfo GetAITeam()
        {
            foreach (TeamInfo ti in gameTeams)
            {
                if (!ti.bPlay) return ti;
            }
            return null;
        }

        public TeamInfo GetUserTeam()
        {
            foreach (TeamInfo ti in gameTeams)
            {
                if (ti.bPlay) return ti;
            }
            return null;
        }

        /// <summary>
        /// Returns the first team with bPlay false, the same result as GetAITeam.
        /// </summary>
        public TeamInfo GetEnemyTeam()
        {
            foreach (TeamInfo ti in gameTeams)
            {
                if (ti.bPlay) continue;
                return ti;
            }
            return null;
        }

        public bool IsUserTeam(int teamID)
        {
            TeamInfo teamInfo = GetUserTeam();
            // Returns false both when no user team exists and when the ID differs.
            if (teamInfo != null && teamInfo.teamID == teamID)
                return true;
            else
                return false;
        }
    }
}
