/*
 * One field inside a stadium: its stadium id, 1-based field index, club and member counts, rank,
 * point, change count, join flag and a timer for the next match. Its display name comes from
 * Utility.GetFieldName using a 0-based index. IsFindField is the index lookup OccupyClub uses.
 */
using System;
using Random = UnityEngine.Random;

namespace Club
{
    public class OccupyField
    {
		#region Value
        public int stadiumID;
        public int fieldIdx;
        public int clubCount;
        public int memberCount;
        public int rank;
        public int changeCount;
        public long fieldPoint;
        public bool isJoin;

        public OccupyTimer newMatchTimer = new OccupyTimer();
        /// <summary>
        /// Setting the value arms newMatchTimer, so the constructor and Clear both arm it with 0.
        /// </summary>
        public int newMatchTime {
            get {
                return this.newMatchTimer.Time;
            }

            set {
                this.newMatchTimer.Time = value;
            }
        }

        /// <summary>
        /// Any positive change count counts as changed.
        /// </summary>
        public bool isChange { get { return 0 < this.changeCount ? true : false; } }

        public string fieldName { get { return this.GetFieldName(); } }

        public OccupyField()
        {
            this.newMatchTime = 0;
            this.fieldPoint = 0;
            this.clubCount = 0;
            this.rank = 0;
            this.stadiumID = 0;
            this.fieldIdx = 0;
            this.fieldPoint = 0;
            this.memberCount = 0;
            this.isJoin = false;
        }
        #endregion

        #region Event

        //초기화
        public void Clear()
        {
            this.newMatchTime = 0;
            this.fieldPoint = 0;
            this.clubCount = 0;
            this.rank = 0;
            this.stadiumID = 0;
            this.fieldIdx = 0;
            this.fieldPoint = 0;
            this.memberCount = 0;
            this.isJoin = false;
            this.changeCount = 0;
        }

        public string GetFieldName()
        {
            // fieldIdx is 1-based, hence the minus one; after Clear the call receives -1.
            return Utility.GetFieldName(this.stadiumID, this.fieldIdx - 1);
        }

        public bool IsFindField(int _fieldIdx)
        {
            return this.fieldIdx == _fieldIdx;
        }

        #endregion
    }
}
