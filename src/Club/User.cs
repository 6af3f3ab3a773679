/*
 * Holds one club member's profile and activity data. Its helpers compare the member's club key
 * with the current user's club and test whether the member joined within the last day. CopyTo
 * pulls fields from another User into this one.
 */
using UnityEngine;
using System;

// 클럽 유저
namespace Club
{
	//! 클럽 유저 정보
	public class User
	{
		public int			clubKey;
		public int			userKey;
		public int			divisionNo;
		public string		userName;
		public byte			teamNO;
		public byte			nationNO;
		public ClubMemberLevel authLevel;
		public long			accExp;
		public long			weekEXP;
		public long			prevWeekExp;
		public DateTime		joinDate			= DateTime.Now;
		public bool			isLogin;
		public int			rank;
		public ExpireTimer	lastExpireTime		= new ExpireTimer();
		
		public string		introduce;
		public bool			isVersusPlay;
		public FriendVersusType	versusType;
		/// <summary>
		/// These are write-only byte setters: 1 maps to true or Action, and any other value maps to
		/// false or Simul.
		/// </summary>
		public byte			btVersusPlay		{ set {isVersusPlay = (value == 1) ? true : false;}}
		public byte			btVersusType		{ set {versusType = (value == 1) ? FriendVersusType.Action : FriendVersusType.Simul;}}
		
		//! 접속 예약 정보
		public int			lastLoginTime		{ get { return (int)lastExpireTime.totalSeconds; } set { lastExpireTime.Active(value); } }
		//! 종합 능력치
		public byte			overall;
		//! 후원금
		public long			donateMoney;
		//! 친구 정보 여부
		public bool			isFriend;
		//! 친구 정보 여부(1 : 설정, 0 : 해제)
		public byte			btFriend		{ get { return isFriend == true ? (byte)1 : (byte)0; } set { isFriend = (0 < value)? true : false; } }
		
		public User()
		{
		}
		
		//! 자신의 클럽 정보인지 확인.
		public bool IsMyInfo()
		{
			if (Singleton<ClubManager>.Inst.userClub != null &&
			    Singleton<ClubManager>.Inst.userClub.clubBase.clubKey == clubKey)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Overwrites this instance from the argument; introduce, the versus settings and isFriend
		/// keep their old values.
		/// </summary>
		public void CopyTo(User user)
		{
			clubKey = user.clubKey;
			userKey = user.userKey;
			userName = user.userName;
			teamNO = user.teamNO;
			nationNO = user.nationNO;
			authLevel = user.authLevel;
			accExp = user.accExp;
			weekEXP = user.weekEXP;
			prevWeekExp = user.prevWeekExp;
			joinDate = user.joinDate;
			isLogin = user.isLogin;
			rank = user.rank;
			// Both sides go through the property, so the value is read as the source timer's
			// totalSeconds cut to int and restored by calling Active.
			lastLoginTime = user.lastLoginTime;
			overall = user.overall;
			donateMoney = user.donateMoney;
			divisionNo = user.divisionNo;
		}
		
		//! 가입한지 24시간 미만인지 체크
		public bool IsTodayJoin() {
			// TimeSpan.Days truncates, so a join 23 hours ago gives 0 and true, while 25 hours ago
			// gives 1 and false; a joinDate in the future also yields true.
			return (DateTime.Now - joinDate).Days < 1;
		}
	}
}
