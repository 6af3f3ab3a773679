/*
 * Controls the in-match menu buttons: mode reservations (simulation, view, manual), camera change,
 * player change and time. Init hides every button and registers one button-state class for each
 * ButtonState the current play module allows. When the panel is visible, OnEnter switches the
 * state manager to the ButtonState from GetState, and that state's Enter shows the mode's buttons.
 * Each state class reads the parent's private members through its parents field and hides all
 * buttons on Exit. Reservation clicks mark one button at a time and tell the game interface which
 * mode change was requested or cancelled.
 */
using UnityEngine;

/// <summary>
/// 게임 진행 메뉴 버튼
/// <para/> 시간, 리모컨, 카메라 표시
/// </summary>
public class GameMenuButtonUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    UIGrid grid_Root;

    [SerializeField]
    ButtonItem item_ReserveSimul;

    [SerializeField]
    ButtonItem item_ReserveView;

    [SerializeField]
    ButtonItem item_ReserveManual;

    [SerializeField]
    ButtonItem item_ChangeCamera;

    [SerializeField]
    ButtonItem item_ChangePlayer;

    [SerializeField]
    ButtonItem item_Time;

    /// <summary>
    /// OnTime and OnPlayerChange call onTime and onPlayerChange only when they have been assigned.
    /// </summary>
    public System.Action onReserve_Simul = null;            // 시뮬레이션 예약
    public System.Action onReserve_View = null;             // 뷰 예약
    public System.Action onReserve_Manual = null;           // 수동 예약
    public System.Action onTime = null;                     // 게임 출력 시간
    public System.Action onCameraChange = null;             // 카메라 변경
    public System.Action onPlayerChange = null;             // 선수 변경

    #region Property

    // 버튼 상태
    TStateManager<ButtonState> stateMgr { get; set; }

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }

    // 게임 방식
    Match.PlayModuleType currModuleType
    {
        get { return gameMgr.curModuleType; }
    }

    // 현재 카메라 번호
    string camNO
    {
        get { return GetCameraNO(); }
    }

    // 교체 횟수
    int pauseCount
    {
        // Count for the player's own team: the away team's when it is the player's, otherwise the
        // home team's.
        get { return (gameMgr.awayTeam.isMyTeam ? gameMgr.awayTeam.pauseCount : gameMgr.homeTeam.pauseCount); }
    }

    // 교체 최대 횟수
    int maxPauseCount
    {
        // Limit read from the common game table and shown as the denominator of the player-change
        // label.
        get { return GameCommonTBL.GetData(GameCommonData.PVPSubstitueLimitCount); }
    }

    #endregion


    #region Public Function

    /// <summary>
    /// The state manager starts empty and gets only the states this module type can reach through
    /// GetState. For example, a Single module registers Manual and View, and GetState maps it to
    /// Manual, so SingleManual is entered. Modules not listed register nothing.
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 버튼 텍스트
        ButtonItem.SetDesc(item_ReserveSimul, 910043);                     // 예약
        ButtonItem.SetDesc(item_ReserveView, 910043);                       // 예약
        ButtonItem.SetDesc(item_ReserveManual, 910043);                     // 예약

        // Registered under the name "OnChangeSimulation"; the handler clears the manual
        // reservation marker.
        gameInterface.AddDelegate("OnChangeSimulation", this.OnChangeSimulModule);  // 시뮬레이션 모드 전환시 호출, 예약 클리어

        // 상태 초기화
        SetInactiveAll();

        // 상태 매니저
        stateMgr = new TStateManager<ButtonState>(null);

        // 상태에 따른 버튼 활성화 및 상태 클래스 등록
        switch (currModuleType)
        {
            case Match.PlayModuleType.Single:
            case Match.PlayModuleType.SingleView:
            case Match.PlayModuleType.ClubOccupy:
            case Match.PlayModuleType.ClubOccupyView:
                {
                    stateMgr.Add(ButtonState.Manual, new SingleManual(this));
                    stateMgr.Add(ButtonState.View, new SingleView(this));
                }
                break;

            case Match.PlayModuleType.SingleAI:
            case Match.PlayModuleType.ClubOccupyAI:
                {
                    stateMgr.Add(ButtonState.Simulation, new SingleAI(this));
                }
                break;

            case Match.PlayModuleType.Network:
            case Match.PlayModuleType.NetworkView:
                {
                    stateMgr.Add(ButtonState.Manual, new VersusManual(this));
                    stateMgr.Add(ButtonState.View, new VersusView(this));
                }
                break;

            case Match.PlayModuleType.TurnVersus:
            case Match.PlayModuleType.Tutorial:
                {
                    stateMgr.Add(ButtonState.Manual, new Tutorial(this));
                }
                break;

            case Match.PlayModuleType.HomerunDerby:
            case Match.PlayModuleType.HomerunMode:
                {
                    stateMgr.Add(ButtonState.Manual, new HRMode(this));
                }
                break;
        }
    }
    #endregion

    #region Private Function
    void Reposition()
    {
        // Sets repositionNow and also lays the grid out right away after buttons were shown or
        // hidden.
        if (grid_Root != null)
        {
            grid_Root.repositionNow = true;
            grid_Root.Reposition();
        }
    }

    /// <summary>
    /// 현재 상태 얻기
    /// </summary>
    /// <returns></returns>
    ButtonState GetState()
    {
        // AI modules map to Simulation and view modules map to View. Every other module, including
        // Network, TurnVersus, Tutorial and the home run modes, maps to Manual. For each module
        // Init handles, the value returned here is one Init registered.
        switch (currModuleType)
        {
            case Match.PlayModuleType.SingleAI:
            case Match.PlayModuleType.ClubOccupyAI:
                return ButtonState.Simulation;

            case Match.PlayModuleType.SingleView:
            case Match.PlayModuleType.NetworkView:
            case Match.PlayModuleType.ClubOccupyView:
                return ButtonState.View;
        }

        return ButtonState.Manual;
    }

    /// <summary>
    /// 모든 버튼 비활성화
    /// </summary>
    void SetInactiveAll()
    {
        // Hides only the button objects and leaves reservation markers as they are. As a result,
        // the next Enter's Refresh can read IsReservation and restore them.
        ButtonItem.SetActive(item_ReserveSimul, false);
        ButtonItem.SetActive(item_ReserveView, false);        
        ButtonItem.SetActive(item_ReserveManual, false);
        ButtonItem.SetActive(item_ChangeCamera, false);
        ButtonItem.SetActive(item_ChangePlayer, false);
        ButtonItem.SetActive(item_Time, false);

        Reposition();
    }

    /// <summary>
    /// 카메라 번호 문자열 얻기
    /// </summary>
    /// <returns></returns>
    string GetCameraNO()
    {
        // curCameraNO is zero-based: 0 gives "1", 9 gives "10", and 10 or more gives the string
        // for ID 910082 instead of a number.
        int no = gameMgr.gameCamera.curCameraNO + 1;
        return (no < 11 ? no.ToString() : Manage.Utility.GetString(910082));
    }

    #endregion

    #region Delegate

    /// <summary>
    /// 시간
    /// </summary>
    public void OnTime()
    {
        if (onTime != null)
        {
            this.onTime();
        }
    }

    /// <summary>
    /// 시뮬레이션 예약
    /// </summary>
    public void OnReserve_Simul()
    {
        // 동시에 예약될 수 없다.
        item_ReserveManual.OnReserve(false);
        // Clearing the other two markers keeps at most one reservation shown.
        item_ReserveView.OnReserve(false);

        // 현황 표시
        if (item_ReserveSimul.IsReservation)
        {
            // A second click on a marked button unmarks it and cancels the pending module change.
            item_ReserveSimul.OnReserve(false);
            gameInterface.OnCancleModuleChange();
        }
        else
        {
            // The simulation request is always sent, but the marker appears only outside
            // PitchAndSteal, so during PitchAndSteal the button stays unmarked.
            item_ReserveSimul.OnReserve(gameMgr.GetGameState() != Match.StateType.PitchAndSteal);
            gameInterface.OnSimulataionMode(true);
        }
    }

    /// <summary>
    /// 뷰 예약
    /// </summary>
    public void OnReserve_View()
    {
        // 동시에 예약될 수 없다.
        item_ReserveManual.OnReserve(false);
        item_ReserveSimul.OnReserve(false);

        // 현황 표시
        if (item_ReserveView.IsReservation)
        {
            item_ReserveView.OnReserve(false);
            gameInterface.OnCancleModuleChange();
        }
        else
        {
            bool active = true;

            if (gameMgr.isLocalGame)
            {
                // In non-local games the marker is shown in any state; in local games it follows
                // the same PitchAndSteal rule as the simulation button.
                active = gameMgr.GetGameState() != Match.StateType.PitchAndSteal;
            }

            item_ReserveView.OnReserve(active);
            gameInterface.OnViewMode(true);
        }
    }

    /// <summary>
    /// 수동 예약
    /// </summary>
    public void OnReserve_Manual()
    {
        // 동시에 예약될 수 없다.
        item_ReserveView.OnReserve(false);
        item_ReserveSimul.OnReserve(false);

        // 현황 표시
        if (item_ReserveManual.IsReservation)
        {
            item_ReserveManual.OnReserve(false);
            gameInterface.OnCancleModuleChange();
        }
        else
        {
            bool active = true;

            if (gameMgr.isLocalGame)
            {
                // Same rule as the view reservation: in local games there is no marker during
                // PitchAndSteal, although the manual request is still sent.
                active = gameMgr.GetGameState() != Match.StateType.PitchAndSteal;
            }

            item_ReserveManual.OnReserve(active);
            gameInterface.OnManualMode(true);
        }
    }

    /// <summary>
    /// 카메라 교체
    /// </summary>
    public void OnCameraChagne()
    {
        // The camera is switched first so that the label then shows the new number from
        // GetCameraNO.
        gameInterface.OnViewCamChange();
        ButtonItem.SetDesc(item_ChangeCamera, camNO);
    }

    /// <summary>
    /// 선수 교체
    /// </summary>
    public void OnPlayerChange()
    {
        if (onPlayerChange != null)
        {
            this.onPlayerChange();
        }
    }

    /// <summary>
    /// Reached through the game interface delegate registered in Init; only the manual marker is
    /// cleared, and the other reservations are left as they are.
    /// </summary>
    void OnChangeSimulModule(object[] args)
    {
        // 수동생성이던 수동 재생이던 다음 상태로 넘어가면 해제 된다.
        item_ReserveManual.OnReserve(false);
    }
    #endregion

    #region IGameStateUI 인터페이스
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (!isActive) return;

        if (stateMgr != null)
        {
            // Runs only while the panel is visible; the target state comes from the module type,
            // not from the match state.
            stateMgr.ChangeState(GetState(), true);
        }
    }

    public void OnUpdate(Match.StateType state)
    {
        // Forwards to the state manager without checking whether the panel is visible.
        if (stateMgr != null)
        {
            stateMgr.Update();
        }
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool active = false;

        // Pitching states show the panel except in the NetworkAI module; Hit, Hold, Control and
        // ControlEnd show it only outside network games; every other state hides it.
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
                {
                    active = (currModuleType != Match.PlayModuleType.NetworkAI);
                }
                break;

            case Match.StateType.Hit:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
                {
                    active = !gameMgr.isNetworkGame;
                }
                break;
        }

        SetActive(active);
    }

    #endregion

    #region 인터넬 클래스
    /// <summary>
    /// Groups one menu button with its description label and reservation marker, and is
    /// serializable so the parts can be assigned in the inspector. The static helpers return on a
    /// null item and skip missing parts.
    /// </summary>
    [System.Serializable]
    public class ButtonItem
    {
        public UIButton button_Object;

        public UILabel label_Desc;

        public GameObject object_Reservation;

        public bool IsReservation
        {
            // A button counts as reserved exactly while its marker object is active, so the marker
            // is the only record of a reservation.
            get { return object_Reservation.activeSelf; }
        }

        /// <summary>
        /// Sets button visibility and marker visibility in one call; each state class uses it in
        /// Enter.
        /// </summary>
        public static void Refresh(ButtonItem item, bool bActive, bool bReserve)
        {
            if (item == null) return;

            if (item.button_Object != null)
            {
                UIUtil.SetActive(item.button_Object, bActive);
            }

            if (item.object_Reservation != null)
            {
                UIUtil.SetActive(item.object_Reservation, bReserve);
            }
        }

        /// <summary>
        /// Looks up the text for a string ID and passes it to the string overload.
        /// </summary>
        public static void SetDesc(ButtonItem item, int descNO)
        {
            SetDesc(item, Manage.Utility.GetString(descNO));
        }

        public static void SetDesc(ButtonItem item, string descMsg)
        {
            if (item == null) return;

            if (item.label_Desc != null)
            {
                // A null or empty message hides the label instead of showing blank text.
                UIUtil.SetActive(item.label_Desc, (!string.IsNullOrEmpty(descMsg) ? true : false));
                UIUtil.SetLabel(item.label_Desc, descMsg);
            }
        }

        public static void SetActive(ButtonItem item, bool bActive)
        {
            if (item == null) return;

            if (item.button_Object != null)
            {
                UIUtil.SetActive(item.button_Object, bActive);
            }
        }

        /// <summary>
        /// Changes only whether the button can be clicked; its visibility is untouched.
        /// </summary>
        public static void SetEnable(ButtonItem item, bool bEnable)
        {
            if (item == null) return;

            if (item.button_Object != null)
            {
                item.button_Object.isEnabled = bEnable;
            }
        }

        /// <summary>
        /// Instance form used by the click handlers; it touches only the marker, not the button.
        /// </summary>
        public void OnReserve(bool bReserve)
        {
            if (object_Reservation != null)
            {
                UIUtil.SetActive(object_Reservation, bReserve);
            }
        }
    }

    /// <summary>
    /// 버튼 상태
    /// </summary>
    public enum ButtonState
    {
        /// <summary>
        /// Never registered with the state manager and never returned by GetState.
        /// </summary>
        None,

        /// <summary>
        /// 수동;
        /// </summary>
        Manual,

        /// <summary>
        /// 뷰;
        /// </summary>
        View,

        /// <summary>
        /// 모의실험;
        /// </summary>
        Simulation,
    }

    /// <summary>
    /// 수동 기능만
    /// </summary>
    public class SingleManual : IState
    {
        /// <summary>
        /// Manual single play offers reserving simulation or view (the modes other than the current
        /// one), plus the camera and time buttons.
        /// </summary>
        public GameMenuButtonUI parents;

        public SingleManual(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            // Reservation markers carry over from before unless the match is in PitchAndSteal,
            // where they are cleared. For example, a marked view button stays marked when Enter
            // runs in a later state other than PitchAndSteal.
            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ReserveSimul, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false));
            ButtonItem.Refresh(parents.item_ReserveView, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false));
            ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
            ButtonItem.Refresh(parents.item_Time, true, false);

            // The camera button is shown and labelled first, then hidden below unless the match
            // state lies between ThrowWait and ThrowReturn in StateType order.
            ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);

            // 카메라 변경은 타석과 투수 선언 완료 사이에서만
            ButtonItem.SetActive(parents.item_ChangeCamera, (Match.StateType.ThrowWait <= state && state <= Match.StateType.ThrowReturn));

            // Lays out the grid again once all visibility changes are done.
            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            // Hides every button but keeps the reservation markers, so the next state's Enter can
            // restore them.
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 뷰만
    /// </summary>
    public class SingleView : IState
    {
        /// <summary>
        /// Single view mode offers reserving simulation or manual play, plus camera and time, with
        /// the same marker and camera rules as SingleManual.
        /// </summary>
        public GameMenuButtonUI parents;

        public SingleView(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ReserveSimul, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false));
            ButtonItem.Refresh(parents.item_ReserveManual, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false));
            ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
            ButtonItem.Refresh(parents.item_Time, true, false);

            ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);

            // 카메라 변경은 타석과 투수 선언 완료 사이에서만
            ButtonItem.SetActive(parents.item_ChangeCamera, (Match.StateType.ThrowWait <= state && state <= Match.StateType.ThrowReturn));

            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 시뮬레이션만
    /// </summary>
    public class SingleAI : IState
    {
        /// <summary>
        /// Simulation mode offers only the manual reservation and time; the camera button stays
        /// hidden.
        /// </summary>
        public GameMenuButtonUI parents;

        public SingleAI(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ReserveManual, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false));
            ButtonItem.Refresh(parents.item_Time, true, false);

            parents.Reposition();

            // 시뮬레이션 모드에서는 카메라 변경을 하지 않는다.
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 대전 수동 기능만
    /// </summary>
    public class VersusManual : IState
    {
        /// <summary>
        /// Network manual play offers the view reservation, camera and player change, with no time
        /// or simulation button.
        /// </summary>
        public GameMenuButtonUI parents;

        public VersusManual(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ReserveView, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false));
            ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
            ButtonItem.Refresh(parents.item_ChangePlayer, true, false);

            ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
            // The label reads count/limit, so a count of 2 and a limit of 3 give "2/3". Below,
            // player change stays visible only in PitchAndSteal with a count above zero, and the
            // camera follows the ThrowWait to ThrowReturn rule.
            ButtonItem.SetDesc(parents.item_ChangePlayer, string.Format("{0}/{1}", parents.pauseCount, parents.maxPauseCount));

            // 교체는 타석 전에서만
            ButtonItem.SetActive(parents.item_ChangePlayer, (0 < parents.pauseCount && state == Match.StateType.PitchAndSteal));
            ButtonItem.SetActive(parents.item_ChangeCamera, (Match.StateType.ThrowWait <= state && state <= Match.StateType.ThrowReturn));

            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 대전 재생 기능만
    /// </summary>
    public class VersusView : IState
    {
        /// <summary>
        /// Network view mode offers the manual reservation and camera. Player change is shown by
        /// Refresh and then hidden again below, so it is never left visible here.
        /// </summary>
        public GameMenuButtonUI parents;

        public VersusView(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ReserveManual, true, (state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false));
            ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
            ButtonItem.Refresh(parents.item_ChangePlayer, true, false);

            ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);

            // 카메라 변경은 타석과 투수 선언 완료 사이에서만
            ButtonItem.SetActive(parents.item_ChangeCamera, (Match.StateType.ThrowWait <= state && state <= Match.StateType.ThrowReturn));
            ButtonItem.SetActive(parents.item_ChangePlayer, false);

            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 홈런 기능만
    /// </summary>
    public class HRMode : IState
    {
        /// <summary>
        /// The home run modes show only the time button, with no reservation or camera.
        /// </summary>
        public GameMenuButtonUI parents;

        public HRMode(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;
            ButtonItem.Refresh(parents.item_Time, true, false);

            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }

    /// <summary>
    /// 튜토리얼 모드 수동 기능만
    /// </summary>
    public class Tutorial : IState
    {
        /// <summary>
        /// Used for the TurnVersus and Tutorial modules: camera and time only, with the camera
        /// following the ThrowWait to ThrowReturn rule.
        /// </summary>
        public GameMenuButtonUI parents;

        public Tutorial(GameMenuButtonUI _parents)
        {
            parents = _parents;
        }

        public void Enter()
        {
            if (parents == null) return;

            var state = parents.gameMgr.GetGameState();

            // 활성화 해야할 버튼은 표시해준다
            ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
            ButtonItem.Refresh(parents.item_Time, true, false);

            ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);

            // 카메라 변경은 타석과 투수 선언 완료 사이에서만
            ButtonItem.SetActive(parents.item_ChangeCamera, (Match.StateType.ThrowWait <= state && state <= Match.StateType.ThrowReturn));

            parents.Reposition();
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            if (parents != null)
            {
                parents.SetInactiveAll();
                parents.Reposition();
            }
        }
    }
    #endregion
}
