using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// A club found by the club search, its buffs, and whether the player already asked to join.
    /// </summary>
    public class ClubSearch
    {
        public ClubBase clubBase;
        public Buffs buffs = new Buffs();
        public bool isWait;

        public ClubSearch(ClubBase clubBase)
        {
            this.clubBase = clubBase;
        }

        public int clubKey { get { return clubBase != null ? clubBase.clubKey : 0; } }
    }
}
