/*
 * Holds the club's news feed as a list of Feed entries, plus the page number the community box
 * shows. Community.Clear empties it and sets pageNo back to 0. Each Feed keeps what was reported
 * and builds its own display line: GetString picks a localized format by type, and GetColorString
 * wraps that line in a colour tag.
 */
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
        /// <summary>
        /// Stored as a byte. None is 0 and the rest count up from 1 in order, so GetString has no
        /// line for None or for any value past Donate.
        /// </summary>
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
            /// <summary>
            /// Taken from the local clock when the Feed object is built, not from any constructor
            /// argument.
            /// </summary>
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
                // Month/day and 24-hour time with no year, so a feed made at 14:05 on 3 March
                // reads 03/03 14:05.
                return regDate.ToString("MM/dd HH:mm");
            }

            /// <summary>
            /// The feed line: who did what; for occupy feeds also the field and the stadium. Empty for an
            /// unknown type.
            /// </summary>
            public string GetString()
            {
                switch (type)
                {
                    case FeedType.Join: return Manage.Utility.GetStringFormat(970190, name);
                    case FeedType.Leave: return Manage.Utility.GetStringFormat(970191, name);
                    case FeedType.Expel: return Manage.Utility.GetStringFormat(970192, name);
                    case FeedType.LevelUp: return Manage.Utility.GetStringFormat(970193, name);
                    // fieldIdx is passed less one, so a feed with fieldIdx 1 asks GetFieldName for
                    // field 0.
                    case FeedType.Occupy: return Manage.Utility.GetStringFormat(970194, name, Utility.GetFieldName(stadiumID, fieldIdx - 1), Utility.GetStadiumName(stadiumID));
                    case FeedType.Lose: return Manage.Utility.GetStringFormat(970195, name, Utility.GetFieldName(stadiumID, fieldIdx - 1), Utility.GetStadiumName(stadiumID));
                    case FeedType.Donate: return Manage.Utility.GetStringFormat(970196, name);
                }
                return string.Empty;
            }

            public string GetColorString()
            {
                string str = GetString();
                // An empty line stays empty, so no bare colour tag reaches the label.
                if (string.IsNullOrEmpty(str)) return str;
                // Lose and Expel get one colour tag and every other type gets the other; [-]
                // closes the tag.
                return (type == FeedType.Lose || type == FeedType.Expel ? "[ff6060]" : "[ffd060]") + str + "[-]";
            }
        }

        public int pageNo { get; set; }

        public void SortByIndex()
        {
            // Orders entries by seqID ascending, whatever order they arrived in. List.Sort is not
            // stable, so entries with equal seqID may swap.
            Sort((a, b) => a.seqID.CompareTo(b.seqID));
        }
    }
}
