using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// A club on the ranking board.
    /// </summary>
    public class ClubRank
    {
        public int rank;
        public ClubBase clubBase = new ClubBase();

        public int clubKey { get { return clubBase != null ? clubBase.clubKey : 0; } }
    }
}
