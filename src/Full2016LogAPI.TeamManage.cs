/*
 * Static logging helpers, each of which builds one JSON text for a single game event from its
 * arguments and passes it to draveLioendGameLog. Every method takes the same two-step path. First
 * it writes the opening brace and an I_LogDes object holding the event-specific fields. Then it
 * appends the shared fields I_LogId, I_LogDetailId, I_PCSeq and I_ConnectIP and the closing brace.
 * Apart from the arguments, the only state read is the static _pcSeq, taken at call time, and the
 * methods neither call one another nor depend on call order.
 */
using UnityEngine;
using System;
using LitJson;

public partial class Full2016LogAPI : MonoBehaviour
{
    // ① tutorialstart7;
    // ② 튜토리얼 시작;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 시작 (제목tutorial7 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorialstart7(DateTime Now, int tutorial7, int cTeamUID, string cOverall, string TeamValue)
    {
        
        // The record is built by plain string concatenation, so every value, numeric or not, is
        // written inside quotes as a JSON string. With tutorial7 = 3, cTeamUID = 15, cOverall =
        // "80" and TeamValue = "1200", this first part reads {"I_LogDes":{"Now":"…",
        // "tutorial7":"3", "cTeamUID":"15", "cOverall":"80", "TeamValue":"1200"}, and the outer
        // object is still open. A null string argument concatenates as an empty string, which
        // gives "cOverall":"" rather than a JSON null.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss")+ "\"" +
                        ", \"tutorial7\":\"" + tutorial7+"\"" +
                        ", \"cTeamUID\":\"" + cTeamUID+"\"" +
                        ", \"cOverall\":\"" + cOverall+"\"" +
                        ", \"TeamValue\":\"" + TeamValue+"\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\""+
                                ", \"I_LogDetailId\": \"" + 7 + "\""+
                                ", \"I_PCSeq\": \"" + _pcSeq + "\""+
                                ", \"I_ConnectIP\": \"" + "0" + "\""+
                                "}";

        // This call is reached only after the common tail has closed the outer brace. For the
        // example above, the finished text ends with "I_LogId": "102", "I_LogDetailId": "7",
        // "I_PCSeq": "<current _pcSeq>", "I_ConnectIP": "0"}. This method returns nothing and does
        // not look at the outcome of the call.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorialstart8;
    // ② 튜토리얼 시작;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 시작 (제목tutorial8 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorialstart8(DateTime Now, int tutorial8, int cTeamUID, string cOverall, string TeamValue)
    {

        // The layout is the same as tutorialstart7, except that the key is "tutorial8" and the
        // detail id is 8. Now uses the custom pattern yyyy-MM-dd HH:mm:ss, so a time of 2:05:09 PM
        // prints as 14:05:09. Milliseconds are dropped, and the DateTime is formatted as passed,
        // with no time-zone conversion.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"tutorial8\":\"" + tutorial8 + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 8 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends the record with I_LogId 102 and I_LogDetailId 8. tutorialstart7,
        // tutorialstart8 and tutorialstart9 differ only in the name of their second key and in
        // this detail id. The record therefore identifies a tutorial only through which of the
        // three methods the caller picks.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorialstart9;
    // ② 튜토리얼 시작;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 시작 (제목tutorial9 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorialstart9(DateTime Now, int tutorial9, int cTeamUID, string cOverall, string TeamValue)
    {

        // The tutorial9 integer is rendered with its default decimal ToString, so a value of 0 is
        // still written as "0" rather than left out. No argument anywhere in this file is checked
        // for range, sign or null before it is written into the record.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"tutorial9\":\"" + tutorial9 + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 9 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 102 with I_LogDetailId 9. The tutorialstart methods use detail ids 7
        // to 9 and the tutorial methods below use 10 to 13. Across the whole file, no two methods
        // send the same pair of I_LogId and I_LogDetailId.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorial1;
    // ② 튜토리얼 단계 종료;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 단계 종료 (제목tutorial1 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorial1(DateTime Now, string Step, int cTeamUID)
    {

        // Unlike the tutorialstart methods, this payload has only three keys: Now, Step and
        // cTeamUID. There is no cOverall or TeamValue. Step is written as given, so an input of
        // "2" yields "Step":"2" and a null yields "Step":"".
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"Step\":\"" + Step + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 10 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 102 with I_LogDetailId 10. tutorial1 through tutorial4 build
        // identical payloads and differ only in this detail id, which runs 10 to 13 in that order.
        // A receiver can tell the four step-end records apart only by this number.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorial2;
    // ② 튜토리얼 단계 종료;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 단계 종료 (제목tutorial2 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorial2(DateTime Now, string Step, int cTeamUID)
    {

        // Apart from the detail id, this matches tutorial1. The closing "}, " after cTeamUID ends
        // the I_LogDes object but leaves the outer object open for the common fields appended
        // next. The two assignments must therefore stay in this order, or the braces would not
        // pair up.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"Step\":\"" + Step + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 11 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 102 with I_LogDetailId 11. I_PCSeq is read from the static _pcSeq
        // while the string is built. A record built before _pcSeq is assigned carries whatever
        // value the field held at that moment.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorial3;
    // ② 튜토리얼 단계 종료;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 단계 종료 (제목tutorial3 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorial3(DateTime Now, string Step, int cTeamUID)
    {
        
        // The I_LogDes keys are written as "key":"value" with no space after the colon, while the
        // common block writes "key": "value". Both forms are valid JSON, because whitespace
        // between tokens carries no meaning.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"Step\":\"" + Step + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 12 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 102 with I_LogDetailId 12. I_ConnectIP is the literal string "0"
        // here, as in every method of this file. It is not taken from the arguments or from any
        // connection state.
        draveLioendGameLog(jsonBody);
    }

    // ① tutorial4;
    // ② 튜토리얼 단계 종료;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 튜토리얼 단계 종료 (제목tutorial4 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void tutorial4(DateTime Now, string Step, int cTeamUID)
    {

        // This is the last of the four step-end loggers. Step is a string, unlike the integer
        // tutorialN arguments of the start loggers, so any text the caller passes goes into the
        // record unchanged.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"Step\":\"" + Step + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 102 + "\"" +
                                ", \"I_LogDetailId\": \"" + 13 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 102 with I_LogDetailId 13, the highest detail id used under 102 in
        // this file.
        draveLioendGameLog(jsonBody);
    }

    // ① Friend;
    // ② 친구 뽑기 이용;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 친구 뽑기 이용.(제목Friend 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void Friend(
                    string FriendPCSeq,                                
                    string ActionType,
                    DateTime Now, 
                    long MyGold_Bef, 
                    long MyDIamond_Bef, 
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,
                    int cTeamUID, 
                    string cOverall,
                    string TeamValue, 
                    
                    int MyFriendPoint_Bef,
                    int GetFriendPoint,
                    int MyFriendPoint
                    )                    
    {

        // The keys follow the parameter order exactly, with the three friend-point values last,
        // after TeamValue. Each currency appears as a before, gained, used and after value. All
        // twelve are recorded as given, with none derived from or checked against another.
        // MyGold_Bef 1000, GetGold 0, UseGold 200 and MyGold 800 are written as "1000", "0", "200"
        // and "800".
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"FriendPCSeq\":\"" + FriendPCSeq + "\""+
                        ", \"ActionType\":\"" + ActionType + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +

                        ", \"MyFriendPoint_Bef\":\"" + MyFriendPoint_Bef + "\"" +
                        ", \"GetFriendPoint\":\"" + GetFriendPoint + "\"" +
                        ", \"MyFriendPoint\":\"" + MyFriendPoint + "\"" +
                        "}, ";
                                

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 103 + "\"" +
                                ", \"I_LogDetailId\": \"" + 1 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 103 with I_LogDetailId 1. The long values are rendered as plain
        // decimal strings, so a value beyond the int range, such as 3000000000, appears in full as
        // "3000000000".
        draveLioendGameLog(jsonBody);
    }

    // ① FriendGift;
    // ② 선물 뽑기 이용;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 선물 뽑기 이용.(제목FriendGift 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void FriendGift(
                    string cGetItem, 
                    long MyFriendPoint_Bef,
                    long UseFriendPoint,
                    long MyFriendPoint,
                    DateTime Now,
                    long MyGold_Bef,
                    long MyDIamond_Bef,
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,
                    int cTeamUID,
                    string cOverall,
                    string TeamValue
    )
    {

        // Here the friend-point values are longs and come first after cGetItem, whereas Friend
        // takes them as ints and writes them last. Both use the names MyFriendPoint_Bef and
        // MyFriendPoint. The two records differ in key position and in UseFriendPoint versus
        // GetFriendPoint.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"cGetItem\":\"" + cGetItem + "\"" +
                        ", \"MyFriendPoint_Bef\":\"" + MyFriendPoint_Bef + "\"" +
                        ", \"UseFriendPoint\":\"" + UseFriendPoint + "\"" +
                        ", \"MyFriendPoint\":\"" + MyFriendPoint + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 103 + "\"" +
                                ", \"I_LogDetailId\": \"" + 2 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 103 with I_LogDetailId 2, which pairs it with Friend under the same
        // log id. The two are distinguished only by detail id 1 versus 2.
        draveLioendGameLog(jsonBody);
    }

    // ① Release;
    // ② 방출 이용;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 방출 이용.(제목Release 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void Release(
                        string PlayerUID,
                        string PlayerOverall,
                        string PlayerEnchant,
                        DateTime Now,
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue
                        )
    {
        // The player fields PlayerUID, PlayerOverall and PlayerEnchant come first and are strings,
        // so the caller must convert any numeric values before passing them. The rest is the
        // shared block of twelve currency values and the three team fields, in fixed order.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"PlayerUID\":\"" + PlayerUID + "\"" +
                        ", \"PlayerOverall\":\"" + PlayerOverall + "\"" +
                        ", \"PlayerEnchant\":\"" + PlayerEnchant + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 1 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 1. Log id 104 is shared by the nine methods
        // from Release to TraningAdd, and their detail ids run 1 to 9 in file order.
        draveLioendGameLog(jsonBody);
    }

    // ① Recharter;
    // ② 재계약 토큰 사용;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 재계약 토큰 사용.(제목Recharter 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void Recharter(
                        string PlayerUID,
                        string PlayerOverall,
                        string PlayerEnchant,
                        string PlayerLevel,
                        DateTime Now,
                        string RemainRecharter,                        
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue
                        )
    {
        // This extends the Release layout with PlayerLevel after PlayerEnchant and RemainRecharter
        // straight after Now. The blank lines inside the concatenation are only layout. Each added
        // key still needs its own leading comma, because the fragments are joined with no
        // separator.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"PlayerUID\":\"" + PlayerUID + "\"" +
                        ", \"PlayerOverall\":\"" + PlayerOverall + "\"" +
                        ", \"PlayerEnchant\":\"" + PlayerEnchant + "\"" +
                        ", \"PlayerLevel\":\"" + PlayerLevel + "\"" +

                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +
                        ", \"RemainRecharter\":\"" + RemainRecharter + "\"" +
                        
                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 2 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 2. As in every method here, the record is
        // fully built before this single call, so a partly built string is never passed on.
        draveLioendGameLog(jsonBody);
    }

    // ① TeamDeck;
    // ② 팀엔트리 변경;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 팀엔트리 변경(팀전술, 팀팩, 선수포지션, 선수강화, 로스터).(제목TeamDeck 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void TeamDeck(
                    int cTeamdeckUID, 
                    int cTeamdeckOld, 
                    DateTime Now, 

                    int cTeamUID,
                    string cOverall,
                    string TeamValue,

                    int ClubdeckUID,
                    int ClubdeckOld,
                    int PlayerdeckUID,
                    int PlayerdeckOld,
                    int EnchantdeckUID,
                    int EnchantdeckOld,

                    string RosterNo
        )
    {

        // This records each deck slot as a new and old integer pair: cTeamdeck, Clubdeck,
        // Playerdeck and Enchantdeck. All are written as quoted decimals, and RosterNo closes the
        // object. An unchanged slot is still written, so ClubdeckUID 4 with ClubdeckOld 4 gives
        // "4" twice. Unlike the currency loggers, this record has no gold, diamond or point
        // values.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"cTeamdeckUID\":\"" + cTeamdeckUID + "\"" +
                        ", \"cTeamdeckOld\":\"" + cTeamdeckOld + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"cTeamUID\":\"" + cTeamUID+"\"" +
                        ", \"cOverall\":\"" + cOverall+"\"" +
                        ", \"TeamValue\":\"" + TeamValue+"\"" +

                        ", \"ClubdeckUID\":\"" + ClubdeckUID+"\"" +
                        ", \"ClubdeckOld\":\"" + ClubdeckOld+"\"" +
                        ", \"PlayerdeckUID\":\"" + PlayerdeckUID+"\"" +
                        ", \"PlayerdeckOld\":\"" + PlayerdeckOld+"\"" +
                        ", \"EnchantdeckUID\":\"" + EnchantdeckUID+"\"" +
                        ", \"EnchantdeckOld\":\"" + EnchantdeckOld + "\"" +

                        ", \"RosterNo\":\"" + RosterNo + "\"" +
                        "}, ";

        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 3 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 3. The payload carries no currency keys, so
        // its I_LogDes holds thirteen keys, from cTeamdeckUID to RosterNo.
        draveLioendGameLog(jsonBody);
    }

    // ① Roster;
    // ② 로스터 변경;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 로스터 변경.(제목Roster 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void Roster(
                        string RosterNo,
                        DateTime Now,
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue
                        )
    {
        // RosterNo is the only event-specific key, followed by Now and the shared currency and
        // team block. RosterNo is a string here, as in TeamDeck, so both methods write it as
        // caller-supplied text.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"RosterNo\":\"" + RosterNo + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 4 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 4. That keeps it distinct from TeamDeck's
        // detail id 3, even though both records carry a RosterNo key.
        draveLioendGameLog(jsonBody);
    }

    // ① Skill;
    // ② 스킬 변경;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 스킬 변경.(제목skill 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void Skill(
                        DateTime Now,
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue,

                        int OldSkillUID,
                        int NewSkillUID,
                        string cPlayerUID
                        )
    {
        // The event-specific values OldSkillUID, NewSkillUID and cPlayerUID come after the shared
        // block instead of before it. The two skill ids are ints rendered as decimals, while
        // cPlayerUID is a string. For OldSkillUID 12 and NewSkillUID 15, the tail reads
        // "OldSkillUID":"12", "NewSkillUID":"15", "cPlayerUID":"…".
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +

                        ", \"OldSkillUID\":\"" + OldSkillUID + "\"" +
                        ", \"NewSkillUID\":\"" + NewSkillUID + "\"" +
                        ", \"cPlayerUID\":\"" + cPlayerUID + "\"" + 
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 5 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 5. Skill has no event-specific value ahead of
        // the shared block, so Now opens its I_LogDes object, as it does in the tutorial loggers.
        draveLioendGameLog(jsonBody);
    }

    // ① PlayerBox;
    // ② 박스 이용;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 박스 이용.(제목PlayerBox 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void PlayerBox(
                    string Extension,
                    string ExtensionValue,
                    DateTime Now,
                    long MyGold_Bef,
                    long MyDIamond_Bef,
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,
                    int cTeamUID,
                    string cOverall,
                    string TeamValue
                    )
    {

        // Extension and ExtensionValue are written as given, before Now. The method gives them no
        // meaning and performs no lookup, so the record holds exactly the caller's text.
        string jsonBody;    
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"Extension\":\"" + Extension + "\"" +
                        ", \"ExtensionValue\":\"" + ExtensionValue + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 6 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 6. The currency block still holds all twelve
        // caller values, including zeros, so a box opened at no cost is recorded with "0" in every
        // Use field.
        draveLioendGameLog(jsonBody);
    }

    // ① TraningStart;
    // ② 단련중인 카드 시작;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 단련중인 카드 시작.(제목TraningStart 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void TraningStart(
                        string  SlotNo,
                        string  cPlayerUID,
                        string  EnchantStep,
                        string  TrainingStep,
                        string  HourCurtailment,
                        DateTime Now,
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue
                        )
    {

        // The record opens with five string fields, SlotNo, cPlayerUID, EnchantStep, TrainingStep
        // and HourCurtailment, all passed through unchanged. TraningEnd writes the same first four
        // but not HourCurtailment, so only the start record carries that key.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"SlotNo\":\"" + SlotNo + "\"" +
                        ", \"cPlayerUID\":\"" + cPlayerUID + "\"" +
                        ", \"EnchantStep\":\"" + EnchantStep + "\"" +
                        ", \"TrainingStep\":\"" + TrainingStep + "\"" +
                        ", \"HourCurtailment\":\"" + HourCurtailment + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 7 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 7, the first of the three training detail ids
        // 7, 8 and 9.
        draveLioendGameLog(jsonBody);
    }

    // ① TraningEnd;
    // ② 단련중인 카드 종료;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 단련중인 카드 종료.(제목TraningEnd 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void TraningEnd(
                    string SlotNo,
                    string cPlayerUID,
                    string EnchantStep,
                    string TrainingStep,

                    DateTime Now,
                    long MyGold_Bef,
                    long MyDIamond_Bef,
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,
                    int cTeamUID,
                    string cOverall,
                    string TeamValue
                    )
    {
        // The key order matches TraningStart, minus HourCurtailment. The currency block after Now
        // holds whatever Get and Use values the caller supplies; nothing is computed or compared
        // here.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"SlotNo\":\"" + SlotNo + "\"" +
                        ", \"cPlayerUID\":\"" + cPlayerUID + "\"" +
                        ", \"EnchantStep\":\"" + EnchantStep + "\"" +
                        ", \"TrainingStep\":\"" + TrainingStep + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 8 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 8. TraningStart and TraningEnd records share
        // the same four leading keys and differ only in this detail id and in the HourCurtailment
        // key.
        draveLioendGameLog(jsonBody);
    }

    // ① TraningAdd;
    // ② 단련중인 카드 획득;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 단련중인 카드 획득.(제목TraningAdd 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void TraningAdd(
                        string SlotNo,
                        DateTime Now,
                        long MyGold_Bef,
                        long MyDIamond_Bef,
                        long MyMPoint_Bef,
                        long GetGold,
                        long GetDiamond,
                        long GetMPoint,
                        long UseGold,
                        long UseDiamond,
                        long UseMPoint,
                        long MyGold,
                        long MyDIamond,
                        long MyMPoint,
                        int cTeamUID,
                        string cOverall,
                        string TeamValue
                        )
    {
        // This is the smallest training payload. SlotNo alone comes before Now, with no player or
        // step fields, and the shared currency and team block follows.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"SlotNo\":\"" + SlotNo + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +
                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 104 + "\"" +
                                ", \"I_LogDetailId\": \"" + 9 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 104 with I_LogDetailId 9, the last detail id under 104 in this file.
        draveLioendGameLog(jsonBody);
    }

    // ① PlayerBuy;
    // ② 선수 거래소 구매;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 선수 거래소 구매.(제목PlayerBuy 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void PlayerBuy(
                    string cPlayerUID,
                    string PlayerOverall,
                    string PlayerEnchant,
                    DateTime Now,
                    long MyGold_Bef,
                    long MyDIamond_Bef,
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,
                    int cTeamUID,
                    string cOverall,
                    string TeamValue,
                    long cTranNo,
                    string Seal,
                    string PlayerLimitBreak
                    )
    {

        // Three trade fields follow TeamValue: cTranNo, a long written as its decimal digits, and
        // the strings Seal and PlayerLimitBreak. With cTranNo 987654321012, the record holds
        // "cTranNo":"987654321012". The full long value survives because it never passes through a
        // narrower type here.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"cPlayerUID\":\"" + cPlayerUID + "\"" +
                        ", \"PlayerOverall\":\"" + PlayerOverall + "\"" +
                        ", \"PlayerEnchant\":\"" + PlayerEnchant + "\"" +
                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +
                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +

                        ", \"cTranNo\":\"" + cTranNo + "\"" +
                        ", \"Seal\":\"" + Seal + "\"" +
                        ", \"PlayerLimitBreak\":\"" + PlayerLimitBreak + "\"" +

                        "}, ";


        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 105 + "\"" +
                                ", \"I_LogDetailId\": \"" + 1 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 105 with I_LogDetailId 1. PlayerSell uses 105 with detail id 2, so
        // the two trade records differ only in detail id within that log id.
        draveLioendGameLog(jsonBody);
    }

    // ① PlayerSell;
    // ② 선수 거래소 판매;
    // -------------------------------------------------------------------------------------------------------------
    // 게임진행 > 선수 거래소 판매.(제목PlayerSell 요구사항정의서참조)
    // -------------------------------------------------------------------------------------------------------------
    public static void PlayerSell(
                    string cPlayerUID,
                    string PlayerOverall,
                    string PlayerEnchant,
                    string PlayerState,
                    DateTime Now,

                    long MyGold_Bef,
                    long MyDIamond_Bef,
                    long MyMPoint_Bef,
                    long GetGold,
                    long GetDiamond,
                    long GetMPoint,
                    long UseGold,
                    long UseDiamond,
                    long UseMPoint,
                    long MyGold,
                    long MyDIamond,
                    long MyMPoint,

                    long FeesGold,
                    string FeesRate,
                    string FeesDiscount,

                    int cTeamUID,
                    string cOverall,
                    string TeamValue,
                    long cTranNo,
                    string Seal,
                    string PlayerLimitBreak
                    )
    {

        // This builds the largest payload here, twenty-six keys. It adds PlayerState after
        // PlayerEnchant and a fee group between the currency block and the team fields. FeesGold
        // is a long, while FeesRate and FeesDiscount are strings written verbatim. A rate of "5"
        // is recorded as "5", and no fee is calculated or checked against UseGold or GetGold.
        string jsonBody;
        // I_LogDes
        jsonBody = "{\"I_LogDes\"" +
                        ":{\"cPlayerUID\":\"" + cPlayerUID + "\"" +
                        ", \"PlayerOverall\":\"" + PlayerOverall + "\"" +
                        ", \"PlayerEnchant\":\"" + PlayerEnchant + "\"" +
                        ", \"PlayerState\":\"" + PlayerState + "\"" +

                        ", \"Now\":\"" + Now.ToString("yyyy-MM-dd HH:mm:ss") + "\"" +

                        ", \"MyGold_Bef\":\"" + MyGold_Bef + "\"" +
                        ", \"MyDIamond_Bef\":\"" + MyDIamond_Bef + "\"" +
                        ", \"MyMPoint_Bef\":\"" + MyMPoint_Bef + "\"" +
                        ", \"GetGold\":\"" + GetGold + "\"" +
                        ", \"GetDiamond\":\"" + GetDiamond + "\"" +
                        ", \"GetMPoint\":\"" + GetMPoint + "\"" +
                        ", \"UseGold\":\"" + UseGold + "\"" +
                        ", \"UseDiamond\":\"" + UseDiamond + "\"" +
                        ", \"UseMPoint\":\"" + UseMPoint + "\"" +
                        ", \"MyGold\":\"" + MyGold + "\"" +
                        ", \"MyDIamond\":\"" + MyDIamond + "\"" +
                        ", \"MyMPoint\":\"" + MyMPoint + "\"" +

                        ", \"FeesGold\":\"" + FeesGold + "\"" +
                        ", \"FeesRate\":\"" + FeesRate + "\"" +
                        ", \"FeesDiscount\":\"" + FeesDiscount + "\"" +

                        ", \"cTeamUID\":\"" + cTeamUID + "\"" +
                        ", \"cOverall\":\"" + cOverall + "\"" +
                        ", \"TeamValue\":\"" + TeamValue + "\"" +

                        ", \"cTranNo\":\"" + cTranNo + "\"" +
                        ", \"Seal\":\"" + Seal + "\"" +
                        ", \"PlayerLimitBreak\":\"" + PlayerLimitBreak + "\"" +

                        "}, ";
        // Common
        jsonBody = jsonBody + "\"I_LogId\": \"" + 105 + "\"" +
                                ", \"I_LogDetailId\": \"" + 2 + "\"" +
                                ", \"I_PCSeq\": \"" + _pcSeq + "\"" +
                                ", \"I_ConnectIP\": \"" + "0" + "\"" +
                                "}";

        // This sends I_LogId 105 with I_LogDetailId 2 and completes the trade pair. As in
        // PlayerBuy, cTranNo, Seal and PlayerLimitBreak come after TeamValue, so both trade
        // records share that tail.
        draveLioendGameLog(jsonBody);
    }
}
