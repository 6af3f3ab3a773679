/*
 * The team one club sends to a field: a list of user slots, the match index, the field index and
 * the team point. Slot limits are read from ClubOccupyDefineTBL on every access. Slots are found
 * either by user key or by field and slot index. SetUsers fills the list with empty slots numbered
 * from 1, and after that Add, Refresh_UserInfo and Reset_UserInfo replace slot entries. The
 * change-info methods find a user and clear or stamp its change record. Submission is allowed when
 * the number of slots holding a positive user key lies between the minimum and maximum.
 */
using System;
using System.Collections.Generic;

namespace Club
{
    public class OccupyParty
    {
        #region Value

        public List<OccupyUser>     users        	{ get; private set; }          // 사용자
        public int                  matchIdx;                                   // 진행 중인 경기(1,2,3,4)
        public int                  fieldIdx;                                   // 팔각관(1) / 홍련동환관(2) / 백리청향정(3)
        public OccupyRateInfo       partyPoint;                                 // 팀 점수

        /// <summary>
        /// Read from the table on each access, not cached.
        /// </summary>
        public int                  minUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMin); } }
        public int                  maxUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax); } }

        public bool                 isAbleSubmit { get { return this.IsAbleSubmit(); } }
        public bool                 isAllGame { get { return this.IsAllGame(); } }

        #endregion

        #region Event

        public OccupyParty()
        {
            // The capacity only reserves space; the list starts empty until SetUsers or Add.
            // partyPoint is built while fieldIdx is still 0.
            this.users = new List<OccupyUser>(this.maxUserCount);
            this.partyPoint = new OccupyRateInfo(this.fieldIdx);
        }

        //초기화
        public void Clear()
        {
            // Slots are cleared in place and stay in the list, so the slot count is unchanged.
            for (int i = 0; i < users.Count; i++)
            {
                this.users[i].Clear();
            }

            this.partyPoint.Reset();
            this.matchIdx = 0;
            this.fieldIdx = 0;
        }

        // 유저 정보 셋
        public void SetUsers()
        {
            // Appends rather than replaces, so a second call doubles the slots. It uses the
            // current fieldIdx, so set that first. Example: maximum 3 for field 2 gives slots
            // (2,1), (2,2) and (2,3).
            for (int i = 0; i < maxUserCount; i++)
            {
                int slotIdx = i + 1;
                this.users.Add(new OccupyUser(this.fieldIdx, slotIdx));
            }
        }

        // 점령 정보 셋
        public void SetOccupyPoint(long occPoint)
        {
            if (partyPoint != null)
                partyPoint.point = occPoint;
        }

        /// <summary>
        /// Replaces the first entry with the same field and slot index, then appends the new user
        /// at the end, so list order can change.
        /// </summary>
        public void Add(OccupyUser _user)
        {
            if (_user == null)
                return;

            for (int i = 0; i < this.users.Count; i++)
            {
                if (users[i].IsFindUser(_user.fieldIdx, _user.slotIdx) == true)
                {
                    this.users.Remove(this.users[i]);
                    break;
                }
            }

            this.users.Add(_user);
        }

        /// <summary>
        /// Removes slot entries outright instead of blanking them, so the slot count drops.
        /// </summary>
        public void Remove(int _userKey)
        {
            for (int i = 0; i < this.users.Count; i++)
            {
                if (users[i].userKey == _userKey)
                {
                    this.users.Remove(this.users[i]);
                }
            }
        }

        public OccupyUser Get(OccupyUser _user)
        {
            if (_user == null)
                return null;

            foreach (var user in this.users)
            {
                if (ReferenceEquals(user, _user) == true)
                    return user;
            }

            return null;
        }

        /// <summary>
        /// Keys below 1 mean no user and give null, so blank slots are never returned by key.
        /// </summary>
        public OccupyUser At(int _userKey)
        {
            if (_userKey < 1)
                return null;

            foreach (var user in this.users)
            {
                if (user.IsFindUser(_userKey))
                    return user;
            }

            return null;
        }

        public OccupyUser At(int _fieldIdx, int _slotIdx)
        {
            foreach (var user in this.users)
            {
                if (user.IsFindUser(_fieldIdx, _slotIdx) == true)
                    return user;
            }

            return null;
        }

        /// <summary>
        /// Counts only slots with a positive user key; blank slots from SetUsers or Reset_UserInfo
        /// are skipped.
        /// </summary>
        public int GetJoinUserCount()
        {
            int count = 0;

            if (this.users == null)
                return count;

            for (int i = 0; i < this.users.Count; i++)
            {
                if (0 >= this.users[i].userKey)
                    continue;

                count++;
            }
            return count;
        }

        /// <summary>
        /// An empty list gives true. Blank slots take part through their own isMaxGame.
        /// </summary>
        public bool IsAllGame()
        {
            for (int i = 0; i < this.users.Count; i++)
            {
                if (this.users[i].isMaxGame == false)
                    return false;
            }

            return true;
        }

        public bool IsAbleSubmit()
        {
            if (this.users == null)
                return false;

            // Example with minimum 2 and maximum 4: three filled slots give true, one gives false.
            return this.minUserCount <= this.GetJoinUserCount() && this.GetJoinUserCount() <= this.maxUserCount;
        }

        public bool IsFindParty(int _fieldIdx)
        {
            return this.fieldIdx == _fieldIdx;
        }

        public void Reset_ChangeInfo(int _userKey)
        {
            OccupyUser user = this.At(_userKey);
            if (user == null)
                return;

            user.changeInfo.Clear();
        }

        public void Reset_ChangeInfo(int _fieldIdx, int _slotIdx)
        {
            OccupyUser user = this.At(_fieldIdx, _slotIdx);
            if (user == null)
                return;

            user.changeInfo.Clear();
        }

        public void Refresh_ChangeInfo(int _userKey, int _reqSec)
        {
            OccupyUser user = this.At(_userKey);
            if (user == null)
                return;

            // Stamps the change record with the local user's key and the requested seconds.
            user.changeInfo.Set(Singleton<UserBase>.Inst.nUserKey, _reqSec);
        }

        /// <summary>
        /// Swaps the user's slot for a blank OccupyUser, which keeps its field and slot indices.
        /// </summary>
        public void Reset_UserInfo(int _userKey)
        {
            if (_userKey < 1)
                return;

            OccupyUser user = new OccupyUser();

            for (int i = 0; i < this.users.Count; i++)
            {
                if (users[i].IsFindUser(_userKey) == false)
                    continue;

                // The blank user goes in at the same position, so order and slot count are kept.
                user = new OccupyUser(this.users[i].fieldIdx, this.users[i].slotIdx);
                this.users[i] = user;
                break;
            }
        }

        /// <summary>
        /// Puts the given user at the matching slot's position; when no slot matches, nothing is
        /// added.
        /// </summary>
        public void Refresh_UserInfo(int _fieldIdx, int _slotIdx, OccupyUser _user)
        {
            for (int i = 0; i < this.users.Count; i++)
            {
                if (users[i].IsFindUser(_fieldIdx, _slotIdx) == false)
                    continue;

                users[i] = _user;
                break;
            }
        }

        public void Sort_Party()
        {
            // Order comes from Utility.CompareByOccupyParty.
            this.users.Sort(Utility.CompareByOccupyParty);
        }

        #endregion
    }
}
