// Stand-in for the game server: a club as the server keeps it.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class ClubData
    {
        public int clubKey;
        public string name = "";
        public string introduce = "";
        public int emblemKey;
        public byte joinType;
        public byte accessType;
        public byte nation;
        public byte overall;
        public byte level = 1;
        public long clubPoint;
        public long exp;
        public DateTime created;
        /// <summary>Member user keys; the first is the master.</summary>
        public List<int> members = new List<int>();
        public List<int> joinRequests = new List<int>();
        /// <summary>What each asking team wrote, and its lineup overall.</summary>
        public Dictionary<int, string> joinIntroduce = new Dictionary<int, string>();
        public Dictionary<int, byte> joinOverall = new Dictionary<int, byte>();
        /// <summary>Buffs equipped in the five slots: buff id and level.</summary>
        public int[] buffs = new int[10];
        public List<string> chat = new List<string>();
    }
}
