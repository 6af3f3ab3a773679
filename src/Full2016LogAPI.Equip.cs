/*
 * Builds one JSON log record for each game event and passes it to draveLioendGameLog, with one
 * static method per event kind. Every method follows the same path: an I_LogDes object with the
 * event's own fields plus a shared block of currency, team and timestamp fields, then a fixed
 * I_LogId and I_LogDetailId pair, then I_PCSeq from _pcSeq and an I_ConnectIP of "0". The three
 * parts are plain strings joined in that order, and no part is a balanced object on its own. Every
 * value, numbers included, is written as a quoted string, and no method computes or checks
 * anything among the values it is given.
 */
using UnityEngine;
using System;

public partial class Full2016LogAPI : MonoBehaviour {    
    /// <summary>
    /// Sends the record with I_LogId 105 and I_LogDetailId 3. The twelve currency arguments are
    /// written exactly as passed, with no sum or comparison among them. If MyGold_Bef is 1000,
    /// GetGold is 0, UseGold is 200 and MyGold is 900, the record still shows those four numbers.
    /// </summary>
    public static void Bookmark(string cPlayerUID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // In a verbatim interpolated string, {{ gives a literal { and "" gives a quote. This line
        // opens the outer object and the I_LogDes object, then ends with "}, " to close I_LogDes
        // so the id pair can follow directly. Now uses a 24-hour clock with zero padding, so
        // 2:05:09 PM becomes 14:05:09 after the year-month-day part. A null string argument
        // interpolates as an empty value, as in "cOverall":"".
        var jsonLogDes = $@"{{""I_LogDes"":{{""cPlayerUID"":""{cPlayerUID}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Bookmark
        // This part is a plain verbatim literal, not interpolated, so its quotes are only doubled
        // and its braces are not. It ends with ", " because jsonpcSeq starts straight away with
        // the next key.
        var jsonLogId = @"""I_LogId"": ""105"", ""I_LogDetailId"": ""3"", ";
        // _pcSeq is read when this line runs, so the record carries whatever value it holds at
        // that moment. The final }} gives the single brace that closes the outer object opened in
        // jsonLogDes.
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        // The order of the parts is what balances the braces. The result looks like
        // {"I_LogDes":{"cPlayerUID":"…", …, "TeamValue":"…"}, "I_LogId": "105", "I_LogDetailId":
        // "3", "I_PCSeq": "…", "I_ConnectIP": "0"}. Reordering the parts or dropping one leaves
        // the object unbalanced.
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        // Only the finished string is handed on, and the method returns nothing. A caller cannot
        // tell from here whether the record was sent.
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Same layout as Bookmark, with I_LogId 105 and detail 4 and an extra PlayerEnchant key
    /// written right after cPlayerUID. Ids 105/3 and 105/4 are told apart only by I_LogDetailId.
    /// </summary>
    public static void AuctionSystemBuy(string cPlayerUID, string PlayerEnchant, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""cPlayerUID"":""{cPlayerUID}"", ""PlayerEnchant"":""{PlayerEnchant}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Bookmark
        // Changing only the detail number here is enough to make the record differ from
        // Bookmark's. All other keys outside I_LogDes are the same.
        var jsonLogId = @"""I_LogId"": ""105"", ""I_LogDetailId"": ""4"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends I_LogId 106 with detail 1, adding PieceGet after cPlayerUID. PieceGet is a string
    /// here, but PlayerPieceUse takes PieceUse as a long; both end up as quoted text in the JSON.
    /// </summary>
    public static void PlayerPieceGet(string cPlayerUID, string PieceGet, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""cPlayerUID"":""{cPlayerUID}"", ""PieceGet"":""{PieceGet}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //PlayerPiece
        var jsonLogId = @"""I_LogId"": ""106"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends I_LogId 106 with detail 2. PieceUse, PlayerOverall and PlayerEnchant come before Now
    /// in both the parameter list and the JSON.
    /// </summary>
    public static void PlayerPieceUse(string cPlayerUID, long PieceUse, string PlayerOverall, string PlayerEnchant, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // The order of keys follows the order of the parameters, so an added key belongs at the
        // point where it should appear in the output.
        var jsonLogDes = $@"{{""I_LogDes"":{{""cPlayerUID"":""{cPlayerUID}"", ""PieceUse"":""{PieceUse}"", ""PlayerOverall"":""{PlayerOverall}"", ""PlayerEnchant"":""{PlayerEnchant}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //PlayerPiece
        var jsonLogId = @"""I_LogId"": ""106"", ""I_LogDetailId"": ""2"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
   /// <summary>
   /// Sends I_LogId 107 with detail 1. This is one of the methods with no player UID key: the
   /// record starts with HallofFameID and HallofFameRank, both int, then the shared block.
   /// </summary>
   public static void HallofFame(int HallofFameID, int HallofFameRank, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""HallofFameID"":""{HallofFameID}"", ""HallofFameRank"":""{HallofFameRank}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //HallofFame
        var jsonLogId = @"""I_LogId"": ""107"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Sends I_LogId 108 with detail 1, with CollectionID as its only event-specific key.
    /// </summary>
    public static void Collection(int CollectionID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""CollectionID"":""{CollectionID}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Collection
        var jsonLogId = @"""I_LogId"": ""108"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends I_LogId 109 with detail 1. Unlike most methods, its extra keys IsFree, IsJackpot,
    /// KeepGold, cGetItem and RewardItemCount come after TeamValue at the end of I_LogDes. A caller
    /// passing arguments by position must put them after TeamValue.
    /// </summary>
    public static void Roulette(int RouletteID, int UseItemID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue, string IsFree, string IsJackpot, long KeepGold, string cGetItem, int RewardItemCount)
    {
        // KeepGold is a long and RewardItemCount an int, while IsFree and IsJackpot are strings
        // passed through as given. Both are written as "…", so the output does not show which was
        // a number.
        var jsonLogDes = $@"{{""I_LogDes"":{{""RouletteID"":""{RouletteID}"", ""UseItemID"":""{UseItemID}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}"", ""IsFree"":""{IsFree}"", ""IsJackpot"":""{IsJackpot}"", ""KeepGold"":""{KeepGold}"", ""cGetItem"":""{cGetItem}"", ""RewardItemCount"":""{RewardItemCount}""}}, "; //Roulette
        var jsonLogId = @"""I_LogId"": ""109"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends I_LogId 110 with detail 1. cLoginCount is taken as a string, so any text the caller
    /// supplies is written unchanged.
    /// </summary>
    public static void Attendance(string cUserType, string cLoginCount, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""cUserType"":""{cUserType}"", ""cLoginCount"":""{cLoginCount}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Attendance
        var jsonLogId = @"""I_LogId"": ""110"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends I_LogId 111 with detail 1, with cMissionUID, cUserType and cMissionLevel ahead of the
    /// shared block.
    /// </summary>
    public static void NewMission(int cMissionUID, string cUserType, string cMissionLevel, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""cMissionUID"":""{cMissionUID}"", ""cUserType"":""{cUserType}"", ""cMissionLevel"":""{cMissionLevel}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //NewMission
        var jsonLogId = @"""I_LogId"": ""111"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Sends I_LogId 112 with detail 1. Ids 112/1 through 112/7 are shared by Uniform, Mix,
    /// EquipItem, EquipExpUp, EquipItemTransce, EquipRestore and EquipTuning, in that order.
    /// </summary>
    public static void Uniform(int UniformUID, string UniformState, string UniformSlot, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""UniformUID"":""{UniformUID}"", ""UniformState"":""{UniformState}"", ""UniformSlot"":""{UniformSlot}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Uniform
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""1"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Sends 112/2. MaterialsA, MaterialsB and MaterialsC are three separate int keys, not a list,
    /// so the record always carries exactly three material values.
    /// </summary>
    public static void Mix(int MaterialsA, int MaterialsB, int MaterialsC, string cItemUID, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""MaterialsA"":""{MaterialsA}"", ""MaterialsB"":""{MaterialsB}"", ""MaterialsC"":""{MaterialsC}"", ""cItemUID"":""{cItemUID}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //Mix
        // Only the detail number sets this record apart from Uniform's 112/1.
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""2"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Sends 112/3. Type and SlotIndex are strings while PlayerCardID and ItemID are ints, and all
    /// four come before EquipGrade and the shared block.
    /// </summary>
    public static void EquipItem(string Type, string SlotIndex, int PlayerCardID, int ItemID, string EquipGrade, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""Type"":""{Type}"", ""SlotIndex"":""{SlotIndex}"", ""PlayerCardID"":""{PlayerCardID}"", ""ItemID"":""{ItemID}"", ""EquipGrade"":""{EquipGrade}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //EquipItem
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""3"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }

    /// <summary>
    /// Sends 112/4. EquipPackID is the last parameter and the last key in I_LogDes, after
    /// TeamValue, the same trailing placement Roulette uses for its extra keys.
    /// </summary>
    public static void EquipExpUp(int cExpUpItemID, string cItemGrade, string cSrcItemUID, int cRewardExp, int cRemainExp, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue, string EquipPackID) {
        // cRewardExp and cRemainExp are logged as given, with no arithmetic between them or
        // against any other value.
        var jsonLogDes = $@"{{""I_LogDes"":{{""cExpUpItemID"":""{cExpUpItemID}"", ""cItemGrade"":""{cItemGrade}"", ""cSrcItemUID"":""{cSrcItemUID}"", ""cRewardExp"":""{cRewardExp}"", ""cRemainExp"":""{cRemainExp}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}"", ""EquipPackID"":""{EquipPackID}""}}, "; //EquipExpUp
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""4"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends 112/5. The parameter order differs from every other method: cOverall and TeamValue
    /// come before Now, and cTeamUID is last. Callers copying argument lists from a sibling method
    /// must reorder them, and a misplaced string may still compile if the types line up.
    /// </summary>
    public static void EquipItemTransce(int cTransceEquipItem, string cCostItemID, string cResult, int cResultEquipItem, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, string cOverall, string TeamValue, DateTime Now, int cTeamUID)
    {
        // The keys follow the same unusual order, with Now and cTeamUID after TeamValue. A reader
        // that looks keys up by name gets the same fields as in the other records, but their
        // position differs.
        var jsonLogDes = $@"{{""I_LogDes"":{{""cTransceEquipItem"":""{cTransceEquipItem}"", ""cCostItemID"":""{cCostItemID}"", ""cResult"":""{cResult}"", ""cResultEquipItem"":""{cResultEquipItem}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""cTeamUID"":""{cTeamUID}""}}, "; //EquipItemTransce
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""5"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends 112/6, with RestoreEquipItem and RestoreExp as int keys ahead of the shared block.
    /// </summary>
    public static void EquipRestore(int RestoreEquipItem, int RestoreExp, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        var jsonLogDes = $@"{{""I_LogDes"":{{""RestoreEquipItem"":""{RestoreEquipItem}"", ""RestoreExp"":""{RestoreExp}"", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}"", ""MyGold_Bef"":""{MyGold_Bef}"", ""MyDIamond_Bef"":""{MyDIamond_Bef}"", ""MyMPoint_Bef"":""{MyMPoint_Bef}"", ""GetGold"":""{GetGold}"", ""GetDiamond"":""{GetDiamond}"", ""GetMPoint"":""{GetMPoint}"", ""UseGold"":""{UseGold}"", ""UseDiamond"":""{UseDiamond}"", ""UseMPoint"":""{UseMPoint}"", ""MyGold"":""{MyGold}"", ""MyDIamond"":""{MyDIamond}"", ""MyMPoint"":""{MyMPoint}"", ""cTeamUID"":""{cTeamUID}"", ""cOverall"":""{cOverall}"", ""TeamValue"":""{TeamValue}""}}, "; //EquipRestore
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""6"", ";
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        draveLioendGameLog(json);
    }
    
    /// <summary>
    /// Sends 112/7 and has the most event-specific keys. The enchant state before and after comes
    /// as strings: PrevEnchant, PrevEnchantStat, ResultEnchant and ResultEnchantStat.
    /// </summary>
    public static void EquipTuning(int TargetItemID, string cItemGrade, string TuningType, string cSrcItemUID, string PrevEnchant, string PrevEnchantStat, string ResultEnchant, string ResultEnchantStat, DateTime Now, long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint, long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // The I_LogDes text is built from one interpolated piece per key joined with +. Each piece
        // after the first begins with ", ", so a new key needs a new piece in that form. The last
        // piece closes I_LogDes with "}}, " to match the single-string layout of the other
        // methods.
        var jsonLogDes = $@"{{""I_LogDes"":{{""TargetItemID"":""{TargetItemID}"""+
        $@", ""cItemGrade"":""{cItemGrade}"""+
        $@", ""TuningType"":""{TuningType}"""+
        $@", ""cSrcItemUID"":""{cSrcItemUID}"""+
        $@", ""PrevEnchant"":""{PrevEnchant}"""+
        $@", ""PrevEnchantStat"":""{PrevEnchantStat}"""+
        $@", ""ResultEnchant"":""{ResultEnchant}"""+
        $@", ""ResultEnchantStat"":""{ResultEnchantStat}"""+
        $@", ""Now"":""{Now.ToString("yyyy-MM-dd HH:mm:ss")}""" +
        $@", ""MyGold_Bef"":""{MyGold_Bef}""" +
        $@", ""MyDIamond_Bef"":""{MyDIamond_Bef}""" +
        $@", ""MyMPoint_Bef"":""{MyMPoint_Bef}""" +
        $@", ""GetGold"":""{GetGold}""" +
        $@", ""GetDiamond"":""{GetDiamond}""" +
        $@", ""GetMPoint"":""{GetMPoint}""" +
        $@", ""UseGold"":""{UseGold}""" +
        $@", ""UseDiamond"":""{UseDiamond}""" +
        $@", ""UseMPoint"":""{UseMPoint}""" +
        $@", ""MyGold"":""{MyGold}""" +
        $@", ""MyDIamond"":""{MyDIamond}""" +
        $@", ""MyMPoint"":""{MyMPoint}""" +
        $@", ""cTeamUID"":""{cTeamUID}""" +
        $@", ""cOverall"":""{cOverall}""" +
        $@", ""TeamValue"":""{TeamValue}""" +
        $@"}}, "; //EquipTuning
        // The id pair must stay in this part and not inside I_LogDes, since the string above has
        // already closed that object.
        var jsonLogId = @"""I_LogId"": ""112"", ""I_LogDetailId"": ""7"", ";
        // This is the same closing part as in every other method, so the outer brace opened at the
        // start of jsonLogDes is closed here.
        var jsonpcSeq = $@"""I_PCSeq"": ""{_pcSeq}"", ""I_ConnectIP"": ""0""}}";
        // Joining the three parts in this order gives one balanced object. Any piece in the +
        // chain that drops its leading ", " leaves two keys with no comma between them.
        var json = jsonLogDes + jsonLogId + jsonpcSeq;
        // As with the other methods, the record is handed on as a single string, and nothing is
        // returned to the caller.
        draveLioendGameLog(json);
    }
}
