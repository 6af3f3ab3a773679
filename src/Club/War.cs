/*
 * Holds one club war: the owning club's info, a home side, any number of away sides each with its
 * own WarPoint, the war's own point total and three timestamps. SetPoint passes the home score to
 * the home side and the away score to every non-null away side whose club key equals awayUID.
 * SetTimer converts OLE Automation dates so IsWarEnd can compare the end time with the current
 * reference time. uID also serves as the key into the stadium table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Club
{
	public class War
    {
        public War()
        {
            clubInfo = new ClubUnit(null);
            homeClub = new WarClub();
            awayClubs = new List<WarClub>();

            uID = 0;
        }

        public ClubUnit clubInfo;
        public WarClub homeClub;
        public List<WarClub> awayClubs;

        public int uID;
		public int point;

		public System.DateTime currTimer;		// 갱신 기준
		public System.DateTime startTimer;      // 시작 시각
		public System.DateTime endTimer;		// 종료 시각
        public System.TimeSpan occupyTime;      // 점령 시간

        public ClubBase clubBase
        {
            get
            {
                return clubInfo.clubBase;
            }
        }

        public ClubVersusStadiumData stadium
        {
            get
            {
                // A uID of zero or below means no stadium is assigned, so the table is not queried
                // and null is returned; isVaildStaidum depends on this null.
                return 0 < uID ? ClubVersusStadiumTBL.GetData(uID) : null;
            }
        }

        public bool isVaildStaidum
        {
            get
            {
                return stadium != null ? true : false;
            }
        }

        public void SetPoint(int homeUID, int homePoint, int awayUID, int awayPoint)
        {
            homeClub.RefreshPoint(homePoint);

            for(int i=0; i<awayClubs.Count; ++i)
            {
                WarClub awayClub = awayClubs[i];
                if(awayClub == null)
                {
                    continue;
                }

                if(awayClub.clubBase.clubKey == awayUID)
                {
                    awayClub.RefreshPoint(awayPoint);
                }
            }
        }

        public void SetTimer(double currTime, double startTime, double endTime)
        {
            currTimer = System.DateTime.FromOADate(currTime);
            startTimer = System.DateTime.FromOADate(startTime);
            endTimer = System.DateTime.FromOADate(endTime);
        }

        public bool IsWarEnd()
        {
            // Equal times count as ended. With no SetTimer call both fields hold
            // DateTime.MinValue, so this returns true.
            if(endTimer <= currTimer)
            {
                return true;
            }

            return false;
        }

        public void RefreshPoint(int point)
        {
            this.point = point;
        }
	}
}
