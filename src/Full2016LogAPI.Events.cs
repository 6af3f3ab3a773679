using UnityEngine;
using System;

public partial class Full2016LogAPI : MonoBehaviour {

	// 성장미션 달성 로그
	// cMissionUID = 완료한 미션 Index
	// cItemUID = 지급한 구단 코인팩 UID
	// Step = 달성한 단계
	// EndStep = 달성 가능한 단계
	// Now = 시간
	// MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	// MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	// MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	// GetGold = 획득한 구단 코인
	// GetDiamond = 획득한 다이아몬드
	// GetMPoint = 획득한 M Point
	// UseGold = 사용한 구단 코인
	// UseDiamond = 사용한 다이아몬드
	// UseMPoint = 사용한 M Point
	// MyGold = (보상 획득 후) 보유 구단 코인 수
	// MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	// MyMPoint = (보상 획득 후) 보유 M Point 수
	// cTeamUID = 현재 대표팀 Index
	// cOverall = 현재 대표팀 Overall
	// TeamValue = 현재 대표팀 팀 가치
	static public void GrowMissionClear(int cMissionUID, string cItemUID, string Step, string EndStep, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue) {
		// Builds the I_LogDes object by plain concatenation, with no escaping. A string argument
		// that contains a double quote, a backslash or a control character will produce invalid
		// JSON, so callers must pass plain text. A null string argument becomes an empty value
		// (""), because C# concatenation treats null as empty. Every value is sent as a JSON
		// string, numbers included. For example, GetGold = 1500 is written as "GetGold":"1500",
		// not as a number.
		string strlog = "{\"I_LogDes\":{\"cMissionUID\":\"" + cMissionUID + "\", \"cItemUID\":\"" + cItemUID + "\", \"Step\":\"" + Step + "\", \"EndStep\":\"" + EndStep + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The outer object is closed here. The "}, " that ends the previous line closes
				// I_LogDes, and this line adds the routing fields and then the final brace. Keep
				// the two parts paired when adding fields, or the braces will not match.
				strlog = strlog+ "\"I_LogId\": \"" + 7 + "\", \"I_LogDetailId\": \"" + 4 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		// The JSON text is sent as soon as it is built, and this method does no batching or
		// retrying itself.
		draveLioendGameLog(strlog);
	}

	// 성장미션 종료 로그법보상
	// cPlayerUID = 선수 UI
	// cEnchant = 선수 강화 상태
	// PlayerLevel = 종료 후 선수 레벨
	// cItemUID = 지급한 구단 코인팩 UID
	// Now = 시간
	// MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	// MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	// MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	// GetGold = 획득한 구단 코인
	// GetDiamond = 획득한 다이아몬드
	// GetMPoint = 획득한 M Point
	// UseGold = 사용한 구단 코인
	// UseDiamond = 사용한 다이아몬드
	// UseMPoint = 사용한 M Point
	// MyGold = (보상 획득 후) 보유 구단 코인 수
	// MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	// MyMPoint = (보상 획득 후) 보유 M Point 수
	// cTeamUID = 현재 대표팀 Index
	// cOverall = 현재 대표팀 Overall
	// TeamValue = 현재 대표팀 팀 가치
	static public void GrowMissionComplete(string cPlayerUID, string cEnchant, string PlayerLevel, string cItemUID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue) {
		// Same layout as GrowMissionClear, but it starts with player fields instead of mission and
		// step fields. The same no-escaping rule applies to every string argument.
		string strlog = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"cEnchant\":\"" + cEnchant + "\", \"PlayerLevel\":\"" + PlayerLevel + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 7 / 5 marks a growth mission completion, as a sibling of 7 / 4.
				strlog = strlog + "\"I_LogId\": \"" + 7 + "\", \"I_LogDetailId\": \"" + 5 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	// 이벤트 로그
	// cOverall = 계정 Overall
	// cLoginMonth = 기준 마지막 로그인 월
	// cLoginCount = 기준 마지막 로그인 월에 접속일수
	// cItemUID = 이벤트로 지급한 구단 코인팩 UID cItemCount = 로그인 보상으로 지급한 수량
	// Now = 시간 MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	// MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	// MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	// GetGold = 획득한 구단 코인
	// GetDiamond = 획득한 다이아몬드
	// GetMPoint = 획득한 M Point
	// UseGold = 사용한 구단 코인
	// UseDiamond = 사용한 다이아몬드
	// UseMPoint = 사용한 M Point
	// MyGold = (보상 획득 후) 보유 구단 코인 수
	// MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	// MyMPoint = (보상 획득 후) 보유 M Point 수
	// cTeamUID = 현재 대표팀 Index
	// TeamValue = 현재 대표팀 팀 가치
	// ContinueLoginCount = 연속 로그인 보상 달성 횟수
	// ContinueLoginTerm = 연속 로그인 보상 주기
	static public void Event(string cOverall, string cLoginMonth, string cLoginCount, string cItemUID, int cItemCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string TeamValue, string ContinueLoginCount, string ContinueLoginTerm) {
		// cItemCount is an int and is written in its decimal form. ContinueLoginCount and
		// ContinueLoginTerm are strings, passed through unchanged and placed after TeamValue.
		string strlog = "{\"I_LogDes\":{\"cOverall\":\"" + cOverall + "\", \"cLoginMonth\":\"" + cLoginMonth + "\", \"cLoginCount\":\"" + cLoginCount + "\", \"cItemUID\":\"" + cItemUID + "\", \"cItemCount\":\"" + cItemCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"TeamValue\":\"" + TeamValue + "\", \"ContinueLoginCount\":\"" + ContinueLoginCount + "\", \"ContinueLoginTerm\":\"" + ContinueLoginTerm + "\"}, ";
				// The pair 8 / 1 marks a general event reward. Log id 8 groups all the reward
				// events: 8/1 event, 8/2 login, 8/3 GM, 8/4 monthly, 8/5 mail.
				strlog = strlog + "\"I_LogId\": \"" + 8 + "\", \"I_LogDetailId\": \"" + 1 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	// 로그인 이벤트 로그
	// cOverall = 계정 Overall
	// cItemUID = 지급한 구단 코인팩 UID
	// cItemCount = 량보상으로 지급한 수
	// Now = 시간
	// MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	// MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	// MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	// GetGold = 획득한 구단 코인
	// GetDiamond = 획득한 다이아몬드
	// GetMPoint = 획득한 M Point
	// UseGold = 사용한 구단 코인
	// UseDiamond = 사용한 다이아몬드
	// UseMPoint = 사용한 M Point
	// MyGold = (보상 획득 후) 보유 구단 코인 수
	// MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	// MyMPoint = (보상 획득 후) 보유 M Point 수
	// cTeamUID = 현재 대표팀 Index
	// TeamValue = 현재 대표팀 팀 가치
	static public void LoginEvent(string cOverall, string cItemUID, int cItemCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string TeamValue) {
		// This record has no cOverall-for-team field beyond the account value, and no Seal or
		// PlayerLimitBreak fields, unlike GMEvent and MailEvent.
		string strlog = "{\"I_LogDes\":{\"cOverall\":\"" + cOverall + "\", \"cItemUID\":\"" + cItemUID + "\", \"cItemCount\":\"" + cItemCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 8 / 2 marks a login reward.
				strlog = strlog + "\"I_LogId\": \"" + 8 + "\", \"I_LogDetailId\": \"" + 2 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//GM 이벤트 로그
	//cOverall = 계정 Overall
	//cItemUID = 이벤트로 지급한 구단 코인팩 UID
	//cItemCount = 보상으로 지급한 수량
	//Now = 시간
	//MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	//MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (보상 획득 후) 보유 구단 코인 수
	//MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	//MyMPoint = (보상 획득 후) 보유 M Point 수
	//cTeamUID = 현재 대표팀 Index
	//TeamValue = 현재 대표팀 팀 가치
	//Seal = 대표팀 씰 상태
	//PlayerLimitBreak = 대표팀 선수들의 리미트 브레이크 상태
	static public void GMEvent(string cOverall, string cItemUID, int cItemCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string TeamValue, string Seal, string PlayerLimitBreak) {
		// Seal and PlayerLimitBreak are free text and are embedded verbatim. Any quote in a player
		// name inside PlayerLimitBreak would break the JSON.
		string strlog = "{\"I_LogDes\":{\"cOverall\":\"" + cOverall + "\", \"cItemUID\":\"" + cItemUID + "\", \"cItemCount\":\"" + cItemCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"TeamValue\":\"" + TeamValue + "\", \"Seal\":\"" + Seal + "\", \"PlayerLimitBreak\":\"" + PlayerLimitBreak + "\"}, ";
				// The pair 8 / 3 marks a GM-issued reward.
				strlog = strlog + "\"I_LogId\": \"" + 8 + "\", \"I_LogDetailId\": \"" + 3 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//월정액 이벤트 로그
	//cOverall = 계정 Overall
	//cItemUID = 이벤트로 지급한 구단 코인팩 UID
	//cItemCount = 보상으로 지급한 수량
	//Now = 시간
	//MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	//MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (보상 획득 후) 보유 구단 코인 수
	//MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	//MyMPoint = (보상 획득 후) 보유 M Point 수
	//cTeamUID = 현재 대표팀 Index
	//TeamValue = 현재 대표팀 팀 가치
	static public void MonthlyEvent(string cOverall, string cItemUID, int cItemCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string TeamValue) {
		// Same fields as LoginEvent. Only the detail id tells the two apart.
		string strlog = "{\"I_LogDes\":{\"cOverall\":\"" + cOverall + "\", \"cItemUID\":\"" + cItemUID + "\", \"cItemCount\":\"" + cItemCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 8 / 4 marks a monthly subscription reward.
				strlog = strlog + "\"I_LogId\": \"" + 8 + "\", \"I_LogDetailId\": \"" + 4 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//우편 이벤트 로그
	//MailType = 우편 종류("일반우편", "개인우편", "예약우편")
	//cItemUID = 이벤트로 지급한 구단 코인팩 UID
	//Now = 시간
	//MyGold_Bef = (보상 획득 전) 보유 구단 코인 수
	//MyDIamond_Bef = (보상 획득 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (보상 획득 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (보상 획득 후) 보유 구단 코인 수
	//MyDIamond = (보상 획득 후) 보유 다이아몬드 수
	//MyMPoint = (보상 획득 후) 보유 M Point 수
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	//Seal = 대표팀 씰 상태("대표팀 씰 O – 집(#8E6150), 이질(#0000CD), 꿈(#FFB430), 힘(#55C0FF), 체(#00C73C), 지(#ED7AC3)", "대표팀 씰 X")
	//PlayerLimitBreak = 대표팀 선수들  리미트 브레이크 상태("대표팀 선수 리미트 브레이크 O - <선수명,1,1,1,1,1,1,1,1,1,1>,<선수명,3,3,3,3,3,3,3,3,3,3...", "대표팀 선수 리미트 브레이크 X")
	static public void MailEvent(string MailType, string cItemUID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue, string Seal, string PlayerLimitBreak) {
		// MailType is expected to be one of the three mail kinds listed above, but it is not
		// validated here, so any string is logged as given.
		string strlog = "{\"I_LogDes\":{\"MailType\":\"" + MailType + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"Seal\":\"" + Seal + "\", \"PlayerLimitBreak\":\"" + PlayerLimitBreak + "\"}, ";
				// The pair 8 / 5 marks a mail reward.
				strlog = strlog + "\"I_LogId\": \"" + 8 + "\", \"I_LogDetailId\": \"" + 5 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//스카우팅 파견 로그
	//cScoutType = 파견 스카우트 종류
	//MyGold_Bef = (스카우팅 파견 전) 보유 구단 코인 수
	//MyDIamond_Bef = (스카우팅 파견 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (스카우팅 파견 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (스카우팅 파견 후) 보유 구단 코인 수
	//MyDIamond = (스카우팅 파견 후) 보유 다이아몬드 수
	//MyMPoint = (스카우팅 파견 후) 보유 M Point 수
	//Now = 시간
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	static public void ScoutsSent(string cScoutType, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue) {
		// In this record Now comes after the balances rather than near the start. Field order
		// inside I_LogDes differs between methods, so readers must match fields by name, not by
		// position.
		string strlog = "{\"I_LogDes\":{\"cScoutType\":\"" + cScoutType + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// Log id 100 groups the content actions: 1 scout sent, 2 scout recruit, 3 market
				// listing, 4 market signing, 5 pack open, 10 player preview.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 1 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//스카우팅 영입 로그
	//cScoutType = 파견 스카우트 종류
	//cScoutResult = 스카우팅 결과
	//cPlayerUID = 선수 UID
	//cEnchant = 선수 강화 상태
	//MyGold_Bef = (스커우팅 영입 전) 보유 구단 코인 수
	//MyDIamond_Bef = (스커우팅 영입 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (스커우팅 영입 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (스커우팅 영입 후) 보유 구단 코인 수
	//MyDIamond = (스커우팅 영입 후) 보유 다이아몬드 수
	//MyMPoint = (스커우팅 영입 후) 보유 M Point 수
	//Now = 시간
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	static public void ScoutRecruiting(string cScoutType, string cScoutResult, string cPlayerUID, string cEnchant, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"cScoutType\":\"" + cScoutType + "\", \"cScoutResult\":\"" + cScoutResult + "\", \"cPlayerUID\":\"" + cPlayerUID + "\", \"cEnchant\":\"" + cEnchant + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 100 / 2 marks a scouting recruitment result.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 2 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//이적시장 등록 로그
	//cTradeUID = 판매 선수 UID
	//cTradeEnchant = 판매 선수 강화상태
	//Reoffer = 재등록 여부 ("False", "True")
	//BuffVol = 등록 선수 선수가치에 따라 적용된 스킬
	//BuffOverall = 등록 선수 Overall에 따라 적용된 스킬
	//MyGold_Bef = (이적시장 등록 전) 보유 구단 코인 수
	//MyDIamond_Bef = (이적시장 등록 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (이적시장 등록 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (이적시장 등록 후) 보유 구단 코인 수
	//MyDIamond = (이적시장 등록 후) 보유 다이아몬드 수
	//MyMPoint = (이적시장 등록 후) 보유 M Point 수
	//Now = 시간 cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	//BuffArea = 등록 선수 BP에 따른 버프 적용 포지션("Whole", "FW", "MF", "DF", "GK")
	static public void TradeApplications(string cTradeUID, string cTradeEnchant, string Reoffer, string BuffVol, string BuffOverall, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue, string BuffArea) {
		// Reoffer is a string, and the comment above expects the values "False" or "True". Passing
		// a bool's ToString() gives exactly those values.
		string strlog = "{\"I_LogDes\":{\"cTradeUID\":\"" + cTradeUID + "\", \"cTradeEnchant\":\"" + cTradeEnchant + "\", \"Reoffer\":\"" + Reoffer + "\", \"BuffVol\":\"" + BuffVol + "\", \"BuffOverall\":\"" + BuffOverall + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"BuffArea\":\"" + BuffArea + "\"}, ";
				// The pair 100 / 3 marks a transfer market listing.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 3 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//이적시장 영입 로그
	//cPlayerUID = 판매자 UID
	//PlayerOverall = 영입 선수 Overall
	//MyGold_Bef = (이적시장 영입 전) 보유 구단 코인 수
	//MyDIamond_Bef = (이적시장 영입 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (이적시장 영입 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond =획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (이적시장 영입 후) 보유 구단 코인 수
	//MyDIamond = (이적시장 영입 후) 보유 다이아몬드 수
	//MyMPoint = (이적시장 영입 후) 보유 M Point 수
	//Now = 시간
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	static public void TradeSignings(string cPlayerUID, string PlayerOverall, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"PlayerOverall\":\"" + PlayerOverall + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 100 / 4 marks a transfer market signing.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 4 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//팩 개봉 로그
	//cItemUID = 개봉 팩 UID
	//cItemUIDCount = 팩 개봉 횟수
	//cPlayerUID = 선수 UID
	//cEnchant = 선수 강화 상태
	//MyGold_Bef = (팩 개봉 전) 보유 구단 코인 수
	//MyDIamond_Bef = (팩 개봉 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (팩 개봉 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (팩 개봉 후) 보유 구단 코인 수
	//MyDIamond = (팩 개봉 후) 보유 다이아몬드 수
	//MyMPoint = (팩 개봉 후) 보유 M Point 수
	//Now = 시간
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	static public void PackOpen(string cItemUID, string cItemUIDCount, string cPlayerUID, string cEnchant, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue) {
		// cItemUIDCount is passed as a string and logged without any parsing, so a non-numeric
		// value is sent as is.
		string strlog = "{\"I_LogDes\":{\"cItemUID\":\"" + cItemUID + "\", \"cItemUIDCount\":\"" + cItemUIDCount + "\", \"cPlayerUID\":\"" + cPlayerUID + "\", \"cEnchant\":\"" + cEnchant + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The pair 100 / 5 marks a pack opening.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 5 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}


	//선수 프레보기 로그(컨텐츠 관련 로그)
	//cPlayerUID = 이적시장 관리 구단 선수 UID
	//Reoffer = 재등록 여부 ("False", "True")
	//ProtectPlayerUID = 방출 보호 선수 UID
	//cEnchant = 선수 강화 상태
	//PreviewListNo = 선수 프레보기하려는 선수가 위치한 리스트 번호
	//ReofferCount = 현재 재등록 횟수
	//ReofferMaxCount = 재등록 가능 횟수
	//Now = 시간
	//MyGold_Bef = (구매 전) 보유 구단 코인 수
	//MyDIamond_Bef = (구매 전) 보유 다이아몬드 수
	//MyMPoint_Bef = (구매 전) 보유 M Point 수
	//GetGold = 획득한 구단 코인
	//GetDiamond = 획득한 다이아몬드
	//GetMPoint = 획득한 M Point
	//UseGold = 사용한 구단 코인
	//UseDiamond = 사용한 다이아몬드
	//UseMPoint = 사용한 M Point
	//MyGold = (구매 후) 보유 구단 코인 수
	//MyDIamond = (구매 후) 보유 다이아몬드 수
	//MyMPoint = (구매 후) 보유 M Point 수
	//cTeamUID = 현재 대표팀 Index
	//cOverall = 현재 대표팀 Overall
	//TeamValue = 현재 대표팀 팀 가치
	static public void PlayerPreviewList(string cPlayerUID, string Reoffer, string ProtectPlayerUID, string cEnchant, string PreviewListNo, string ReofferCount, string ReofferMaxCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"Reoffer\":\"" + Reoffer + "\", \"ProtectPlayerUID\":\"" + ProtectPlayerUID + "\", \"cEnchant\":\"" + cEnchant + "\", \"PreviewListNo\":\"" + PreviewListNo + "\", \"ReofferCount\":\"" + ReofferCount + "\", \"ReofferMaxCount\":\"" + ReofferMaxCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// This record uses detail id 10, not the next free number 6, so ids within log 100
				// are not contiguous.
				strlog = strlog + "\"I_LogId\": \"" + 100 + "\", \"I_LogDetailId\": \"" + 10 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs the start of a content download with the pair 101 / 1. cdnenter is logged as given.
	/// </summary>
	static public void cdnstart(DateTime Now, int cdnenter) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cdnenter\":\"" + cdnenter + "\"}, ";
				// The pair 101 / 1 for the start must stay distinct from 101 / 2 for the end, so
				// that the two can be paired up in the log.
				strlog = strlog + "\"I_LogId\": \"" + 101 + "\", \"I_LogDetailId\": \"" + 1 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs the end of a content download. It writes the same cdnenter field name as cdnstart, and
	/// only the detail id differs.
	/// </summary>
	static public void cdnexit(DateTime Now, int cdnenter) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cdnenter\":\"" + cdnenter + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 101 + "\", \"I_LogDetailId\": \"" + 2 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs the first tutorial step with the pair 102 / 1. Steps 1 to 6 each have their own method,
	/// and the step number appears both in the field name and in I_LogDetailId.
	/// </summary>
	static public void tutorialstart1(DateTime Now, int tutorial1, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial1\":\"" + tutorial1 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 1 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs tutorial step 2 with the pair 102 / 2.
	/// </summary>
	static public void tutorialstart2(DateTime Now, int tutorial2, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial2\":\"" + tutorial2 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 2 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs tutorial step 3 with the pair 102 / 3.
	/// </summary>
	static public void tutorialstart3(DateTime Now, int tutorial3, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial3\":\"" + tutorial3 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 3 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs tutorial step 4 with the pair 102 / 4.
	/// </summary>
	static public void tutorialstart4(DateTime Now, int tutorial4, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial4\":\"" + tutorial4 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 4 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs tutorial step 5 with the pair 102 / 5.
	/// </summary>
	static public void tutorialstart5(DateTime Now, int tutorial5, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial5\":\"" + tutorial5 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 5 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}

	/// <summary>
	/// Logs tutorial step 6 with the pair 102 / 6. If a step is added, its field name and its
	/// detail id must both be new, or its entries will mix with an existing step.
	/// </summary>
	static public void tutorialstart6(DateTime Now, int tutorial6, int cTeamUID, string cOverall, string TeamValue) {
		string strlog = "{\"I_LogDes\":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"tutorial6\":\"" + tutorial6 + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				strlog = strlog + "\"I_LogId\": \"" + 102 + "\", \"I_LogDetailId\": \"" + 6 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"" + 0 + "\"}";
		draveLioendGameLog(strlog);
	}
}
