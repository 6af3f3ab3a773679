using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// The club news feed: what happened in the club and in the occupy war, newest last, and the
    /// page of it the community box shows.
    /// </summary>
    public class NewsFeeds : List<NewsFeeds.Feed>
    {
        public enum FeedType : byte
        {
            None = 0,
            Join,
            Leave,
            Expel,
            LevelUp,
            Occupy,
            Lose,
            Donate,
        }

        public class Feed
        {
            public int seqID;
            public FeedType type;
            public string name;
            public int stadiumID;
            public int fieldIdx;
            public int seqClubKey;
            public DateTime regDate = DateTime.Now;

            public Feed(int seqID, FeedType type, string name, int stadiumID, int fieldIdx, int seqClubKey)
            {
                this.seqID = seqID;
                this.type = type;
                this.name = name;
                this.stadiumID = stadiumID;
                this.fieldIdx = fieldIdx;
                this.seqClubKey = seqClubKey;
            }

            public string GetDateString()
            {
                return regDate.ToString("MM/dd HH:mm");
            }

            /// <summary>
            /// The feed line: who did what; for occupy feeds also the field. Empty for an unknown type.
            /// </summary>
            public string GetString()
            {
                switch (type)
                {
                    case FeedType.Join: return string.Format("{0} +", name);
                    case FeedType.Leave:
                    case FeedType.Expel: return string.Format("{0} -", name);
                    case FeedType.LevelUp: return string.Format("Lv. {0}", name);
                    case FeedType.Occupy:
                    case FeedType.Lose: return string.Format("{0} [{1}-{2}]", name, stadiumID, fieldIdx);
                    case FeedType.Donate: return string.Format("{0} +CP", name);
                }
                return string.Empty;
            }

            public string GetColorString()
            {
                string str = GetString();
                if (string.IsNullOrEmpty(str)) return str;
                return (type == FeedType.Lose || type == FeedType.Expel ? "[ff6060]" : "[ffd060]") + str + "[-]";
            }
        }

        public int pageNo { get; set; }

        public void SortByIndex()
        {
            Sort((a, b) => a.seqID.CompareTo(b.seqID));
        }
    }
}
