using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// A club board (notices or chat): its lines, kept in index order.
    /// </summary>
    public class Board : List<Board.Line>
    {
        public class Line
        {
            public int idx;
            public string desc = string.Empty;
            public string writer = string.Empty;
            /// <summary>A notice's place; on a chat line of the loaded list, the time it was said
            /// (seconds since 1970, UTC); 0 on a line told live, which keeps regDate.</summary>
            public int order;
            public DateTime regDate = DateTime.Now;

            public Line() { }

            public Line(int idx, string desc, string writer, int order)
            {
                this.idx = idx;
                this.desc = desc;
                this.writer = writer;
                this.order = order;
            }

            public string GetChattingDate()
            {
                DateTime said = order > 0 ? DateTimeOffset.FromUnixTimeSeconds(order).LocalDateTime : regDate;
                return said.ToString("HH:mm");
            }
        }

        public void SortByIndex()
        {
            Sort((a, b) => a.idx.CompareTo(b.idx));
        }

        /// <summary>Notices go by their order number, then by index.</summary>
        public void SortNotice()
        {
            Sort((a, b) => a.order != b.order ? a.order.CompareTo(b.order) : a.idx.CompareTo(b.idx));
        }

        public void RemoveFirst()
        {
            if (0 < Count) RemoveAt(0);
        }
    }
}
