/*
 * Keeps the club's daily and weekly missions. Each mission record holds its uID, a progress value
 * and a received flag. It pulls its definition from the daily or weekly table by uID and derives a
 * state from it: Doing while progress is below the table's target, Reward once the target is
 * reached but not received, and Complete once received. Mission holds the two lists and two
 * timers, forwards receive updates to records by uID, collects ids waiting for a reward, and sorts
 * lists with a shared comparer. SetState reads the loaded table data, so Setting has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Club
{
    /// <summary>
    /// A reward entry of an item id and a count. Its item is looked up in ItemTBL on each read and
    /// is null for an id of 0 or below.
    /// </summary>
    public class MissionReward
    {
        #region Value

        public int uID;                     // 아이디
        public int count;                   // 개수

        public ItemTBLData item 
        { 
            get 
            { 
                return 0 < uID ? ItemTBL.GetData(uID) : null; 
            } 
        }

        #endregion

        #region Event
        public MissionReward(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        public void Setting(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        /// <summary>
        /// True only when the id is positive and ItemTBL returns data for it.
        /// </summary>
        public bool IsVaild()
        {
            return item == null ? false : true;
        }
        #endregion
    }

    #region Mission Data

    public class MissionDailyData : IMission
    {
        #region Value

        // IMission
        public int uID { get; set; }                            // 고유키
        public int condition { get; set; }                      // 조건값
        public byte btRecv { get; set; }                        // 보상 수령 유무
        public MissionState state { get; set; }                 // 상태값

        /// <summary>
        /// Only a stored value of exactly 1 counts as received; any other byte counts as not
        /// received.
        /// </summary>
        public bool isRecv { get { return this.btRecv == 1 ? true : false; } }

        // 가지고 있는 Data
        public MissionClubData data;

        public bool isVaild { get { return data == null ? false : true; } }

        #endregion

        #region Event

        public MissionDailyData()
        {
            
        }

        // 셋팅
        public bool Setting()
        {
            // 데이터 셋
            SetTBLData();

            // 유효성 여부 확인
            if (isVaild)
            {
                SetState();
            }

            return isVaild;
        }

        /// <summary>
        /// Sets the flag to 1 or 0 and re-derives the state only when table data is loaded. Without
        /// data, the state stays as it was.
        /// </summary>
        public void RefreshState(bool isRecv)
        {
            if (isRecv)
                this.btRecv = 1;
            else
                this.btRecv = 0;

            if(isVaild)
            {
                SetState();
            }
        }

        // 테이블 데이터 셋
        public void SetTBLData()
        {
            // A null result keeps any data loaded earlier, so a record that once had a row keeps
            // it.
            MissionClubData data = MissionClubDailyTBL.GetData(uID);
            if (data == null)
                return;

            this.data = data;
        }

        // 상태값 셋
        public void SetState()
        {
            // Example with target 10: progress 12 and received gives Complete; progress 12 and not
            // received gives Reward; progress 9 gives Doing whatever the flag. Progress equal to
            // the target counts as reached.
            if (this.data.condition <= this.condition && this.isRecv == true)                // 완료
            {
                this.state = MissionState.Complete;
            }
            else if (this.data.condition <= this.condition && this.isRecv == false)          // 수령
            {
                this.state = MissionState.Reward;
            }
            else                                                                    // 진행중
            {
                this.state = MissionState.Doing;
            }
        }

        #endregion
    }

    public class MissionWeeklyData : IMission
    {
        #region Value

        // IMission
        public int uID { get; set; }                        // 고유키
        public int condition { get; set; }                  // 조건값
        public byte btRecv { get; set; }                    // 보상 수령 상태값
        public MissionState state { get; set; }             // 완료 상태값

        public bool isRecv { get { return this.btRecv == 1 ? true : false; } }        // 수령여부 반환

        // 데이터 시트값
        public MissionClubWeeklyData data;

        public bool isVaild { get { return data == null ? false : true; } }

        #endregion

        #region Event

        public MissionWeeklyData()
        {
        }

        // 셋팅
        public bool Setting()
        {
            // 데이터 셋
            SetTBLData();

            // 유효성 여부 확인
            if (isVaild)
            {
                SetState();
            }

            return isVaild;
        }

        public void RefreshState(bool isRecv)
        {
            if (isRecv)
                this.btRecv = 1;
            else
                this.btRecv = 0;

            if (isVaild)
            {
                SetState();
            }
        }

        // 테이블 데이터 셋
        public void SetTBLData()
        {
            MissionClubWeeklyData data = MissionClubWeeklyTBL.GetData(uID);
            if (data == null)
                return;

            this.data = data;
        }

        // 상태값 셋
        public void SetState()
        {
            // Same rule as the daily version, but the target comes from the weekly row's
            // defaultData.
            if (this.data.defaultData.condition <= this.condition && this.isRecv == true)                // 완료
            {
                this.state = MissionState.Complete;
            }
            else if (this.data.defaultData.condition <= this.condition && this.isRecv == false)          // 수령
            {
                this.state = MissionState.Reward;
            }
            else                                                                    // 진행중
            {
                this.state = MissionState.Doing;
            }
        }

        #endregion
    }

    #endregion Mission Data

    public class Mission
    {
        #region Enum

        /// <summary>
        /// GetMissionList returns the weekly list for any value other than Daily.
        /// </summary>
        public enum ClubMissionType
        {
            Daily   =   0,
            Weekly  =   1,
            Max     =   2,
        }

        #endregion

        #region Value

        public Timer dayTimer;                                                  // 일 타이머

        public Timer weeklyTimer;                                               // 주간 타이머

        public List<IMission> lstDailyMission;                                  // 일일 미션 리스트

        public List<IMission> lstWeeklyMisiion;                                 // 주간 미션 리스트

        #endregion

        #region Event

        public Mission()
        {
            dayTimer = new Timer();
            weeklyTimer = new Timer();

            lstDailyMission = new List<IMission>();
            lstWeeklyMisiion = new List<IMission>();
        }

        /// <summary>
        /// Resets both timers and empties the lists. The list objects are kept, so AddDaily and
        /// AddWeekly keep working afterwards.
        /// </summary>
        public void Clear()
        {
            dayTimer.Reset();
            weeklyTimer.Reset();

            lstDailyMission.Clear();
            lstWeeklyMisiion.Clear();
        }

        // 미션 추가 - 일일
        public void AddDaily(IMission data)
        {
            // There is no check for an existing uID, so the same mission can be added twice.
            if (this.lstDailyMission == null)
                return;

            lstDailyMission.Add(data);
        }

        // 미션 추가 - 주간
        public void AddWeekly(IMission data)
        {
            if (this.lstWeeklyMisiion == null)
                return;

            lstWeeklyMisiion.Add(data);
        }

        /// <summary>
        /// Every record in the given list with a matching uID is refreshed, not only the first.
        /// </summary>
        public void RefreshState(int uID, bool isRecv, List<IMission> lst)
        {
            foreach(var item in lst)
            {
                if(uID == item.uID)
                {
                    item.RefreshState(isRecv);
                }
            }
        }

        public List<IMission> GetMissionList(ClubMissionType type)
        {
            return type == ClubMissionType.Daily ? lstDailyMission : lstWeeklyMisiion;
        }

        /// <summary>
        /// Gathers the uIDs of missions in the Reward state, skipping null entries. Example: Doing,
        /// Reward with uID 5, Complete, Reward with uID 9 gives [5, 9].
        /// </summary>
        public List<int> GetClearReward(ClubMissionType type)
        {
            List<IMission> lstMission = null;
            List<int> rewardList = new List<int>();

            switch (type)
            {
                case ClubMissionType.Daily: lstMission = lstDailyMission; break;
                case ClubMissionType.Weekly: lstMission = lstWeeklyMisiion; break;
            }

            foreach (var item in lstMission)
            {
                if (item == null)
                    continue;

                if (item.state == MissionState.Reward)
                {
                    rewardList.Add(item.uID);
                }
            }

            // Returns null rather than an empty list when nothing is waiting, so callers must test
            // for null.
            return rewardList.Count > 0 ? rewardList : null;
        }

        /// <summary>
        /// Order comes from Utility.CompareClubMission. List.Sort is not stable, so entries that
        /// compare equal may change places.
        /// </summary>
        public void SortDailyMission()
        {
            this.lstDailyMission.Sort(Utility.CompareClubMission);
        }

        public void SortWeeklyMission()
        {
            this.lstWeeklyMisiion.Sort(Utility.CompareClubMission);
        }

        #endregion
    }
}
