/*
 * Holds one club's fields as the server sends them. Clear returns it to the no-club state (key 0).
 * SetDefault fills the values of a newly made club from the level-1 ClubLevelUpTBL row. Clone
 * gives a copy that has its own Emblem object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// One club as the server describes it: name, emblem, level and members, points and settings.
    /// A club key of 0 means the player has no club.
    /// </summary>
    public class ClubBase
    {
        public int clubKey;
        public string clubName = string.Empty;
        public int emblemKey;
        public Emblem emblem = new Emblem();
        public byte nationNO;
        public byte level;
        public uint curMemberCnt;
        public byte maxMemberCnt;
        public byte overall;
        public long clubExp;
        public long actionPoint;
        public long clubPoint;
        public string description = string.Empty;
        /// <summary>
        /// Local time at construction; Clear sets it again.
        /// </summary>
        public DateTime createTime = DateTime.Now;
        public JoinType joinType;
        public AccessType accessType;
        public int ranking;
        public int division;

        public bool isJoin { get { return 0 < clubKey; } }

        public void Clear()
        {
            clubKey = 0;
            clubName = string.Empty;
            emblemKey = 0;
            emblem = new Emblem();
            // A chained assignment that zeroes all four byte fields.
            nationNO = level = maxMemberCnt = overall = 0;
            curMemberCnt = 0;
            ranking = division = 0;
            clubExp = actionPoint = clubPoint = 0;
            description = string.Empty;
            createTime = DateTime.Now;
            // default() is the enum's zero value.
            joinType = default(JoinType);
            accessType = default(AccessType);
        }

        /// <summary>A club just made: level 1 with its maker as the only member; the key is kept.</summary>
        public void SetDefault()
        {
            level = 1;
            curMemberCnt = 1;
            ClubLevelUpData data = ClubLevelUpTBL.GetData(1);
            // If there is no level-1 row, the previous maxMemberCnt is kept; the table's count is
            // cast to byte.
            maxMemberCnt = data != null ? (byte)data.memberCount : maxMemberCnt;
            clubExp = 0;
            actionPoint = 0;
            clubPoint = 0;
            ranking = 0;
        }

        public void SetClubPoint(long point)
        {
            clubPoint = point;
        }

        public ClubBase Clone()
        {
            // MemberwiseClone copies fields shallowly, so without the next line both objects would
            // share one Emblem.
            ClubBase copy = (ClubBase)MemberwiseClone();
            copy.emblem = new Emblem();
            // The copy's emblem is rebuilt from the key, then the stadium and win count are copied
            // across.
            copy.emblem.MakeEmblemIDs(emblem.emblemKey);
            copy.emblem.stadiumID = emblem.stadiumID;
            copy.emblem.winCount = emblem.winCount;
            return copy;
        }
    }
}
