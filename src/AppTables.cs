using UnityEngine;

/// <summary>
/// Collects every table singleton into TableManager, then initializes them all once at the end.
/// </summary>
public static class AppTables
{
    public static bool isValid { get { return Singleton<TableManager>.Inst.isValid; } }

    public static bool Initialize()
    {
        // The TableRegister helpers register whole groups. Match and tutorial tables go in first.
        TableRegister.OnMatchTBLs();
        TableRegister.OnTutorialTBLs();

        // for create team
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreateListTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerEnchantTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreateNationTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerDefaultTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<TeamCreateDefaultStaffTBL>.Inst);

        // for common etc
        Singleton<TableManager>.Inst.Register(Singleton<CommonMainBannerTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<StringGuideTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<AppMoveTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ItemTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<InvenItemConfigTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<CommonMailTypeTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<CommonBroadCastTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupExpTBL>.Inst);                        // 관리 전력 경험치 변화
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupGivePointTBL>.Inst);       // 팀 레벨에 따른 포인트 지급량
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupNeedPointTBL>.Inst);       // 팀 레벨에 따른 다음 레벨업 소모 포인트
        Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupResetPointTBL>.Inst);      // 팀 레벨 랜덤 초기안 할당
        // StringTBL and StringPlayerTBL are the tables AppString looks up first. Until they are
        // initialized, GetString falls back to the local list, and GetPlayerString has nothing to
        // fall back to.
        Singleton<TableManager>.Inst.Register(Singleton<StringTBL>.Inst);                       // string info
        Singleton<TableManager>.Inst.Register(Singleton<StringTipTBL>.Inst);                    // tip
        Singleton<TableManager>.Inst.Register(Singleton<StringPlayerTBL>.Inst);                 // player string
        Singleton<TableManager>.Inst.Register(Singleton<StringStaffrollTBL>.Inst);              // staff roll string
        // The general and club filters are separate tables, registered one after the other.
        Singleton<TableManager>.Inst.Register(Singleton<CommonSlangTBL>.Inst);                  // Slang & Profanity (검색에 사용하는 필터, 비속어)
        Singleton<TableManager>.Inst.Register(Singleton<CommonClubSlangTBL>.Inst);              // Slang & Profanity (검색에 사용하는 필터, 비속어)
        Singleton<TableManager>.Inst.Register(Singleton<CommonLoadingImgTBL>.Inst);             // loading image       
        Singleton<TableManager>.Inst.Register(Singleton<ContentsColorTBL>.Inst);                // color
        Singleton<TableManager>.Inst.Register(Singleton<UILabelOptionTBL>.Inst);                // uiLabel option

        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineKindTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEmblemTBL>.Inst);

        //>>> Manage
        Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantStatUpTBL>.Inst);            // 인챈트 업(바)에 따른 상승 수치 인덱스
        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionColorTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchColorTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineLevelTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ManageScoutSendTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ManageScoutOptionTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ManagePieceAddTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ItemCostsTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ItemMixTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<ManageUniformSpecTBL>.Inst);

        //>>> HOF
        Singleton<TableManager>.Inst.Register(Singleton<HOFTypeDefineTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<HOFWeeklyResultRewardTBL>.Inst);    // HOF 주간 결과 보상

        //>>> MissionList
        Singleton<TableManager>.Inst.Register(Singleton<MissionDailyTBL>.Inst);             // 데일리 미션 리스트
        Singleton<TableManager>.Inst.Register(Singleton<MissionAchievementTBL>.Inst);       // 업적 미션 리스트
        Singleton<TableManager>.Inst.Register(Singleton<MissionGoogleAchTBL>.Inst);         // 구글 웹 연동용 팀 순위 달성 업적 미션

        //>>> Collection
        Singleton<TableManager>.Inst.Register(Singleton<CollectionTBL>.Inst);               // 컬렉션 테이블
        Singleton<TableManager>.Inst.Register(Singleton<CollectionListTBL>.Inst);           // 컬렉션 목록 테이블

        //>>> Step Mission
        Singleton<TableManager>.Inst.Register(Singleton<StepMissionTBL>.Inst);              // 단계 미션 테이블
        Singleton<TableManager>.Inst.Register(Singleton<StepMissionDefineTBL>.Inst);         // 단계 테이블
        Singleton<TableManager>.Inst.Register(Singleton<StepMissionPlayerListTBL>.Inst);    // 단계 선수 테이블

        //>>> Common
        Singleton<TableManager>.Inst.Register(Singleton<ManageRosterAddTBL>.Inst);          // 로스터 확장
        Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerTBL>.Inst);         // 인챈트 퍼센트
        Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantProtectTBL>.Inst);     // 인챈트 보호권 퍼센트
        Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerStringTBL>.Inst);   // 인챈트 퍼센트 string
        Singleton<TableManager>.Inst.Register(Singleton<ManageDefineTBL>.Inst);             // 관리 정의
        Singleton<TableManager>.Inst.Register(Singleton<ManageAwakenPerTBL>.Inst);          // 각성 퍼센트
        Singleton<TableManager>.Inst.Register(Singleton<ManageAwakenProtectTBL>.Inst);     // 각성 보호권 퍼센트
        Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOptionTBL>.Inst);        // 트레이드 옵션
        Singleton<TableManager>.Inst.Register(Singleton<ManageInventoryTBL>.Inst);          // 인벤토리
        Singleton<TableManager>.Inst.Register(Singleton<ManageContractTBL>.Inst);           // 선수 계약 기한
        Singleton<TableManager>.Inst.Register(Singleton<TeamDeckTBL>.Inst);                 // 팀 덱 시너지
        Singleton<TableManager>.Inst.Register(Singleton<PlayerSynergyTBL>.Inst);            // 선수 시너지
        Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEnchantTBL>.Inst);      // 인챈트 기본 정보
        Singleton<TableManager>.Inst.Register(Singleton<ManageReleaseTBL>.Inst);            // 방출
        Singleton<TableManager>.Inst.Register(Singleton<ManageTradePlayerPointTBL>.Inst);  // 트레이드 기존 선수가치
        Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferPlayerKindTBL>.Inst);    // 트레이드 제안 종류별 수치
        Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferOverallTBL>.Inst);  // 트레이드 제안 오버롤 총합별 수치
        Singleton<TableManager>.Inst.Register(Singleton<ManageTradeCountTBL>.Inst);         // 트레이드 횟수별 수치

        //>>> Training
        Singleton<TableManager>.Inst.Register(Singleton<TrainingCostTBL>.Inst);             // 트레이닝 골드 획득
        Singleton<TableManager>.Inst.Register(Singleton<TrainingOpenCostTBL>.Inst);         // 트레이닝 슬롯 확장
        Singleton<TableManager>.Inst.Register(Singleton<TrainingTimeShortenTBL>.Inst);      // 트레이닝 시간 단축

        //>>> Item
        Singleton<TableManager>.Inst.Register(Singleton<ItemExchangeTBL>.Inst);             // 코인 교환

        //>>> Collection
        Singleton<TableManager>.Inst.Register(Singleton<PackExpTBL>.Inst);

        //>>> Versus
        Singleton<TableManager>.Inst.Register(Singleton<VersusDefineTBL>.Inst);             // 대전 - 정의
        Singleton<TableManager>.Inst.Register(Singleton<VersusActionInningTBL>.Inst);      // 대전 - 선수교체 이닝 완료
        Singleton<TableManager>.Inst.Register(Singleton<VersusUserGroupPointTBL>.Inst);    // 대전 - 작전 그룹 포인트 획득 수치
        Singleton<TableManager>.Inst.Register(Singleton<VersusNewWeeklyResultRewardTBL>.Inst);  // 대전 - 주간 결과 보상
        Singleton<TableManager>.Inst.Register(Singleton<VersusEmoticonTBL>.Inst);           // 대전 - 이모티콘
        Singleton<TableManager>.Inst.Register(Singleton<VersusBountyRewardTBL>.Inst);       // 대전 - 현상금

        //>>> Market
        Singleton<TableManager>.Inst.Register(Singleton<MarketCommonPriceTBL>.Inst);        // 시장 - 선수 거래 비용
        Singleton<TableManager>.Inst.Register(Singleton<MarketSearchTBL>.Inst);             // 시장 - 시장 검색 필터
        Singleton<TableManager>.Inst.Register(Singleton<MarketSalePriceRangeTBL>.Inst);     // 시장 - 대기중인 거래 필터
        Singleton<TableManager>.Inst.Register(Singleton<MarketFeesTBL>.Inst);               // 시장 - 거래 예치금 수취율

        //>>> InApp
        Singleton<TableManager>.Inst.Register(Singleton<MileageResetTBL>.Inst);             // 마일리지 초기화
        Singleton<TableManager>.Inst.Register(Singleton<ChargeTBL>.Inst);                   // 충전소
        Singleton<TableManager>.Inst.Register(Singleton<ChargeMonthTBL>.Inst);              // 월정액

        //>>> Shop
        Singleton<TableManager>.Inst.Register(Singleton<CommonShopColorTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<CommonShopImageTBL>.Inst);
        Singleton<TableManager>.Inst.Register(Singleton<RulePackageTBL>.Inst);              // 패지키 정보
        Singleton<TableManager>.Inst.Register(Singleton<RuleTeamItemListTBL>.Inst);         // 선수 제한

        //>>> DailyGift
        Singleton<TableManager>.Inst.Register(Singleton<DailyGiftTBL>.Inst);                // 출석보상
        Singleton<TableManager>.Inst.Register(Singleton<NewDailyGiftTBL>.Inst);             // 신규 일일보상
        Singleton<TableManager>.Inst.Register(Singleton<NewDailyMissionTBL>.Inst);          // 신규 일일미션보상
        Singleton<TableManager>.Inst.Register(Singleton<DailyContGiftTBL>.Inst);            // 연속 출석 보상

        //>>> Daihard (턴제 대전)
        Singleton<TableManager>.Inst.Register(Singleton<TurnVersusActivePointTBL>.Inst);    // AP 시간
        Singleton<TableManager>.Inst.Register(Singleton<TurnVersusActivePointGradeTBL>.Inst);   // AP 등급당 시간
        Singleton<TableManager>.Inst.Register(Singleton<TurnVersusInningResultItemTBL>.Inst);   // 이닝 결과에 따른 보상
        Singleton<TableManager>.Inst.Register(Singleton<TurnVersusDefineTBL>.Inst);         // 정의

        //>>> Friend
        Singleton<TableManager>.Inst.Register(Singleton<FriendInviteTBL>.Inst);             // 친구 초대
        Singleton<TableManager>.Inst.Register(Singleton<FriendRelationshipTBL>.Inst);       // 친구 관계 여부
        Singleton<TableManager>.Inst.Register(Singleton<FriendRewardTBL>.Inst);             // 친구 활동 보상

        //>>> Open table register
        Singleton<TableManager>.Inst.Register(Singleton<TutorialPitchingGuideTBL>.Inst);    // 투구 인터페이스
        Singleton<TableManager>.Inst.Register(Singleton<SeasonPitchingGuideTBL>.Inst);      // 투구 인터페이스
        Singleton<TableManager>.Inst.Register(Singleton<SeasonBattingGuideTBL>.Inst);       // 타격 인터페이스
        Singleton<TableManager>.Inst.Register(Singleton<SeasonStreakRecordTBL>.Inst);       // 시즌 연승 기록

        //>>> ShopDirect
        Singleton<TableManager>.Inst.Register(Singleton<ShopDirectDefineTBL>.Inst);         // 강제 리드 주문 관련 설정
        Singleton<TableManager>.Inst.Register(Singleton<ShopDirectListTBL>.Inst);           // 강제 리드 상품 목록

        //>>> UserManage
        Singleton<TableManager>.Inst.Register(Singleton<VersusUserManageTBL>.Inst);         // 볼사이드 관리

        //>>> Equip
        Singleton<TableManager>.Inst.Register(Singleton<EquipSetEffectTBL>.Inst);           // 셋트 효과
        Singleton<TableManager>.Inst.Register(Singleton<EquipTuningTBL>.Inst);              // 튜닝 확률
        Singleton<TableManager>.Inst.Register(Singleton<EquipTuningValueTBL>.Inst);         // 튜닝 수치

        //>>> Quick Menu
        Singleton<TableManager>.Inst.Register(Singleton<CommonQuickMenuTBL>.Inst);          // 퀵 메뉴
        Singleton<TableManager>.Inst.Register(Singleton<QuickMenuBlockTBL>.Inst);           // 미구현 카테고리
        
        //>>> LuckyBall
        Singleton<TableManager>.Inst.Register(Singleton<LuckyBallDefineTBL>.Inst);        // 럭키볼
        Singleton<TableManager>.Inst.Register(Singleton<LuckyBallListTBL>.Inst);        // 럭키볼 리스트

        //>>> GamePlay
        Singleton<TableManager>.Inst.Register(Singleton<CameraSlowMotionTBL>.Inst);          // 슬로우 모션
        Singleton<TableManager>.Inst.Register(Singleton<CameraTraceTBL>.Inst);          // 카메라 추적
        Singleton<TableManager>.Inst.Register(Singleton<CommonImageGuideTBL>.Inst);          // 남은 횟수 이미지
        Singleton<TableManager>.Inst.Register(Singleton<WatchChatTBL>.Inst);          // 대화 제어
        Singleton<TableManager>.Inst.Register(Singleton<WatchPitchzoneTBL>.Inst);          // 투구 종류
        Singleton<TableManager>.Inst.Register(Singleton<WatchSpeedTBL>.Inst);          // 투구 속도

        //>>> Limit Break
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakBasicPointTBL>.Inst);           // 기본 사용 포인트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakBoosterTBL>.Inst);               // 부스터
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakEnchantPointTBL>.Inst);          // 인챈터 포인트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakItemTBL>.Inst);                  // 아이템
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakPerTBL>.Inst);                   // 돌파 퍼센트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakPropertyTBL>.Inst);              // 능력치 규칙
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakOVRPointTBL>.Inst);              // OVR 포인트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakFailEnchantPointTBL>.Inst);      // 실패시 인챈트 포인트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakFailOVRPointTBL>.Inst);          // 실패시 OVR 포인트
        Singleton<TableManager>.Inst.Register(Singleton<LimitBreakFailLevelPointTBL>.Inst);        // 실패시 레벨 포인트
        
        //>>> Record 
        Singleton<TableManager>.Inst.Register(Singleton<RecordUnitDefineTBL>.Inst);        // Record
        
        // Feature groups registered through helpers. A new group needs a line here, above
        // Initialize.
        TableRegister.OnRuleTBLs();
        TableRegister.OnSeasonTBLs();
        TableRegister.OnHomerunTBLs();
        TableRegister.OnClubTBLs();
        TableRegister.OnClubOccupyTBLs();
        TableRegister.OnStaffTBLs();
        TableRegister.OnPlayerDraftTBLs();
        TableRegister.OnShowTBLs();
        TableRegister.OnSurvivalTBLs();

        //>>> System Define TBL
        Singleton<TableManager>.Inst.Register(Singleton<SystemDefineTBL>.Inst);

        // Registration only collects tables; this call is the single point that processes them, so
        // any new Register goes above it.
        Singleton<TableManager>.Inst.Initialize();

        CustomColor.Refresh();
        // Runs only after the tables are initialized, so the latency value is read from loaded
        // data.
        PacketChecker.Refresh(SystemDefine.NetworkLatencyTime);

        // Always returns true. Table state is read through isValid instead.
        return true;
    }

    public static void Destroy()
    {
        // The table manager is torn down before PlayerSearch.Cleanup.
        Singleton<TableManager>.Inst.Destroy();

        PlayerSearch.Cleanup();
    }
}
