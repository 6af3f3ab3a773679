using UnityEngine;
using System.Collections.Generic;

namespace Club {
//! 클럽 결전 정보
public class OccupyManager {
	//! 점령전 정보 목록
	public List<Occupy> lstOccupy = null;
	//! 자신의 클럽 정보
	public OccupyClub myClub = null;
	//! 점령전 버프 정보
	public OccupyBuff buff = null;
	//! 점령전 - 매치 정보 
	public OccupyMatch matchInfo = null;
	//! 점령전 경기 기록.
	public TeamRecord userRecords = null;
	//! 점령전 이어하기 ID
	public int resumeID = 0;
#region Property
	//! 점령전 유저 정보
	public OccupyUser myUser { get { return Find(); } }
	//! 점령전 상태
	public OccupyState state { get; private set; }
	//! 게임 매니저 핸들
	public Match.DataManager matchDataMgr { get; private set; }
	//! 점령전 진행 정보.
	public Occupy submitOccupy { get { return At(submitStadiumID); } }
	//! 점령전 진행하는 경기장 ID
	public int submitStadiumID { get { return myClub != null ? myClub.submitStadiumID : 0; } }
	//! 클럽 점령전 진행하는 턴 수
	public int submitTurnCount { get { return submitOccupy != null ? submitOccupy.turningCount : 0; } }
#endregion
	
	/// <summary>
	/// Starts in the None state with empty containers, so every reference field is non-null after
	/// construction and the members below can skip null checks on them.
	/// </summary>
	public OccupyManager (){
		state			= OccupyState.None;
		myClub		= new OccupyClub();
		buff		= new OccupyBuff();
		lstOccupy	= new List<Occupy>();

		buff = new OccupyBuff();
		matchInfo = new OccupyMatch();
		matchDataMgr = new Match.DataManager(Match.GameMode.ClubOccupy);
		resumeID = 0;
	}
	
	//! 정보 초기화.
	public void Clear() {
		// Resets contents in place instead of replacing objects, so references held elsewhere to
		// myClub, buff or matchInfo stay valid.
		state = OccupyState.None;
		myClub.Clear();
		buff.Clear();
		matchInfo.Clear();
		
		// Entries are cleared but kept in the list, so At() can still find a stadium by ID after
		// Clear.
		for (int i = 0; i < lstOccupy.Count; ++i) {
			lstOccupy[i].Clear();
		}

		// matchDataMgr is destroyed but not recreated here; a later RegLoad still calls its
		// setters on the same instance.
		if (matchDataMgr != null) {
			matchDataMgr.Destroy();
		}
		resumeID = 0;
	}

	//! 점령전 진행 상태 설정
	public void SetState(OccupyState _state) {
		state = _state;
	}
	//! 클럽 목록에 클럽 데이터 추가
	public void Add(Occupy _occupy) {
		// Null entries are never added, so At() and the loops below can read stadiumID without a
		// null check.
		if (_occupy == null) {
			return;
		}
		
		lstOccupy.Add(_occupy);
	}
	//! 클럽 목록에서 클럽 데이터 제거.
	public void Remove(Occupy _occupy) {
		if (_occupy == null) {
			return;
		}
		for (int i = 0; i < lstOccupy.Count; ++i) {
			lstOccupy.Remove(_occupy);
		}
	}
	//! 같은 클럽 데이터 반환.
	public Occupy Get(Occupy _occupy) {
		if (_occupy == null) {
			return null;
		}
		// Compares by reference, so this returns the argument itself when that instance is in the
		// list and null otherwise.
		foreach (Occupy club in lstOccupy) {
			if (club == _occupy) {
				return club;
			}
		}

		return null;
	}
	//! 경기장 ID와 일치하는 점령전 데이터 반환
	public Occupy At(int stadiumID) {
		// Returns the first entry whose stadiumID matches. An ID of 0 (no submitted stadium)
		// matches only an entry whose stadiumID is 0.
		if (lstOccupy == null) {
			return null;
		}
		for (int i = 0; i < lstOccupy.Count; ++i) {
			if (lstOccupy[i].stadiumID == stadiumID) {
				return lstOccupy[i];
			}
		}

		return null;
	}
	//! 자기 ID와 일치하는 User 정보 반환
	OccupyUser Find() {
		if (myClub != null) {
			// Parties are looked up by 1-based number (i + 1). The first party that contains the
			// user decides the result.
			for (int i = 0; i < myClub.parties.Count; ++i) {
				OccupyParty party = myClub.At_Party (i+1);
				OccupyUser user = (party != null) ? party.At(Singleton<UserBase>.Inst.nUserKey) : null;
				if (user != null) {
					return user;
				}
			}
		}

		return null;
	}

	//! 경기 기록 초기화
	public void ResetRecords() {
		if (userRecords != null) {
			userRecords.Reset ();
		}
	}
	//! 타자 경기 기록 생성
	public BatterRecord MakeBatterRecord(int _uID, int _pID, int _tID) {
		// The record holder is created lazily on first use. Its team IDs come from the first
		// caller's _tID; later calls with another _tID reuse it.
		if (userRecords == null) 
		{
			userRecords = new TeamRecord(_tID, _tID, false);
		}
		return userRecords.MakeBatterRecord (_uID, _pID, _tID);
	}
	//! 투수 경기 기록 생성
	public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID) {
		if (userRecords == null) 
		{
			userRecords = new TeamRecord(_tID, _tID, false);
		}
		return userRecords.MakePitcherRecord (_uID, _pID, _tID);
	}

	//! 제출한 경기장 설정
	public void SetSubmitStadium(int submitID) {
		if (myClub != null) {
			myClub.SetSubmitStadium(submitID);
			
			// The submitted stadium is mirrored into every occupy entry, but only while myClub
			// exists.
			if (lstOccupy != null && 0 < lstOccupy.Count) {
				foreach (Occupy occu in lstOccupy) {
					occu.SetSubmitStadium(submitID);
				}
			}
		}
	}
	//! 설정 가능한 경기장 설정
	public void SetUserStadium(int userStadiumID) {
		if (myClub != null) {
			myClub.SetUserStadium(userStadiumID);
		}
		if (lstOccupy != null && 0 < lstOccupy.Count) {
			foreach (Occupy occu in lstOccupy) {
				occu.SetUserStadium(userStadiumID);
			}
		}
	}
	//! 점령 여부를 반환합니다.
	public bool IsIng() {
		// Returns the isIngOccupy flag of the entry for the submitted stadium, or false when no
		// entry matches.
		for(int i = 0; i < lstOccupy.Count; ++i) {
			if(lstOccupy[i].stadiumID == myClub.submitStadiumID) {
				return lstOccupy[i].isIngOccupy;
			}
		}
		return false;
	}
	//! 클럽결전 추천 여부
	public bool IsSubmit() {
		if (myClub == null) {
			return false;
		}

		return myClub.isSubmit;
	}
	//! 이어하기 설정 되어 있는 지 체크해서 반환
	public bool IsResume() {
		return 0 < resumeID;
	}
	//! 미정 유저의 점령지인지
	public bool IsUserOccupyBySelect(int selStadiumID) {
		for (int i = 0; i < lstOccupy.Count; ++i) {
			return lstOccupy[i].IsUserStadiumBySelect(selStadiumID);
		}

		return false;
	}
	//! 제출된 점령전 데이터 갱신
	public void Refresh_UserStadium() {
		for (int i = 0; i < lstOccupy.Count; ++i) {
			lstOccupy[i].SetSubmitStadium(myClub.submitStadiumID);
		}
	}

	//! 점령전 경기장 ID로 정렬
	public void Sort_Stadium() {
		lstOccupy.Sort(Utility.CompareByOccupyStadium);
	}

	//! 선택 버프 설정.
	public void SetSelectBuff(int uID, bool bActive) {
		if (buff == null) {
			return;
		}
		
		if (bActive) {
			buff.Select(uID);
		}
		else {
			buff.Deselect(uID);
		}
	}
	//! 선택 버프 코스트 구하기
	public int GetSelectBuffCost(E_GAME_MONEY moneyType) {
		if (buff == null) {
			return 0;
		}
		
		int goldCost = 0;
		int cashCost = 0;
		// Buff types are read as table indices 0..length-1. Missing rows are skipped, and only
		// buffs selected in this.buff add to the total.
		for (int i = 0, cnt = Singleton<ClubOccupyBuffTBL>.Inst.length; i < cnt; ++i) {
			ClubOccupyBuffData data = ClubOccupyBuffTBL.GetData((ClubOccupyBuffType)i);
			if (data == null) {
				continue;
			}
			
			if (buff.IsActiveBuff(data.uID)) {
				// Only one currency is summed per call. Any moneyType other than GOLD is treated
				// as cash.
				if (moneyType == E_GAME_MONEY.eGM_POINT) {
					goldCost += data.goldValue;
				}
				else {
					cashCost += data.cashValue;
				}
			}
		}
		
		return (moneyType == E_GAME_MONEY.eGM_POINT) ? goldCost : cashCost;
	}
	public bool IsLakeMoney(E_GAME_MONEY moneyType) {
		int cost = GetSelectBuffCost(moneyType);
		long money = Singleton<UserBase>.Inst.GetMoney(moneyType);
		// True when the player's balance is below the summed cost of the selected buffs in that
		// currency. Example: cost 300, money 250 gives true.
		return money < cost ? true : false;
	}

#region PLAY_MATCH
	//! 클럽결전 플레이 타입
	public Match.PlayType playType { get; private set; }
	//! 클럽결전 플레이 속도 타입
	public bool playQuick { get; private set; }
	//! 클럽결전 플레이 로스터 NO.
	public int playRoster { get { return GetRosterNO(); } set { Utility.playRoster = value; } }
	//! 클럽결전 플레이 스타일
	public Match.PlayStyle playStyle { get; private set; }
	//! 클럽결전 경기 진행 이닝
	public int passInning { get; private set; }

	//! 클럽결전의 진행 방식 등을 등록
	public void RegLoad () {
		// 진행타입
		playType = Utility.playType;
		
		// 속도
		playQuick = Utility.playQuick;
		
		// 로스터
		playRoster = Utility.playRoster;
		
		// 경기 스타일
		playStyle = Utility.playStyle;
		
		// 패스 이닝
		passInning = Utility.passInning;
		
		// Pushes the loaded options into the match data manager so the match runs with the values
		// just read from Utility.
		if (matchDataMgr != null) {
			matchDataMgr.SetPlayType (playType);
			matchDataMgr.SetPlayQuick (playQuick);
			matchDataMgr.SetPlayRoster (playRoster);
			matchDataMgr.SetPlayStyle (playStyle);
			matchDataMgr.SetPassInning (passInning);
		}
	}
	//! 진행 방식 결정 처리.
	public void ApplyPlayType (Match.PlayType selType, Match.PlayStyle selStyle, bool selQuick) {
		// Each option is written both to this manager and to Utility, so the next RegLoad reads
		// the same values back.
		Utility.playType = playType = selType;
		Utility.playStyle = playStyle = selStyle;
		Utility.playQuick = playQuick = selQuick;
	}
	//! 로스터 바꾸기
	public void ApplyPlayRoster (int selRoster) {
		Utility.playRoster = playRoster = selRoster;
	}
	//! 패스 이닝 선택
	public void ApplyPassInning (int selPassInning) {
		Utility.passInning = passInning = selPassInning;
	}
	//! 로스터 번호를 반환
	int GetRosterNO() {
		int rosterNO = Utility.playRoster;
		
		// Numbers at or below defRosterNo are returned unchecked. Higher numbers fall back to
		// defRosterNo when RosterManager rejects them.
		if (Roster.defRosterNo < rosterNO && !Singleton<RosterManager>.Inst.IsValidRoster (rosterNO)) {
			rosterNO = Roster.defRosterNo;
		}
		
		return rosterNO;
	}
#endregion
}
}
