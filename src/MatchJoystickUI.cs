using System;
using UnityEngine;
using Match;

/*
 * desc : Match Joystick UI
 */
public class MatchJoystickUI : UIBase, IGameStateUI
{
    #region Variables
    /// <summary>
    /// 컨테이너 오브젝트
    /// </summary>
    [SerializeField]
    GameObject      go_Joystick;
    /// <summary>
    /// 메인 스틱 이미지
    /// </summary>
    [SerializeField]
    UISprite        sprite_StickMain;
    /// <summary>
    /// 스틱 백그라운드
    /// </summary>
    [SerializeField]
    UIWidget        widget_StickBack;
    /// <summary>
    /// 인식 영역 오브젝트
    /// </summary>
    [SerializeField]
    UIWidget        widget_InputArea;

    /// <summary>
    /// 컨테이너 앵커
    /// </summary>
    [SerializeField]
    UIWidget        widget_AnchorObj;

    /// <summary>
    /// 조이스틱 정보
    /// </summary>
    Joystick_N      joystick;

    /// <summary>
    /// 인식 영역 정보
    /// </summary>
    Rect            inputArea;

    /// <summary>
    /// 스틱 클릭 이벤트
    /// </summary>
    public Action<Joystick_N.Result>    onBeginEvent;
    /// <summary>
    /// 스틱 이동 이벤트
    /// </summary>
    public Action<Joystick_N.Result>    onMoveEvent;
    /// <summary>
    /// 스틱 노터치 이벤트
    /// </summary>
    public Action<Joystick_N.Result>    onEndEvent;
    #endregion

    #region Variables
    /// <summary>
    /// 중앙 위치
    /// </summary>
    Vector3         centerPos = Vector2.zero;
    /// <summary>
    /// 초기 위치
    /// </summary>
    Vector3         orgnalPos = Vector3.zero;
    #endregion

    #region Properties
    /// <summary>
    /// 크기 변경 확인
    /// </summary>
    bool isResize { get; set; }

    /// <summary>
    /// 활성 여부
    /// </summary>
    public bool isEnable
    {
        get
        {
            // This reads the joystick created in Init, so it must not be used before Init or after
            // Clear.
            return joystick.options.isAvailable;
        }
    }

    /// <summary>
    /// 터치 해제시 초기화
    /// </summary>
    public bool isReleaseReset { get; set; }

    /// <summary>
    /// 조이스틱 사용중
    /// </summary>
    public bool isDraging
    {
        get
        {
            return joystick.caches.isDragStart;
        }
    }

    /// <summary>
    /// 컨트롤 비율
    /// </summary>
    public Vector2 controllRatio
    {
        get
        {
            Vector2 ratio = Vector2.one;

            Rect szone = GameUtil.GetStrikeZoneSize();

            // This is the scale from joystick control space to the strike zone. For example, a
            // 200-wide zone over a 400-wide control rect gives x = 0.5.
            ratio.x = szone.width / joystick.caches.controlRect.width;
            ratio.y = szone.height / joystick.caches.controlRect.height;

            return ratio;
        }
    }

    /// <summary>
    /// 컨트롤 비율
    /// </summary>
    public Vector2 controllPitchRatio
    {
        get
        {
            Vector2 ratio = Vector2.one;

            // 전체 영역 체크
            Rect pZone = GameUtil.GetPitchZoneSize();

            // The absolute value keeps the ratio positive even when the pitch-zone rect has a
            // negative width or height.
            ratio.x = Mathf.Abs(pZone.width / joystick.caches.controlRect.width);
            ratio.y = Mathf.Abs(pZone.height / joystick.caches.controlRect.height);

            return ratio;
        }
    }
    #endregion

    #region Main Functions
    /// <summary>
    /// UI 생성시 초기화를 수행합니다.
    /// </summary>
    public override void Init()
    {
        // 기본 항목 초기화
        base.Init();

        // 컨테이너가 존재하는 경우
        if (go_Joystick != null)
        {
            // 위치값 저장
            orgnalPos = go_Joystick.transform.position;
        }


        // 조이스틱 정보 생성
        joystick = new Joystick_N();

        // 인식 위치 구하기
        Vector3 centerPos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);
        // 인식 영역 재조절
        inputArea = new Rect(centerPos.x - (widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI),
                             centerPos.y - (widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI),
                             widget_InputArea.width * GameUtil.resolutionToNGUI,
                             widget_InputArea.height * GameUtil.resolutionToNGUI);

        // 초기화
        joystick.Init(inputArea);
        // 초기화 이벤트
        joystick.onInit = OnInitStickEvent;
        // 클릭 이벤트
        joystick.onBegin = OnBeginStickEvent;
        // 이동 이벤트
        joystick.onMove = OnMoveStickEvent;
        // 클릭 해제 이벤트
        joystick.onEnd = OnEndStickEvent;

        // 처음 한번 크기 조절
        isResize = true;
    }

    /// <summary>
    /// UI 삭제 시 메모리 초기화
    /// </summary>
    public override void Clear()
    {
        // 변수 초기화
        go_Joystick = null;
        // Clear sets the joystick to null, so nothing that calls joystick may run after Clear.
        sprite_StickMain = null;
        widget_StickBack = null;
        widget_InputArea = null;

        // 조이스틱 항목 초기화
        joystick.Clear();
        joystick = null;

        // 부모 항목 초기화
        base.Clear();
    }
    #endregion

    #region Functions
    /// <summary>
    /// 활성화 상태 변경
    /// </summary>
    /// <param name="value">활성화 상태</param>
    public override void SetActive(bool value)
    {
        // 현재 상태 체크
        if (isActive == value)
        {
            // 활성화 상태가 같음
            return;
        }

        // 부모 활성 처리
        base.SetActive(value);

        // 크기 변경 확인
        isResize = value;
    }

    /// <summary>
    /// 후속 처리
    /// </summary>
    void LateUpdate()
    {
        // 크기를 변경해야 하는 경우
        if(isResize == true)
        {
            // 앵커가 활성화 되있는 경우
            if (widget_AnchorObj != null)
            {
                // 외부 영역 크기 변경
                widget_AnchorObj.ResetAndUpdateAnchors();
            }

            // 인식 영역이 활성화 되있는 경우
            if (widget_InputArea != null)
            {
                // 인식 위치 구하기
                Vector3 centerPos = GameUtil.NGUIWorldToScreen(widget_InputArea.transform.position);
                // 인식 영역 재조절
                inputArea = new Rect(centerPos.x - (widget_InputArea.width * 0.5f * GameUtil.resolutionToNGUI),
                                     centerPos.y - (widget_InputArea.height * 0.5f * GameUtil.resolutionToNGUI),
                                     widget_InputArea.width * GameUtil.resolutionToNGUI,
                                     widget_InputArea.height * GameUtil.resolutionToNGUI);

                // 크기 변경
                joystick.OnResize(inputArea);
            }

            // 크기 변경 확인
            isResize = false;
        }
    }

    /// <summary>
    /// 조이스틱 이미지 위치 갱신
    /// </summary>
    public void Refresh()
    {
        // UI 터치 여부
        if(UIUtil.IsOverUI() == true || Singleton<TutorialManager>.Inst.IsTutorial() == true)
        {
            // 예외 처리
            return;
        }

        // 조이스틱 갱신
        joystick.OnUpdate();
    }

    /// <summary>
    /// 조이스틱 강제 갱신
    /// </summary>
    public void ForceRefresh()
    {
        // 조이스틱 갱신
        joystick.OnUpdate();
    }

    /// <summary>
    /// 스틱 이동
    /// </summary>
    /// <param name="deltaPos">좌표 변화량</param>
    public void MoveStick(Vector3 deltaPos)
    {
        // 스틱 이미지 이동
        sprite_StickMain.transform.localPosition = deltaPos;
    }

    /// <summary>
    /// 활성화 상태 변경
    /// </summary>
    /// <param name="bEnable">사용 여부</param>
    public void SetEnable(bool bEnable)
    {
        // 조이스틱 체크
        if (joystick != null)
        {
            // 조이스틱 설정
            joystick.options.isAvailable = bEnable;
        }
    }
    #endregion

    #region Event Functions
    /// <summary>
    /// 초기화 스틱 이벤트
    /// </summary>
    /// <param name="centerPosition">초기 터치 좌표</param>
    void OnInitStickEvent(Vector2 centerPosition)
    {
        // 컨테이너 오브젝트가 있는 경우
        if (go_Joystick != null && inputArea.Contains(centerPosition) == true)
        {
            // 컨테이너 오브젝트 이동
            go_Joystick.transform.position = GameUtil.ScreenToNGUIWorld(centerPosition);
        }

        // 중앙 위치 저장
        centerPos = centerPosition;

        // 초깃값 지정
        Rect centerRect = new Rect(centerPosition.x - (widget_StickBack.width * 0.5f),
                                   centerPosition.y - (widget_StickBack.height * 0.5f),
                                   widget_StickBack.width,
                                   widget_StickBack.height);

        // 스틱 초깃값 재배치
        joystick.OnRePotiion(centerRect, centerPos);
    }

    /// <summary>
    /// 스틱 클릭 이벤트
    /// </summary>
    /// <param name="result">정보</param>
    void OnBeginStickEvent(Joystick_N.Result result)
    {
        // 스틱 위치 변경
        MoveStick(result.deltaPosition);

        // 액션 이벤트 체크
        if (onBeginEvent != null)
        {
            // 이벤트 호출
            onBeginEvent(result);
        }
    }

    /// <summary>
    /// 스틱 이동 이벤트
    /// </summary>
    /// <param name="result">정보</param>
    void OnMoveStickEvent(Joystick_N.Result result)
    {
        // 스틱 위치 변경
        MoveStick(result.deltaPosition);

        // 액션 이벤트 체크
        if (onMoveEvent != null)
        {
            // 이벤트 호출
            onMoveEvent(result);
        }
    }

    /// <summary>
    /// 스틱 클릭 해제 이벤트
    /// </summary>
    /// <param name="result">정보</param>
    void OnEndStickEvent(Joystick_N.Result result)
    {
        // 위치값 리셋
        ResetBack();

        // 액션 이벤트 체크
        if (onEndEvent != null)
        {
            // 이벤트 호출
            onEndEvent(result);
        }
    }

    /// <summary>
    /// 배경 위치값 리셋
    /// </summary>
    void ResetBack()
    {
        // 리셋 사용 체크
        if (isReleaseReset == false)
        {
            // 예외 처리
            return;
        }

        // 컨테이너 오브젝트가 있는 경우
        if (go_Joystick != null)
        {
            // 컨테이너 오브젝트 이동
            go_Joystick.transform.localPosition = Vector3.zero;
        }
    }
    #endregion

    #region GameStateUI Function
    /// <summary>
    /// 게임 관리자
    /// </summary>
    GameManager gameMgr
    {
        get
        {
            return Match.Instance.gameMgr;
        }
    }

    /// <summary>
    /// 게임 정보
    /// </summary>
    GameInfo gameInfo
    {
        get
        {
            return gameMgr.gameInfo;
        }
    }

    /// <summary>
    /// 게임 상태 이벤트 진입
    /// </summary>
    public void OnEnter(StateType state)
    {
        // 활성화 설정
        SetActive(state);

        // 투구, 타격 시도중 조정
        switch (state)
        {
            // 투구, 타격 시도중 활성화
            case StateType.PitchAndSteal:
                // 스틱 초기화
                MoveStick(Vector3.zero);

                // 공격 팀 체크
                if (gameMgr.attackTeam.isMyTeam == true)
                {
                    // 자동 조준 체크
                    bool bEnable = gameMgr.isAutoTracking == false ? true : false;
                    // 조이스틱 활성화
                    SetEnable(bEnable);
                }
                // 수비 팀 체크
                else if (gameMgr.defenseTeam.isMyTeam == true)
                {
                    // 조이스틱 활성화
                    SetEnable(true);
                }

                // 데이터 초기화
                joystick.ResetData();
                // PitchAndSteal re-centres the stick image and resets the joystick data so each
                // pitch starts from a neutral input.
                break;

            // default
            default:
                // 수비 팀 체크
                if (gameMgr.defenseTeam.isMyTeam == true)
                {
                    // 조이스틱 비활성화
                    SetEnable(false);
                }
                // In other states the joystick is turned off only for the defending side; the
                // attacking side keeps its current availability.
                break;
        }
    }

    /// <summary>
    /// 게임 상태 이벤트 수행
    /// </summary>
    public void OnUpdate(StateType state)
    {
    }

    /// <summary>
    /// 게임 상태 이벤트 퇴장
    /// </summary>
    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// 활성화 여부 설정
    /// </summary>
    /// <param name="state">게임 상태 정보</param>
    public void SetActive(StateType state)
    {
        // 활성화 상태 초기화
        bool bActive = false;

        // 투구, 타격 시도중 조정
        switch (state)
        {
            // 투구, 타격 시도중 활성화
            case StateType.PitchAndSteal:
                // 공격 팀인 경우
                if (gameMgr.attackTeam.isMyTeam == true)
                {
                    // 자동 조준 체크
                    bActive = gameMgr.isAutoTracking == false ? true : false;
                }
                // 수비 팀인 경우
                else if (gameMgr.defenseTeam.isMyTeam == true)
                {
                    // 활성화 설정
                    bActive = true;
                }
                // The attacker can aim only when auto-tracking is off, while the defender can
                // always aim.
                break;

            // 투구중 활성화
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            // While the ball is in flight the attacker can still steer, but only if the result is
            // not Balls and the joystick was already available. The stick is never re-enabled
            // here.
            case StateType.Throw:
                // 공격 팀이면서 자동 조준이 아니고 볼 판정일 경우는 마우스 선택이 가능하도록 처리
                if (gameMgr.attackTeam.isMyTeam == true && gameMgr.isAutoTracking == false && gameInfo.hitResult != HitResult.Balls && joystick.options.isAvailable == true)
                {
                    // 활성화 설정
                    bActive = true;
                }
                break;
        }

        // 활성화 상태 변경
        SetActive(bActive);
    }
    #endregion
}
