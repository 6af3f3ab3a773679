using UnityEngine;

namespace Club
{
	//! 클럽 결전 교체 요청 정보
	public class OccupyPartyChange
	{
		//! 교체 신청한 유저키 
		public int reqUserKey;
		//! 신청한 시간
		public int registSec;
		//! 취소 가능 시간
		public int cancelTime			{set {cancelTimer.Active(registSec);}}
		//! 취소 가능 만료 시간 여부
		public ExpireTimer cancelTimer;
		
		public OccupyPartyChange() {
			reqUserKey	= 0;
			registSec	= 0;
			// cancelTime is write-only. Assigning it starts cancelTimer from registSec and ignores
			// the assigned value.
			cancelTime	= 0;
		}
		/** 정보 정리
		*/
		public void Clear() {
			reqUserKey	= 0;
			registSec	= 0;
			cancelTime	= 0;
		}
		
		//! 복사.
		public void CopyTo(OccupyPartyChange _change) {
			Set (_change.reqUserKey, _change.registSec);
			// Set runs first, so the assignment here restarts the timer from the copied registSec.
			cancelTime = _change.cancelTimer.seconds;
		}
		
		/** 자리교체 요청 정보 설정
		@param _reqUserKey : 요청한 유저키값.
		@param _registSec : 등록시간.
		*/
		public void Set(int _reqUserKey, int _registSec) {
			reqUserKey = _reqUserKey;
			registSec = _registSec;
		}
		
		/** 자리교체 요청 정보인지 확인
		@return bool : 요청함.
		*/
		public bool IsReqChange() {
			// Any positive requester key means a seat-change request is pending; 0 means none.
			return (0 < reqUserKey) ? true : false;
		}
	}
}
