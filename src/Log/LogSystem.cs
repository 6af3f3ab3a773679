/*
 * Gathers a player's identity, money and team figures from the game's singletons and forwards
 * them, with arguments specific to each event, to Full2016LogAPI as log records. Private static
 * properties read UserBase at the moment they are used. Each currency's recorded change is split
 * into a gained and a spent amount, so a log call carries a before, gained, spent and after value
 * for each of three currencies. Of the public methods, only the four draft ones contain
 * statements: each stores the user code in Full2016LogAPI._pcSeq and then calls the matching API
 * method with these figures. The other public methods take their arguments and return without
 * acting on them.
 */
namespace Log
{
    /// <summary>
    /// Every member is static, so no instance is ever created. The class holds no fields of its
    /// own, and each figure is fetched again through the singleton-backed properties every time a
    /// log method reads it.
    /// </summary>
    public class LogSystem
    {
        /// <summary>
        /// Resolves Singleton&lt;UserBase&gt;.Inst on every access instead of keeping a reference.
        /// All money, key and team-number figures below therefore come from whatever instance the
        /// singleton returns when a log call runs.
        /// </summary>
        private static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
        /// <summary>
        /// Resolves the ClubManager singleton on each access, in the same way as userBase.
        /// </summary>
        private static ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

        // 플레이어 고유 번호
        private static string userCode { get { return userBase.nUserKey.ToString(); } }

        // 변경 전 값
        // 변경 전 가스파
        private static long preGold { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_POINT); } }
        // 변경 전 ZEN
        private static long preDiamond { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_CASH); } }
        // 변경 전 포인트
        private static long preMileage { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        // 변경 량
        // 변경 량 가스파
        private static long getGold { get { return GetMoney(E_GAME_MONEY.eGM_POINT); } }
        // 변경 량 ZEN
        private static long getDiamond { get { return GetMoney(E_GAME_MONEY.eGM_CASH); } }
        // 변경 량 포인트
        private static long getMileage { get { return GetMoney(E_GAME_MONEY.eGM_MILEAGE); } }
        // 변경 량 가스파
        private static long useGold { get { return UseMoney(E_GAME_MONEY.eGM_POINT); } }
        // 변경 량 ZEN
        private static long useDiamond { get { return UseMoney(E_GAME_MONEY.eGM_CASH); } }
        // 변경 량 포인트
        private static long useMileage { get { return UseMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        // 변경 후 값
        // 변경 후 가스파
        private static long curGold { get { return userBase.GetMoney(E_GAME_MONEY.eGM_POINT); } }
        // 변경 후 ZEN
        private static long curDiamond { get { return userBase.GetMoney(E_GAME_MONEY.eGM_CASH); } }
        // 변경 후 포인트
        private static long curMileage { get { return userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        // 팀 번호
        private static int teamNO { get { return userBase.TeamNo; } }
        // 팀 스카우팅 전투력
        private static string teamOverall { get { return Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo).ToString(); } }
        // 팀 가격
        private static string teamPrice { get { return Manage.Utility.GetRosterPrice(Roster.defRosterNo).ToString(); } }
        // 마켓 번호
        private static string marketNO { get { return ((int)BuildConfig.buildMarket).ToString(); } }
        // 현재 시간
        private static System.DateTime nowTime { get { return System.DateTime.Now; } }



        /// <summary>
        /// Turns the recorded change for one currency into the amount spent. A decrease comes back
        /// as a positive number, and an increase or no change as 0. For example, a change of -300
        /// gives 300 and a change of 500 gives 0. Together with GetMoney, it splits one signed
        /// change into two non-negative parts, at most one of which is non-zero for a given value.
        /// </summary>
        private static long UseMoney(E_GAME_MONEY money)
        {
            // Reads the signed difference UserBase keeps for this currency. The sign alone decides
            // whether the amount is reported here or by GetMoney.
            var change = userBase.GetChangeMoney(money);
            // The negation turns a loss into a positive spending figure, so the log never carries
            // a negative use value for ordinary changes.
            return change < 0 ? -change : 0;
        }



        /// <summary>
        /// Mirrors UseMoney but keeps only gains. A change of 500 gives 500, -300 gives 0, and 0
        /// gives 0. The get* and use* properties pair these two methods so income and spending
        /// appear as separate columns that are never negative.
        /// </summary>
        private static long GetMoney(E_GAME_MONEY money)
        {
            // Uses the same source as UseMoney, so a single signed change read here is what both
            // methods classify.
            var change = userBase.GetChangeMoney(money);
            return change > 0 ? change : 0;
        }



        /// <summary>
        /// Maps a PlayType to a number that starts at 1 by adding 1 to its underlying enum value. A
        /// member with value 0 becomes 1, and a member with value 2 becomes 3.
        /// </summary>
        private static int Convert(Match.PlayType playType)
        {
            return (int)playType + 1;
        }



        /// <summary>
        /// Works like the single-argument overload, except that isQuick takes priority over the
        /// play type. When isQuick is true the result is 4 whatever playType holds. When it is
        /// false the result is (int)playType + 1, so a value of 1 gives 2.
        /// </summary>
        private static int Convert(Match.PlayType playType, bool isQuick)
        {
            return isQuick ? 4 : (int)playType + 1;
        }



        /// <summary>
        /// Converts a roster number that starts at 1 into one that starts at 0, clamped at zero.
        /// Roster 3 gives 2 and roster 1 gives 0. Roster 0 or any negative number also gives 0,
        /// because roster - 1 is then below zero.
        /// </summary>
        private static int Convert(int roster)
        {
            return roster - 1 < 0 ? 0 : roster - 1;
        }



        public static void OnSend_CreateTeam_Log()
        {
        }



        public static void OnSend_Login_Log()
        {
        }



        public static void OnSend_ChargeCash_Log(string productCode, int productID, int payment, int paymentType, string orderNo)
        {
        }



        public static void OnSend_ChargeGold_Log(string cProductCode, int ProductUID)
        {
        }



        #region CDN

        public static void OnSend_CDNStart_Log()
        {
        }



        public static void OnSend_CDNEnd_Log()
        {
        }

        #endregion



        #region 정규시즌

        public static void OnSend_SeasonStart_Log(int matchlevel, int playseason, bool isEventSeason, int currSeasonCount, int MaxSeasonCount, int eventSeasonNo)
        {
        }



        /// <summary>
        /// This overload takes a SeasonManager plus event play counts. The overload below takes the
        /// season outcome already broken out into separate string and int arguments.
        /// </summary>
        public static void OnSend_SeasonEnd_Log(SeasonManager seasonMgr, int eventPlayCount, int eventPlayMaxCount)
        {
        }



        /// <summary>
        /// Results such as rank, MVP and award winners arrive here as strings, while season level,
        /// year, action points and event counters stay ints.
        /// </summary>
        public static void OnSend_SeasonEnd_Log(
            string cSeasonResult, string SeasonRank, string KSWin, string SeasonMVP, string KSMVP, string GoldenGlove, string BatterAward, string PitcherAward, int matchlevel, int playseason, int UseActionPoint, bool isEventSeason, int currSeasonCount, int MaxSeasonCount, int eventSeasonNo)
        {
        }



        /// <summary>
        /// Takes the play type as Match.PlayType together with isQuick, the same pair that the
        /// two-argument Convert overload combines into one int.
        /// </summary>
        public static void OnSend_SeasonMatchStart_Log(string itemID, Match.PlayType playType, bool isQuick, int roster, int matchLevel, int seasonYear, string synergyUID, int actionPoint, Match.PlayStyle playStyle, int clubBuffUID, int eventSeasonNo)
        {
        }



        /// <summary>
        /// Unlike the start, restart and end methods, this takes playType as a plain int. A
        /// Match.PlayType value must be converted explicitly before it is passed, for instance with
        /// one of the Convert overloads.
        /// </summary>
        public static void OnSend_SeasonMatchPause_Log(int playType, int roster, int matchlevel, int playseason, int clubBuffUID, int eventSeasonNo)
        {
        }



        /// <summary>
        /// Has the same shape as the match-start method minus synergyUID, actionPoint and
        /// playStyle, keeping the roster, level, season, club buff and event season arguments.
        /// </summary>
        public static void OnSend_SeasonMatchReStart_Log(string itemUID, Match.PlayType playType, bool isQuick, int roster, int matchlevel, int playseason, int clubBuffUID, int eventSeasonNo)
        {
        }



        /// <summary>
        /// Carries draft-token figures as three separate ints (before, gained and remaining),
        /// separate from the currency figures the class reads from UserBase.
        /// </summary>
        public static void OnSend_SeasonMatchEnd_Log(string itemUID, int cPlayTime, Match.PlayType playType, bool isQuick, byte cMatchResult, int winStreak, int roster, int matchlevel, int gamecount, int Playteam, int playseason, int getActionPoint, Match.PlayStyle playStyle, int clubBuffUID, int prevDraftToken, int getDraftToken, int remainDraftToken, int eventSeasonNo)
        {
        }

        #endregion

        #region 홈런더비

        public static void OnSend_SeasonHRDerbyStart_Log(int cPlayerUID, int PlayerOverall, int PlayerEchant)
        {
        }



        public static void OnSend_SeasonHRDerbyEnd_Log(int cPlayerUID, int PlayerOverall, int PlayerEchant, int Result, string cItemUID)
        {
        }

        #endregion

        #region 정규시즌 올스타전

        public static void OnSend_SeasonAllStarMatchStart_Log(string itemID, Match.PlayType playType, bool isQuick, int roster, int matchLevel, int seasonYear, string synergyUID, int actionPoint, Match.PlayStyle playStyle, int MyTeamID, int clubBuffUID, int eventSeasonNo)
        {
        }



        public static void OnSend_SeasonAllStarMatchEnd_Log(string itemUID, int cPlayTime, Match.PlayType playType, bool isQuick, byte cMatchResult, int winStreak, int roster, int matchlevel, int gamecount, int Playteam, int playseason, int getActionPoint, Match.PlayStyle playStyle, int MyTeamID, int clubBuffUID, int prevDraftToken, int getDraftToken, int remainDraftToken, int eventSeasonNo)
        {
        }



        /// <summary>
        /// As with the regular-season pause method, playType is an int here, so an enum value needs
        /// an explicit cast or a Convert call first.
        /// </summary>
        public static void OnSend_SeasonAllStarMatchPause_Log(int playType, int roster, int matchlevel, int playseason, int MyTeamID, int clubBuffUID, int eventSeasonNo)
        {
        }



        public static void OnSend_SeasonAllStarMatchReStart_Log(string itemUID, Match.PlayType playType, bool isQuick, int roster, int matchlevel, int playseason, int MyTeamID, int clubBuffUID, int eventSeasonNo)
        {
        }

        #endregion

        #region 버서즈

        public static void OnSend_VersusStart_Log(int VersusType, string WeekGoalUID)
        {
        }



        public static void OnSend_VersusEnd_Log(int VersusType, int VersusRank, int VersusTeamRank, int MaxSuccessive, int TeamAVG, int TeamHomerun, int TeamERA, int TeamSO, string WeekGoalUID, string WeekGoalResult)
        {
        }



        public static void OnSend_VersusMatchStart_Log(int btGameMode, int cGameSubMode, int cBuffSkillCode, int cPlayInning, Match.PlayType playType, int MatchNo, int roster, int RankingPoint, int actionType, int promotion, string synergyUID, int clubBuffUID)
        {
        }



        public static void OnSend_VersusMatchEnd_Log(byte gameMode, int cPlayTime, int MatchNo, string cGameSubMode, int cPlayInning, Match.PlayType playType, string cMatchResult, int WinStreak, int roster, int Playteam, int RankingPointGet, int RankingPoint, int promotion, int actionType, int clubBuffUID, int prevDraftToken, int getDraftToken, int remainDraftToken, int enemyUserKey, int enemyWinStreak, string winStreakReward, string wantedReward)
        {
        }

        #endregion

        #region 튜토리얼

        public static void OnSend_TutorialStart_Log(int tutorialType)
        {
        }



        public static void OnSend_TutorialEnd_Log(int tutorialType, int tutorialResult)
        {
        }

        #endregion

        #region PLAYER


        /// <summary>
        /// cItemUID and cItemUIDCount are ints, while cPlayerUID and cEnchant are strings, so
        /// several players or enchant values can be passed as one formatted string.
        /// </summary>
        public static void OnSend_PlayerGet_CardPack_Log(int cItemUID, int cItemUIDCount, string cPlayerUID, string cEnchant)
        {
        }



        public static void OnSend_PlayerGet_Trade_Log(int cPlayerUID, int PlayerOverall)
        {
        }



        public static void OnSend_PlayerGet_Scout_Log(int cScoutType, int cScoutResult, int cPlayerUID, int cEnchant)
        {
        }



        public static void OnSend_PlayerTrade_Log(string cTradeUID, string cTradeEnchant, bool Reoffer, bool BuffVol, bool BuffOverall, int BuffArea)
        {
        }



        public static void OnSend_PlayerScout_Log(int cScoutType)
        {
        }



        /// <summary>
        /// Takes both the enchant outcome and the limit-break values before and after the attempt,
        /// so one call covers an enchant that also changes limit-break state.
        /// </summary>
        public static void OnSend_PlayerEnchant_Log(int cPlayerUID, int cDestEnchant, int cSrcEnchant, bool cEnchantResult, int EndEnchant, bool Useprot, int EnchantPonit, int MyEnchantPonit, int materialPlayerID, bool isEvent, string eventDesc, int currCount, int maxCount, string useItemInfo, string sealName, int prevLimitBreakVal, int prevLimitBreakPoint, int currLimitBreakVal, int currLimitBreakPoint)
        {
        }



        /// <summary>
        /// probability is the only float argument. The event figures come as separate ints next to
        /// the isEvent flag.
        /// </summary>
        public static void OnSend_PlayerLimitBreak_Log(int targetUniqueID, int targetEnchant, bool isSuccess, int prevLimitBreakVal, int currLimitBreakVal, string materials, int LimitBreakPonit_Bef, int LimitBreakPonit, int MyLimitBreakPonit, int booster, int ItemUse, string ItemUseCount, float probability, string Seal, bool isEvent, int Eventprobability, int costEventVal, int pointEventVal)
        {
        }



        public static void OnSend_PlayerRelease_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant)
        {
        }



        public static void OnSend_PlayerReCharter_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, string PlayerLevel, string RemainRecharter)
        {
        }



        public static void OnSend_PlayerSkilChange_Log(int cPlayerUID, int OldSkillUID, int NewSkillUID)
        {
        }

        #endregion

        #region 아이템

        public static void OnSend_ItemBuy_Log(int cItemTyp, string cItemUID, int cRemainCount, bool bFree, int useClubMoney, int rewardClubMoney, long remainClubMoney)
        {
        }



        public static void OnSend_ItemUse_Log(int cItemType, string cItemUID, int cUseCount, int cRemainCount)
        {
        }



        public static void OnSend_ItemDelete_Log(int cItemType, string cItemUID, int cDelCount)
        {
        }



        public static void OnSend_LoginItemDelete_Log(int cItemType, string cItemUID)
        {
        }



        public static void OnSend_ItemGet_Log(string cItemUID)
        {
        }



        public static void OnSend_ItemGet_DailyCheck_Log(int cLoginMonth, int cLoginCount, string cItemUID, int cItemCount, int ContinueLoginCount, int ContinueLoginTerm)
        {
        }



        public static void OnSend_ItemGet_NewbeDailyCheck_Log(int cLoginCount)
        {
        }



        public static void OnSend_ItemGet_ReturnDailyCheck_Log(int cLoginCount)
        {
        }



        public static void OnSend_ItemGet_MailBox_Log(int MailLogType, int MailType, int cItemUID, int cItemCount, string sealName, int breakValue)
        {
        }



        public static void OnSend_ItemGet_DailyMission_Log(int cMissionUID, string cMissionLevel, int cItemUID, int cItemCount)
        {
        }



        public static void OnSend_MissionComplete_Log(int cMissionUID, int cMissionLevel)
        {
        }



        public static void OnSend_MissionComplete_Newbe_Log(int cMissionUID, int cMissionLevel)
        {
        }



        public static void OnSend_MissionComplete_Return_Log(int cMissionUID, int cMissionLevel)
        {
        }



        public static void OnSend_StepMission_Start_Log(int missionID, int playerID, int playerEnchant, int PlayerLevel)
        {
        }



        public static void OnSend_StepMission_Clear_Log(int missionID, string items, int currStep, int endStep)
        {
        }



        public static void OnSend_StepMission_Complet_Log(int playerID, int enchant, int level, string items)
        {
        }



        public static void OnSend_Player_Preview_List_Log(string playerIDs, bool reOffer, string protectIDs, string playerEnchants, int playerCount, int reOfferCount, int reOfferMaxCount)
        {
        }

        #endregion



        #region Friend

        #region New Server 미지원

        /// <summary>
        /// Declared on one line with an empty body, as are the two friend methods that follow.
        /// </summary>
        public static void OnSend_Friend_Add_Log(string FriendPCSeq, int remainFriendPoint) { }



        public static void OnSend_Friend_Accept_Log(string FriendPCSeq, int remainFriendPoint) { }



        public static void OnSend_Friend_Delete_Log(string FriendPCSeq, int remainFriendPoint) { }

        #endregion



        public static void OnSend_Friend_SendMPoint_Log(string FriendPCSeq, int prevPoint, int addPoint, int remainPoint)
        {
        }



        public static void OnSend_Friend_RecvMPoint_Log(string FriendPCSeq, int prevPoint, int addPoint, int remainPoint)
        {
        }



        public static void OnSend_FriendGift_Log(int cGetItem, long MyFriendPoint_Bef, long UseFriendPoint, long MyFriendPoint)
        {
        }

        #endregion



        public static void OnSend_TeamDeck_Change_Log(int cTeamdeckYearUID, int cTeamdeckYearOld, int ClubdeckUID, int ClubdeckOld, int PlayerdeckUID, int PlayerdeckOld, int EnchantdeckUID, int EnchantdeckOld, int RosterNo)
        {
        }



        public static void OnSend_Roster_Add_Log(int roster)
        {
        }



        #region 경매

        public static void OnSend_Auction_PlayerBuy_Log(long auctionNo, int cPlayerUID, int PlayerOverall, int PlayerEnchant, string sealName, int breakValue)
        {
        }



        public static void OnSend_Auction_PlayerSellRegist_Log(long auctionNo, int cPlayerUID, int PlayerOverall, int PlayerEnchant, long FeesGold, int FeesRate, int FeesDiscount, string sealName, int breakValue)
        {
        }



        public static void OnSend_Auction_PlayerSellReRegist_Log(long auctionNo, int cPlayerUID, int PlayerOverall, int PlayerEnchant, long FeesGold, int FeesRate, int FeesDiscount, string sealName, int breakValue)
        {
        }



        public static void OnSend_Auction_PlayerSellComplete_Log(long auctionNo, int cPlayerUID, int PlayerOverall, int PlayerEnchant, long FeesGold, int FeesRate, int FeesDiscount, string sealName, int breakValue)
        {
        }



        /// <summary>
        /// The fee and seal arguments have defaults (zero, and an empty string for sealName), so
        /// callers can pass only the auction number, player id, overall and enchant when an expiry
        /// has no fee details.
        /// </summary>
        public static void OnSend_Auction_PlayerExpire_Log(long auctionNo, int cPlayerUID, int PlayerOverall, int PlayerEnchant, long FeesGold = 0L, int FeesRate = 0, int FeesDiscount = 0, string sealName = "", int breakValue = 0)
        {
        }



        public static void OnSend_AuctionSystemBuy_Log(string cPlayerUID, string PlayerEnchant)
        {
        }

        #endregion


        #region 조각

        public static void OnSend_PlayerPiece_Get_Log(string cPlayerUID, string PieceGet)
        {
        }



        public static void OnSend_PlayerPiece_Use_Log(string cPlayerUID, long PieceUse, string PlayerOverall, string PlayerEnchant)
        {
        }

        #endregion



        public static void OnSend_HallOfFame_Log(int HallofFameID, int HallofFameRank)
        {
        }



        public static void OnSend_Collection_Log(int CollectionID)
        {
        }



        /// <summary>
        /// The free and jackpot flags are bytes rather than bools, and jackpotGold is a long next
        /// to the item list string and its total count.
        /// </summary>
        public static void OnSend_Roulette_Log(int RouletteID, int UseItemID, byte btFree, byte btJackpot, long jackpotGold, string strItems, int itemTotalCount)
        {
        }



        public static void OnSend_HomerunMatchStart_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, string BuffCode)
        {
        }



        public static void OnSend_HomerunMatchEnd_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, int ResultPoint, int ResultHomerun, int ResultCombo, int ResultRange, string cItemUID)
        {
        }



        public static void OnSend_HomerunEnd_Log(string cItemUID)
        {
        }



        public static void OnSend_PlayerBoxExtension_Log(string Extension, string ExtensionValue)
        {
        }



        public static void OnSend_Uniform_Log(int UniformUID, string UniformState, string UniformSlot)
        {
        }



        public static void OnSend_TeamChange_Log(string cTeamChange, int cTeamUID)
        {
        }



        #region 튜토리얼


        public static void OnSend_TuneVersusStart_Log(string UserUID, string MatchUserUID, int MatchOverall, int Tune, int TopBottom, int UserScore, int MatchUserScore, int clubBuffUID)
        {
        }



        public static void OnSend_TuneVersusEnd_Log(string UserUID, string MatchUserUID, int MatchOverall, int Tune, int TopBottom, int UserScore, int MatchUserScore, int clubBuffUID)
        {
        }

        #endregion

        #region ITEM SELECT EXCHANGE


        public static void OnSend_ItemChange_Log(int MaterialsA, int MaterialsB, int MaterialsC, int MaterialsD, int MaterialsConutA, int MaterialsConutB, int MaterialsConutC, int MaterialsConutD, string cItemUID, int ExchangeCountMax, int ExchangeCount)
        {
        }

        #endregion

        #region TRANING


        /// <summary>
        /// The training start, time-cut and end methods share the leading slot, player, enchant and
        /// training-step arguments. Only the time-cut method adds the HourCurtailment string.
        /// </summary>
        public static void OnSend_TraningStart_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep)
        {
        }



        public static void OnSend_TraningHourCurtailment_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep, string HourCurtailment)
        {
        }



        public static void OnSend_TraningEnd_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep)
        {
        }



        public static void OnSend_TraningAdd_Log(int SlotNo)
        {
        }



        public static void OnSend_Bookmark_Log(int cPlayerUID)
        {
        }



        /////////
        //COMPOSITION
        public static void OnSend_Mix_Log(int MaterialsA, int MaterialsB, int MaterialsC, int cItemUID)
        {
        }

        #endregion

        #region MISSION_PRODUCT EquipItem



        public static void OnSend_EquipItem_Log(string Type, int PlayerCardID, string EquipType, int ItemID, string ItemGrade)
        {
        }

        #endregion



        public static void OnSend_EquipItemExpUp_Log(int cExpUpItemID, string cItemGrade, string cSrcItemUID, string cardPackItems, int cRewardExp, int cRemainExp)
        {
        }



        public static void OnSend_EquipItemTransce_Log(int cTransceEquipItem, string cCostItemID, string cResult, int cResultEquipItem)
        {
        }



        public static void OnSend_EquipItemRestore_Log(int RestoreEquipItem, int RestoreExp)
        {
        }



        /////////////////////////////////////////////////////
        //extension

        public static void OnSend_EquipTuning(int equipItemID, int equipGrade, byte TuningType, string cSrcItemUID, int PrevEnchant, int PrevEnchantStat, int ResultEnchant, int ResultEnchantStat)
        {
        }
        /////////////////////////////////////////////////////



        public static void OnSend_MissionProduct_Log(int ProductID, string RewardStep, int RewardItemID, int RewardItemCount, int TeamID)
        {
        }



        /// <summary>
        /// Named without the underscore used by the other OnSend_ methods, so a search for the
        /// OnSend_ prefix will not find it.
        /// </summary>
        public static void OnSendShopBuyLog(int nShopID, int nItemCount, int useClubMoney, int rewardClubMoney, long remainClubMoney)
        {
        }



        #region Tutorial APP LIKE LOG (Millennium Log)


        public static void OnSend_TutorialPlay_Log(int playTutorialStep, int teamID)
        {
        }



        public static void OnSend_TutorialRoster_Log(int rosterTutorialStep)
        {
        }



        public static void OnSend_TutorialEnchant_Log(int enchantTutorialStep)
        {
        }



        public static void OnSend_TutorialTraining_Log(int trainingTutorialStep)
        {
        }

        #endregion


        #region ETC APP LIKE LOG (New Log)


        // 게임 실행 후 최초 NetWork 연결 시 호출
        public static void OnSend__Log()
        {
        }

        #endregion

        #region CLUB

        // 클럽 생성
        public static void OnSend_ClubCreate_Log(int ClubIndex)
        {
        }



        // 클럽 가입(type : join), 탈퇴(type : exit), 강퇴(type : out)
        public static void OnSend_ClubJoinExit_Log(int ClubIndex, int TargetUserIndex, string Type)
        {
        }



        // 클럽 출석체크
        public static void OnSend_ClubAttendance_Log(int ClubIndex, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
        }



        // 클럽 미션
        public static void OnSend_ClubMission_Log(int ClubIndex, int MissionID, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
        }



        // 클럽 기부
        public static void OnSend_ClubDonation_Log(int ClubIndex, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
        }

        #endregion



        #region Club 부산포

        // 클럽 부산포 신청
        public static void OnSend_ClubOccupyRegist(int useClubMoney, long remainClubMoney, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 종료
        public static void OnSend_ClubOccupyEnd(long UserPoint, int clubRank, bool isOccupy, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 대전 시작
        public static void OnSend_ClubOccupyMatchStart(int stadiumAreaNo, int matchClubKey, int matchUserkey, int metchRound, long remainOccupyPoint, string useBuffUIDs, int matchTeamOverall, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 대전 결과
        public static void OnSend_ClubOccupyMatchEnd(int stadiumAreaNo, string matchClubKey, string matchUserKey, int matchRound, long rewardOccupyPoint, long remainOccupyPoint, int matchResult, string matchTeamOverall, string useBuffUIDs, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 대전 로딩
        public static void OnSend_ClubOccupyMatchLoad(int stadiumAreaNo, string matchClubKey, string matchUserKey, int matchRound, long remainOccupyPoint, string matchTeamOverall, string useBuffUIDs, int stateType, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 비공개처리 해제
        public static void OnSend_OccupyUserBlindOff(int useClubMoney, long remainClubMoney, int clubKey, int submitStadiumID, int weeklyNo)
        {
        }



        // 클럽 부산포 파티 매칭
        public static void OnSend_OccupyPartyMatch(int matchClubKey, int useClubMoney, long remainClubMoney, int clubKey, int submitStadiumID, int weeklyNo, int matchRound)
        {
        }

        #endregion



        #region 드래프트

        // 드래프트 드래프트 시작
        public static void OnSend_PlayerDraftCreate(byte drafttype)
        {
            // Written before the API call because _pcSeq is a static field shared by every draft
            // log, and it must hold the current player's code when PlayerDraftCreate is called.
            Full2016LogAPI._pcSeq = userCode;
            // C# evaluates arguments left to right, so each property reads UserBase and the
            // default roster right here, at call time. The money arguments follow a fixed
            // positional order: before, gained, spent and after, each as gold, diamond and
            // mileage. Team number, overall and price come last. drafttype is sent as decimal
            // text, so a byte value of 2 becomes "2".
            Full2016LogAPI.PlayerDraftCreate(drafttype.ToString(), nowTime, preGold, preDiamond, preMileage,
                                              getGold, getDiamond, getMileage, useGold, useDiamond, useMileage,
                                              curGold, curDiamond, curMileage, teamNO, teamOverall, teamPrice);
        }



        // 드래프트 슬롯에서 선수 뽑기
        public static void OnSend_PlayerDraftPlayerPick(string playerIDs, byte draftType, int slotNo, int nominationItemID, int useNominationCount)
        {
            // Sets _pcSeq to the player's code before PlayerDraftPick is called, in the same order
            // as in OnSend_PlayerDraftCreate.
            Full2016LogAPI._pcSeq = userCode;
            // draftType, slotNo and useNominationCount are sent as text, while nominationItemID
            // stays an int; slotNo 3, for example, becomes "3". The block from nowTime to
            // teamPrice keeps the same order as in the other draft logs. Because those parameters
            // are positional and many share the long type, swapping two of them would still
            // compile.
            Full2016LogAPI.PlayerDraftPick(playerIDs, draftType.ToString(), slotNo.ToString(), nominationItemID, useNominationCount.ToString(), nowTime, preGold, preDiamond, preMileage,
                                              getGold, getDiamond, getMileage, useGold, useDiamond, useMileage,
                                              curGold, curDiamond, curMileage, teamNO, teamOverall, teamPrice);
        }



        // 드래프트 픽 횟수 증가
        public static void OnSend_TakeNomination(int takeCount, long MyToken_Bef, long UseToken, long MyToken)
        {
            // Sets _pcSeq to the player's code before PlayerDraftTakeNomination is called, like
            // the other draft logs.
            Full2016LogAPI._pcSeq = userCode;
            // The three token figures come from the caller and are passed through unchanged. The
            // currency and team figures after nowTime are still read from UserBase and the roster
            // at this moment. Only takeCount is converted to text.
            Full2016LogAPI.PlayerDraftTakeNomination(takeCount.ToString(), MyToken_Bef, UseToken, MyToken,
                                              nowTime, preGold, preDiamond, preMileage, getGold, getDiamond, getMileage,
                                              useGold, useDiamond, useMileage, curGold, curDiamond, curMileage, teamNO, teamOverall, teamPrice);
        }



        // 드래프트 최종 결과
        public static void OnSend_PlayerDraftResult(string playerIDs, byte draftType)
        {
            // Sets _pcSeq to the player's code before DraftEndPlayerDraftResult is called, like
            // the other draft logs.
            Full2016LogAPI._pcSeq = userCode;
            // playerIDs is forwarded unchanged as a single string, and draftType becomes its
            // decimal text. The shared block of time, money and team figures is in the same order
            // as in the other three draft calls.
            Full2016LogAPI.DraftEndPlayerDraftResult(playerIDs, draftType.ToString(), nowTime, preGold, preDiamond, preMileage,
                                              getGold, getDiamond, getMileage, useGold, useDiamond, useMileage,
                                              curGold, curDiamond, curMileage, teamNO, teamOverall, teamPrice);
        }

        #endregion



        #region Staff

        /// <summary>
        /// Describes one opened staff pack by the item used, the open index and the staff produced.
        /// Stat and skill results arrive as preformatted strings.
        /// </summary>
        public static void OnSend_StaffPackOpen(int itemUniqueID, int usedItemCount, int openSeqIdx, int stUniqueID, int staffID, int stGrade, string statResult, string skillResult, int enchantDeck)
        {
        }



        public static void OnSend_StaffRelease(string uIDs, string staffIDs, string stGrades)
        {
        }



        public static void OnSend_StaffExpup(int baseUniqueID, int baseStaffID, int baseGrade, int prevExp, int getExp, int currExp, string materialUniqueIDs, string materialStaffIDs, string materialGrades, string cardPackItems)
        {
        }



        public static void OnSend_StaffUpgrade(int baseUniqueID, int baseStaffID, int prevGrade, int currGrade, string statResult, string skillResult, int enchantDeck)
        {
        }



        /// <summary>
        /// Records both the previous and the resulting staff id and grade. The material staff ids,
        /// unique ids and grades each come as one string, and the transcend result is a byte.
        /// </summary>
        public static void OnSend_StaffTranscent(int baseUniqueID, int prevStaffID, int prevGrade, int currStaffID, int currGrade, string statResult, string skillResult, string cMaterialStaffIDs, string cMaterialUniqueIDs, string cMaterialGrades, byte cTranscentResult, int enchantDeck)
        {
        }



        public static void OnSend_StaffTrainingSlotAdd(byte slotIndex)
        {
        }



        /// <summary>
        /// The protect arguments are mixed: ProtectStat is a string, while btProtectSkill and
        /// btProtectEnchantDeck are ints despite their prefix.
        /// </summary>
        public static void OnSend_StaffTrainingStart(int uniqueID, int staffID, int grade, int slotIndex, string statInfo, string skillInfo, int enchantDeck, string ProtectStat, int btProtectSkill, int btProtectEnchantDeck)
        {
        }



        /// <summary>
        /// isQuickEnd is a string rather than a bool, so the caller chooses its text form.
        /// </summary>
        public static void OnSend_StaffTrainingEnd(int uniqueID, int staffID, int grade, int slotIndex, string statResult, string skillResult, int enchantDeck, string isQuickEnd)
        {
        }



        public static void OnSend_StaffSwitch(int prevStaffID, int currStaffID)
        {
        }

        #endregion



        #region 서바이벌


        /// <summary>
        /// Receives the player ids as one string, together with the previous win count and rank, at
        /// the start of a survival run.
        /// </summary>
        public static void OnSend_SurvivalStart(int survivalNo, int teamID, string playerIDs, int enchant, int playCount, int prevWinCount, int prevRankNo)
        {
        }



        public static void OnSend_SurvivalReStart(int survivalNo, int playCount)
        {
        }


        /// <summary>
        /// The rank and win rewards arrive as strings next to the best win count and rank reached.
        /// </summary>
        public static void OnSend_SurvivalEnd(int survivalNo, int playCount, int maxWinCount, int maxRankNo, string rankReward, string winReward)
        {
        }

        #endregion

        #region 서바이벌 보상요청 로그
        /// <summary>
        /// Identifies a reward request by survival number and reward type, with the reward item
        /// given as a string.
        /// </summary>
        public static void OnSend_SurvivalPlayReward(int survivalNo, int rewardType, string rewardItem)
        {
        }
        #endregion

        /// <summary>
        /// Named without the OnSend_ prefix used by every other public method here, so a search by
        /// that prefix will miss it.
        /// </summary>
        public static void SurvivalPremiumBuy(int itemID, int survivalNo)
        {            
        }
    }
}
