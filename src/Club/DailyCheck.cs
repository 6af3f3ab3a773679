/*
 * Holds one day's club attendance entry. A month and day select a gift row from ClubDailyGiftTBL,
 * and that row's experience and reward item ids and counts are copied into the fields. The
 * item-data properties look those ids up in ItemTBL again on every read. Apply and SetReward fill
 * the entry, and Clear zeroes it.
 */
namespace Club
{
    public class DailyCheck
    {
        #region Value       

        public byte month;                          // 월

        public byte day;                            // 일      

        public int expUID;                          // 경험치 UID

        public int expCount;                        // 경험치 개수

        public int rewardUID;                       // 보상 UID

        public int rewardCount;                     // 보상 개수

        public int clearMemCount;                   // 일일 출석 클럽원 수 정보

        public ItemTBLData rewardData
        {
            get
            {
                // A uID of 0 or below gives null without a table lookup, so isVaildReward reads
                // false after Clear.
                return 0 < rewardUID ? ItemTBL.GetData(rewardUID) : null;
            }
        }

        public ItemTBLData expData
        {
            get
            {
                return 0 < expUID ? ItemTBL.GetData(expUID) : null;
            }
        }

        public bool isVaildReward
        {
            get
            {
                return rewardData == null ? false : true;
            }
        }

        public bool isVaildExp
        {
            get
            {
                return expData == null ? false : true;
            }
        }

        public bool isCheck;                        // 출석 체크 정보

        #endregion

        #region Event

        /// <summary>
        /// Returns SetReward's result; false means no field was changed.
        /// </summary>
        public bool Apply()
        {
            return this.SetReward();
        }

        // 초기화
        public void Clear()
        {
            month = 0;
            day = 0;
            expUID = 0;
            expCount = 0;
            rewardUID = 0;
            rewardCount = 0;
            // clearMemCount is left as it is.
            isCheck = false;
        }

        // 보상 셋 
        public bool SetReward()
        {
            // 달과 일이 모두 비정상일 경우 확인 안시킴.
            if (this.month < 1 && this.day < 1)
                return false;

            ClubDailyGiftData data = ClubDailyGiftTBL.GetReward(month, day);
            // When no row matches, the ids and counts from the previous call stay in place.
            if (data == null)
                return false;

            this.expUID = data.expUID;
            this.expCount = data.expCount;

            this.rewardUID = data.rewardItem;
            this.rewardCount = data.rewardItemCount;

            return true;
        }

        #endregion
    }

}
