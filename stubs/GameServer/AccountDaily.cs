// Stand-in for the game server: what an account keeps of its days: the attendance streak, the
// first daily update of the day, the new or returning user's gifts and mission stages, and the
// daily event mission taken.
using System;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>Days checked in in a row (DailyContGiftTBL), and the day of the last daily update.</summary>
        public byte attendanceStreak;
        public DateTime dailyUpdateDay;
        /// <summary>New (1) or returning (2) user from benefitStart: gifts taken (the last on
        /// benefitGiftDay), the mission stage running and its day, stages rewarded, the stage whose
        /// clear was told.</summary>
        public byte benefitCase;
        public DateTime benefitStart, benefitGiftDay, benefitMissionDay;
        public byte benefitGifts, benefitMissionStep, benefitMissionRecv, benefitMissionTold;
        /// <summary>The day the daily event mission's reward was taken.</summary>
        public DateTime eventMissionDay;
    }
}
