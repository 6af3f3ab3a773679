using UnityEngine;


public partial class Full2016LogAPI : MonoBehaviour {
	
#region Fenreto Log API
	
	// 홈런 모드 종료
	public static void HomerunModeEnd(string cPlayerUID, string PlayerOverall, string PlayerEnchant, int ResultPoint, int ResultHomerun, int ResultCombo, int ResultRange, string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cPlayerUID: 선수 uid
			//PlayerOverall: 선수Overall
			//PlayerEnchant: 선수 강화 정보
			//ResultPoint: 획득 점수
			//ResultHomerun: 런갯수
			//ResultCombo: 콤보횟수
			//ResultRange: 비거리
			//cItemUID: cEquipments uid (게임 완료 후 얻은 포인트만 적음)
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
		
			string jsonData = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"PlayerOverall\":\"" + PlayerOverall + "\", \"PlayerEnchant\":\"" + PlayerEnchant + "\", \"ResultPoint\":\"" + ResultPoint + "\", \"ResultHomerun\":\"" + ResultHomerun + "\", \"ResultCombo\":\"" + ResultCombo + "\", \"ResultRange\":\"" + ResultRange  + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
			// The first string leaves the outer object open after closing I_LogDes with "}, ", so
			// this tail must be appended after it and must supply the closing brace. Each enum is
			// cast to int, so the service receives the numeric code. Reordering or renumbering
			// NMLogId or NMLogDetailId members changes what gets logged, while renaming them does
			// not. This entry is filed under UserLogin with the HomerunMode_End detail.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserLogin + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.HomerunMode_End + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// Every value, including ints and longs, is written as a JSON string. String arguments
			// go in between quotes exactly as passed, so callers must pass text with no double
			// quote or backslash in it.
			draveLioendGameLog(jsonData);
		}
	
	// 시즌 종료 아이템 획득
	public static void HomerunSeasonEnd(string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cItemUID: cEquipments uid
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
		
		
			string jsonData = "{\"I_LogDes\":{\"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
			// This uses the same two-part layout as HomerunModeEnd, with the HomerunSeason_End
			// detail id. _pcSeq is read when the call is made, so it must already be set before
			// the first log of a session.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserLogin + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.HomerunSeason_End + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// The balance fields are only copied into the entry. For example, MyGold_Bef 1000,
			// GetGold 200 and UseGold 50 would be expected to give MyGold 1150, but nothing here
			// checks that the values agree.
			draveLioendGameLog(jsonData);
		}
	
	// 튠경기 시작
	public static void TuneVersusStart(int cTeamUID, string cOverall, string UserUID, string MatchUserUID, string MatchOverall, string Tune, string TopBottom, string UserScore, string MatchUserScore, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, System.DateTime Now, string TeamValue, int ClubBuffCode)
		{
			//cTeamUID:전투력
			//cOverall:평점
			//UserUID:유저 Uid
			//MatchUserUID : 대전 Uid
			//MatchOverall : 대전상대 평점
			//Tune : 튠이름
			//TopBottom : 상위,하위
			//UserScore : 유저 점수
			//MatchUserScore : 대전상대 점수
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수 
			//MyMPoint_Bef: 획득 전 현재 보유 개수 
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수 
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수 
			//UseMPoint: 소모 개수 
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수
			//MyMPoint: 소모 후 현재 보유 개수 
			//Now:  게임 시각 
			//TeamValue: 보너스 적용 평점 
			//ClubBuffCode: 적용된 버프 코드 
		
			string jsonData = "{\"I_LogDes\":{\"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"UserUID\":\"" + UserUID + "\", \"MatchUserUID\":\"" + MatchUserUID + "\", \"MatchOverall\":\"" + MatchOverall + "\", \"Tune\":\"" + Tune + "\", \"TopBottom\":\"" + TopBottom + "\", \"UserScore\":\"" + UserScore + "\", \"MatchUserScore\":\"" + MatchUserScore + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"TeamValue\":\"" + TeamValue + "\", \"ClubBuffCode\":\"" + ClubBuffCode + "\"}, ";
			// Start and end of a tune match build identical payloads. Only the detail id here,
			// TuneVersus_Start, tells the two entries apart on the service side.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserLogin + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.TuneVersus_Start + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";	
			
			// cTeamUID and ClubBuffCode are ints and are quoted like the rest. Now is formatted as
			// "yyyy-MM-dd HH:mm:ss" on a 24-hour clock with no time zone, so the caller decides
			// whether it passes local or UTC time.
			draveLioendGameLog(jsonData);
		}
	
	// 튠 경기 종료
	public static void TuneVersusEnd(int cTeamUID, string cOverall, string UserUID, string MatchUserUID, string MatchOverall, string Tune, string TopBottom, string UserScore, string MatchUserScore, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, System.DateTime Now, string TeamValue, int ClubBuffCode)
		{
			//cTeamUID:전투력
			//cOverall:평점
			//UserUID:유저 Uid
			//MatchUserUID : 대전 Uid
			//MatchOverall : 대전상대 평점
			//Tune : 튠이름
			//TopBottom : 상위,하위
			//UserScore : 유저 점수
			//MatchUserScore : 대전상대 점수
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//Now:  게임 시각 
			//TeamValue: 보너스 적용 평점 
			//ClubBuffCode: 적용된 버프 코드 
		
			string jsonData = "{\"I_LogDes\":{\"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"UserUID\":\"" + UserUID + "\", \"MatchUserUID\":\"" + MatchUserUID + "\", \"MatchOverall\":\"" + MatchOverall + "\", \"Tune\":\"" + Tune + "\", \"TopBottom\":\"" + TopBottom + "\", \"UserScore\":\"" + UserScore + "\", \"MatchUserScore\":\"" + MatchUserScore + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"TeamValue\":\"" + TeamValue + "\", \"ClubBuffCode\":\"" + ClubBuffCode + "\"}, ";
			// The fields match TuneVersusStart exactly, and only TuneVersus_End differs. Keep the
			// two field lists in step when either one changes.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserLogin + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.TuneVersus_End + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
			// I_ConnectIP is always sent as "0", whatever the device address is.
			draveLioendGameLog(jsonData);
		}
	
	// 상점 구매
	public static void ItemBuy(string cItemTyp, string cItemUID, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cRemainCount, System.DateTime Now, int cTeamUID, string cOverall, string TeamValue, string FreeItem, int UseCP, int RewardCP, long RemainCP)
		{
			//cItemTyp: 아이템 type
			//cItemUID: 아이템 uid
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cRemainCount: 구매수량
			//Now:  게임 시각 
			//TeamValue: 보너스 적용 평점 
			//FreeItem: 티켓상점 당첨아이템 (cItemUID/Count,cItemUID/Count)
		
			string jsonData = "{\"I_LogDes\":{\"cItemTyp\":\"" + cItemTyp + "\", \"cItemUID\":\"" + cItemUID + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cRemainCount\":\"" + cRemainCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"FreeItem\":\"" + FreeItem + "\", \"UseCP\":\"" + UseCP + "\", \"RewardCP\":\"" + RewardCP + "\", \"RemainCP\":\"" + RemainCP + "\"}, ";
			// Shop purchases are filed under the UserPurchase log id. FreeItem is one string in
			// the form "cItemUID/Count,cItemUID/Count" and is sent without being split. If there
			// is no win, the caller supplies whatever placeholder it uses.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserPurchase + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.Shop_Buy + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// UseCP and RewardCP are ints, while RemainCP is a long. All three are sent as strings
			// alongside the currency fields.
			draveLioendGameLog(jsonData);
		}
	
	// 아이템 사용
	public static void ItemUse(string cItemType, string cItemUID, int cUseCount, int cRemainCount, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cItemType: 아이템 type
			//cItemUID: 아이템 uid
			//cUseCount: 사용개수
			//cRemainCount: 구매수량
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력
			//cOverall: 평점
			//TeamValue: 보너스 적용 평점 
		
			string jsonData = "{\"I_LogDes\":{\"cItemType\":\"" + cItemType + "\", \"cItemUID\":\"" + cItemUID + "\", \"cUseCount\":\"" + cUseCount + "\", \"cRemainCount\":\"" + cRemainCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
			// Item use is filed under the UserPurchase log id, as purchases are. Only the detail
			// id, ItemUse, separates it from a shop entry.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserPurchase + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.ItemUse + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
			// cUseCount and cRemainCount are logged as given. The method does not relate them to
			// each other or to any earlier purchase entry.
			draveLioendGameLog(jsonData);
		}
	
	// 아이템 삭제
	public static void ItemDelete(string cItemType, string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue, int cDelCount)
		{
			//cItemType: 타입
			//cItemUID: 아이템 uid 
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력
			//cOverall: 평점
			//TeamValue: 보너스 적용 평점 
			//cDelCount: 폐기수량 (Max)
		
			string jsonData = "{\"I_LogDes\":{\"cItemType\":\"" + cItemType + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"cDelCount\":\"" + cDelCount + "\"}, ";
			// cDelCount is added last in I_LogDes, after TeamValue. Its position does not matter
			// to JSON readers, but the key name must stay as it is for the log schema.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserPurchase + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.ItemDelete + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// Deletion still carries the full before, gain, use and after balance set, so the
			// caller passes zeros for any currency the deletion does not touch.
			draveLioendGameLog(jsonData);
		}
	
	// 아이템 획득
	public static void ItemGet(string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cItemUID: 아이템 uid 
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력
			//cOverall: 평점
			//TeamValue: 보너스 적용 평점 
		
			string jsonData = "{\"I_LogDes\":{\"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
			// ItemGet has the smallest item payload, with no type or count fields. Only cItemUID
			// identifies what was gained.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserPurchase + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.ItemGet + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// Like the other item logs, this uses the UserPurchase log id with its own detail id.
			draveLioendGameLog(jsonData);
		}
	
	// 아이템 교환	
	public static void ItemChange(int MaterialsA, int MaterialsB, int MaterialsC, int MaterialsD, int MaterialsConutA, int MaterialsConutB, int MaterialsConutC, int MaterialsConutD, string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue, int ExchangeCountMax, int ExchangeCount)
		{
			//MaterialsA: 재료 A uid
			//MaterialsB: 재료 B uid
			//MaterialsC: 재료 C uid
			//MaterialsD: 재료 D uid
			//MaterialsConutA: 재료 A 수
			//MaterialsConutB: 재료 B 수
			//MaterialsConutC: 재료 C 수
			//MaterialsConutD: 재료 D 수
			//cItemUID: 아이템 uid
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력
			//cOverall: 평점
			//TeamValue: 보너스 적용 평점 
		
			string jsonData = "{\"I_LogDes\":{\"MaterialsA\":\"" + MaterialsA + "\", \"MaterialsB\":\"" + MaterialsB + "\", \"MaterialsC\":\"" + MaterialsC + "\", \"MaterialsD\":\"" + MaterialsD + "\", \"MaterialsConutA\":\"" + MaterialsConutA + "\", \"MaterialsConutB\":\"" + MaterialsConutB + "\", \"MaterialsConutC\":\"" + MaterialsConutC + "\", \"MaterialsConutD\":\"" + MaterialsConutD + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"ExchangeCountMax\":\"" + ExchangeCountMax + "\", \"ExchangeCount\":\"" + ExchangeCount + "\"}, ";
			// The material ids and counts are positional pairs, so MaterialsA goes with
			// MaterialsConutA and so on. The key spelling "Conut" is part of the sent schema and
			// must not be corrected on one side only. ExchangeCountMax and ExchangeCount come at
			// the end, after TeamValue.
			jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.UserPurchase + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.ItemChange + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
			
			// Unused material slots still get sent, since all four pairs are always written. The
			// caller chooses the value that marks an empty slot.
			draveLioendGameLog(jsonData);
		}
	
	// 카드 강화
	public static void CardUpgragde(string cPlayerUID, string cDestEnchant, string cSrcEnchant, string cEnchantResult, 
								   string EndEnchant, string Useprot, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold,
								   long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, System.DateTime Now, int cTeamUID, string cOverall,
									string TeamValue, string EnchantPonit, int MyEnchantPonit, int MaterialPlayerID, string IsEvent, string EventGrade,
									string EventCount, string EventMaxCount, string cItemUID, string Seal  ,string DestLimitBreak, int DestLimitBreakPoint, string EndtLimitBreak,
									int EndtLimitBreakPoint)
		{		
			//cPlayerUID: 선수uid
			//cDestEnchant: 강화 전 cEnchant(강화하기 전 선수 강화 상태)
			//cSrcEnchant: 재료 플레이어 항상+0 ( 재료로 사용된 플레이어 366e1a4d-2dec-4096-b039-cf24c37f00c9+0)
			//cEnchantResult: 강화 실패 여부(0: 성공 1: 실패)
			//EndEnchant: 강화 후 Enchant(강화 후 강화된 수치(강화에 실패하면 0))
			//Useprot: 보호권 사용 여부 (0: 미사용 1: 사용)
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수 
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수 
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수 
			//UseMPoint: 소모 개수 
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수
			//MyMPoint: 소모 후 현재 보유 개수 
			//Now:  게임 시각 
			//cTeamUID:전투력
			//cOverall:평점
			//TeamValue: 보너스 적용 평점 
			//EnchantPonit: 강화레벨(최대 누적강화점수가 아닌 강화해금레벨로 강화하기 위해 필요하게 될 강화 점수(cEquipments.enchant(?) 테이블에 보유한 강화 점수 단위)
			//MyEnchantPonit: 누적강화점수(현재까지 누적 강화점수)
			//MaterialPlayerID: 강화에 사용한 재료 선수루트 제외하기 위함
			//IsEvent: 강화이벤트 여부(0: 비진행중 1: 강화 이벤트 발생)
			//EventGrade: 강화이벤트 정보
			//EventCount: 이벤트 강화 횟수(EventCount: 2//EventMaxCount: 3)= 3회 중2회 성공했다는 의미(3회중2회 2배 행사 중)
			//EventMaxCount: 이벤트 강화 총 횟수
			//cItemUID;강화 적용한 플레이어 uid
			//Seal;강화 할 때 적용된 봉인 트리거
			//DestLimitBreak ;강화 전 돌파수치
			//DestLimitBreakPoint ;강화 전 돌파 포인트
			//EndtLimitBreak ;강화 후 돌파수치
			//EndtLimitBreakPoint;강화 후 돌파 포인트
		
			
		
			string jsonData = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"cDestEnchant\":\"" + cDestEnchant + "\", \"cSrcEnchant\":\"" + cSrcEnchant + "\", \"cEnchantResult\":\"" + cEnchantResult + "\", \"EndEnchant\":\"" + EndEnchant + "\", \"Useprot\":\"" + Useprot + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\", \"EnchantPonit\":\"" + EnchantPonit + "\", \"MyEnchantPonit\":\"" + MyEnchantPonit + "\", \"MaterialPlayerID\":\"" + MaterialPlayerID + "\", \"IsEvent\":\"" + IsEvent + "\", \"EventGrade\":\"" + EventGrade + "\", \"EventCount\":\"" + EventCount + "\", \"EventMaxCount\":\"" + EventMaxCount + "\", \"cItemUID\":\"" + cItemUID + "\", \"Seal\":\"" + Seal + "\", \"DestLimitBreak\":\"" + DestLimitBreak + "\", \"DestLimitBreakPoint\":\"" + DestLimitBreakPoint + "\", \"EndtLimitBreak\":\"" + EndtLimitBreak + "\", \"EndtLimitBreakPoint\":\"" + EndtLimitBreakPoint + "\"}, ";
				// Card upgrade is filed under the PlayerData log id. Key names such as
				// "EnchantPonit", "EndtLimitBreak" and the method name's detail id "CardUpgragde"
				// are sent exactly as spelled and must match what the service expects.
				// cEnchantResult and Useprot are strings holding "0" or "1" according to the
				// parameter notes, so callers pass the digit text, not a bool.
				jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.PlayerData + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.CardUpgragde + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
				// The limit-break fields show the state before (Dest) and after (Endt) the upgrade
				// in one entry. A failed upgrade still sends both pairs.
				draveLioendGameLog(jsonData);
			}
	
	// 카드 돌파
	public static void CardLimitBreak(string cPlayerUID, string PlayerEnchant, string cLimitBreakResult,
								   string DestLimitBreak, string EndtLimitBreak, string MaterialPlayerUID, int LimitBreakPonit_Bef, int LimitBreakPonit, int MyLimitBreakPonit, int LimitBreakBooster,
									int ItemUse, string ItemUseCount, string probability ,  string Seal , string IsEvent, int Eventprobability, int EventDiscount  
								   ,int EventEnchantPonit, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold,
								   long  UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall,
									string TeamValue)
		{
			//PlayerEnchant : 강화점수
			//DestLimitBreak: 강화 전 돌파 수치
			//EndtLimitBreak: 강화 후 돌파 수치
			//LimitBreakPonit_Bef:(강화 전 돌파점수)
			//LimitBreakPonit: 카드 강화 재료를 사용하여 누적한  돌파점수(획득점수)
			//MyLimitBreakPonit; 카드 강화 재료를 사용하여 누적된 점수
			//LimitBreakBooster: 부스터 경험치 
			//ItemUse	,돌파코인 사용
			//MyGold_Bef: 획득 전 현재 보유 개수  
			//MyDIamond_Bef: 획득 전 현재 보유 개수  
			//MyMPoint_Bef: 획득 전 현재 보유 개수  
			//GetGold: 획득 개수  
			//GetDiamond: 획득 개수  
			//GetMPoint: 획득 개수  
			//UseGold: 소모 개수  
			//UseDiamond: 소모 개수  
			//UseMPoint: 소모 개수  
			//MyGold: 소모 후 현재 보유 개수  
			//MyDIamond: 소모 후 현재 보유 개수   
			//MyMPoint: 소모 후 현재 보유 개수   
			//cTeamUID: 전투력  
			//cOverall: 평점  
			//TeamValue: 보너스 적용 평점  
		
			string jsonData = "{\"I_LogDes\":{\"cPlayerUID\":\"" + cPlayerUID + "\", \"PlayerEnchant\":\"" + PlayerEnchant + "\", \"cLimitBreakResult\":\"" + cLimitBreakResult + "\", \"DestLimitBreak\":\"" + DestLimitBreak + "\", \"EndtLimitBreak\":\"" + EndtLimitBreak + "\", \"MaterialPlayerUID\":\"" + MaterialPlayerUID + "\", \"LimitBreakPonit_Bef\":\"" + LimitBreakPonit_Bef + "\", \"LimitBreakPonit\":\"" + LimitBreakPonit + "\", \"MyLimitBreakPonit\":\"" + MyLimitBreakPonit + "\", \"LimitBreakBooster\":\"" + LimitBreakBooster + "\", \"ItemUse\":\"" + ItemUse + "\", \"ItemUseCount\":\"" + ItemUseCount + "\", \"probability\":\"" + probability + "\", \"Seal\":\"" + Seal + "\", \"IsEvent\":\"" + IsEvent + "\", \"Eventprobability\":\"" + Eventprobability + "\", \"EventDiscount\":\"" + EventDiscount + "\", \"EventEnchantPonit\":\"" + EventEnchantPonit + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The key order here follows the parameter order and puts Now before the balances,
				// unlike CardUpgragde. The order has no effect on the JSON meaning. This entry
				// uses the PlayerData log id with the CardLimitBreak detail.
				jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.PlayerData + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.CardLimitBreak + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
				// ItemUse and the event ints are numeric, while ItemUseCount, probability and
				// IsEvent are strings. All of them are quoted the same way in the output.
				draveLioendGameLog(jsonData);
			}
	
	// 미션 진행
	public static void Mission(int cMissionUID, string cMissionLevel, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold,
							   long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cMissionUID: 미션 uid
			//cMissionLevel: 미션 난이도
			//Now: 게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수 
			//MyDIamond_Bef: 획득 전 현재 보유 개수 
			//MyMPoint_Bef: 획득 전 현재 보유 개수 
			//GetGold: 획득 개수 
			//GetDiamond: 획득 개수 
			//GetMPoint: 획득 개수 
			//UseGold: 소모 개수 
			//UseDiamond: 소모 개수 
			//UseMPoint: 소모 개수 
			//MyGold: 소모 후 현재 보유 개수 
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력 
			//cOverall: 평점 
			//TeamValue: 보너스 적용 평점 
		
			string jsonData = "{\"I_LogDes\":{\"cMissionUID\":\"" + cMissionUID + "\", \"cMissionLevel\":\"" + cMissionLevel + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID  + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// Mission progress and mission reward share the Mission log id and differ only by
				// Mission_Play and Mission_Reward.
				jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.Mission + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.Mission_Play + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
				// cMissionUID is an int and cMissionLevel is a string. Both are sent as given.
				draveLioendGameLog(jsonData);
			}
	
	// 미션 보상
	public static void MissionReward(int cMissionUID, string cMissionLevel, string cItemUID, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef,
							   long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, 
							   long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cMissionUID: 미션 uid
			//cMissionLevel: 미션 난이도
			//cItemUID: 아이템 uid  (없으면 ‘-‘)  
			//Now:  게임 시각
			//MyGold_Bef: 획득 전 현재 보유 개수
			//MyDIamond_Bef: 획득 전 현재 보유 개수
			//MyMPoint_Bef: 획득 전 현재 보유 개수
			//GetGold: 획득 개수
			//GetDiamond: 획득 개수
			//GetMPoint: 획득 개수
			//UseGold: 소모 개수
			//UseDiamond: 소모 개수
			//UseMPoint: 소모 개수
			//MyGold: 소모 후 현재 보유 개수
			//MyDIamond: 소모 후 현재 보유 개수 
			//MyMPoint: 소모 후 현재 보유 개수 
			//cTeamUID: 전투력
			//cOverall: 평점
			//TeamValue: 보너스 적용 평점 
		
			string jsonData = "{\"I_LogDes\":{\"cMissionUID\":\"" + cMissionUID + "\", \"cMissionLevel\":\"" + cMissionLevel + "\", \"cItemUID\":\"" + cItemUID + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// When there is no item, cItemUID is expected to be '-' according to the parameter
				// note, which keeps the key present instead of leaving it empty.
				jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.Mission + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.Mission_Reward + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
				
				// Reward currencies go in the Get* fields. The caller is expected to make the Bef
				// and after balances reflect the reward, and nothing here checks that they do.
				draveLioendGameLog(jsonData);
			}
	
	// 그로우 미션 시작
	public static void GrowMissionStart(int cMissionUID, string cPlayerUID, string PlayerEnchant,
							   string PlayerLevel, System.DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold,
							   long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
		{
			//cPlayerUID : 미션진행 선수
			//PlayerEnchant: 선수의 강화레벨
			//PlayerLevel: 선수의 기본레벨(3레벨씩 최대 100레벨) - 60레벨이상부터는 육성만가능... LV.65+3000(귀속강화)
		

			string jsonData = "{\"I_LogDes\":{\"cMissionUID\":\"" + cMissionUID + "\", \"cPlayerUID\":\"" + cPlayerUID + "\", \"PlayerEnchant\":\"" + PlayerEnchant + "\", \"PlayerLevel\":\"" + PlayerLevel + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";
				// The grow mission reuses the Mission log id with the GrowMission_Start detail.
				// PlayerLevel is passed as a string, so any level format the caller builds is
				// forwarded unchanged.
				jsonData+=  "\"I_LogId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogId.Mission + "\", \"I_LogDetailId\": \"" + (int)FuLL2016.Data.FenretoLogData.NMLogDetailId.GrowMission_Start + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";				
				
				// This is the only grow-mission entry in this class. Starting a grow mission logs
				// the player's enchant and level alongside the usual balance block.
				draveLioendGameLog(jsonData);
			}
	
#endregion
}
