/*
 * Turns one game event into a flat JSON text record and hands it to draveLioendGameLog, with one
 * public static method per event kind. Every method builds the same outer shape in one
 * concatenation: an I_LogDes object holding the event's own fields, then a shared block of twelve
 * currency values, cTeamUID, cOverall and TeamValue, followed by a fixed I_LogId and I_LogDetailId
 * pair, the current _pcSeq and an I_ConnectIP that is always "0". Every value, numeric or not, is
 * written as a quoted JSON string. The methods keep no state of their own and need no call order;
 * the only shared value they read is the class-level _pcSeq, taken at the moment of each call.
 */
using UnityEngine;
using LitJson;
using System;

public partial class Full2016LogAPI : UnityEngine.MonoBehaviour
{
    //팀 변경 / 방출
    public static void TeamChange(string cTeamChange, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // Each + step appends a key, its value and a closing quote plus ", ", except the last
        // I_LogDes field, which ends with "}, " so the outer keys can follow; adding a field after
        // TeamValue means moving that brace. A null cTeamChange, cOverall or TeamValue
        // concatenates as an empty string, so the record shows "" rather than null. Now uses HH, a
        // 24-hour clock, so an event at 2 PM shows hour 14. Keys such as MyDIamond and
        // MyDIamond_Bef are spelled exactly as written, and renaming one changes the record's
        // shape.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"cTeamChange\":\"" + cTeamChange + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 113 + "\", " +
            "\"I_LogDetailId\": \"" + 1 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // The record goes out with I_LogId 113 and I_LogDetailId 1, a pair no other method here
        // uses. The method is void and keeps no copy of _InterInfo, so the caller gets nothing
        // back to inspect.
        draveLioendGameLog(_InterInfo);
    }

    //미션 챌린지 상품 구매
    public static void MissionProduct(int ProductID, string Step, int RewardItemID, int RewardItemCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // Four event fields come first, then Now, then the shared currency block in before,
        // gained, used, after order. ProductID, RewardItemID and RewardItemCount are ints but are
        // still quoted; a RewardItemCount of 3 becomes "RewardItemCount":"3". The twelve currency
        // values are only recorded as passed: MyGold is not computed from MyGold_Bef, GetGold and
        // UseGold, nor checked against them.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"ProductID\":\"" + ProductID + "\", " +
            "\"Step\":\"" + Step + "\", " +
            "\"RewardItemID\":\"" + RewardItemID + "\", " +
            "\"RewardItemCount\":\"" + RewardItemCount + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 114 + "\", " +
            "\"I_LogDetailId\": \"" + 1 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent with I_LogId 114 and I_LogDetailId 1. Only this method and TeamChange use an
        // I_LogId above 100, and they differ only in I_LogId, since both use detail 1.
        draveLioendGameLog(_InterInfo);
    }

    //드래프트 확장생성 (선수)
    public static void PlayerDraftCreate(string DraftKind, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // The layout matches TeamChange, with DraftKind as the one event field. The twelve
        // currency parameters are all long and sit side by side, so swapping two of them at a call
        // site still compiles and puts each value under the other's key. Key order in the string
        // follows the parameter order, so reading the call and this list side by side is the way
        // to check a call.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"DraftKind\":\"" + DraftKind + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 100 + "\", " +
            "\"I_LogDetailId\": \"" + 6 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // This is the first of four draft methods that share I_LogId 100; I_LogDetailId 6 tells it
        // apart from them. Their details run 6, 7, 8 and 9 in the order the methods appear.
        draveLioendGameLog(_InterInfo);
    }

    //드래프트 선수 뽑기 완료 후
    public static void PlayerDraftPick(string cPlayerUID, string DraftKind, string SlotNo, int DraftPickKind, string UseDraftPick, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // DraftPickKind is the only int among the five event fields. Like every number here it is
        // quoted, so a DraftPickKind of 2 appears as "DraftPickKind":"2", and the record does not
        // show whether the source was a number or a string. cPlayerUID, SlotNo and UseDraftPick
        // are strings, so a null one becomes an empty "" value.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"cPlayerUID\":\"" + cPlayerUID + "\", " +
            "\"DraftKind\":\"" + DraftKind + "\", " +
            "\"SlotNo\":\"" + SlotNo + "\", " +
            "\"DraftPickKind\":\"" + DraftPickKind + "\", " +
            "\"UseDraftPick\":\"" + UseDraftPick + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 100 + "\", " +
            "\"I_LogDetailId\": \"" + 7 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 100, detail 7. Nothing here remembers earlier calls, so logging the same
        // pick twice with the same arguments and an unchanged _pcSeq sends two records with
        // identical content.
        draveLioendGameLog(_InterInfo);
    }

    //드래프트 선수 뽑기 신청
    public static void PlayerDraftTakeNomination(string GetDraftPick, long MyToken_Bef, long UseToken, long MyToken, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // A token triple, MyToken_Bef, UseToken and MyToken, sits between GetDraftPick and Now.
        // There is no GetToken key, so the record has no field for tokens gained. Like the
        // currency block, the token values are written as passed and are not checked against each
        // other; for example, 10, 1 and 9 appear as "10", "1" and "9".
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"GetDraftPick\":\"" + GetDraftPick + "\", " +
            "\"MyToken_Bef\":\"" + MyToken_Bef + "\", " +
            "\"UseToken\":\"" + UseToken + "\", " +
            "\"MyToken\":\"" + MyToken + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 100 + "\", " +
            "\"I_LogDetailId\": \"" + 8 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 100, detail 8.
        draveLioendGameLog(_InterInfo);
    }

    //드래프트 종료 후 선수 결과
    public static void DraftEndPlayerDraftResult(string cPlayerUID, string DraftKind, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // The event fields are cPlayerUID and DraftKind, both strings, so a null one is written as
        // an empty value. The cPlayerUID and DraftKind keys match those in PlayerDraftPick, so
        // records from the two methods share those field names.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"cPlayerUID\":\"" + cPlayerUID + "\", " +
            "\"DraftKind\":\"" + DraftKind + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 100 + "\", " +
            "\"I_LogDetailId\": \"" + 9 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 100, detail 9, the last of the draft group.
        draveLioendGameLog(_InterInfo);
    }

    //스태프 팩 오픈으로 스태프 획득
    public static void StaffPackOpen(string cItemUID, string cItemUIDCount, string cItemOpenSeq, int UniqueID, int StaffID, string Grade, string StatResult, string SkillResult, int EnchantDeckResult, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, DateTime Now, int cTeamUID, string cOverall, string TeamValue)
    {
        // Unlike the other methods, Now does not follow the event fields. Both the parameter list
        // and the key order put it after MyMPoint and before cTeamUID. An argument list copied
        // from a neighbouring method therefore needs Now moved. A DateTime in a long slot will not
        // compile, but long currency values shifted by one position would still compile. UniqueID,
        // StaffID and EnchantDeckResult are ints and are quoted like everything else.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"cItemUID\":\"" + cItemUID + "\", " +
            "\"cItemUIDCount\":\"" + cItemUIDCount + "\", " +
            "\"cItemOpenSeq\":\"" + cItemOpenSeq + "\", " +
            "\"UniqueID\":\"" + UniqueID + "\", " +
            "\"StaffID\":\"" + StaffID + "\", " +
            "\"Grade\":\"" + Grade + "\", " +
            "\"StatResult\":\"" + StatResult + "\", " +
            "\"SkillResult\":\"" + SkillResult + "\", " +
            "\"EnchantDeckResult\":\"" + EnchantDeckResult + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 1 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent with I_LogId 9 and I_LogDetailId 1. Every staff method from here to the end of the
        // class uses I_LogId 9, with details 1 through 9 in the order they appear.
        draveLioendGameLog(_InterInfo);
    }

    //스태프 룸 방출
    public static void StaffRelease(string cStaffID, string cUniqueID, string cGrade, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // cStaffID, cUniqueID and cGrade are strings here, while StaffUpgrade and
        // StaffTrainingStart take StaffID and UniqueID as ints. Because ints are quoted too, the
        // values look alike in the record, but the keys differ: cStaffID here, StaffID there.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"cStaffID\":\"" + cStaffID + "\", " +
            "\"cUniqueID\":\"" + cUniqueID + "\", " +
            "\"cGrade\":\"" + cGrade + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 2 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 2.
        draveLioendGameLog(_InterInfo);
    }

    //스태프강화
    public static void StaffExpup(int BaseStaffUID, int BaseUniqueID, string BaseStaffGrade, int PrevExp, int GetExp, int ResultExp, string cMaterialStaffID, string cMaterialUniqueID, string cMaterialGrade, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue, string StaffPackID)
    {
        // StaffPackID is the last parameter and the last key inside I_LogDes, so here TeamValue
        // ends with ", " and StaffPackID carries the closing "}, ". Moving or removing StaffPackID
        // means moving that brace to keep the JSON well formed. PrevExp, GetExp and ResultExp are
        // recorded as passed; 120, 30 and 150 appear as "120", "30" and "150" and are not checked
        // to add up.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"BaseStaffUID\":\"" + BaseStaffUID + "\", " +
            "\"BaseUniqueID\":\"" + BaseUniqueID + "\", " +
            "\"BaseStaffGrade\":\"" + BaseStaffGrade + "\", " +
            "\"PrevExp\":\"" + PrevExp + "\", " +
            "\"GetExp\":\"" + GetExp + "\", " +
            "\"ResultExp\":\"" + ResultExp + "\", " +
            "\"cMaterialStaffID\":\"" + cMaterialStaffID + "\", " +
            "\"cMaterialUniqueID\":\"" + cMaterialUniqueID + "\", " +
            "\"cMaterialGrade\":\"" + cMaterialGrade + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\", " +
            "\"StaffPackID\":\"" + StaffPackID + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 3 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 3.
        draveLioendGameLog(_InterInfo);
    }

    //스태프승급
    public static void StaffUpgrade(int StaffID, int UniqueID, string GradePrev, string GradeResult, string StatResult, string SkillResult, int EnchantDeckResult, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // GradePrev and GradeResult are strings and are written as given. StatResult, SkillResult
        // and EnchantDeckResult use the same keys as in StaffPackOpen, StaffTranscent and
        // StaffTrainingEnd, so records from these methods share those field names.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"StaffID\":\"" + StaffID + "\", " +
            "\"UniqueID\":\"" + UniqueID + "\", " +
            "\"GradePrev\":\"" + GradePrev + "\", " +
            "\"GradeResult\":\"" + GradeResult + "\", " +
            "\"StatResult\":\"" + StatResult + "\", " +
            "\"SkillResult\":\"" + SkillResult + "\", " +
            "\"EnchantDeckResult\":\"" + EnchantDeckResult + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 4 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 4.
        draveLioendGameLog(_InterInfo);
    }

    //스태프트랜센던스
    public static void StaffTranscent(int BaseStaffUID, int BaseUniqueID, string BaseStaffGrade, int ResultStaffUID, string GradeResult, string StatResult, string SkillResult, string cMaterialStaffID, string cMaterialUniqueID, string cMaterialGrade, string cTranscentResult, int EnchantDeckResult, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // With twelve event fields, this method builds the longest I_LogDes in the class.
        // BaseStaffUID, BaseUniqueID, ResultStaffUID and EnchantDeckResult are ints and the rest
        // are strings. All are quoted, so a null string and an int both end up as quoted text
        // under their keys.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"BaseStaffUID\":\"" + BaseStaffUID + "\", " +
            "\"BaseUniqueID\":\"" + BaseUniqueID + "\", " +
            "\"BaseStaffGrade\":\"" + BaseStaffGrade + "\", " +
            "\"ResultStaffUID\":\"" + ResultStaffUID + "\", " +
            "\"GradeResult\":\"" + GradeResult + "\", " +
            "\"StatResult\":\"" + StatResult + "\", " +
            "\"SkillResult\":\"" + SkillResult + "\", " +
            "\"cMaterialStaffID\":\"" + cMaterialStaffID + "\", " +
            "\"cMaterialUniqueID\":\"" + cMaterialUniqueID + "\", " +
            "\"cMaterialGrade\":\"" + cMaterialGrade + "\", " +
            "\"cTranscentResult\":\"" + cTranscentResult + "\", " +
            "\"EnchantDeckResult\":\"" + EnchantDeckResult + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 5 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 5.
        draveLioendGameLog(_InterInfo);
    }

    //스태프연습슬롯오픈
    public static void StaffTrainingSlotAdd(string SlotNo, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // SlotNo is the only event field and is a string, so a slot passed as "3" is written
        // "SlotNo":"3". The key matches SlotNo in PlayerDraftPick, StaffTrainingStart and
        // StaffTrainingEnd.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"SlotNo\":\"" + SlotNo + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 6 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 6.
        draveLioendGameLog(_InterInfo);
    }

    //스태프연습시작
    public static void StaffTrainingStart(int StaffID, int UniqueID, string Grade, string SlotNo, string StatPrev, string SkillPrev, int EnchantDeckPrve, string ProtectStat, string ProtectSkill, string ProtectEnchantDeck, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // The int parameter EnchantDeckPrve gives a key with that exact spelling, which differs
        // from EnchantDeckResult in the other staff methods. Anything reading these records must
        // use the key as written. ProtectStat, ProtectSkill and ProtectEnchantDeck are strings and
        // are written as given, with a null becoming an empty value.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"StaffID\":\"" + StaffID + "\", " +
            "\"UniqueID\":\"" + UniqueID + "\", " +
            "\"Grade\":\"" + Grade + "\", " +
            "\"SlotNo\":\"" + SlotNo + "\", " +
            "\"StatPrev\":\"" + StatPrev + "\", " +
            "\"SkillPrev\":\"" + SkillPrev + "\", " +
            "\"EnchantDeckPrve\":\"" + EnchantDeckPrve + "\", " +
            "\"ProtectStat\":\"" + ProtectStat + "\", " +
            "\"ProtectSkill\":\"" + ProtectSkill + "\", " +
            "\"ProtectEnchantDeck\":\"" + ProtectEnchantDeck + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 7 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 7.
        draveLioendGameLog(_InterInfo);
    }

    //스태프연습종료
    public static void StaffTrainingEnd(int StaffID, int UniqueID, string Grade, string SlotNo, string StatResult, string SkillResult, int EnchantDeckResult, string IsQuickEnd, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // IsQuickEnd is a string parameter, not a bool, so the record holds whatever text the
        // caller passes. A bool converted with ToString before the call would arrive as "True" or
        // "False". SlotNo, Grade, StatResult and SkillResult are also strings, while StaffID,
        // UniqueID and EnchantDeckResult are ints.
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"StaffID\":\"" + StaffID + "\", " +
            "\"UniqueID\":\"" + UniqueID + "\", " +
            "\"Grade\":\"" + Grade + "\", " +
            "\"SlotNo\":\"" + SlotNo + "\", " +
            "\"StatResult\":\"" + StatResult + "\", " +
            "\"SkillResult\":\"" + SkillResult + "\", " +
            "\"EnchantDeckResult\":\"" + EnchantDeckResult + "\", " +
            "\"IsQuickEnd\":\"" + IsQuickEnd + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 8 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 8.
        draveLioendGameLog(_InterInfo);
    }

    //스태프슬롯변경
    public static void StaffSwitch(int PrevStaffID, int CurStaffID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // PrevStaffID and CurStaffID are the only event fields. Both are ints, so a switch from 12
        // to 15 appears as "PrevStaffID":"12" and "CurStaffID":"15".
        string _InterInfo = "" +
            "{\"I_LogDes\":" +
            "{\"PrevStaffID\":\"" + PrevStaffID + "\", " +
            "\"CurStaffID\":\"" + CurStaffID + "\", " +
            "\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", " +
            "\"MyGold_Bef\":\"" + MyGold_Bef + "\", " +
            "\"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", " +
            "\"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", " +
            "\"GetGold\":\"" + GetGold + "\", " +
            "\"GetDiamond\":\"" + GetDiamond + "\", " +
            "\"GetMPoint\":\"" + GetMPoint + "\", " +
            "\"UseGold\":\"" + UseGold + "\", " +
            "\"UseDiamond\":\"" + UseDiamond + "\", " +
            "\"UseMPoint\":\"" + UseMPoint + "\", " +
            "\"MyGold\":\"" + MyGold + "\", " +
            "\"MyDIamond\":\"" + MyDIamond + "\", " +
            "\"MyMPoint\":\"" + MyMPoint + "\", " +
            "\"cTeamUID\":\"" + cTeamUID + "\", " +
            "\"cOverall\":\"" + cOverall + "\", " +
            "\"TeamValue\":\"" + TeamValue + "\"}, " +
            "\"I_LogId\": \"" + 9 + "\", " +
            "\"I_LogDetailId\": \"" + 9 + "\", " +
            "\"I_PCSeq\": \"" + _pcSeq + "\", " +
            "\"I_ConnectIP\": \"" + "0" + "\"" +
            "}";
        // Sent as I_LogId 9, detail 9, the highest detail in the I_LogId 9 group here.
        draveLioendGameLog(_InterInfo);
    }
}
