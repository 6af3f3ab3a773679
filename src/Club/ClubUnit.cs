using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// A club with its buffs, members and online members. Built with null it holds an empty base.
    /// </summary>
    public class ClubUnit
    {
        public ClubBase clubBase;   // a field: GProtocol reads the club into it by ref
        public Buffs buffs { get; private set; }
        public Users members { get; private set; }
        public Users online { get; private set; }

        public ClubUnit(ClubBase clubBase)
        {
            this.clubBase = clubBase ?? new ClubBase();
            buffs = new Buffs();
            members = new Users();
            online = new Users();
        }

        public void Clear()
        {
            clubBase.Clear();
            buffs.Clear();
            members.Clear();
            online.Clear();
        }
    }
}
