using UnityEngine;
using System.Collections.Generic;

namespace Club
{
	//! 클럽 점령전 유저
	public class OccupyUser : User
	{
		//! 점령전 경기장 ID
		public int  stadiumID;
		//! 배정 필드 인덱스
		public int	fieldIdx;
		//! 배정 슬롯 인덱스
		public int	slotIdx;
		//! 플레이 카운트
		public int	playCount;
		//! 등록 예약 시간
		public int	registSec;
		//! 순위
		public int pointRank;
		//! 매칭 예약 여부
		public byte	btMatching;
		//! 참여 여부(1 : 참여 , 0 : 미참여)
		public byte	btJoin;
		//! 블라인드 정보 여부(1 : 테스트, 0 : 정상)
		public byte	btBlindInfo;
		//! 자기 자신의 유저 정보인지
		public bool	isMyUser;
		//! 클럽 결전 플레이 포인트 정보
		public OccupyRateInfo point = null;
		//! 클럽 결전 승패 정보들
		public OccupyRateInfos rateInfos;
		//! 클럽 변경 예약 정보
		public OccupyPartyChange changeInfo = null;
		//! 플레이 포인트 정보
		public OccupyUserRewardPoint rewardPoint = null;
		
		//! 최대 플레이 카운트
		public int maxPlayCount { get {return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayCount);}}
		//! 참여 여부 확인
		public bool	isJoin				{ get { return (btJoin == 1) ? true : false; } }
		//! 매칭 예약 여부 확인
		public bool isMatching			{ get { return (btMatching == 1) ? true : false; } }
		//! 최대 플레이 횟수 여부
		public bool isMaxGame			{ get { return (playCount == maxPlayCount) ? true : false; } }
		//! 블라인드 여부
		public bool isBlindInfo			{ get { return (btBlindInfo == 1) ? true : false; } }

		public OccupyUser()
		{
			// Data
			stadiumID		= 0;
			fieldIdx		= 0;
			slotIdx			= 0;
			playCount		= 0;
			registSec		= 0;
			btMatching		= 0;
			btJoin			= 0;
			btBlindInfo		= 0;
			pointRank		= 0;
			isMyUser		= false;

			// Class
			point			= new OccupyRateInfo(fieldIdx);
			rewardPoint		= new OccupyUserRewardPoint();
			changeInfo		= new OccupyPartyChange();
			rateInfos		= new OccupyRateInfos();

		}
		
		public OccupyUser(int fieldIdx, int slotIdx)
		{
			// Data
			this.fieldIdx	= fieldIdx;
			this.slotIdx	= slotIdx;
			stadiumID		= 0;
			playCount		= 0;
			registSec		= 0;
			btMatching		= 0;
			btJoin			= 0;
			btBlindInfo		= 0;
			pointRank		= 0;
			isMyUser		= false;
			
			// Class
			point			= new OccupyRateInfo(this.fieldIdx);
			rewardPoint		= new OccupyUserRewardPoint();
			changeInfo		= new OccupyPartyChange();
			rateInfos		= new OccupyRateInfos();

		}

		/** 필드 정리
		*/
		public void Clear() {
			// Data
			stadiumID		= 0;
			fieldIdx		= 0;
			slotIdx			= 0;
			playCount		= 0;
			registSec		= 0;
			btMatching		= 0;
			btJoin			= 0;
			btBlindInfo		= 0;
			pointRank		= 0;
			isMyUser		= false;

			// Class
			point.Reset();
			rewardPoint.Clear();
			changeInfo.Clear();
			rateInfos.Reset();
		}
		//! 복사.
		public void Copy(OccupyUser _user) {
			if (_user == null) {
				return;
			}

			// Data
			stadiumID		= _user.stadiumID;
			fieldIdx		= _user.fieldIdx;
			slotIdx			= _user.slotIdx;
			playCount		= _user.playCount;
			registSec		= _user.registSec;
			btMatching		= _user.btMatching;
			btJoin			= _user.btJoin;
			btBlindInfo		= _user.btBlindInfo;
			pointRank		= _user.pointRank;
			isMyUser		= _user.isMyUser;

			// Class
			CopyTo(_user); // 유저 정보.
			// rateInfos is not copied and keeps this instance's own tallies.
			point.CopyTo(_user.point);
			changeInfo.CopyTo(_user.changeInfo);
			rewardPoint.CopyTo(_user.rewardPoint);
		}

		//! 슬롯인덱스나 필드인덱스가 -1인지 체크
		public bool IsContainParty() {
			// True when either index is negative, that is, when the user has no assigned seat.
			return (fieldIdx < 0 || slotIdx < 0) ? true : false;
		}
		/** 플레이 유저인지 체크
		@return bool : true(일치).
		*/
		public bool IsPlayer() {
			return userKey == Singleton<UserBase>.Inst.nUserKey;
		}
		//! 자리교체 요청 정보 확인
		public bool IsReqChange() {
			return changeInfo.IsReqChange();
		}
		//! 자리교체 요청유저가 자기 자신인지 확인
		public bool IsMyReqChange() {
			return changeInfo.reqUserKey == Singleton<UserBase>.Inst.nUserKey;
		}
		/** 유저가 일치하는 지 체크
		@return bool : 비교한 값이 일치한지 결과.
		*/
		public bool IsFindUser(int _userkey) {
			return (userKey == _userkey) ? true : false;
		}
		/** 유저의 인덱스가 일치하는 지 체크
		@return bool : 비교한 값이 일치한지 결과.
		*/
		public bool IsFindUser(int _fieldIdx, int _slotIdx) {
			return (fieldIdx == _fieldIdx && slotIdx == _slotIdx);
		}
	}
}
