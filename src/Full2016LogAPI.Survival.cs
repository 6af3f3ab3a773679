/*
 * Builds survival-mode game log records as JSON text by string concatenation and hands each one to
 * draveLioendGameLog. Every record has an I_LogDes object holding the event's fields, each written
 * as a quoted string. That object is followed by I_LogId 3, an event-specific I_LogDetailId from
 * 15 to 19, the class's shared _pcSeq and an I_ConnectIP of "0". The five methods differ only in
 * their leading fields and detail id. All of them share the currency fields (before, gained, used,
 * after) and the cTeamUID, cOverall and TeamValue fields.
 */
using System;
using UnityEngine;

public partial class Full2016LogAPI : MonoBehaviour
{
    #region SurvivalRoyale
    /// <summary>
    /// 서바이벌게임방 입장
    /// </summary>
    public static void SurvivalStart(int SurvivalSeason, int TeamID, string PlayerList, string EnchantValue
                                    , string PlayCount, int PrevWinCount, int PrevRanking, DateTime Now
                                    , long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint
                                    , long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // Numbers use their default ToString, so SurvivalSeason 4 is written as
        // "SurvivalSeason":"4". String arguments such as PlayerList and EnchantValue are pasted in
        // unchanged, so they must not contain a double quote or a backslash if the text is to stay
        // valid JSON. Now is written as a four-digit year, month, day and 24-hour time to the
        // second.
        string strData = "{\"I_LogDes\":{\"SurvivalSeason\":\"" + SurvivalSeason + "\", \"TeamID\":\"" + TeamID + "\", \"PlayerList\":\"" + PlayerList + "\", \"EnchantValue\":\"" + EnchantValue + "\", \"PlayCount\":\"" + PlayCount + "\", \"PrevWinCount\":\"" + PrevWinCount + "\", \"PrevRanking\":\"" + PrevRanking + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";

        // This tail closes the outer object that the I_LogDes line opened, so the two parts only
        // form JSON together. Detail id 15 marks a room entry. _pcSeq is read at call time, so
        // whatever value it holds then is written.
        strData += "\"I_LogId\": \"" + 3 + "\", \"I_LogDetailId\": \"" + 15 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
        draveLioendGameLog(strData);
    }

    /// <summary>
    /// 서바이벌게임방 입장
    /// </summary>
    public static void SurvivalReStart(int SurvivalSeason, string PlayCount, DateTime Now
                                    , long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint
                                    , long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // Same layout as SurvivalStart, minus the team, player list, enchant and previous win and
        // ranking fields.
        string strData = "{\"I_LogDes\":{\"SurvivalSeason\":\"" + SurvivalSeason + "\", \"PlayCount\":\"" + PlayCount + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";

        // Detail id 16 separates this record from the entry record written with 15.
        strData += "\"I_LogId\": \"" + 3 + "\", \"I_LogDetailId\": \"" + 16 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
        draveLioendGameLog(strData);
    }


    /// <summary>
    /// 서바이벌게임방 종료
    /// </summary>
    public static void SurvivalEnd(int SurvivalSeason, string PlayCount, int MaxWinCount, int MaxRanking, string RankingReward, string WinReward, DateTime Now
                                    , long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint
                                    , long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // Adds the best win count, the best ranking and both reward strings ahead of the shared
        // currency fields.
        string strData = "{\"I_LogDes\":{\"SurvivalSeason\":\"" + SurvivalSeason + "\", \"PlayCount\":\"" + PlayCount + "\", \"MaxWinCount\":\"" + MaxWinCount + "\", \"MaxRanking\":\"" + MaxRanking + "\", \"RankingReward\":\"" + RankingReward + "\", \"WinReward\":\"" + WinReward + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";

        // Detail id 17 marks the end-of-room record.
        strData += "\"I_LogId\": \"" + 3 + "\", \"I_LogDetailId\": \"" + 17 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
        draveLioendGameLog(strData);
    }

    /// <summary>
    /// 서바이벌게임방 보상
    /// </summary>
    public static void SurvivalPlayReward(int SurvivalSeason, string RewardType, string WinReward, DateTime Now
                                    , long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint
                                    , long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // RewardType and WinReward are the only event-specific strings here, and like the others
        // they are inserted unescaped.
        string strData = "{\"I_LogDes\":{\"SurvivalSeason\":\"" + SurvivalSeason + "\", \"RewardType\":\"" + RewardType + "\", \"WinReward\":\"" + WinReward + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";


        // Detail id 18 marks the reward record.
        strData += "\"I_LogId\": \"" + 3 + "\", \"I_LogDetailId\": \"" + 18 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
        draveLioendGameLog(strData);
    }

    /// <summary>
    /// 서바이벌 프리미엄 구매
    /// </summary>
    public static void SurvivalPremiumBuy(string cItemTyp, int SurvivalSeason, DateTime Now
                                    , long MyGold_Bef, long MyDIamond_Bef, long MyMPoint_Bef, long GetGold, long GetDiamond, long GetMPoint, long UseGold, long UseDiamond, long UseMPoint
                                    , long MyGold, long MyDIamond, long MyMPoint, int cTeamUID, string cOverall, string TeamValue)
    {
        // cItemTyp comes first in the object, ahead of the season.
        string strData = "{\"I_LogDes\":{\"cItemTyp\":\"" + cItemTyp + "\", \"SurvivalSeason\":\"" + SurvivalSeason + "\", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\", \"MyGold_Bef\":\"" + MyGold_Bef + "\", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\", \"GetGold\":\"" + GetGold + "\", \"GetDiamond\":\"" + GetDiamond + "\", \"GetMPoint\":\"" + GetMPoint + "\", \"UseGold\":\"" + UseGold + "\", \"UseDiamond\":\"" + UseDiamond + "\", \"UseMPoint\":\"" + UseMPoint + "\", \"MyGold\":\"" + MyGold + "\", \"MyDIamond\":\"" + MyDIamond + "\", \"MyMPoint\":\"" + MyMPoint + "\", \"cTeamUID\":\"" + cTeamUID + "\", \"cOverall\":\"" + cOverall + "\", \"TeamValue\":\"" + TeamValue + "\"}, ";


        // Detail id 19 marks the premium purchase record.
        strData += "\"I_LogId\": \"" + 3 + "\", \"I_LogDetailId\": \"" + 19 + "\", \"I_PCSeq\": \"" + _pcSeq + "\", \"I_ConnectIP\": \"0\"}";
        draveLioendGameLog(strData);
    }
    #endregion
}
