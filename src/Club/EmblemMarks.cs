using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// The emblem marks the club has won (by stadium id).
    /// </summary>
    public class EmblemMarks
    {
        private readonly List<int> marks = new List<int>();

        public void Add(int id)
        {
            if (!marks.Contains(id)) marks.Add(id);
        }

        public bool isContain(int id)
        {
            return marks.Contains(id);
        }

        public void Clear()
        {
            marks.Clear();
        }
    }
}
