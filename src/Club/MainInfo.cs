/*
 * Tracks the club occupation overview: the current and previous Occupy records, registration
 * counts, and a start and an end OccupyTimer. The expiry states of the two timers drive isPlaying.
 * Initialize must run before Update or Destroy, because it creates the Occupy objects and timers
 * those methods dereference. Update is polled and moves isPlaying on and off from the two timers.
 * Destroy drops each Occupy's owner club and then the Occupy objects themselves.
 */
namespace Club
{
    public class MainInfo
    {
        #region Value

        public int totalClubCount;

        public Occupy currOccupy;
        public Occupy prevOccupy;

        public OccupyTimer startTimer;
        public OccupyTimer endTimer;

        public int regStadiumCount;
        public int regFieldCount;

        public bool isPlaying;

        #endregion

        #region Class

        public class Occupy
        {
            #region Value

            public int weeklyIndex;                     // 주간 인덱스
            public int stadiumID;                       // 스타디움 ID
            public int fieldID;                         // 필드 ID

            /// <summary>
            /// True only for a positive stadiumID; 0 or a negative id means not entered.
            /// </summary>
            public bool isEnter 
            { 
                get 
                { 
                    return 0 < stadiumID ? true : false; 
                } 
            }

            public bool isFieldEnter
            {
                get
                {
                    return 0 < fieldID ? true : false;
                }
            }

            public long myClubPoint;                    // 내 클럽 점수
            public int myClubRank;                      // 내 클럽 순위
            public long myFieldPoint;                   // 내 필드 점수
            public int myFieldRank;                     // 내 필드 순위

            public ClubOccupy ownerClub;                // 소유 클럽

            #endregion

            #region Event

            /// <summary>
            /// Releases only the owner club reference; ids, points and ranks stay.
            /// </summary>
            public void Destroy()
            {
                this.ownerClub = null;
            }

            #endregion
        }
        
        public class ClubOccupy
        {
            #region Value            

            public ClubBase clubBase = new ClubBase();  // 클럽 정보
            public long point;                          // 클럽 점수
            public int rank;                            // 클럽 랭킹

            public int winFieldCount;                   // 승리 필드 수
            public int winStreekCount;                  // 연승 수

            #endregion

            #region Event

            /// <summary>
            /// Sets clubBase to null rather than clearing its contents, so later reads of clubBase
            /// on this object give null.
            /// </summary>
            public void Clear()
            {
                this.clubBase = null;
            }
            #endregion
        }

        #endregion Class

        #region Event
        public MainInfo()
        {
        }

        public void Initialize()
        {
            // Any earlier Occupy objects are replaced, not cleared.
            currOccupy = new Occupy();
            prevOccupy = new Occupy();

            isPlaying = false;

            regStadiumCount = 0;
            regFieldCount = 0;

            startTimer = new OccupyTimer(); 
            endTimer = new OccupyTimer();
        }

        public void Destroy()
        {
            currOccupy.Destroy();
            currOccupy = null;

            prevOccupy.Destroy();
            prevOccupy = null;
        }

        /// <summary>
        /// Play starts when the start timer has expired and the end timer has not. It stops when
        /// the start timer is not expired, or when both have expired. Example: a poll between the
        /// two expiries sets isPlaying, and the first poll after the end timer expires clears it.
        /// </summary>
        public void Update()
        {
            if (isPlaying == false)
            {
                if (startTimer.isExpire == true &&
                    endTimer.isExpire == false)
                {
                    isPlaying = true;
                }
            }
            else
            {
                if (startTimer.isExpire == false)
                {
                    isPlaying = false;
                }

                if (startTimer.isExpire == true &&
                    endTimer.isExpire == true)
                {
                    isPlaying = false;
                }
            }
        }
        #endregion
    }
}
