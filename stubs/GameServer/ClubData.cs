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
        /// <summary>When the buff of each slot runs out.</summary>
        public DateTime[] buffEnds = new DateTime[5];
        public List<string> chat = new List<string>();
        /// <summary>When each chat line was said.</summary>
        public List<DateTime> chatSaid = new List<DateTime>();
        /// <summary>Lines posted so far: the index of the newest line.</summary>
        public int chatSeq;
        /// <summary>The notices by slot (0 the main one, 1 to 4 the others): each one's text and the team that wrote it.</summary>
        public string[] notices = new string[5], noticeWriters = new string[5];
        /// <summary>The news feed: the club's events, oldest first, and the number of the newest.</summary>
        public List<Feed> feed = new List<Feed>();
        public int feedSeq;
        /// <summary>Each member's lineup overall (given at create or join), club exp earned by
        /// donations, money donated, and join time.</summary>
        public Dictionary<int, byte> memberOverall = new Dictionary<int, byte>();
        public Dictionary<int, long> memberExp = new Dictionary<int, long>();
        public Dictionary<int, long> memberDonate = new Dictionary<int, long>();
        public Dictionary<int, DateTime> memberJoined = new Dictionary<int, DateTime>();
        /// <summary>The stadium the club signed up for in this week's occupy war (0: none).</summary>
        public int occupyStadium;
        /// <summary>When the club signed up, and each member's occupy war record (OccupyHandlers).</summary>
        public DateTime occupySince;
        public Dictionary<int, int[]> occupyRecord = new Dictionary<int, int[]>();
        /// <summary>The occupy war's parties (OccupyHandlers): each registered member's field and slot (1..),
        /// the change asked of a member (by the asking member's key), and each field's match number.</summary>
        public Dictionary<int, int[]> occupyParty = new Dictionary<int, int[]>();
        public Dictionary<int, int> occupyAsked = new Dictionary<int, int>();
        public Dictionary<int, int> occupyMatchNo = new Dictionary<int, int>();
        /// <summary>The slots of the stadium's team each member has had shown (blind off) this match round.</summary>
        public Dictionary<int, List<int>> occupyShown = new Dictionary<int, List<int>>();
        /// <summary>The day of the attendance list, and the members who checked in that day.</summary>
        public DateTime attendDay;
        public List<int> attended = new List<int>();
        /// <summary>The day of the donation sums, and each member's gold and diamonds given that day.</summary>
        public DateTime donateDay;
        public Dictionary<int, long> donatedGold = new Dictionary<int, long>();
        public Dictionary<int, long> donatedCash = new Dictionary<int, long>();
        /// <summary>Buffs bought in the buff shop and not yet put in a slot: buff id and count.</summary>
        public Dictionary<int, int> buffStock = new Dictionary<int, int>();

        /// <summary>Each member's level (ClubMemberLevel) other than the master's and Athlete.</summary>
        public Dictionary<int, byte> memberLevel = new Dictionary<int, byte>();
        /// <summary>The teams the club invited (user keys): an invited team that asks is taken at once.</summary>
        public List<int> invites = new List<int>();
        /// <summary>The occupy war's matches of this war: user key, result (0 win, 1 draw, 2 loss), home and
        /// away runs, occupy points (OccupyHandlers).</summary>
        public List<int[]> occupyMatches = new List<int[]>();

        /// <summary>The stadium the club holds (0: none), won at the end of a war week, and the weeks in a row it has held it.</summary>
        public int heldStadium, heldWeeks;
        /// <summary>The ended war's result each member is yet to be told of, by user key (OccupyHandlers.Settle).</summary>
        public Dictionary<int, OccupyResult> occupyResults = new Dictionary<int, OccupyResult>();

        /// <summary>A member's result of an ended war (E_CLUB_OCCUPY_REWARD_RECV): the club holding the stadium
        /// and its weeks held, the stadium, the war's week, the club's rank and points, the member's points, and
        /// the rewards of the stadium, of the club's rank and of the member's points (item and count).</summary>
        public class OccupyResult
        {
            public int holder, weeks, stadiumID, week, rank;
            public long clubPoint, userPoint;
            public List<int[]> stadiumReward = new List<int[]>(), rankReward = new List<int[]>(), userReward = new List<int[]>();
        }

        /// <summary>An event of the news feed: its number, Club.NewsFeeds.FeedType, the team (or the level
        /// reached), and for the occupy war the stadium and the field.</summary>
        public class Feed
        {
            public int seq;
            public byte type;
            public string name = "";
            public int stadiumID, fieldIdx;
        }

        /// <summary>A member's level: the master manages, the others are as set (Athlete unless changed).</summary>
        public byte Level(int userKey)
        {
            byte level;
            if (members.Count > 0 && members[0] == userKey) return (byte)ClubMemberLevel.Manager;
            return memberLevel.TryGetValue(userKey, out level) ? level : (byte)ClubMemberLevel.Athlete;
        }

        /// <summary>Starts the day's attendance and donation sums anew on a new day.</summary>
        public void NewDay()
        {
            if (attendDay != DateTime.Today) { attendDay = DateTime.Today; attended.Clear(); }
            if (donateDay != DateTime.Today) { donateDay = DateTime.Today; donatedGold.Clear(); donatedCash.Clear(); }
        }

        /// <summary>Takes a team in as a member.</summary>
        public void AddMember(int userKey, byte overall)
        {
            members.Add(userKey);
            memberOverall[userKey] = overall;
            memberJoined[userKey] = DateTime.Now;
        }
    }
}
