using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// A list of club users (members, those online, those waiting to join), found by user key.
    /// </summary>
    public class Users : List<User>
    {
        public Users() { }
        public Users(int capacity) : base(capacity) { }

        public int length { get { return Count; } }

        public User Find(int userKey)
        {
            return Find(x => x.userKey == userKey);
        }

        public new void Add(User user)
        {
            if (user == null) return;
            int idx = FindIndex(x => x.userKey == user.userKey);
            if (idx < 0) base.Add(user);
            else this[idx] = user;
        }

        public bool Remove(int userKey)
        {
            return 0 < RemoveAll(x => x.userKey == userKey);
        }

        public void AuthLevelChange(int userKey, ClubMemberLevel level)
        {
            User user = Find(userKey);
            if (user != null) user.authLevel = level;
        }

        /// <summary>Average overall of the members, 0 with none.</summary>
        public byte CalcAvgOveall()
        {
            return Count == 0 ? (byte)0 : (byte)this.Average(x => x.overall);
        }

        /// <summary>Removes the users whose key is not in the server's list.</summary>
        public void Clean(List<int> keys)
        {
            RemoveAll(x => !keys.Contains(x.userKey));
        }

        public int GetAuthLevelCount(ClubMemberLevel level)
        {
            return FindAll(x => x.authLevel == level).Count;
        }

        public void SortByRankAsc()
        {
            Sort((a, b) => a.rank.CompareTo(b.rank));
        }

        public void SortByPrevWeekPointAsc()
        {
            Sort((a, b) => b.prevWeekExp.CompareTo(a.prevWeekExp));
        }

        public void SortByAccPointAsc()
        {
            Sort((a, b) => b.accExp.CompareTo(a.accExp));
        }
    }
}
