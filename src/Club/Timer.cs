/*
 * Two thin wrappers over ExpireTimer that forward every read and write to their expireTimer field.
 * Timer arms it with a number of seconds and exposes the remaining time. OccupyTimer also
 * remembers the last value set and passes through the expiry flag and the time parts.
 */
using System;


namespace Club
{
    public class Timer
    {
        #region Value

        public ExpireTimer expireTimer;

        /// <summary>
        /// Write-only: it arms the timer, and nothing keeps the value.
        /// </summary>
        public int          expireTime
        {
            set
            {
                expireTimer.Active(value);
            }
        }

        public TimeSpan     remainTime
        {
            get
            {
                return expireTimer.remainTime;
            }
        }        

        #endregion

        #region Event

        public Timer()
        {
            

        }

        public void Active(int second)
        {
            expireTime = second;
        }

        public void Reset()
        {
            // Resets by arming the timer with 0 seconds.
            expireTime = 0;
        }

        #endregion
    }

    public class OccupyTimer
    {
        #region Value

        private int _time;
        public int Time
        {
            get
            {
                return this._time;
            }

            // Arms the timer and stores the value, so Time returns the last value set, not the
            // time left.
            set
            {
                expireTimer.Active(value);
                this._time = value;
            }
        }
        /// <summary>
        /// Example: 0 h 4 min left gives true and 0 h 7 min gives false. Days are not part of the
        /// test.
        /// </summary>
        public bool isWarning { get { return hours < 1 && minutes < 5; } }

        public ExpireTimer expireTimer;

        public TimeSpan remainTime { get { return expireTimer.remainTime; } }

        public bool isExpire { get { return expireTimer.isExpire; } }

        public int days { get { return expireTimer.days; } }
        public int hours { get { return expireTimer.hours; } }
        public int minutes { get { return expireTimer.minutes; } }
        public int seconds { get { return expireTimer.seconds; } }

        public double totalDays { get { return expireTimer.totalDays; } }
        public double totalHours { get { return expireTimer.totalHours; } }
        public double totalMinutes { get { return expireTimer.totalMinutes; } }
        public double totalSeconds { get { return expireTimer.totalSeconds; } }


        #endregion
    }
}
