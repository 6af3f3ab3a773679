using UnityEngine;
using System;
using Unit;
using Match;

/*
 * desc : Match Game Menu UI
 */
public class MatchGameMenuItemUI : UIBase
{
    #region Variables
    /// <summary>
    /// 버튼 항목
    /// </summary>
    public ButtonItem[]        buttonItems;
    /// <summary>
    /// 트윈 모션
    /// </summary>
    public UITweenMenuGx       tweenMenu;
    /// <summary>
    /// 항목 타입
    /// </summary>
    public GameMenuType        menuType    = GameMenuType.Max;
    #endregion

    #region Properties
    /// <summary>
    /// 버튼 항목 정보 반환
    /// </summary>
    /// <param name="type">버튼 타입</param>
    /// <returns></returns>
    public ButtonItem this[GameMenuButtonType type]
    {
        get
        {
            // Returns null when the type is absent, and callers check for this before use.
            return FindItem(type);
        }
    }
    #endregion
    
    #region Callback Functions
    /// <summary>
    /// UI 생성시 초기화를 수행합니다.
    /// </summary>
    public override void Init()
    {
        // 부모 항목 초기화
        base.Init();

        // 트윈 모션 초기화
        if (tweenMenu != null)
        {
            // The tween is initialized with true before any Open or Close call.
            tweenMenu.Initialize(true);
        }
    }

    /// <summary>
    /// UI 삭제 시 메모리 초기화
    /// </summary>
    public override void Clear()
    {
        // 부모 항목 초기화
        base.Clear();
    }
    #endregion

    #region Methods
    /// <summary>
    /// 클릭 이벤트 수행
    /// </summary>
    /// <param name="index"></param>
    public void OnClickAction(int index)
    {
        // 선택 액션 호출
        if (buttonItems != null && index < buttonItems.Length)
        {
            // 액션 수행
            buttonItems[index].onClickItem();
        }
    }

    /// <summary>
    /// 열기
    /// </summary>
    public void Open()
    {
        // 트윈 모션 체크
        if (tweenMenu == null)
        {
            // 예외 처리
            return;
        }

        // 열기 수행
        tweenMenu.PlayOpen();
    }

    /// <summary>
    /// 닫기
    /// </summary>
    public void Close()
    {
        // 트윈 모션 체크
        if (tweenMenu == null)
        {
            // 예외 처리
            return;
        }

        // 닫기 수행
        tweenMenu.PlayClose();
    }

    /// <summary>
    /// 상태 업데이트마다 일시 정지했다가 자동 예상 예약 변경값들을 초기화
    /// </summary>
    /// <param name="state"></param>
    public void Refresh(StateType state)
    {
        // 항목수 체크
        for (int i = 0; i < buttonItems.Length; ++i)
        {
            // 자동 응답 상태 초기화
            buttonItems[i].SetReservation((state == StateType.PitchAndSteal) == false ? buttonItems[i].isReservation : false);
        }
    }

    /// <summary>
    /// 버튼 항목 반환
    /// </summary>
    /// <param name="type">버튼 타입</param>
    /// <returns></returns>
    public ButtonItem FindItem(GameMenuButtonType type)
    {
        // 항목 타입 체크
        if (buttonItems != null)
        {
            // 항목수 체크
            for(int i = 0; i < buttonItems.Length; ++i)
            {
                // 항목 체크
                if(buttonItems[i].type == type)
                {
                    // 항목 전달
                    return buttonItems[i];
                }
            }
        }

        // 널 값 전달
        return null;
    }
    #endregion

    #region Classes
    /// <summary>
    /// 버튼 항목 관리 클래스
    /// </summary>
    [System.Serializable]
    public class ButtonItem
    {
        #region Variables
        /// <summary>
        /// 버튼 타입
        /// </summary>
        public GameMenuButtonType   type;
        /// <summary>
        /// 게임 오브젝트
        /// </summary>
        public GameObject           gameObject;
        /// <summary>
        /// 버튼 컨트롤
        /// </summary>
        public UIButton             button;
        /// <summary>
        /// 선택 토글 컨트롤
        /// </summary>
        public UIToggle             toggle = null;
        /// <summary>
        /// 예약 오브젝트
        /// </summary>
        public GameObject           object_reservation;
        /// <summary>
        /// 설명 출력 라벨
        /// </summary>
        public UILabel              label_Desc;
        /// <summary>
        /// 아이콘 이미지
        /// </summary>
        public UISprite             sprite_Icon;
        /// <summary>
        /// 아이콘 백그라운드 이미지
        /// </summary>
        public UISprite             sprite_IconBG;

        /// <summary>
        /// 버튼 클릭 이벤트 액션
        /// </summary>
        public Action               onClickItem;
        #endregion

        #region Properties
        /// <summary>
        /// 예약 여부
        /// </summary>
        public bool                 isReservation   { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// UI 생성시 초기화를 수행합니다.
        /// </summary>
        public void Init()
        {
            // 예약 체크 초기화
            SetReservation(false);
        }

        /// <summary>
        /// 값 초기화
        /// </summary>
        public void Reset()
        {
            // 예약 체크 초기화
            SetReservation(false);
        }

        /// <summary>
        /// 액션 추가
        /// </summary>
        /// <param name="action"></param>
        public void SetAction(Action action)
        {
            // 액션 추가
            onClickItem = action;
        }

        /// <summary>
        /// 활성화 설정
        /// </summary>
        /// <param name="bActive">활성 여부</param>
        public void SetActive(bool bActive)
        {
            // 사용 설정
            UIUtil.SetActive(gameObject, bActive);
        }

        /// <summary>
        /// 활성화 체크
        /// </summary>
        /// <param name="bEnable">사용 여부</param>
        public void SetEnable(bool bEnable)
        {
            // 버튼 활성화
            UIUtil.SetButtonEnable(button, bEnable);

            // 활성화 상태에 따른 이미지 색상 변경 처리
            UIUtil.SetColor(sprite_Icon, bEnable == true ? 1.0f : 0.3f);       // 아이콘 이미지
            // A disabled item dims its icon and background to a factor of 0.3, and an enabled item
            // uses 1.0.
            UIUtil.SetColor(sprite_IconBG, bEnable == true ? 1.0f : 0.3f);       // 아이콘 백그라운드 이미지
        }

        /// <summary>
        /// 설명 출력
        /// </summary>
        /// <param name="stringID">문자열 ID</param>
        public void SetDescription(int stringID)
        {
            // 라벨 값 할당
            UIUtil.SetLabel(label_Desc, stringID);
        }

        /// <summary>
        /// 설명 출력
        /// </summary>
        /// <param name="desc">출력 문자열</param>
        public void SetDescription(string desc)
        {
            // 설명 출력
            UIUtil.SetLabel(label_Desc, desc);
        }

        /// <summary>
        /// 아이콘 할당
        /// </summary>
        /// <param name="iconName">아이콘 명</param>
        public void SetIcon(string iconName)
        {
            // 아이콘 출력
            UIUtil.SetSprite(sprite_Icon, iconName, true);
            // The background sprite takes the same sprite name as the icon.
            UIUtil.SetSprite(sprite_IconBG, iconName, true);
        }

        /// <summary>
        /// 스킬 아이콘 할당
        /// </summary>
        /// <param name="iconName">아이콘 명</param>
        public void SetStaffIcon(string iconName)
        {
            // 아이콘 출력
            StaffCard.Utility.SetSkillIcon(sprite_Icon, iconName, true);
            // Both sprites get the same skill icon and differ only in the last flag passed.
            StaffCard.Utility.SetSkillIcon(sprite_IconBG, iconName, false);
        }

        /// <summary>
        /// 스킬 아이콘 백그라운드 색상 설정
        /// </summary>
        /// <param name="colorID">색상 ID</param>
        public void SetStaffIconBGColor(int colorID)
        {
            // 스킬 아이콘 색상 적용
            UIUtil.SetColor(sprite_IconBG, ContentsColorTBL.GetColor(colorID));
        }

        /// <summary>
        /// 예약 여부 설정
        /// </summary>
        /// <param name="bReservation">예약 여부</param>
        public void SetReservation(bool bReservation)
        {
            // 예약 여부 저장
            isReservation = bReservation;
            // 예약 오브젝트
            UIUtil.SetActive(object_reservation, bReservation);
        }
        #endregion
    }
    #endregion
}





/*
 * desc : Match Game Menu UI
 */
public class MatchGameMenuUI : UIBase, IGameStateUI
{
    #region Variables
    /// <summary>
    /// 예약 표시
    /// </summary>
    [Header(" Base ")]
    [SerializeField]
    StringUIs               unit_ReserveStrings = null;

    /// <summary>
    /// 메인 게임 메뉴
    /// </summary>
    [Header(" Main Game Menu ")]
    [SerializeField]
    MatchGameMenuItemUI[]   mainMenues;
    /// <summary>
    /// 스태프 스킬 메뉴
    /// </summary>
    [Header(" Staff Skill Menu ")]
    [SerializeField]
    MatchGameMenuItemUI[]   staffSkills;

    /// <summary>
    /// 메인 메뉴 항목
    /// </summary>
    MatchGameMenuItemUI     uiMainMenu;
    /// <summary>
    /// 스태프 스킬 메뉴 항목
    /// </summary>
    MatchGameMenuItemUI     uiStaffSkill;

    /// <summary>
    /// 타임 이벤트
    /// </summary>
    public Action           onTime;
    /// <summary>
    /// 라인업 이벤트
    /// </summary>
    public Action           onLineup;
    /// <summary>
    /// 선수 변경 이벤트
    /// </summary>
    public Action           onPlayerChange;

    /// <summary>
    /// 피치 존 클릭 이벤트
    /// </summary>
    public Action           onClickPitchZone;

    /// <summary>
    /// 피치 카메라 전환 이벤트
    /// </summary>
    public Action           onSwitchPitchCam;
    #endregion

    #region Properties
    /// <summary>
    /// 게임 관리자
    /// </summary>
    GameManager gameMgr
    {
        get
        {
            // Each read goes through the Match singleton, so every access needs Match.Instance to
            // exist.
            return Match.Instance.gameMgr;
        }
    }

    /// <summary>
    /// 게임 인터페이스
    /// </summary>
    GameInterface gameInterface
    {
        get
        {
            return gameMgr.gameInterface;
        }
    }

    /// <summary>
    /// 현재 실행중인 모듈
    /// </summary>
    PlayModuleType currModule { get; set; }

    /// <summary>
    /// 타임 사용 횟수
    /// </summary>
    int pauseCount
    {
        get
        {
            return gameMgr.myTeam.pauseCount;
        }
    }

    /// <summary>
    /// 타임 최대 갯수
    /// </summary>
    int maxPauseCount
    {
        get
        {
            // The time-out limit is read from the common data table on every access.
            return GameCommonTBL.GetData(GameCommonData.PVPSubstitueLimitCount);
        }
    }
    #endregion



    /// <summary>
    /// UI 생성시 초기화를 수행합니다.
    /// </summary>
    public override void Init()
    {
        // 부모 항목 초기화
        base.Init();

        // 모듈 체크
        currModule = PlayModuleType.Max;

        #region Main Menu
        // 항목수 체크
        if (mainMenues != null)
        {
            // 항목수만큼 반복
            for(int i = 0; i < mainMenues.Length; ++i)
            {
                // 초기화
                mainMenues[i].Init();
                // 비활성화
                mainMenues[i].SetActive(false);
            }
        }
        #endregion

        #region Staff Skill Menu
        // 항목수 체크
        if (staffSkills != null)
        {
            // 항목수만큼 반복
            for (int i = 0; i < staffSkills.Length; ++i)
            {
                // 초기화
                staffSkills[i].Init();
                // 비활성화
                staffSkills[i].SetActive(false);
            }
        }
        #endregion
    }

    /// <summary>
    /// 활성화 임시 설정
    /// </summary>
    /// <param name="bActive">활성화 여부</param>
    public void SetActiveAll(bool bActive)
    {
        #region Main Menu
        // 항목수만큼 반복
        for (int i = 0; i < mainMenues.Length; ++i)
        {
            // 활성화
            mainMenues[i].SetActive(bActive);
        }
        #endregion

        #region Staff Skill Menu
        // 항목수만큼 반복
        for (int i = 0; i < staffSkills.Length; ++i)
        {
            // 활성화
            staffSkills[i].SetActive(bActive);
        }
        #endregion
    }

    #region Main Menu
    /// <summary>
    /// 메인 메뉴 항목 체크
    /// </summary>
    /// <param name="menuType">메뉴 타입</param>
    /// <returns></returns>
    MatchGameMenuItemUI FindMainMenu(GameMenuType menuType)
    {
        // 항목수 체크
        for (int i = 0; i < mainMenues.Length; ++i)
        {
            // 항목 타입 체크
            if (mainMenues[i].menuType == menuType)
            {
                // 항목 반환
                return mainMenues[i];
            }
        }

        // 널 값 전달
        return null;
    }

    /// <summary>
    /// 스킬 메뉴 항목 체크
    /// </summary>
    /// <param name="menuType">메뉴 타입</param>
    /// <returns></returns>
    MatchGameMenuItemUI FindSkillMenu(GameMenuType menuType)
    {
        // 배치된 스태프 체크
        if (gameMgr.myTeam.headStaff == null)
        {
            // null 전달
            return null;
        }

        // 항목수 체크
        for (int i = 0; i < staffSkills.Length; ++i)
        {
            // 항목 타입 체크
            if (staffSkills[i].menuType == menuType)
            {
                // 항목 반환
                return staffSkills[i];
            }
        }

        // 널 값 전달
        return null;
    }

    /// <summary>
    /// 플레이 모듈 변경
    /// </summary>
    /// <param name="moduleType">플레이 모듈 타입</param>
    public void ChangeModule(PlayModuleType moduleType)
    {
        // 모듈 타입 체크
        if(currModule == moduleType)
        {
            // 예외 처리
            return;
        }

        // 현재 상태 저장
        currModule = moduleType;

        // 초기화
        UIUtil.SetActive(uiMainMenu, false);
        UIUtil.SetActive(uiStaffSkill, false);

        // 타입에 따른 항목 추가
        GameMenuType menuType = GameMenuType.Max;
        // Club-occupation modules reuse the single-play menus and both home-run modes share
        // HRMode. A module not listed keeps GameMenuType.Max, so no main menu is found.
        switch (moduleType)
        {
            #region Step
            // 단일
            case PlayModuleType.Single:
            // Each case pair maps a base module and its club-occupation variant to one menu
            // layout.
            case PlayModuleType.ClubOccupy:
                menuType = GameMenuType.SinglePlay;
                break;
            // 단일 AI
            case PlayModuleType.SingleAI:
            case PlayModuleType.ClubOccupyAI:
                menuType = GameMenuType.SingleAI;
                break;
            // 단일 비교
            case PlayModuleType.SingleView:
            case PlayModuleType.ClubOccupyView:
                menuType = GameMenuType.SingleView;
                break;
            // 유저 진행
            case PlayModuleType.Network:
                menuType = GameMenuType.NetPlay;
                break;
            // 유저 진행 AI
            case PlayModuleType.NetworkAI:
                menuType = GameMenuType.NetAI;
                break;
            // 유저 진행 비교
            case PlayModuleType.NetworkView:
                menuType = GameMenuType.NetView;
                break;
            // 턴스탭
            case PlayModuleType.TurnVersus:
                menuType = GameMenuType.TurnVersus;
                break;
            // 튜토리얼
            case PlayModuleType.Tutorial:
                menuType = GameMenuType.Tutorial;
                break;
            // 홈런 모드
            case PlayModuleType.HomerunDerby:
            case PlayModuleType.HomerunMode:
                menuType = GameMenuType.HRMode;
                break;
            #endregion
        }

        // 관전 모드
        if (gameMgr.isWatch)
        {
            // 항목 변경
            menuType = GameMenuType.Watch;
        }

        // 메인 메뉴 항목 체크
        uiMainMenu = FindMainMenu(menuType);
        // 스킬 메뉴 항목 체크
        uiStaffSkill = FindSkillMenu(menuType);

        // 초기화 설정
        SetStart();

        // Settings runs after the menus are chosen because it reads uiMainMenu for the lineup
        // toggle.
        Settings();
    }

    /// <summary>
    /// 시작 할때 몇가지 설정 변경
    /// </summary>
    public void SetStart()
    {
        // 메인 UI 오브젝트가 있다면
        if (null != uiMainMenu)
        {
            // 시뮬레이션 버튼 항목 체크
            MatchGameMenuItemUI.ButtonItem btnSimul = uiMainMenu[GameMenuButtonType.ModeChange];
            // 스킬 메뉴가 없는 경우
            if (uiStaffSkill == null)
            {
                // 메인 메뉴 활성화
                UIUtil.SetActive(uiMainMenu, true);

                // 버튼 비활성
                if (btnSimul != null)
                {
                    // With no skill menu the mode-change button has nothing to switch to, so it is
                    // disabled and the main menu opens directly.
                    UIUtil.SetButtonEnable(btnSimul.button, false);
                }

                // 열기
                if (uiMainMenu != null)
                {
                    uiMainMenu.Open();
                }
            }
            // 스킬 메뉴가 존재하는 경우
            else
            {
                // 버튼 사용
                if (btnSimul != null)
                {
                    // With a skill menu present, the skill menu opens first and the mode-change
                    // button is enabled to switch back to the main menu.
                    UIUtil.SetButtonEnable(btnSimul.button, true);
                }

                // 메뉴 활성화
                UIUtil.SetActive(uiMainMenu, false);
                UIUtil.SetActive(uiStaffSkill, true);

                // 열기
                uiStaffSkill.Open();
            }
        }
    }

    /// <summary>
    /// 메인 메뉴 항목 변경되었는지 확인
    /// </summary>
    public void SetMainMenu()
    {
        // 예상보기 체크
        MatchGameMenuItemUI.ButtonItem viewItem = uiMainMenu[GameMenuButtonType.View];
        // The View and Manual items keep their own reservation mark only while the current module
        // differs from the module queued as next, that is, while a mode switch is pending and has
        // not yet taken effect.
        if (viewItem != null)
        {
            // 모듈 타입 체크
            bool bReserv = gameMgr.curModuleType == gameMgr.gameModule.nextModuleType ? false : true;
            // 예약 설정
            viewItem.SetReservation(bReserv && viewItem.isReservation);
        }

        // 수동 플레이 체크
        viewItem = uiMainMenu[GameMenuButtonType.Manual];
        // The same pending-switch test is applied to Manual, so each item keeps its own
        // reservation mark until the module change completes.
        if (viewItem != null)
        {
            // 모듈 타입 체크
            bool bReserv = gameMgr.curModuleType == gameMgr.gameModule.nextModuleType ? false : true;
            // 예약 설정
            viewItem.SetReservation(bReserv && viewItem.isReservation);
        }
    }

    /// <summary>
    /// 스태프 스킬 갱신
    /// </summary>
    public void SetStaffSkill()
    {
        // 항목 체크
        if (uiStaffSkill == null)
        {
            // 예외 처리
            return;
        }

        // 팀 체크
        if (gameMgr.myTeam == null || gameMgr.myTeam.headStaff == null)
        {
            // 예외 처리
            return;
        }

        // 스킬 슬롯수만큼 반복
        for(int slot = 0; slot < gameMgr.myTeam.headStaff.skill.maxSlot; ++slot)
        {
            // 버튼 체크
            MatchGameMenuItemUI.ButtonItem btnSkill = uiStaffSkill[(GameMenuButtonType)((int)GameMenuButtonType.StaffSkill0 + slot)];
            // 스킬 검색
            StaffSkillUnit skillUnit = gameMgr.myTeam.headStaff.skill.FindToSlot(slot);
            // 스킬이 있는 경우
            if (skillUnit != null)
            {
                // 스태프 스킬 체크
                StaffSkillInfo skillInfo = gameMgr.myTeam.sSkillMgr.Get(skillUnit.tblData.uniqueID);
                // 스킬 정보가 있는 경우
                if (skillInfo != null)
                {
                    // 스킬 아이콘 출력
                    btnSkill.SetStaffIcon(skillInfo.data.skillIconName);

                    // 밑받침색에 따른 처리
                    int colorID = 0;
                    // Background colour IDs are looked up in ContentsColorTBL by buff type. Any
                    // other buff type keeps colorID 0.
                    switch (skillInfo.data.buffType)
                    {
                        // 버프
                        case StaffSkillBuffType.Buff:   colorID = 17; break;
                        // 디버프
                        case StaffSkillBuffType.Debuff: colorID = 28; break;
                        // 버프, 디버프
                        case StaffSkillBuffType.Both:   colorID = 21; break;
                    }

                    // 스태프 스킬 색상 적용
                    btnSkill.SetStaffIconBGColor(colorID);

                    // 스킬 상태에 따른 처리
                    switch (skillInfo.state)
                    {
                        // 예약 상태
                        case StaffSkillState.None:
                        // None, Action and Active all fall through to the same result: greyed out,
                        // no reservation mark, and the skill name as the label.
                        case StaffSkillState.Action:
                        case StaffSkillState.Active:
                            // 버튼 비활성화
                            btnSkill.SetEnable(false);
                            // 예약 설정
                            btnSkill.SetReservation(false);
                            // 이름 출력
                            btnSkill.SetDescription(skillInfo.data.nameID);
                            break;
                        // 예약
                        case StaffSkillState.Books:
                            // 버튼 비활성화
                            UIUtil.SetButtonEnable(btnSkill.button, false);
                            // 예약 설정
                            btnSkill.SetReservation(true);
                            // 예약 문자열
                            btnSkill.SetDescription(910043);
                            break;
                        // 대기 상태
                        case StaffSkillState.Ready:
                            // 버튼 활성화
                            btnSkill.SetEnable(true);
                            // 예약 설정
                            btnSkill.SetReservation(false);
                            // 이름 출력
                            btnSkill.SetDescription(skillInfo.data.nameID);
                            break;
                    }
                }
            }
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// 설정 변경
    /// </summary>
    void Settings()
    {
        #region Main Menu
        // 문자열 초기화
        for (int i = 0; i < unit_ReserveStrings.Length; ++i)
        {
            // 예약 문자열 출력
            StringUIs.SetLabel(unit_ReserveStrings, i, 910043);
        }

        // 라인업 보기 체크박스 설정
        MatchGameMenuItemUI.ButtonItem lineupViewItem = (uiMainMenu != null ? uiMainMenu[GameMenuButtonType.LineupView] : null);
        // The toggle is set to the stored GameUISetting value so it matches the setting when the
        // menu first appears.
        if (lineupViewItem != null)
        {
            // 체크 선택
            lineupViewItem.toggle.Set(GameUISetting.isSimulLineup, true);
        }
        #endregion
    }

    /// <summary>
    /// 메뉴 갱신
    /// </summary>
    void Refresh()
    {
        // 스킬 갱신
        SetStaffSkill();

        // 게임 상태 가져오기
        StateType state = gameMgr.GetGameState();

        // 메인 메뉴 체크
        if (uiMainMenu != null)
        {
            // 메인 메뉴 갱신
            uiMainMenu.Refresh(state);
        }

        // 스킬 메뉴 체크
        if (uiStaffSkill != null)
        {
            // 스킬 메뉴 갱신
            uiStaffSkill.Refresh(state);
        }

        // 문자열 생성
        string desc = string.Format("{0}/{1}", pauseCount, maxPauseCount);

        // 메인 메뉴 체크
        if (uiMainMenu != null)
        {
            // 교체 버튼 출력
            MatchGameMenuItemUI.ButtonItem playerItem = uiMainMenu[GameMenuButtonType.ChangePlayer];
            // The label reads "used/limit", for example "2/3" when pauseCount is 2 and the table
            // limit is 3. The button is enabled only when pauseCount is above zero and the state
            // is PitchAndSteal.
            if (playerItem != null)
            {
                // 문자열 출력
                UIUtil.SetLabel(playerItem.label_Desc, desc);
                // 버튼 활성화
                UIUtil.SetButtonEnable(playerItem.button, 0 < pauseCount && state == StateType.PitchAndSteal);
            }
        }

        // 스킬 메뉴 체크
        if (uiStaffSkill != null)
        {
            // 교체 버튼 출력
            MatchGameMenuItemUI.ButtonItem playerItem = uiStaffSkill[GameMenuButtonType.ChangePlayer];
            // The staff-skill menu keeps its own copy of the change-player button, so both copies
            // get the same label and enable rule to stay in step whichever menu is showing.
            if (playerItem != null)
            {
                // 문자열 출력
                UIUtil.SetLabel(playerItem.label_Desc, desc);
                // 버튼 활성화
                UIUtil.SetButtonEnable(playerItem.button, 0 < pauseCount && state == StateType.PitchAndSteal);
            }
        }
        
        // 메인 메뉴 체크
        if (uiMainMenu != null)
        {
            // 체인지 카메라 버튼
            MatchGameMenuItemUI.ButtonItem cameraItem = uiMainMenu[GameMenuButtonType.ChangeCam];
            if (cameraItem != null)
            {
                // 문자열 출력
                UIUtil.SetLabel(cameraItem.label_Desc, GetCameraNO());
                // 버튼 활성화
                UIUtil.SetButtonEnable(cameraItem.button, 9 <= ((int)state) && ((int)state) <= 12);
            }

            // 피치뷰 화면일때 체인지 카메라 버튼과 동일하게 설정한다.
            if(currModule == PlayModuleType.SingleView)
            {
                // 체인지 카메라 버튼
                MatchGameMenuItemUI.ButtonItem pitchZoneItem = uiMainMenu[GameMenuButtonType.PitchZone];
                // 버튼 활성화
                UIUtil.SetButtonEnable(pitchZoneItem.button, cameraItem.button.isEnabled == true ? true : false);
            }

            // 메인 메뉴 항목 갱신 확인
            SetMainMenu();
        }
    }

    /// <summary>
    /// 현재 카메라 번호 반환
    /// </summary>
    /// <returns></returns>
    string GetCameraNO()
    {
        // 현재 카메라 번호
        int curCameraNO = gameMgr.gameCamera.curCameraNO + 1;
        return curCameraNO < 11 ? curCameraNO.ToString() : Manage.Utility.GetString(910082);
    }

    /// <summary>
    /// 설명 매칭
    /// </summary>
    /// <param name="btnType">버튼 타입</param>
    /// <param name="desc">설명</param>
    public void SetDesc(GameMenuButtonType btnType, string desc)
    {
        #region Main Menu
        // 항목수 체크
        for(int i = 0; i < mainMenues.Length; ++i)
        {
            // 항목 체크
            MatchGameMenuItemUI.ButtonItem btnItem = mainMenues[i].FindItem(btnType);
            // 항목이 있는 경우
            if(btnItem != null)
            {
                // 설명 출력
                btnItem.SetDescription(desc);
            }
        }
        #endregion

        #region Staff Skill Menu
        // 항목수 체크
        for (int i = 0; i < staffSkills.Length; ++i)
        {
            // 항목 체크
            MatchGameMenuItemUI.ButtonItem btnItem = staffSkills[i].FindItem(btnType);
            // 항목이 있는 경우
            if (btnItem != null)
            {
                // 설명 출력
                btnItem.SetDescription(desc);
            }
        }
        #endregion
    }

    /// <summary>
    /// 메뉴 종료
    /// </summary>
    public void OnCloseMainMenu()
    {
        // 닫힘 확인 메소드
        if(uiMainMenu.tweenMenu.onFinish == null)
        {
            // 닫힘 이벤트 추가
            uiMainMenu.tweenMenu.onFinish = OnFinishMainMenu;
        }

        // 메뉴 닫기
        if (uiMainMenu != null)
        {
            // Close plays the tween, and the onFinish handler registered just above then swaps in
            // the other menu.
            uiMainMenu.Close();
        }
    }

    /// <summary>
    /// 스킬 메뉴 종료
    /// </summary>
    public void OnCloseStaffSkillMenu()
    {
        // 닫힘 확인 메소드
        if (uiStaffSkill.tweenMenu.onFinish == null)
        {
            // 닫힘 이벤트 추가
            uiStaffSkill.tweenMenu.onFinish = OnFinishStaffSkillMenu;
        }

        // 메뉴 닫기
        if (uiStaffSkill != null)
        {
            // The finish handler opens the main menu once this close tween ends.
            uiStaffSkill.Close();
        }
    }

    /// <summary>
    /// 메인 메뉴 종료 확인
    /// </summary>
    /// <param name="bOpen">열림 여부</param>
    public void OnFinishMainMenu(bool bOpen)
    {        
        // 닫힘 확인 메소드
        if (uiStaffSkill != null && uiStaffSkill.tweenMenu.onFinish == null)
        {
            // 닫힘 이벤트 추가
            uiStaffSkill.tweenMenu.onFinish = OnFinishStaffSkillMenu;
        }

        // 열림 여부 체크
        if (bOpen == true)
        {
            // 진행될 동작 없음
            return;
        }

        // 메인 메뉴 비활성화
        UIUtil.SetActive(uiMainMenu, false);
        // 스태프 스킬 메뉴 활성화
        UIUtil.SetActive(uiStaffSkill, true);
        
        // 열기
        if (uiStaffSkill != null)
        {
            // Only a finished close (bOpen false) swaps menus, so the two menus alternate: main
            // closes, then skill opens.
            uiStaffSkill.Open();
        }
    }

    /// <summary>
    /// 스킬 메뉴 종료 확인
    /// </summary>
    /// <param name="bOpen">열림 여부</param>
    public void OnFinishStaffSkillMenu(bool bOpen)
    {
        // 닫힘 확인 메소드
        if (uiMainMenu.tweenMenu.onFinish == null)
        {
            // 닫힘 이벤트 추가
            uiMainMenu.tweenMenu.onFinish = OnFinishMainMenu;
        }

        // 열림 여부 체크
        if (bOpen == true)
        {
            // 진행될 동작 없음
            return;
        }

        // 메인 메뉴 활성화
        UIUtil.SetActive(uiMainMenu, true);
        // 스태프 스킬 메뉴 비활성화
        UIUtil.SetActive(uiStaffSkill, false);

        // 열기
        if (uiMainMenu != null)
        {
            // The reverse swap: the skill menu has closed, so the main menu is shown and opened.
            uiMainMenu.Open();
        }
    }

    /// <summary>
    /// 타임 모드 진입
    /// </summary>
    public void OnTime()
    {
        // 일시 정지 이벤트
        gameInterface.OnGamePause();
    }

    /// <summary>
    /// 타임 선택 사운드 출력
    /// </summary>
    public void OnTimeSound()
    {
        // 사운드 중지
        gameMgr.gameSound.StopSound(EffectSoundType.CallTime);
        // 사운드 출력
        gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
    }

    /// <summary>
    /// 간편 플레이 모드 전환
    /// </summary>
    public void OnClickSimulation()
    {
        // 수동 예약 해제
        MatchGameMenuItemUI.ButtonItem reservItem = uiMainMenu[GameMenuButtonType.Manual];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 예상 보기 예약 해제
        reservItem = uiMainMenu[GameMenuButtonType.View];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 상태 버튼
        MatchGameMenuItemUI.ButtonItem btnSimul = uiMainMenu[GameMenuButtonType.Simulation];

        // 버튼 체크
        if (btnSimul != null)
        {
            // 예약되어 있는지 확인
            if (btnSimul.isReservation == true)
            {
                // 예약 취소로 전환
                btnSimul.SetReservation(false);
                // 모듈 변경 취소
                gameInterface.OnCancleModuleChange();
            }
            // 예약되어 있지 않은 경우
            else
            {
                // Outside PitchAndSteal the switch cannot apply at once, so the button is marked
                // reserved. During PitchAndSteal the mode changes immediately and no reservation
                // mark is shown.
                bool bReservation = gameMgr.GetGameState() != StateType.PitchAndSteal;
                // 예약으로 전환
                btnSimul.SetReservation(bReservation);
                // 간편 플레이 설정
                gameInterface.OnSimulataionMode(true);
            }
        }
    }

    /// <summary>
    /// 예상 보기 모드 전환
    /// </summary>
    public void OnClickView()
    {
        // 수동 예약 해제
        MatchGameMenuItemUI.ButtonItem reservItem = uiMainMenu[GameMenuButtonType.Manual];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 간편 플레이 예약 해제
        reservItem = uiMainMenu[GameMenuButtonType.Simulation];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 예상 보기 버튼
        MatchGameMenuItemUI.ButtonItem btnView = uiMainMenu[GameMenuButtonType.View];

        // 버튼 체크
        if (btnView != null)
        {
            // 예약되어 있는지 확인
            if(btnView.isReservation == true)
            {
                // 예약 취소로 전환
                btnView.SetReservation(false);
                // 모듈 변경 취소
                gameInterface.OnCancleModuleChange();
            }
            // 예약되어 있지 않은 경우
            else
            {
                // In a non-local game the change is always shown as reserved. Only a local game
                // can apply it at once during PitchAndSteal.
                bool bReservation = true;
                if (gameMgr.isLocalGame == true)
                {
                    bReservation = gameMgr.GetGameState() != StateType.PitchAndSteal;
                }
                // 예약으로 전환
                btnView.SetReservation(bReservation);
                // 예상 보기 설정
                gameInterface.OnViewMode(true);
            }
        }
    }

    /// <summary>
    /// 수동 플레이 전환
    /// </summary>
    public void OnClickManual()
    {
        // 예상 보기 예약 해제
        MatchGameMenuItemUI.ButtonItem reservItem = uiMainMenu[GameMenuButtonType.View];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 간편 플레이 예약 해제
        reservItem = uiMainMenu[GameMenuButtonType.Simulation];
        // 예약 체크
        if (reservItem != null)
        {
            // 예약 해제
            reservItem.SetReservation(false);
        }

        // 수동 보기 버튼
        MatchGameMenuItemUI.ButtonItem btnManual = uiMainMenu[GameMenuButtonType.Manual];
        // 버튼 체크
        if (btnManual != null)
        {
            // 예약되어 있는지 확인
            if (btnManual.isReservation == true)
            {
                // 예약 취소로 전환
                btnManual.SetReservation(false);
                // 모듈 변경 취소
                gameInterface.OnCancleModuleChange();
            }
            // 예약되어 있지 않은 경우
            else
            {
                // Same rule as the View button: non-local games always reserve, and local games
                // reserve except during PitchAndSteal.
                bool bReservation = true;
                if(gameMgr.isLocalGame == true)
                {
                    bReservation = gameMgr.GetGameState() != StateType.PitchAndSteal;
                }
                // 예약으로 전환
                btnManual.SetReservation(bReservation);
                // 수동 플레이 설정
                gameInterface.OnManualMode(true);
            }
        }
    }

    /// <summary>
    /// 카메라 변경
    /// </summary>
    public void OnCameraChagne()
    {
        // 카메라 변경
        gameInterface.OnViewCamChange();
        // 문자열 변경
        SetDesc(GameMenuButtonType.ChangeCam, this.GetCameraNO());

        // 피치 카메라 변경 이벤트 체크
        if(onSwitchPitchCam != null)
        {
            // 이벤트 호출
            onSwitchPitchCam();
        }
    }

    /// <summary>
    /// 선수 변경
    /// </summary>
    public void OnPlayerChange()
    {
        // 선수 변경
        gameInterface.OnChangePlayer();
    }

    /// <summary>
    /// 스킬 0 사용
    /// </summary>
    public void OnStaffSkill_00()
    {
        // 버튼 체크
        MatchGameMenuItemUI.ButtonItem reservItem = uiStaffSkill[GameMenuButtonType.StaffSkill0];

        // 버튼 체크
        if (reservItem != null)
        {
            // 스킬 검색
            StaffSkillUnit skillUnit = GetSkill(0);
            // 스킬이 없는 경우
            if (skillUnit == null)
            {
                // 예외 처리
                return;
            }

            // 스킬 정보
            StaffSkillInfo skillInfo = gameMgr.myTeam.sSkillMgr.Get(skillUnit.tblData.uniqueID);
            // 스킬 정보가 없는 경우
            if (skillInfo == null)
            {
                // 예외 처리
                return;
            }

            // 스킬 사용
            gameInterface.UseStaffSkill(gameMgr.myTeamType, skillInfo.staffID, skillInfo.skillID);
        }
    }

    /// <summary>
    /// 스킬 1 사용
    /// </summary>
    public void OnStaffSkill_01()
    {
        // 버튼 체크
        MatchGameMenuItemUI.ButtonItem reservItem = uiStaffSkill[GameMenuButtonType.StaffSkill1];

        // 버튼 체크
        if (reservItem != null)
        {
            // 스킬 검색
            StaffSkillUnit skillUnit = GetSkill(1);
            // 스킬이 없는 경우
            if (skillUnit == null)
            {
                // 예외 처리
                return;
            }

            // 스킬 정보
            StaffSkillInfo skillInfo = gameMgr.myTeam.sSkillMgr.Get(skillUnit.tblData.uniqueID);
            // 스킬 정보가 없는 경우
            if (skillInfo == null)
            {
                // 예외 처리
                return;
            }

            // 스킬 사용
            gameInterface.UseStaffSkill(gameMgr.myTeamType, skillInfo.staffID, skillInfo.skillID);
        }
    }

    /// <summary>
    /// 라인업 보기 선택
    /// </summary>
    public void OnLineupView()
    {
        // 선택 토글 가져오기
        bool bCheck = true;

        // 라인업 설정 변경
        GameUISetting.isSimulLineup ^= bCheck;

        // 라인업 이벤트 체크
        if(onLineup != null)
        {
            // 이벤트 호출
            onLineup();
        }
    }

    /// <summary>
    /// 관전 종료
    /// </summary>
    public void OnClickWatchExit()
    {
        // 종료
        gameInterface.OnGameExit(Match.Instance.gameMode, gameMgr.curModuleType);
    }

    /// <summary>
    /// 상태 갱신 이벤트
    /// </summary>
    /// <param name="args">전달 항목 0 : GameManager.UpdateType</param>
    public void OnRefresh(object[] args)
    {
        // 스태프 스킬 갱신
        SetStaffSkill();
    }

    /// <summary>
    /// 피치존 표시 버튼 클릭
    /// </summary>
    public void OnClickPitchZone()
    {
        // 피치 존 클릭 이벤트 체크
        if(onClickPitchZone != null)
        {
            // 이벤트 호출
            onClickPitchZone();
        }
    }
    #endregion

    #region Staff Methods
    /// <summary>
    /// 스탭 스킬 정보 반환
    /// </summary>
    /// <param name="slotIndex">스킬 슬롯 번호</param>
    StaffSkillUnit GetSkill(int slotIndex)
    {
        // 대상 팀 반환
        Team team = gameMgr.awayTeam.isMyTeam ? gameMgr.awayTeam : gameMgr.homeTeam;
        // 팀 체크
        if (team == null)
        {
            // 예외 처리
            return null;
        }

        // 스태프 정보 체크
        if (team.headStaff == null)
        {
            // 예외 처리
            return null;
        }

        // 스탭 스킬 정보 반환
        return team.headStaff.skill.FindToSlot(slotIndex);
    }
    #endregion

    #region IGameStateUI Function
    // 게임 상태 이벤트 진입
    public void OnEnter(StateType state)
    {
        // 활성화 설정
        SetActive(state);

        // 비활성인 경우
        if(isActive == false)
        {
            // 예외 처리
            return;
        }

        // 모듈 변경
        ChangeModule(gameMgr.curModuleType);

        // 메뉴 갱신
        Refresh();
    }

    // 게임 상태 이벤트 수행
    public void OnUpdate(StateType state)
    {
    }

    // 게임 상태 이벤트 퇴장
    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// 활성화 설정
    /// </summary>
    /// <param name="state">게임 진행 상태</param>
    public void SetActive(StateType state)
    {
        // 활성화 상태 초기화
        bool bActive = false;
        
        // 홈런 모드 체크
        if (gameMgr.isHomerunMode == true)
        {
            // 게임 상태에 따른 처리
            switch (state)
            {
                // 공격 중엔 활성화
                case StateType.PitchAndSteal:       bActive = true;     break;

                // 그 외 상태는 현재 상태 유지
                default:
                    // In home-run mode only PitchAndSteal forces the menu on; every other state
                    // leaves the current visibility unchanged.
                    bActive = isActive;
                    break;
            }
        }
        // AI 게임인 경우
        else if (gameMgr.isAIGame == true)
        {
            // 게임 상태에 따른 처리
            switch (state)
            {
                // AI 이닝 초기화
                case StateType.TurnEnd:
                    // TurnEnd keeps the current visibility. States not listed hide the menu in an
                    // AI game.
                    bActive = isActive;
                    break;

                // 타자 입장, 투수 입장, 투구, 발야구, 히팅, 제어, 타격, 교체는 활성화
                case StateType.PitcherAdmission:
                case StateType.BatterAdmission:
                case StateType.PitchAndSteal:
                case StateType.ThrowWait:
                case StateType.ThrowStart:
                case StateType.Throw:
                case StateType.Hit:
                case StateType.ThrowEnd:
                case StateType.Hold:
                case StateType.Control:
                case StateType.ControlEnd:
                case StateType.ChangePlayer:
                    bActive = true;
                    break;
            }
        }
        else
        {
            // 게임 상태에 따른 처리
            switch (state)
            {
                // 투구, 타격 시도중 활성화
                case StateType.PitchAndSteal:
                case StateType.ThrowWait:
                case StateType.ThrowStart:
                case StateType.Throw:
                    // NetworkAI hides the menu during the pitch states. Every other module shows
                    // it.
                    bActive = currModule != PlayModuleType.NetworkAI ? true : false;
                    break;
                    // 수비, 제어
                case StateType.Hit:
                case StateType.Hold:
                case StateType.Control:
                case StateType.ControlEnd:
                    // Fielding and control states show the menu only when the game is not
                    // networked.
                    bActive = !gameMgr.isNetworkGame;
                    break;
            }
        }

        // 활성화 설정
        SetActive(bActive);
    }

    #endregion
}
