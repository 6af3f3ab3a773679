// Stand-in for the game server: the account state of the equipment, staff and roster actions.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>Equipment tuning by equipment unique id: the stat (PlayerAddStat) and its value.</summary>
        public Dictionary<int, int[]> equipTunings = new Dictionary<int, int[]>();
        /// <summary>Staff training slots open (numbered from 1; the first is open from the start).</summary>
        public byte staffTrainingSlots = 1;
        /// <summary>Rosters bought (roster 1 comes with the team).</summary>
        public byte rosterCount = 1;
    }
}
