using UnityEngine;
using System.Collections.Generic;

namespace Club {
	//! 클럽 결전 매치 정보
	public class OccupyMatch {
		//! 홈 팀 클럽 정보
		public OccupyMatchClub homeClub = null;
		//! 어웨이 팀 클럽 정보
		public OccupyMatchClub awayClub = null;
		//! 결과 정보.
		public OccupyMatchResult resultInfo = null;
		
		//! 자신의 팀인지 체크
		public OccupyMatchClub userClub { get {return GetUserClub();}}
		//! 상대팀 정보
		public OccupyMatchClub otherClub { get { return awayClub != null && awayClub.isMyClub ? homeClub : awayClub; } }

		/// <summary>
		/// Both sides and the result always exist after construction, which IsHomeTeam and
		/// GetUserClub depend on.
		/// </summary>
		public OccupyMatch () {
			homeClub = new OccupyMatchClub();
			awayClub = new OccupyMatchClub();
			resultInfo = new OccupyMatchResult();
		}
		//! 매칭 정보 정리
		public void Clear() {
			homeClub.Clear();
			awayClub.Clear();
			resultInfo.Clear ();
		}
		//! 매칭 정보 설정
		public void Setting(OccupyMatchClub _homeClub, OccupyMatchClub _awayClub) {
			// When either side is null, the previous pairing is kept unchanged.
			if (_homeClub == null || _awayClub == null) {
				return;
			}
			// Clear runs before the replacement, so it wipes the previous objects, which callers
			// may still hold.
			Clear ();
			homeClub = _homeClub;
			awayClub = _awayClub;
		}
		/** 점령전 유저 정보 갱신
		@param club : 요청 클럽.
		@param fieldIdx :  해당하는 유저의 필드 Idx.
		@param slotIdx : 해당하는 유저의 슬롯 Idx.
		@param isBlind : 블라인드 처리 여부 결과.
		*/
		public void Refresh_UserInfo(OccupyMatchClub club, int fieldIdx, int slotIdx, byte isBlind) {
			if (club != null) {
				// club.party is assumed non-null; only its user list is checked.
				if (club.party.users == null) {
					return;
				}
				for (int i = 0; i < club.party.users.Count; ++i) {
					OccupyUser user = club.party.users[i];
					if (user == null) {
						continue;
					}
					if (user.IsFindUser(fieldIdx, slotIdx)) {
						user.btBlindInfo = isBlind;
					}
				}
			}
		}

		//! 홈팀인지 반환
		public bool IsHomeTeam() {
			return homeClub.isMyClub;
		}
		//! HOME/AWAY 자신의 팀 정보를 반환
		public OccupyMatchClub GetUserClub() {
			// When neither side belongs to the player's club, the home side is returned.
			if (awayClub.isMyClub) {
				return awayClub;
			}
			
			return homeClub;
		}
		//! 시합 수 구하기.
		public int GetMatchCount() {
			if (homeClub == null || awayClub == null) {
				return 0;
			}
			
			// Reads matchIdx from the side that is the player's own club, chosen through
			// IsHomeTeam.
			if (IsHomeTeam()) {
				return homeClub.party.matchIdx;
			} else {
				return awayClub.party.matchIdx;
			}
		}
		//! 점령전 포인트 설정
		public void SetOccupyPoint(long occPoint, bool bMyClub) {
			if (bMyClub) {
				if (userClub != null) {
					userClub.SetOccupyPoint(occPoint);
				}
				if (resultInfo != null) {
					// Only the player's own remaining points are written into the result; the
					// opponent's points update only its club.
					resultInfo.remainPoint = occPoint;
				}
			}
			else {
				if (otherClub != null) {
					otherClub.SetOccupyPoint(occPoint);
				}
			}
		}
		//! 클럽 유저 정보 반환
		public OccupyUser GetOccupyUser(bool bHome, int userKey) {
			if (bHome) {
				if (homeClub != null) {
					return homeClub.GetOccupyUser(userKey);
				}
			}
			else {
				if (awayClub != null) {
					return awayClub.GetOccupyUser(userKey);
				}
			}
			return null;
		}
	}
	
	//! 클럽 결전 매치 클럽 정보
	public class OccupyMatchClub {
		//! 클럽 기본 정보
		public ClubBase clubBase = null;
		//! 클럽 결전 파티 정보
		public OccupyParty party = null;
		//! 클럽 결전 필드 정보
		public OccupyField field = null;
		//! 블라인드 오픈 카운트
		public byte blindOpenCtn = 0;
		
		public OccupyMatchClub () {
			clubBase = new ClubBase();
			party = new OccupyParty();
			field = new OccupyField();

			blindOpenCtn = 0;
		}

		//! 자신의 팀인지 체크
		public bool isMyClub { get {return IsMyClub();}}

		//! 매치 정보 초기화
		public void Clear() {
			clubBase.Clear();
			party.Clear();
			field.Clear();

			blindOpenCtn = 0;
		}
		//! 새로운 매치인지
		public bool IsNewMatch() {
			// A match counts as new once the field's new-match timer has expired or the party has
			// played all its games.
			return field.newMatchTimer.isExpire == true || party.isAllGame ? true : false;
		}
		//! 자신의 클럽 정보인지 체크
		bool IsMyClub() {
			// With no club loaded, neither side counts as the player's club.
			if (Singleton<ClubManager>.Inst.clubBase != null) {
				int userClubKey = Singleton<ClubManager>.Inst.clubBase.clubKey;
				return clubBase.clubKey == userClubKey;
			}
			return false;
		}
		//! 전략 포인트 설정
		public void SetOccupyPoint(long occPoint) {
			if (party != null) {
				party.SetOccupyPoint(occPoint);
			}
		}
		//! 클럽 유저 정보 반환
		public OccupyUser GetOccupyUser(int userKey) {
			if (party != null) {
				return party.At(userKey);
			}
			return null;
		}
	}
	
	//! 클럽 결전 매치 결과 정보
	public class OccupyMatchResult {
		//! 경기장 ID
		public int stadiumID = 0;
		//! 필드 인덱스 
		public int fieldIdx = 0;
		//! 순위
		public int rank = 0;
		//! 보상 골드
		public int rewardGold = 0;
		//! 보상 전략 포인트 
		public int rewardPoint = 0;
		//! 남은 전략 포인트
		public long remainPoint = 0;
		//! 클럽의 남은 전략 포인트
		public long remainPartyPoint = 0;

		public OccupyMatchResult() {
			Clear ();
		}
		//! 초기화.
		public void Clear() {
			stadiumID = 0;
			fieldIdx = 0;
			rank = 0;
			rewardGold = 0;
			rewardPoint = 0;
			remainPoint = 0;
			remainPartyPoint = 0;
		}
	}
	 
	//! 클럽 결전 매치 기록 정보.
	public class OccupyMatchRecord {
		//! 클럽 기본 정보.
		public ClubBase clubBase = null;
		//! 유저 정보
		public OccupyUser user = null;
		//! 승/무/패
		public int result = 0;
		//! 상대 득점
		public int homeScore = 0;
		//! 상대 실점
		public int awayScore = 0;
		//! 획득 포인트.
		public long resultPoint = 0;

		public OccupyMatchRecord() {
			clubBase = new ClubBase ();
			user = new OccupyUser ();
			result = 0;
			homeScore = 0;
			awayScore = 0;
			resultPoint = 0;
		}

		//! 정리
		public void Clear() {
			clubBase.Clear ();
			user.Clear ();
			result = 0;
			homeScore = 0;
			awayScore = 0;
			resultPoint = 0;
		}
	}
	//! 클럽 결전 매치 기록 정보들
	public class OccupyMatchRecords {
		//! 클럽 결전 매치 기록 정보 목록
		public List<OccupyMatchRecord> records = null;
		public int successiveCount = 0;
		public long userPoint = 0;

		//! 승리 수
		public int winCount { get { return GetWinCount (); } }
		//! 무승부 수
		public int drawCount { get { return GetDrawCount (); } }
		//! 패배 수
		public int loseCount { get { return GetLoseCount (); } }
		//! 매치 수
		public int matchCount { get { return records != null ? records.Count : 0; } }

		public OccupyMatchRecords() {
			records = new List<OccupyMatchRecord>();
		}
		//! 승리 수 구하기
		public int GetWinCount() {
			int winCnt = 0;
			for (int i = 0; i < records.Count; ++i) {
				if (records[i].result == BallGame.ResultType.Win) {
					winCnt++;
				}
			}
			return winCnt;
		}
		//! 무승부 수 구하기
		public int GetDrawCount() {
			int drawCnt = 0;
			for (int i = 0; i < records.Count; ++i) {
				if (records[i].result == BallGame.ResultType.Draw) {
					drawCnt++;
				}
			}
			return drawCnt;
		}
		//! 패배 수 구하기
		public int GetLoseCount() {
			int loseCnt = 0;
			for (int i = 0; i < records.Count; ++i) {
				if (records[i].result == BallGame.ResultType.Lose) {
					loseCnt++;
				}
			}
			return loseCnt;
		}
	}

	//! 클럽 점령전 종합 기록 정보
	public class OccupyStadiumRecord {
		//! 기본 정보
		public ClubBase clubBase = null;
		//! 승패 합
		public OccupyRateInfos rateInfos = null;
		//! 랭킹
		public int rank = 0;
		
		public OccupyStadiumRecord() {
			clubBase = new ClubBase();
			rateInfos = new OccupyRateInfos();
		}
	}
	//! 클럽 점령전 종합 기록 정보 홀더
	public class OccupyStadiumRecords {
		//! 종합 기록 정보
		public List<OccupyStadiumRecord> records = null;
		//! 우승한 히스토리 정보
		public OccupyStadiumRecord winnerRecord = null;

		public OccupyStadiumRecords() {
			records = new List<OccupyStadiumRecord>();
			winnerRecord = new OccupyStadiumRecord();
		}

		//! 우승 정보가 비어있는지 체크
		public bool IsEmptyWinnerRecord() {
			// Club keys below 1 mean no winner has been set.
			if (winnerRecord.clubBase.clubKey < 1) {
				return true;
			}
			return false;
		}

		//! 결과 정보가 비어있는지 체크
		public bool IsEmptyOtherRecord() {
			if (records.Count < 1)
				return true;

			return false;
		}

		//! 랭킹순으로 오름차순 정렬
		public int CompareByRank(OccupyStadiumRecord left, OccupyStadiumRecord right)
		{
			if (left.rank < right.rank) {
				return -1;
			}
			if (left.rank > right.rank) {
				return 1;
			}
			return 0;
		}
		//! 랭킹순으로 오름차순 정렬
		public void SortByRank() {
			// Ascending rank order, so rank 1 comes first.
			records.Sort(CompareByRank);
		}
	}
}
