/*
 * One club's side in occupation: its ClubBase, parties keyed by field index, fields, submitted and
 * user stadium ids, and a point total. Adding a party replaces any party with the same field
 * index, while fields are appended as given. Both can be found by reference or by field index. The
 * win count lives on the club's emblem, so successive reads 0 without a club base. Clear resets
 * the values and clears the contained parties and fields in place without removing them from their
 * lists.
 */
using System;
using System.Collections.Generic;

namespace Club
{
    public class OccupyClub
    {
        #region Enum

        #endregion

        #region Value        

        public ClubBase     clubBase            { get; private set; }       // 클럽 정보

        public List<OccupyParty> parties        { get; private set; }      // 경기 데이터

        public List<OccupyField> fields         { get; private set; }       // 필드 정보

        public int          submitStadiumID     { get; private set; }       // 서버로 친선전 신청한 스타디움 ID

        /// <summary>
        /// Any positive submitted id counts as submitted; it is 0 after construction and after
        /// Clear.
        /// </summary>
        public bool         isSubmit            { get { return submitStadiumID > 0 ? true : false; } }

        public int          userStadiumID       { get; private set; }       // 유저 스타디움 ID

        public bool         isUserStadium       { get; private set; }       // 유저 스타디움인지 확인.

        public bool         isJoin;                                         // 참여 여부

        /// <summary>
        /// Stored on clubBase.emblem, so it is shared with anything else holding the same ClubBase
        /// object. Writes are dropped when clubBase is null.
        /// </summary>
        public int          successive          { get { return clubBase != null ? this.clubBase.emblem.winCount : 0; } 
                                                  set { if(clubBase != null) this.clubBase.emblem.winCount = value; } }   // 달성 필드수

        public int          clubPoint           { get; private set; }        // 클럽 포인트

        public bool         isPlayer            { get; set; }               // 참여 클럽 확인

        #endregion

        #region Event  


        public OccupyClub()
        {
            this.clubBase = new ClubBase();
            this.parties = new List<OccupyParty>();
            this.fields = new List<OccupyField>();

            this.submitStadiumID = 0;
            this.userStadiumID = 0;
            this.clubPoint = 0;
            this.isJoin = false;
            this.isPlayer = false;
        }
		
        // Clear Data
        public void Clear()
        {
            // Clears the ClubBase object in place, which also empties the instance passed to
            // SetClubBase wherever else it is referenced.
            this.clubBase.Clear();
            this.submitStadiumID = 0;
            this.userStadiumID = 0;
            this.clubPoint = 0;
            this.isJoin = false;
            this.isPlayer = false;

            for (int i = 0; i < parties.Count; i++)
            {
                this.parties[i].Clear();
            }

            for (int i = 0; i < fields.Count; i++)
            {
                this.fields[i].Clear();
            }
        }

		// 필드 정보 셋
        public void SetJoinFields(bool isJoin)
        {
            for (int i = 0; i < this.fields.Count; i++)
            {
                this.fields[i].isJoin = isJoin;
            }
        }

        /// <summary>
        /// No duplicate check, so the same field or the same index can appear twice.
        /// </summary>
        public void Add(OccupyField _field)
        {
            if (_field == null)
                return;

            this.fields.Add(_field);
        }

        /// <summary>
        /// Matches by reference, so another field object with the same index stays in the list.
        /// </summary>
        public void Remove(OccupyField _field)
        {
            if (_field == null)
                return;

            for (int i = 0; i < this.fields.Count; i++)
            {
                if (ReferenceEquals(this.fields[i], _field) == true)
                {
                    this.fields.Remove(_field);
                }
            }
        }

        /// <summary>
        /// Returns the argument itself if that exact object is in the list, and null otherwise, so
        /// it works as a membership test.
        /// </summary>
        public OccupyField Get(OccupyField _field)
        {
            if (_field == null)
                return null;

            foreach (var field in this.fields)
            {
                if (ReferenceEquals(field, _field) == true)
                    return field;
            }

            return null;
        }

        /// <summary>
        /// Field indexes start at 1; 0 or below returns null at once. The first match wins.
        /// </summary>
        public OccupyField At_Field(int _fieldIdx)
        {
            if (_fieldIdx < 1)
                return null;

            foreach (var field in this.fields)
            {
                if (field.IsFindField(_fieldIdx))
                    return field;
            }

            return null;
        }

        /// <summary>
        /// Replaces the first party with the same field index and then appends. Example: with
        /// parties for fields 1 and 2, adding a new field 2 party removes the old one and puts the
        /// new one last.
        /// </summary>
        public void Add(OccupyParty _party)
        {
            if (_party == null)
                return;

            for (int i = 0; i < this.parties.Count; i++)
            {
                if (this.parties[i].IsFindParty(_party.fieldIdx) == true)
                {
                    this.parties.Remove(this.parties[i]);
                    break;
                }
            }

            this.parties.Add(_party);
        }

        public void Remove(OccupyParty _party)
        {
            if (_party == null)
                return;

            for (int i = 0; i < this.parties.Count; i++)
            {
                if (ReferenceEquals(this.parties[i], _party) == true)
                {
                    this.parties.Remove(_party);
                }
            }
        }

        public OccupyParty Get(OccupyParty _party)
        {
            if (_party == null)
                return null;

            foreach (var party in this.parties)
            {
                if (ReferenceEquals(party, _party) == true)
                    return party;
            }

            return null;
        }

        public OccupyParty At_Party(int _fieldIdx)
        {
            if (_fieldIdx < 1)
                return null;

            foreach (var party in this.parties)
            {
                if (party.IsFindParty(_fieldIdx))
                    return party;
            }

            return null;
        }

        /// <summary>
        /// Passes the local user's key to each party, which blanks that user's slot wherever it
        /// appears.
        /// </summary>
        public void Reset_UserInfo()
        {
            for (int i = 0; i < this.parties.Count; i++)
            {
                this.parties[i].Reset_UserInfo(Singleton<UserBase>.Inst.nUserKey);
            }
		}

		/// <summary>
        /// 친선전에 신청한 스테이지 아이디 셋
        /// </summary>
        /// <param name="_submitID"></param>
        public void SetSubmitStadium(int _submitID)
        {
            this.submitStadiumID = _submitID;
        }

		// 유저 스타디움 ID 셋
        public void SetUserStadium(int _userStadiumID)
        {
            this.userStadiumID = _userStadiumID;
        }

		// 클럽 정보 셋
        public void SetClubBase(ClubBase _clubBase)
        {
            this.clubBase = _clubBase;
        }

		// 클럽 포인트 셋
        public void SetPoint(int _clubPoint)
        {
            this.clubPoint = _clubPoint;
        }

        /// <summary>
        /// Reads clubBase's key, so clubBase must be set.
        /// </summary>
        public bool IsFindClub(int clubKey)
        {
            return this.clubBase.clubKey == clubKey ? true : false;
        }

        /// <summary>
        /// Order comes from Utility.CompareByOccupyField.
        /// </summary>
        public void Sort_Field()
        {
            this.fields.Sort(Utility.CompareByOccupyField);
        }

        #endregion
    }
}
