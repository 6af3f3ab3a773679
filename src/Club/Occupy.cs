/*
 * Describes one occupation stadium: the club holding it, its fields, stadium table data from
 * ClubOccupyInfoTBL, and a start timer and an in-progress timer. The stadium id is not stored
 * here; it is read from and written to the occupying club's emblem, so it reads 0 while no club is
 * set and writes are dropped. The submitted and user stadium ids are compared with it to tell
 * whether the user applied to, or belongs to, this stadium. The two timers decide whether
 * occupation is ahead, running or over.
 */
using System;
using System.Collections.Generic;

namespace Club
{
    public class Occupy
    {
        #region Value

        public OccupyClub                           occupiedClub;                          // 점령 클럽

        public List<OccupyField>                    fields;                                // 점령 경기장

        public ClubOccupyInfoData                   stadiumInfo;                           // 스타디움 정보

        /// <summary>
        /// Goes through occupiedClub.clubBase.emblem. After Clear sets occupiedClub to null, the
        /// getter gives 0 and the setter does nothing.
        /// </summary>
        public int                              stadiumID 
        { 
            get 
            { 
                return this.occupiedClub != null ? this.occupiedClub.clubBase.emblem.stadiumID : 0; 
            } 

            set 
            {
                if(this.occupiedClub != null)
                    this.occupiedClub.clubBase.emblem.stadiumID = value;
            }
        }

        public OccupyTimer                      startTimer = new OccupyTimer();
        /// <summary>
        /// Setting the value also arms startTimer through OccupyTimer.Time.
        /// </summary>
        public int                              startTime 
        { 
            get 
            { 
                return this.startTimer.Time; 
            } 
            
            set 
            { 
                this.startTimer.Time = value; 
            } 
        }

        public OccupyTimer                      ingTimer = new OccupyTimer();
        public int                              ingTime 
        { 
            get 
            { 
                return this.ingTimer.Time;
            } 

            set 
            { 
                this.ingTimer.Time = value; 
            } 
        }

        public int                              submitStadiumID     { get; private set; }       // 친선전 신청한 스타디움 ID

        /// <summary>
        /// With no occupying club stadiumID is 0, so this is also true while submitStadiumID is 0.
        /// </summary>
        public bool                             isEqualsSubmit
        {
            get { return this.stadiumID == this.submitStadiumID ? true : false; }
        }

        public int                              joinCount;                                      // 참여 횟수

        public int                              userStadiumID 
        { 
            get; 
            private set; 
        }

        /// <summary>
        /// Likewise true when there is no club and userStadiumID is 0, as after construction or
        /// Clear.
        /// </summary>
        public bool                             isEqualsUserStadium
        {
            get { return this.stadiumID == this.userStadiumID ? true : false; }
        }

        public bool                             isVaildStadium
        {
            // Turns false when SetStadium's table lookup returns null for the current stadium id.
            get { return this.stadiumInfo != null ? true : false; }
        }

        public bool                             isEmptyClub 
        { 
            get { return this.IsEmptyOccupied(); } 
        }

        public bool                             isVaild
        {
            get { return this.IsVaildOccupy(); }
        }

        public bool                             isTodayOccupy
        {
            get { return this.IsTodayOccupy(); }
        }

        public bool                             isUserOccupy
        {
            get { return this.IsUserSelectOccupy(); }
        }

        /// <summary>
        /// Started, because the start timer has expired, and not yet over, because the in-progress
        /// timer is still running.
        /// </summary>
        public bool                             isIngOccupy
        {
            get { return this.startTimer.isExpire == true && this.ingTimer.isExpire == false; }
        }

        public int                              turningCount;

        /// <summary>
        /// Neither timer has expired, so occupation has not started yet.
        /// </summary>
        public bool                             isReceive
        {
            get { return this.startTimer.isExpire == false && this.ingTimer.isExpire == false; }
        }

        private int occupyPoint;

        #endregion

        #region Event

        public Occupy()
        {
            this.occupiedClub = new OccupyClub();
            this.stadiumInfo = new ClubOccupyInfoData();
            this.fields = new List<OccupyField>();
            this.userStadiumID = 0;
        }

        //초기화
        public void Clear()
        {
            // Drops the occupying club instead of clearing it, so a club object passed to
            // SetOccupiedClub keeps its data. Fields are cleared in place and stay in the list.
            this.occupiedClub = null;

            for (int i = 0; i < this.fields.Count; i++)
            {
                this.fields[i].Clear();
            }

            this.userStadiumID = 0;
        }

        // 스타디움 데이터 셋
        public void SetStadium()
        {
            // The id comes from the occupying club's emblem, so set the club first; with no club
            // this looks up id 0.
            this.stadiumInfo = ClubOccupyInfoTBL.GetData(this.stadiumID);
        }

        /// <summary>
        /// 친선전에 신청한 스테이지 아이디 셋
        /// </summary>
        /// <param name="_submitID"></param>
        public void SetSubmitStadium(int _submitID)
        {
            this.submitStadiumID = _submitID;
        }

        public void SetUserStadium(int _stadiumID)
        {
            this.userStadiumID = _stadiumID;
        }

        // 점령 데이터 셋
        public void SetOccupiedClub(OccupyClub _occupiedClub)
        {
            this.occupiedClub = _occupiedClub;
        }

        // 점수 셋
        public void SetPoint(int _occupyPoint)
        {
            this.occupyPoint = _occupyPoint;
        }

        /// <summary>
        /// isIngExpire is fixed at true, so this is true only when both startTimer and ingTimer
        /// have expired.
        /// </summary>
        public bool IsOccupyExpire()
        {
            bool isIngExpire = true;
            return this.startTimer.isExpire == true && isIngExpire == this.ingTimer.isExpire;
        }

        public bool IsUserStadiumBySelect(int selStadiumID)
        {
            return this.userStadiumID == selStadiumID;
        }

        // 점령 여부 확인
        private bool IsEmptyOccupied()
        {
            if (this.occupiedClub == null)
                return true;

            if (this.occupiedClub.clubBase.clubKey < 1)
                return true;

            return false;
        }

        // 오늘 점령 여부 확인
        private bool IsTodayOccupy()
        {
            // Adds the start timer's remaining time to now and compares only the day of the month.
            // Example: at 22:00 with 3 hours left, the start lands at 01:00 the next day and this
            // gives false; with 1 hour left it gives true.
            DateTime date = DateTime.Now.AddSeconds(this.startTimer.remainTime.TotalSeconds);
            return date.Day == DateTime.Now.Day ? true : false;
        }

        // 점령 확인
        private bool IsVaildOccupy()
        {
            return true;
        }

        // 유저가 선택 했는지 확인
        private bool IsUserSelectOccupy()
        {
            return this.stadiumID == this.submitStadiumID ? true : false;
        }

        /// <summary>
        /// Only the first field with the matching index is updated.
        /// </summary>
        public void RefreshUserJoin(int fieldIdx, bool isJoin)
        {
            if (this.fields == null)
                return;

            for(int i=0; i<this.fields.Count; i++)
            {
                if(this.fields[i].fieldIdx == fieldIdx)
                {
                    this.fields[i].isJoin = isJoin;
                    break;
                }
            }
        }

		#endregion
	}
}
