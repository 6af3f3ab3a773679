/*
 * Runs a baseball match as a state machine in which the game manager's current StateType is
 * entered, updated each frame and exited through OnEnter, OnUpdate and OnExit. Each of these
 * dispatches to a protected virtual handler per state, so a derived module can replace one phase
 * and keep the rest. A single static CustomTimer is shared by all handlers: OnEnter activates it,
 * OnUpdate advances it, and most update handlers compare timer.Time with a constant or with
 * directionTime from PlayDirection before calling SetGameState. An at-bat usually runs
 * BatterAdmission, PlayerStatusView, PitchAndSteal, ThrowWait, ThrowStart, Throw, then Hit or
 * ThrowEnd, then Control or Score, then TurnEnd. TurnEnd writes the turn's statistics to
 * GameRecorder and loops back to a new pitch or batter, or moves on to ChangeInning, WalkOff or
 * GameEnd.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// Its properties are read-through shortcuts to the managers held by gameMgr. Every per-state
    /// handler is protected virtual, so a derived module can override a single phase while keeping
    /// this class's dispatch and timer handling.
    /// </summary>
    public class SinglePlayModule : Module
    {
        /// <summary>
        /// Durations in seconds, compared against the shared timer's Time. For example,
        /// OnUpdateMatchInfo moves on once timer.Time passes matchInfoTime, so a reading of 5.02
        /// triggers the change. IBBTurnEndTime is used both as TurnEnd's wait after an intentional
        /// walk and as ThrowEnd's delay before the strikeout direction.
        /// </summary>
        protected const float autoSkipTime = 2.0f;
        protected const float WaitTime = 10.0f;
        protected const float matchInfoTime = 5.0f;
        protected const float atkLineupTime = 9.0f;
        protected const float defLineupTime = 5.0f;
        protected const float pitcherAdmissionTime = 5.0f;
        protected const float batterAdmissionTime = 4.0f;
        protected const float throwEndTime = 1.0f;
        protected const float throwEndTime_SO = 2.0f;
        protected const float stealTime = 2.0f;
        protected const float hitDelayTime = 0.7f;
        protected const float HitHomerunDelayTime = 1f;
        protected const float controlEndTime = 2.0f;
        protected const float turnEndTime = 1.0f;
        protected const float changeInningTime = 4.0f;
        protected const float changePlayerTime = 4.0f;
        protected const float homerunTime = 6.5f;
        protected const float scoreTime = 2.0f;
        protected const float gameEndTime = 3.0f;
        protected const float walkoffHRTime = 10.0f;
        protected const float walkoffTime = 3.0f;
        protected const float IBBTurnEndTime = 0.3f;

        /// <summary>
        /// Seconds since the last counted touch. OnUpdate adds the frame time to it and sets it
        /// back to zero under the input check.
        /// </summary>
        protected float touchTime = 0;
        /// <summary>
        /// Seconds since the current direction started. OnUpdate compares it with directionTime to
        /// decide when a queued direction in gameInfo.nextDirectionType may start.
        /// </summary>
        protected float directionPlayTime = 0f;
        /// <summary>
        /// Length of the last direction started through PlayDirection's out parameter. OnEnter sets
        /// it to zero, and several states wait on it instead of a fixed constant: PitcherAdmission,
        /// BatterAdmission, the intentional walk and the long home run.
        /// </summary>
        protected float directionTime = 0f;

        /// <summary>
        /// Each of these properties is evaluated on every access rather than cached, so attackTeam,
        /// defenseTeam and the managers always give gameMgr's current values, not the ones seen at
        /// Initialize.
        /// </summary>
        protected GameManager gameMgr { get { return Instance.gameMgr; } }
        protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }
        protected GameSound gameSound { get { return gameMgr.gameSound; } }
        protected GameCamera gameCamera { get { return gameMgr.gameCamera; } }
        protected GameInterface gameInterface { get { return gameMgr.gameInterface; } }
        protected Team defenseTeam { get { return gameMgr.defenseTeam; } }
        protected Team attackTeam { get { return gameMgr.attackTeam; } }
        protected PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        protected AttackAIManager runnerMgr { get { return playerMgr.runnerMgr; } }
        protected BallManager ballMgr { get { return gameMgr.ballMgr; } }
        protected AIPlayerFunction aiFunc { get { return gameMgr.aiPlayerFunc; } }
        protected DefenseAIManager defenseAIMgr { get { return gameMgr.defenseAIMgr; } }
        protected GameResult gameResult { get { return Instance.dataMgr.gameResult; } }

        /// <summary>
        /// Static, so every instance of this module and of any subclass shares one timer. Handlers
        /// set Active to false just before a transition so the elapsed-time check cannot fire a
        /// second time.
        /// </summary>
        protected static CustomTimer timer = new CustomTimer();
        /// <summary>
        /// Gates the one-time switch to the ball-tracking camera during a steal. Initialize, the
        /// steal branch of ThrowEnd and the steal branch of Hold set it to true, and
        /// IsEnabledTurnEnd clears it once the switch has happened.
        /// </summary>
        protected bool enableStealCam { get; set; }
        /// <summary>
        /// Set in OnEnterThrowEnd only when the pitch result is a strikeout. OnUpdateThrowEnd
        /// clears it after the strikeout direction has been handled, so that direction is
        /// considered once per pitch.
        /// </summary>
        protected bool throwEndDirection { get; set; }

        public float customBatterAdminTime { get; private set; }


        /// <summary>
        /// Gives each side Player or AI control, with manual or automatic staff-skill casting,
        /// according to isMyTeam. It moves a match still at MatchStart into MatchInfo and sets up
        /// the starting cameras. It returns true on every path.
        /// </summary>
        public override bool Initialize()
        {
            if (gameMgr.awayTeam.isMyTeam)
            {
                gameMgr.awayTeam.controlType = ControlType.Player;
                gameMgr.awayTeam.ChangeCaster(Werewolf.StatusIndicators.StaffSkillCasterType.Manual);
                // The automatic staff-skill option is turned off whenever a side belongs to the
                // player; if both sides do, the same value is written twice.
                GameSetting.UpdateSetting(SettingType.PlayOptionAutoStaffSkill, false);
            }
            else
            {
                gameMgr.awayTeam.controlType = ControlType.AI;
                gameMgr.awayTeam.ChangeCaster(Werewolf.StatusIndicators.StaffSkillCasterType.Auto);
            }

            if (gameMgr.homeTeam.isMyTeam)
            {
                gameMgr.homeTeam.controlType = ControlType.Player;
                gameMgr.homeTeam.ChangeCaster(Werewolf.StatusIndicators.StaffSkillCasterType.Manual);
                GameSetting.UpdateSetting(SettingType.PlayOptionAutoStaffSkill, false);
            }
            else
            {
                gameMgr.homeTeam.controlType = ControlType.AI;
                gameMgr.homeTeam.ChangeCaster(Werewolf.StatusIndicators.StaffSkillCasterType.Auto);
            }

            // Only a match still at MatchStart is moved on; a match already in a later state keeps
            // that state when Initialize runs.
            if (gameMgr.GetGameState() == StateType.MatchStart)
                gameMgr.SetGameState(StateType.MatchInfo);

            gameCamera.SetLock(false);
            gameCamera.ActiveWatchCamera(CameraType.Pitcher_View_01);
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            // Lets the first steal of the match switch to the ball-tracking camera in
            // IsEnabledTurnEnd.
            enableStealCam = true;

            // GetModuleType is virtual, so a derived module that reports another type skips the
            // season difficulty adjustment and the play-type report below.
            if (GetModuleType() == PlayModuleType.Single)
            {
                // When the season level maps to Infantile AI sensitivity, the global constant
                // level is forced to CakeWalk. The Equals check avoids calling SetLevel when
                // CakeWalk is already set.
                if (Season.Utility.GetSeasonDifficultAISensitive(Singleton<SeasonManager>.Inst.seasonLevel).Equals(AISensitive.Infantile) && !GlobalConstTBL.level.Equals(GlobalConstLevel.CakeWalk))
                    GlobalConstTBL.SetLevel(GlobalConstLevel.CakeWalk);

                // Only an all-auto play style reports PlayType.Play to GameKeeper at start.
                if (gameInfo.playStyle.Equals(PlayStyle.AllAuto))
                    GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Play);
            }

            return true;
        }

        public override void Destroy()
        {

        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.Single;
        }

        /// <summary>
        /// Picks one of nine GameSpeedTBL entries from three state groups and three game kinds. The
        /// pre-pitch states use the base speed, Throw uses the throw speed, and every other state
        /// uses the defense speed. A network game is checked before a manual one, so a game that is
        /// both uses the Versus entries. For example, a manual non-network game entering Hit gets
        /// ManualPlay_Defense_Speed.
        /// </summary>
        public override float CalcTimeScale(StateType state)
        {
            switch (state)
            {
                case StateType.PlayerStatusView:
                case StateType.PitchAndSteal:
                case StateType.ThrowWait:
                    if (gameMgr.isNetworkGame)
                        return GameSpeedTBL.GetData(GameSpeedType.Versus_Speed);
                    else if (gameMgr.isManualGame)
                        return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Speed);
                    else
                        return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Speed);

                case StateType.Throw:
                    if (gameMgr.isNetworkGame)
                        return GameSpeedTBL.GetData(GameSpeedType.Versus_Throw_Speed);
                    else if (gameMgr.isManualGame)
                        return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Throw_Speed);
                    else
                        return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Throw_Speed);

                default:
                    if (gameMgr.isNetworkGame)
                        return GameSpeedTBL.GetData(GameSpeedType.Versus_Defense_Speed);
                    else if (gameMgr.isManualGame)
                        return GameSpeedTBL.GetData(GameSpeedType.ManualPlay_Defense_Speed);
                    else
                        return GameSpeedTBL.GetData(GameSpeedType.AutoPlay_Defense_Speed);
            }
        }

        public override void PauseTimer()
        {
            // Only deactivates the timer. OnUpdate skips AddDeltaTime while it is inactive, so
            // Time stays frozen until ResumeTimer.
            timer.Active = false;
        }

        public override void ResumeTimer()
        {
            // 시간 누적이 초기화 되는 에러가 있어 false/true 대신 아래 방식을 사용합니다
            float beforeTime = timer.Time;
            // Example: paused at 1.3 s and resumed, the timer is active again with Time at 1.3, so
            // a state waiting for 2.0 s still waits 0.7 s more.
            timer.Active = true;
            timer.Time = beforeTime;
        }

        public override void OnEnter(StateType state)
        {
            // The time scale is set before the state's enter handler runs, so anything that
            // handler starts already plays at the new state's speed.
            Time.timeScale = CalcTimeScale(state);

            // Reactivates a timer that the previous state's update handler stopped. directionTime
            // is set to zero so a state that plays no direction does not inherit the last
            // direction's length as its wait.
            timer.Active = true;
            directionTime = 0f;

            // The mission is checked on every state entry, before the specific handler runs.
            gameMgr.gameMission.Control(gameMgr);

            // StartWait and Wait share one set of handlers. A state without a case here does
            // nothing on entry beyond the steps above.
            switch (state)
            {
                case StateType.StartWait:
                case StateType.Wait: OnEnterWait(); break;
                case StateType.MatchInfo: OnEnterMatchInfo(); break;
                case StateType.AttackLineupInfo: OnEnterAttackLineupInfo(); break;
                case StateType.DefenseLineupInfo: OnEnterDefenseLineupInfo(); break;
                case StateType.PitcherAdmission: OnEnterPitcherAdmission(); break;
                case StateType.BatterAdmission: OnEnterBatterAdmission(); break;
                case StateType.PlayerStatusView: OnEnterPlayerStatusView(); break;
                case StateType.PitchAndSteal: OnEnterPitchAndSteal(); break;
                case StateType.ThrowWait: OnEnterThrowWait(); break;
                case StateType.ThrowStart: OnEnterThrowStart(); break;
                case StateType.Throw: OnEnterThrow(); break;
                case StateType.Hit: OnEnterHit(); break;
                case StateType.ThrowEnd: OnEnterThrowEnd(); break;
                case StateType.Hold: OnEnterHold(); break;
                case StateType.Control: OnEnterControl(); break;
                case StateType.TurnEnd: OnEnterTurnEnd(); break;
                case StateType.HomeRun: OnEnterHomeRun(); break;
                case StateType.Score: OnEnterScore(); break;
                case StateType.ChangeInning: OnEnterChangeInning(); break;
                case StateType.ChangeInningEnd: OnEnterChangeInningEnd(); break;
                case StateType.ChangePlayer: OnEnterChangePlayer(); break;
                case StateType.Pause: OnEnterPause(); break;
                case StateType.GameEnd: OnEnterGameEnd(); break;
                case StateType.GameExit: OnEnterGameExit(); break;
                case StateType.WalkOff: OnEnterWalkOff(); break;
            }
        }

        public override void OnUpdate(StateType state)
        {
            // The timer is advanced before the state handler runs, so each handler compares
            // against a Time that already includes this frame.
            if (timer.Active)
                timer.AddDeltaTime();

            touchTime += Time.deltaTime;
            directionPlayTime += Time.deltaTime;

            // For any module type other than Network this condition holds on every frame, so
            // touchTime and checkInput are cleared every frame. Only a Network module needs an
            // actual touch to clear them.
            if (Input.touchCount > 0 || GetModuleType() != PlayModuleType.Network)
            {
                touchTime = 0f;
                gameInfo.checkInput = false;
            }

            // Max means no direction is queued. A queued direction starts only after the current
            // one's length has passed. For example, with directionTime at 3.0 the queued direction
            // waits until directionPlayTime exceeds 3.0 s, and PlayDirection then writes the new
            // length into directionTime.
            if (gameInfo.nextDirectionType != IngameDirectionType.Max)
            {
                if (directionTime < directionPlayTime)
                {
                    directionPlayTime = 0f;

                    gameMgr.PlayDirection(gameInfo.nextDirectionType, out directionTime);
                }
            }

            switch (state)
            {
                case StateType.StartWait:
                case StateType.Wait: OnUpdateWait(); break;
                case StateType.MatchInfo: OnUpdateMatchInfo(); break;
                case StateType.AttackLineupInfo: OnUpdateAttackLineupInfo(); break;
                case StateType.DefenseLineupInfo: OnUpdateDefenseLineupInfo(); break;
                case StateType.PitcherAdmission: OnUpdatePitcherAdmission(); break;
                case StateType.BatterAdmission: OnUpdateBatterAdmission(); break;
                case StateType.PlayerStatusView: OnUpdatePlayerStatusView(); break;
                case StateType.PitchAndSteal: OnUpdatePitchAndSteal(); break;
                case StateType.ThrowWait: OnUpdateThrowWait(); break;
                case StateType.ThrowStart: OnUpdateThrowStart(); break;
                case StateType.Throw: OnUpdateThrow(); break;
                case StateType.Hit: OnUpdateHit(); break;
                case StateType.ThrowEnd: OnUpdateThrowEnd(); break;
                case StateType.Hold: OnUpdateHold(); break;
                case StateType.Control: OnUpdateControl(); break;
                case StateType.TurnEnd: OnUpdateTurnEnd(); break;
                case StateType.HomeRun: OnUpdateHomeRun(); break;
                case StateType.Score: OnUpdateScore(); break;
                case StateType.ChangeInning: OnUpdateChangeInning(); break;
                case StateType.ChangeInningEnd: OnUpdateChangeInningEnd(); break;
                case StateType.ChangePlayer: OnUpdateChangePlayer(); break;
                case StateType.Pause: OnUpdatePause(); break;
                case StateType.GameEnd: OnUpdateGameEnd(); break;
                case StateType.WalkOff: OnUpdateWalkOff(); break;
            }
        }

        public override void OnExit(StateType state)
        {
            // Runs the cleanup handler for the state passed in, using the same mapping as OnEnter
            // and OnUpdate.
            switch (state)
            {
                case StateType.StartWait:
                case StateType.Wait: OnExitWait(); break;
                case StateType.MatchInfo: OnExitMatchInfo(); break;
                case StateType.AttackLineupInfo: OnExitAttackLineupInfo(); break;
                case StateType.DefenseLineupInfo: OnExitDefenseLineupInfo(); break;
                case StateType.PitcherAdmission: OnExitPitcherAdmission(); break;
                case StateType.BatterAdmission: OnExitBatterAdmission(); break;
                case StateType.PlayerStatusView: OnExitPlayerStatusView(); break;
                case StateType.PitchAndSteal: OnExitPitchAndSteal(); break;
                case StateType.ThrowWait: OnExitThrowWait(); break;
                case StateType.ThrowStart: OnExitThrowStart(); break;
                case StateType.Throw: OnExitThrow(); break;
                case StateType.Hit: OnExitHit(); break;
                case StateType.ThrowEnd: OnExitThrowEnd(); break;

                case StateType.Control: OnExitControl(); break;
                case StateType.TurnEnd: OnExitTurnEnd(); break;
                case StateType.Hold: OnExitHold(); break;

                case StateType.HomeRun: OnExitHomeRun(); break;
                case StateType.Score: OnExitScore(); break;
                case StateType.ChangeInning: OnExitChangeInning(); break;
                case StateType.ChangeInningEnd: OnExitChangeInningEnd(); break;
                case StateType.ChangePlayer: OnExitChangePlayer(); break;
                case StateType.Pause: OnExitPause(); break;
                case StateType.GameEnd: OnExitGameEnd(); break;
                case StateType.WalkOff: OnExitWalkOff(); break;
            }
        }


        // 0. Wait
        protected virtual void OnEnterWait()
        {
            // The direction clock restarts with each direction started here, so OnUpdate's queue
            // check measures from this Wait direction.
            directionPlayTime = 0f;

            gameMgr.PlayDirection(IngameDirectionType.Wait_01, out directionTime);

            GameSound.PlayBGMSound(BGMSoundType.InGameStart, true, 0f, 0f);
        }

        /// <summary>
        /// Wait has no timed exit of its own; the move out of it is left to whatever calls
        /// SetGameState.
        /// </summary>
        protected virtual void OnUpdateWait()
        {

        }

        protected virtual void OnExitWait()
        {
            // StartWait shares this handler. The check on the current state means the start music
            // is only stopped while the state reads Wait.
            if (gameMgr.GetGameState() == StateType.Wait)
                GameSound.StopBGMSound(BGMSoundType.InGameStart, 0.5f);
        }

        // 1. MatchInfo
        protected virtual void OnEnterMatchInfo()
        {
            // First state of the match: it records the game start and creates the pitcher and
            // fielders. SetDefensePlayer then binds the defense AI to them before the interface is
            // reset and refreshed and the start direction plays.
            GameSound.PlayBGMSound(BGMSoundType.InGameStart, false, 0f, 0f);

            GameRecorder.OnGameStart();

            playerMgr.CreatePitcher();
            playerMgr.CreateDefender();
            defenseAIMgr.SetDefensePlayer();

            gameInterface.OnReset();
            gameInterface.RefreshPlayerStatus();
            gameInterface.RefreshPlayerRecord();

            gameMgr.skillCasting.RefreshGamePlayers();

            directionPlayTime = 0f;
            gameMgr.PlayDirection(IngameDirectionType.Start, out directionTime);

            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Openning);
        }

        /// <summary>
        /// Timed only by matchInfoTime, not by the start direction's length. A paused, inactive
        /// timer holds the state.
        /// </summary>
        protected virtual void OnUpdateMatchInfo()
        {
            if (timer.Active && matchInfoTime < timer.Time)
                gameMgr.SetGameState(StateType.AttackLineupInfo);
        }

        protected virtual void OnExitMatchInfo()
        {

        }

        // 2. AttackLineupInfo
        protected virtual void OnEnterAttackLineupInfo()
        {
            directionPlayTime = 0f;
            gameMgr.PlayDirection(IngameDirectionType.Lineup_Att, out directionTime);
        }

        protected virtual void OnUpdateAttackLineupInfo()
        {
            // Moves to the defense lineup once timer.Time passes atkLineupTime (9 s); the same
            // pattern with defLineupTime (5 s) moves DefenseLineupInfo to PitcherAdmission.
            if (timer.Active && atkLineupTime < timer.Time)
                gameMgr.SetGameState(StateType.DefenseLineupInfo);
        }

        protected virtual void OnExitAttackLineupInfo()
        {

        }

        // 3. DefenseLineupInfo
        protected virtual void OnEnterDefenseLineupInfo()
        {
            directionPlayTime = 0f;
            gameMgr.PlayDirection(IngameDirectionType.Lineup_Def, out directionTime);
        }

        protected virtual void OnUpdateDefenseLineupInfo()
        {
            if (timer.Active && defLineupTime < timer.Time)
                gameMgr.SetGameState(StateType.PitcherAdmission);
        }

        protected virtual void OnExitDefenseLineupInfo()
        {

        }

        // 4. PitcherAdmission
        protected virtual void OnEnterPitcherAdmission()
        {
            // The interface is reset before the entrance direction, which is chosen by the
            // pitcher's throwing hand and sets directionTime.
            gameInterface.OnReset();

            directionPlayTime = 0f;

            if (defenseTeam.pitcher.isLeftHand)
                gameMgr.PlayDirection(IngameDirectionType.PitcherAdmission_L, out directionTime);
            else
                gameMgr.PlayDirection(IngameDirectionType.PitcherAdmission_R, out directionTime);
        }

        protected virtual void OnUpdatePitcherAdmission()
        {
            // Waits for the entrance direction's length rather than for pitcherAdmissionTime. The
            // timer is stopped before the state change so the transition fires only once.
            if (timer.Active && timer.Time > directionTime)
            {
                timer.Active = false;
                gameMgr.SetGameState(StateType.BatterAdmission);
            }
        }

        protected virtual void OnExitPitcherAdmission()
        {

        }

        // 5. BatterAdmission
        protected virtual void OnEnterBatterAdmission()
        {
            // When a player change is pending, the timer is stopped and nothing else is set up.
            // OnUpdateBatterAdmission cannot advance while the timer is off, so the state does not
            // move on from here by itself, and no batter is created at this point.
            if (gameMgr.CheckPlayerChange())
            {
                timer.Active = false;
                return;
            }

            playerMgr.CreateBatter();

            // The plate appearance is recorded against the current batter and pitcher before any
            // presentation starts. OnEnterChangePlayer makes the same call after its own
            // substitutions.
            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            gameInterface.OnReset();
            gameInterface.RefreshPlayerRecord();

            // Turns on the set-item effects with both flags true for the new batter; PitchAndSteal
            // and ChangeInning call the same method with other flag combinations.
            playerMgr.ActiveSetItemEffect(true, true);

            directionPlayTime = 0f;
            // A routine direction from the batter's parts data takes priority. Only when
            // IsPlayerRoutine returns false does the hand-specific entrance play. Either way
            // directionTime becomes the wait used by OnUpdateBatterAdmission.
            bool isRoutine = IsPlayerRoutine(IngameDirectionType.Routine_Batter);
            if (!isRoutine)
                gameMgr.PlayDirection(attackTeam.curBatter.isLeftHand ? IngameDirectionType.BatterAdmission_L : IngameDirectionType.BatterAdmission_R, out directionTime);

            // The cheer is stopped with zero fade and restarted. The crowd loop is set to the
            // normal one, since a new batter starts below a full count.
            gameSound.StopCheer(0f);
            gameMgr.PlayCheer();

            gameSound.StopSound(EffectSoundType.CrowdIdleFullcount);
            gameSound.PlaySound(EffectSoundType.CrowdIdle);

            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.BatterAdmission, attackTeam.curBatter.playerBase.playerNO);

            // The defense formation is reset and then adjusted for the batter now at the plate.
            defenseTeam.defenseForm.Reset();
            gameMgr.AdjustDefenseFormation();
        }

        protected virtual void OnUpdateBatterAdmission()
        {
            // Leaves for PlayerStatusView once the entrance or routine direction has run its
            // length.
            if (timer.Active && directionTime < timer.Time)
            {
                timer.Active = false;
                gameMgr.SetGameState(StateType.PlayerStatusView);
            }
        }

        protected virtual void OnExitBatterAdmission()
        {
            // Stops the match-start music that MatchInfo began, so it ends when the first pitch
            // sequence starts.
            GameSound.StopBGMSound(BGMSoundType.InGameStart, 0.2f);
        }

        // 6. PlayerStatusView
        protected virtual void OnEnterPlayerStatusView()
        {
            // Chooses the camera. A view game with a stored view camera (Max meaning none) uses
            // that camera. Otherwise the batter camera, matched to the batter's hand, is used when
            // the player's team bats, and the pitcher camera when it does not. PitchAndSteal
            // repeats this choice.
            gameInterface.OnReset();

            if (gameMgr.isViewGame && gameCamera.curViewCamera != CameraType.Max)
            {
                gameCamera.ActiveViewCamera();
            }
            else if (attackTeam.isMyTeam)
            {
                gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
            }
            else
            {
                gameCamera.ActivePitcherCamera();
            }

            // Puts the ball in the pitcher's throwing hand before the pitch sequence begins.
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);

            // Staff skills are optimized, updated and their casting list refreshed here and again
            // in PitchAndSteal, so changes made between the two states are picked up.
            gameMgr.OptimizeStaffSkill();
            gameMgr.UpdateStaffSkill();
            gameMgr.skillCasting.RefreshGamePlayers();
        }

        /// <summary>
        /// Has no timed exit; this state stays until other code calls SetGameState.
        /// </summary>
        protected virtual void OnUpdatePlayerStatusView()
        {

        }

        protected virtual void OnExitPlayerStatusView()
        {

        }

        // 7. PitchAndSteal
        protected virtual void OnEnterPitchAndSteal()
        {
            // TurnEnd sends a batter who stays at the plate straight to PitchAndSteal, skipping
            // BatterAdmission, so the batter is recreated here if the object is missing or
            // inactive.
            if (attackTeam.curBatter.playerObject == null || !attackTeam.curBatter.playerObject.activeSelf)
                playerMgr.CreateBatter();

            // Stops the inning music that OnEnterChangeInning started.
            GameSound.StopBGMSound(BGMSoundType.InGameInning, 0.2f);

            gameInterface.OnReset();
            gameInterface.RefreshPlayerRecord();

            playerMgr.ActiveSetItemEffect(false, true, true);

            gameMgr.OptimizeStaffSkill();
            gameMgr.UpdateStaffSkill();
            gameMgr.skillCasting.RefreshGamePlayers();

            gameMgr.PlayCheer();
            // A full count is two strikes and three balls. Example: a 3-2 count switches to the
            // full-count crowd loop, while 1-2 keeps or restores the normal loop.
            if (gameInfo.strikeCount == 2 && gameInfo.ballCount == 3)
            {
                gameSound.StopSound(EffectSoundType.CrowdIdle);
                gameSound.PlaySound(EffectSoundType.CrowdIdleFullcount);
            }
            else
            {
                gameSound.StopSound(EffectSoundType.CrowdIdleFullcount);
                gameSound.PlaySound(EffectSoundType.CrowdIdle);
            }

            if (gameMgr.isViewGame && gameCamera.curViewCamera != CameraType.Max)
            {
                gameCamera.ActiveViewCamera();
            }
            else if (attackTeam.isMyTeam)
            {
                gameCamera.ActiveBatterCamera(attackTeam.curBatter.isLeftHand);
            }
            else
            {
                gameCamera.ActivePitcherCamera();
            }

            // The runner lead is worked out before the runner manager's own PitchAndSteal step and
            // before any steal or hold decision for this pitch.
            playerMgr.aiPlayerFunc.CalcRunnerLead();
            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);

            playerMgr.runnerMgr.OnEnterPitchAndSteal();

            // 공격 AI의 경우
            if (attackTeam.isAI)
                playerMgr.aiPlayerFunc.CalcRunnerSteal();

            // 수비 AI의 경우
            if (defenseTeam.isAI)
            {
                // When a gameForce is active, the AI pitcher holds no base (Max); otherwise the AI
                // picks the base. OnUpdateThrowWait reads holdBase to choose between a pickoff and
                // a pitch. A human defense leaves holdBase as it was.
                if (Instance.gameMgr.gameForce.isActive)
                {
                    gameInfo.holdBase = BaseType.Max;
                }
                else
                {
                    gameInfo.holdBase = aiFunc.CalcAIPitcherRunnerHold();
                }
            }

            // 투구 분석
            // ↓ 포수가 먼저 던지라고 했을 때는 피치아이디가 여기서 결정되지만, 이 안에서 state 변경으로 인해 던질 때만 쓰이는 결과 업데이트 함수의 안전성위해 추가
            gameMgr.defenseTeam.RefreshPitchAnalysisZone();
            if (defenseTeam.catcherLead)
            {
                // When the catcher leads, the pitch type is drawn at random and CalcPitching runs
                // for the pitcher. The true and indicated pitch positions are then both set to one
                // random position, which ThrowStart may later pull apart for a human batter.
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                aiFunc.CalcPitching(defenseTeam.pitcher, false);

                gameInfo.pitchPos = gameInfo.pitchIndicatorPos = defenseTeam.pitcher.playerStatus.GetRandomPitchPos(); // 오류 방어용
            }
        }

        protected virtual void OnUpdatePitchAndSteal()
        {
            // Only when the player's team bats and the timer runs. The table values are in
            // milliseconds and are scaled by 0.001, so a value of 1500 makes OnBatterReady fire
            // once timer.Time passes 1.5 s. With runners on base a separate table entry applies.
            if (timer.Active && attackTeam.isMyTeam)
            {
                float pitchingDelayTime = 0.0f;
                if (0 < runnerMgr.runnerCount)
                    pitchingDelayTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTimeInRunner) * 0.001f;
                else
                    pitchingDelayTime = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTime) * 0.001f;

                if (pitchingDelayTime < timer.Time)
                    gameInterface.OnBatterReady();
            }
        }

        protected virtual void OnExitPitchAndSteal()
        {

        }

        // 8. ThrowWait
        protected virtual void OnEnterThrowWait()
        {
            // A result of Balls already present on entry marks an intentional walk. ThrowWait then
            // skips the pitch entirely.
            if (gameInfo.hitResult == HitResult.Balls)
                gameInfo.isIBB = true;
        }

        protected virtual void OnUpdateThrowWait()
        {
            // Decides in one frame, in priority order: a held base triggers the runner-hold action
            // and the Hold state; otherwise an intentional walk goes straight to ThrowEnd;
            // otherwise the pitch starts. A holdBase other than Max and Base_1 to Base_3 still
            // leads to Hold, without any runner-hold action.
            if (gameInfo.holdBase != BaseType.Max)
            {
                switch (gameInfo.holdBase)
                {
                    case BaseType.Base_1: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base1); break;
                    case BaseType.Base_2: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base2); break;
                    case BaseType.Base_3: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base3); break;
                }
                gameMgr.SetGameState(StateType.Hold);
            }
            else if (gameInfo.isIBB)
            {
                // Skipping ThrowStart and Throw means no spline is built and IncPitchCount does
                // not run for an intentional walk.
                gameMgr.SetGameState(StateType.ThrowEnd);
            }
            else
            {
                gameMgr.SetGameState(StateType.ThrowStart);
            }
        }

        protected virtual void OnExitThrowWait()
        {

        }

        // 9. ThrowStart
        protected virtual void OnEnterThrowStart()
        {
            // Builds a sample spline from the pitcher's hand to pitchPos. The AI swing decision
            // below reads ballMgr.splineZeroPos from it, and OnEnterThrow later builds the spline
            // the ball actually follows.
            BallData baseBallData = BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI);

            ballMgr.BuildSplinePoint_Sample(baseBallData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, defenseTeam.isAI);

            if (defenseTeam.pitcher != null)
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), true);

            // An AI defense works out where the pitch indicator is shown.
            if (defenseTeam.isAI)
                gameMgr.CalcAIPitchIndicatorPos();

            // For an AI batter the bunt is decided first, and a swing is only considered when no
            // bunt was chosen, so aiBunt and aiSwing are never both true on leaving this block.
            // buntType is set either way.
            if (attackTeam.isAI)
            {
                gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;

                gameInfo.aiHitTiming = aiFunc.CalcAIHitTimming(gameInfo.pitchRelease);
                gameInfo.aiBunt = false;
                gameInfo.aiSwing = false;

                gameInfo.aiBunt = aiFunc.CalcActiveBunt(defenseTeam.pitcher, attackTeam.curBatter);
                gameInfo.buntType = aiFunc.CalcAIBuntLR();
                if (!gameInfo.aiBunt)
                    gameInfo.aiSwing = aiFunc.CalcAISwing(gameInfo.pitchRelease, ballMgr.splineZeroPos,
                                                            attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye),
                                                            gameInfo.ballCount, gameInfo.strikeCount, attackTeam.curBatter.isLeftHand);
            }
            else
            {
                // For a human batter, batting eye is placed between the configured minimum and
                // maximum as eyeRate, and Mathf.Lerp, which clamps its weight to 0..1, turns
                // eyeRate into diff between the two start values. The indicator then moves toward
                // the true pitch by (1 - diff) of the gap. Example: indicator at 0, pitch at 1 and
                // diff 0.25 give 0 - (0 - 1) * 0.75 = 0.75.
                float eyeValue = attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);
                float min = GameConfigTBL.GetData(GameConfigType.S_ZONE_BATTING_EYE_MIN);
                float max = GameConfigTBL.GetData(GameConfigType.S_ZONE_BATTING_EYE_MAX);
                float eyeRate = Utility.Ratio(min, max, eyeValue);

                min = GameConfigTBL.GetData(GameConfigType.S_ZONE_BATTING_EYE_MIN_START);
                max = GameConfigTBL.GetData(GameConfigType.S_ZONE_BATTING_EYE_MAX_START);
                float diff = Mathf.Lerp(min, max, eyeRate);

                gameInfo.pitchIndicatorPos -= (gameInfo.pitchIndicatorPos - gameInfo.pitchPos) * (1 - diff);
            }

            // ActiveSteal(false) is called at pitch start only while the defense AI's
            // SIMULATION_TIME_BASE flag is off.
            if (!Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE)
                playerMgr.ActiveSteal(false);


            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Pitching);

            // A failed release shows the error exclamation over the pitcher.
            if (gameInfo.pitchRelease == PitchRelease.Fail)
                gameInterface.OnShowExclamationError(defenseTeam.pitcher, true);
        }

        protected virtual void OnUpdateThrowStart()
        {

        }

        protected virtual void OnExitThrowStart()
        {

        }

        // 10. Throw
        protected virtual void OnEnterThrow()
        {
            // The ball is tagged PitchBall. OnUpdateThrow and OnEnterThrowEnd destroy it only
            // while it still has this type, so a ball whose type has changed is left in place.
            ballMgr.SetBallType(BallType.PitchBall);

            BallData baseBallData = BallDataTBL.GetBallData(gameInfo.pitchID, defenseTeam.isAI3);

            ballMgr.BuildSplinePoint(baseBallData, gameInfo.ballMovement, defenseTeam.pitcher.playerThrowHand.transform.position, gameInfo.pitchPos, defenseTeam.isAI);

            // Whether the pitch hits the batter is settled at release; OnEnterThrowEnd turns it
            // into the HitByPitch result.
            gameInfo.isHitByPitch = playerMgr.CheckHitByPitch();
            float eyeValue = attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);

            // The release effect shows for every Power release. Best and Normal show it only when
            // their CheckRandomPer100 roll, at 30 and at 10, passes. Any other release shows none.
            if (gameInfo.pitchRelease == PitchRelease.Power
                || (gameInfo.pitchRelease == PitchRelease.Best && Utility.CheckRandomPer100(30f))
                || (gameInfo.pitchRelease == PitchRelease.Normal && Utility.CheckRandomPer100(10f)))
                gameMgr.effectMgr.PlayEffectByPos(defenseTeam.pitcher.isLeftHand ? EffectType.ThrowPerfect_L : EffectType.ThrowPerfect_R, defenseTeam.pitcher.playerThrowHand.transform.position);

            // The AI bunt is pressed at release, so the bunt stance is in place before
            // OnUpdateThrow times the contact.
            if (gameInfo.aiBunt)
                gameInterface.OnPressBunt(gameInfo.buntType);

            // One pitch is counted for each ball thrown; intentional walks never reach this state,
            // so they add nothing.
            defenseTeam.pitcher.IncPitchCount(1);

            // For an AI batter, or the player's batter with auto-tracking, the hit indicator is
            // centered on the strike zone.
            if (attackTeam.isAI || (attackTeam.isMyTeam && gameMgr.isAutoTracking))
                gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;

            if (attackTeam.isControl)
                gameSound.PlaySound(EffectSoundType.PitchBall);

            if (gameInfo.isSteal)
                gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Steal);
        }

        protected virtual void OnUpdateThrow()
        {
            // The pitch is over when there is no spline ball, pitchRatio has reached 1, or the
            // ball has passed behind the plate (z below -1). Without contact, the pitch ball is
            // removed. ThrowEnd follows when the batting side is controlled or AI, or when
            // isAttackThrowEnd is set; otherwise the state waits.
            if (ballMgr.splineBall == null || 1.0f <= ballMgr.pitchRatio || ballMgr.GetBallPos().z < -1.0f)
            {
                if (!gameInfo.isHit)
                {
                    if (ballMgr.ballType == BallType.PitchBall)
                        ballMgr.DestroyBall();

                    if (attackTeam.isControl || attackTeam.isAI || gameInfo.isAttackThrowEnd)
                        gameMgr.SetGameState(StateType.ThrowEnd);
                }
            }
            else
            {
                // The first frames are clamped to 0.05 s on the shared timer. Example: a reading
                // of 0.016 becomes 0.05, so the ball starts a little along its path, and later
                // states see the clamped Time too.
                if (timer.Time < 0.05f)
                    timer.Time = 0.05f;

                // 볼 패턴
                ballMgr.UpdateBallLocation(timer.Time, gameInfo.ballSpeed);
            }

            // After a walk result the swing and bunt checks below are skipped.
            if (gameInfo.hitResult == HitResult.Balls)
                return;

            // 타격 인정 처리 ***************************************************
            // 플레이어 컨트롤
            if (attackTeam.isControl)
            {
                if (gameInfo.isBuntReady)
                {
                    // Looks ahead by the bunt timing on the spline's time scale. Example: timer
                    // 0.4, buntTiming 0.2 and ballSpeed 1.5 give (0.4 + 0.2) / 1.5 = 0.4. If the
                    // ball at that point is past z 0.1, or the pitch has finished, the bunt
                    // resolves with false.
                    float time = (timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;
                    if (ballMgr.splineBall.FindPosition(time).z < 0.1f || 1.0f <= ballMgr.pitchRatio)
                        gameInterface.OnBunt(false);
                }
            }
            else if (attackTeam.isAI)
            {
                // The AI uses the same look-ahead, with hitMotionTime for a swing and buntTiming
                // for a bunt. With neither flag set, time stays 0 and nothing fires.
                float time = 0f;
                if (gameInfo.aiSwing)
                    time = (timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;
                else if (gameInfo.aiBunt)
                    time = (timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;

                Vector3 ballPos = ballMgr.splineBall.FindPosition(time);
                // The distance is measured from one unit short of the configured throw distance.
                // Example: ThrowDistance 18 puts the reference at z 17, so a projected z of 16.2
                // gives 0.8. With aiHitTiming at 0.5 the swing fires, because 0.5 <= 0.8.
                float distance = Mathf.Abs(ballPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
                if (gameInfo.aiHitTiming <= distance || 1.0f <= ballMgr.pitchRatio)
                {
                    if (gameInfo.aiSwing)
                    {
                        // Each flag is cleared before its action, so the AI swings or bunts once
                        // per pitch even though this check runs every frame.
                        gameInfo.aiSwing = false;
                        gameInterface.OnSwing(true);
                    }
                    else if (gameInfo.aiBunt)
                    {
                        gameInfo.aiBunt = false;
                        gameInterface.OnBunt(true);
                    }
                }
            }
        }

        protected virtual void OnExitThrow()
        {
            // Stops the same hand-specific release effect that OnEnterThrow may have started.
            gameMgr.effectMgr.StopEffect(defenseTeam.pitcher.isLeftHand ? EffectType.ThrowPerfect_L : EffectType.ThrowPerfect_R);
        }

        // 11. Hit
        protected virtual void OnEnterHit()
        {
            // 타구 파티클
            if (gameInfo.isBuntReady)
            {
                // A bunt plays only its commentary and sound. The distance-based effects, hit
                // sounds and hit commentary below are skipped.
                gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Bunt);
                gameSound.PlaySound(EffectSoundType.Bunt);
            }
            else
            {
                // Visual effects only show for a controlled batter. Low quality always uses
                // HitNormal. Otherwise a fair ball beyond bigHitDistance gets the critical effect
                // and its UI, one beyond outFieldDistance gets HitNormal, and the rest get HitLow.
                // The hit sound that follows plays for any batter.
                if (attackTeam.isControl)
                {
                    // 타구 연출
                    if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                    {
                        gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos);
                    }
                    else if (!gameInfo.isFoul && Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance)
                    {
                        gameMgr.effectMgr.PlayEffectByPos(EffectType.HitCritical, gameInfo.hitPos);
                        gameMgr.effectMgr.PlayEffect(EffectType.HitCritical_UI);
                    }
                    else if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
                        gameMgr.effectMgr.PlayEffectByPos(EffectType.HitNormal, gameInfo.hitPos);
                    else
                        gameMgr.effectMgr.PlayEffectByPos(EffectType.HitLow, gameInfo.hitPos);
                }

                // 타구 사운드
                if (Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance)
                    gameSound.PlaySound(EffectSoundType.Hit3);
                else if (Singleton<GameGlobal>.Inst.inFieldDistance < gameInfo.impactDistance)
                    gameSound.PlaySound(EffectSoundType.Hit2);
                else
                    gameSound.PlaySound(EffectSoundType.Hit1);

                // 타격음 모두 재생한 뒤 파울 여부 판단
                if (!gameInfo.isFoul)
                {
                    // Vibration runs for a fair home run, or when the impact point's distance to
                    // the fence is below LongHitDistance, that is, a fair ball landing close to
                    // the fence.
                    if (gameInfo.hitResult == HitResult.Homerun
                         || 
                        Utility.GetFenseDistance(ballMgr.ballPhysics.GetImpactPosition(0)) < GameCommonTBL.GetData(GameCommonData.LongHitDistance)
                    )
                    {
                        GameSetting.PlayVibrate();
                    }
                    
                    if (gameInfo.hitResult == HitResult.Homerun)
                    {
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Homerun);

                        // 홈런 연출 시간 계산
                        if (Singleton<GameGlobal>.Inst.bigHomerunDistance < gameInfo.impactDistance)
                        {
                            // Only a home run beyond bigHomerunDistance plays the hand-specific
                            // direction. Its length becomes the wait in OnUpdateHit, while a
                            // shorter home run waits HitHomerunDelayTime.
                            directionPlayTime = 0f;
                            if (attackTeam.curBatter.isLeftHand)
                                gameMgr.PlayDirection(IngameDirectionType.Homerun_L, out directionTime);
                            else
                                gameMgr.PlayDirection(IngameDirectionType.Homerun_R, out directionTime);
                        }
                    }
                    else if (gameInfo.impactDistance > Singleton<GameGlobal>.Inst.outFieldDistance)
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.OutField);
                    else
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.InField);
                }
            }

            // The hit crowd reaction plays for any result except Foul, and never in an AI-only
            // game. The cheering side follows which team bats.
            if (!gameMgr.isAIGame && gameInfo.hitResult != HitResult.Foul)
            {
                gameSound.StopCheer(1f);

                gameSound.StopSound(EffectSoundType.CrowdIdle);
                gameSound.StopSound(EffectSoundType.CrowdIdleFullcount);

                if (gameMgr.attackTeam == gameMgr.homeTeam)
                    gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Home);
                else
                    gameSound.PlaySound(EffectSoundType.CrowdCheerHit_Away);
            }

            // The camera shakes only for a controlled batter's ball beyond bigHitDistance.
            if ((gameInfo.impactDistance > Singleton<GameGlobal>.Inst.bigHitDistance) && attackTeam.isControl)
            {
                // 공이 멀리 날아갈 경우의 카메라 연출 (흔들림)
                gameCamera.Shake();
            }

            if (gameCamera.actionType == CameraActionType.TraceHit)
            {
                // A fair ball, or a foul that became a fly out, becomes the camera target.
                // TraceWait is set as the next camera type; the second argument is true when
                // LHValue exceeds 10.
                if (!gameInfo.isFoul || gameInfo.hitResult == HitResult.FlyOut)
                {
                    gameCamera.SetTarget(ballMgr.ballObject, gameInfo.LHValue > 10f);
                    gameCamera.setInfo.SetCameraType(CameraType.TraceWait);                    
                }
            }
        }

        protected virtual void OnUpdateHit()
        {
            if (timer.Active)
            {
                // Picks the wait before leaving Hit. A long home run waits for its direction's
                // length, a shorter one for 1 s, and every other result for the shorter of 0.7 s
                // and a fifth of the catch target time. Example: CatchTargetTime 2.5 gives
                // min(0.7, 0.5) = 0.5 s, and 5.0 gives 0.7 s.
                if (gameInfo.hitResult == HitResult.Homerun)
                {
                    // 홈런 연출 시간 대기
                    if (Singleton<GameGlobal>.Inst.bigHomerunDistance < gameInfo.impactDistance)
                    {
                        if (timer.Time < directionTime)
                            return;
                    }
                    else if (timer.Time < HitHomerunDelayTime)
                        return;
                }
                else
                {
                    // 더 빨리 CatchTime에 도달하는 시간값에 맞춤
                    if (timer.Time < Mathf.Min(hitDelayTime, defenseAIMgr.CatchTargetTime * 0.2f))
                        return;
                }

                // Stopping the timer first means the camera, foul and transition steps below run
                // only once.
                timer.Active = false;

                if (!gameInfo.isFoul || gameInfo.hitResult == HitResult.FlyOut)
                {
                    // 볼의 연출은 타격판정 종료시부터 볼이 땅에 닿을 때 까지 임 (볼의 DOTween에서 그 동안 시간차이가 있음)
                    if (gameInfo.hitResult == HitResult.Homerun && Singleton<GameGlobal>.Inst.bigHomerunDistance < gameInfo.impactDistance)
                    {
                        ; // 홈링 연출 상황이라면 일단 Hit 상태를 비워줌
                    }
                    else
                    {
                        // 3026 연출로 분기
                        if (defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_C && (90.0f < gameInfo.LHValue || 90.0f < Mathf.Abs(gameInfo.LRValue)))
                        {
                            // A ball caught by the catcher with LHValue or the absolute LRValue
                            // above 90 plays the behind-catch direction instead of a tracing
                            // camera.
                            gameMgr.PlayDirection(IngameDirectionType.BehindCatch);
                        }
                        else
                        {
                            if (gameCamera.actionType == CameraActionType.TraceHit)
                            {                                
                                // The best-play direction is eligible only with no runners on
                                // base. That means a fly out caught by an outfielder, or another
                                // result fielded by an infielder or by the center fielder with
                                // CatchTargetTime under 4 s. When it is not eligible, or
                                // PlayDirection returns false, the first tracing camera is used
                                // instead.
                                bool play = false;
                                if (runnerMgr.runnerCount == 0)
                                {
                                    if (gameInfo.hitResult == HitResult.FlyOut)
                                    {
                                        if (GameUtil.IsOutFielder(defenseAIMgr.CatchPlayerPosition))
                                            play = true;
                                    }
                                    else
                                    {
                                        if (GameUtil.IsInFielder(defenseAIMgr.CatchPlayerPosition))
                                            play = true;
                                        else if (defenseAIMgr.CatchTargetTime < 4f && defenseAIMgr.CatchPlayerPosition == E_PLAYER_POSITION.ePP_CF) // 센터필더가 근처 잡았을 때
                                            play = true;
                                    }
                                }
                                if (!play || !gameMgr.PlayDirection(attackTeam.curBatter.isLeftHand ? IngameDirectionType.BestPlay_L : IngameDirectionType.BestPlay_R))
                                {
                                    gameCamera.OnHitCamera(CameraType.TraceCamera_01);
                                    gameCamera.SetMove();
                                }

                                // Ball tracing is turned off after either choice, leaving the
                                // camera as just configured.
                                gameCamera.SetTraceBall(false);
                            }
                            else
                            {
                                // Without the TraceHit action type, the second tracing camera is
                                // placed relative to the ball.
                                gameCamera.ActiveCamera(CameraType.TraceCamera_02);
                                gameCamera.SetTarget(ballMgr.ballObject, false);
                                gameCamera.SetTargetPos();
                            }
                        }
                    }

                    if (gameInfo.isFoul)
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.FoulBall);
                }
                else
                {
                    // Foul로 결과 처리하기 직전 보정처리
                    if (gameInfo.isFoul && gameInfo.hitResult != HitResult.BuntOut)
                    {
                        // An uncaught foul becomes the turn result. A strike is added only below
                        // two strikes, so a foul at two strikes leaves the count at 2. Example: a
                        // foul at one strike makes it two; another foul keeps it at two.
                        gameInfo.turnResult = TurnResult.Foul;
                        gameInterface.OnTurnResult(gameInfo.turnResult);

                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Foul);
                        gameSound.PlaySound(EffectSoundType.CallFoul);

                        if (gameInfo.strikeCount < 2)
                        {
                            gameInfo.IncStrikeCount();
                            gameInterface.OnRefreshScoreBoard();
                        }
                    }
                }

                // An uncaught foul ends the turn directly. Fair balls, foul fly outs and bunt outs
                // go to Control, where the fielding plays out first.
                if (gameInfo.isFoul && gameInfo.hitResult != HitResult.FlyOut && gameInfo.hitResult != HitResult.BuntOut)
                    gameMgr.SetGameState(StateType.TurnEnd);
                else
                    gameMgr.SetGameState(StateType.Control);
            }
        }

        protected virtual void OnExitHit()
        {

        }

        // 12. ThrowEnd
        protected virtual void OnEnterThrowEnd()
        {
            // Removes a pitch ball left over, for example from an intentional walk that skipped
            // Throw.
            if (ballMgr.ballType == BallType.PitchBall)
                ballMgr.DestroyBall();

            // Works out the pitch result unless this is an intentional walk, and only when the
            // batting side is controlled or AI. A hit-by-pitch comes first; then a swing or a
            // pitch in the zone counts as a strike, which becomes StrikeOut at two strikes;
            // otherwise it is a ball, which becomes Balls at three. Example: at 3-2, a taken pitch
            // outside the zone gives Balls.
            if (!gameInfo.isIBB)
            {
                if (attackTeam.isControl || attackTeam.isAI)
                {
                    if (gameInfo.isHitByPitch)
                        gameInfo.hitResult = HitResult.HitByPitch;
                    else if (gameInfo.isSwing || GameUtil.IsStrike(ballMgr.splineZeroPos))
                    {
                        if (gameInfo.strikeCount < 2)
                            gameInfo.hitResult = HitResult.Strike;
                        else
                            gameInfo.hitResult = HitResult.StrikeOut;
                    }
                    else if (gameInfo.ballCount < 3)
                        gameInfo.hitResult = HitResult.Ball;
                    else
                        gameInfo.hitResult = HitResult.Balls;
                }
            }

            // 출루 및 타석 연출
            if (gameInfo.hitResult == HitResult.HitByPitch)
            {
                // A hit-by-pitch, a walk or an intentional walk plays its direction and restarts
                // the direction clock. The intentional walk's directionTime is what
                // OnUpdateThrowEnd later waits for.
                directionPlayTime = 0f;
                gameMgr.PlayDirection(IngameDirectionType.HitByPitch, out directionTime, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER);
            }
            else if (gameInfo.hitResult == HitResult.Balls)
            {
                if (gameInfo.isIBB)
                {
                    directionPlayTime = 0f;
                    gameMgr.PlayDirection(IngameDirectionType.IntentionalBaseOnBalls, out directionTime, false, E_PLAYER_POSITION.ePP_C);
                }
                else
                {
                    directionPlayTime = 0f;
                    gameMgr.PlayDirection(IngameDirectionType.Balls, out directionTime, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER);
                }
            }

            gameMgr.OnThrowEnd();

            // Only a strikeout sets the flag that plays the strikeout direction later.
            throwEndDirection = gameInfo.hitResult == HitResult.StrikeOut;

            // 도루 중에 투구 결과를 처리
            if (gameInfo.isSteal && gameInfo.outCount < 3)
            {
                // During a steal with fewer than three outs, the steal camera or direction is
                // chosen with home first, then third, then second. The state then moves straight
                // to Control, which is why OnUpdateThrowEnd returns early in this case.
                enableStealCam = true;
                if (!gameMgr.isNetworkGame)
                {
                    // 서버주도 도루에서는 호출하지 않습니다
                    gameMgr.defenseAIMgr.OnSteal();
                }

                if (gameInfo.stealInfo.steal3BtoHome) // 3루 -> 홈
                {
                    // 3025-4 카메라 변경
                    gameCamera.ActiveCamera(CameraType.TraceCamera_02);
                    gameCamera.SetTarget(ballMgr.ballObject, false);
                    gameCamera.SetTargetPos();
                    gameCamera.SetTarget(null, false);
                }
                else if (gameInfo.stealInfo.steal2Bto3B) // 2루 -> 3루
                {
                    directionPlayTime = 0f;
                    if (attackTeam.isMyTeam)
                        gameMgr.PlayDirection(IngameDirectionType.ThrowEnd_Steal3B_Att, out directionTime);
                    else
                        gameMgr.PlayDirection(IngameDirectionType.ThrowEnd_Steal3B_Def, out directionTime);
                }
                else if (gameInfo.stealInfo.steal1Bto2B) // 1루 -> 2루
                {
                    directionPlayTime = 0f;
                    if (attackTeam.isMyTeam)
                        gameMgr.PlayDirection(IngameDirectionType.ThrowEnd_Steal2B_Att, out directionTime);
                    else
                        gameMgr.PlayDirection(IngameDirectionType.ThrowEnd_Steal2B_Def, out directionTime);
                }

                gameMgr.SetGameState(StateType.Control);
            }
        }

        protected virtual void OnUpdateThrowEnd()
        {
            // The steal case has already moved to Control in OnEnterThrowEnd, so nothing here
            // applies to it.
            if (gameInfo.isSteal && gameInfo.outCount < 3) // Throw 중 Steal 상황
                return;

            // 최초 투구 결과 처리
            if (gameInfo.isIBB && gameInfo.hitResult == HitResult.Balls && timer.Active)
            {
                // IBB 연출 시간 처리
                if (directionTime < timer.Time)
                {
                    // This block is reached only for an intentional walk whose direction has run
                    // its length. It goes to Score when a runner scores on the walk, as with bases
                    // loaded, and otherwise to TurnEnd.
                    timer.Active = false;

                    if (0 < runnerMgr.GetScoreRunner())
                        gameMgr.SetGameState(StateType.Score);
                    else
                        gameMgr.SetGameState(StateType.TurnEnd);
                }
            }
            else
            {
                // The strikeout direction waits 0.3 s and runs once. It is skipped when
                // IsPitcherWalkOff is true for the out count plus one; for example, with two outs
                // the check is made for three.
                if (throwEndDirection && IBBTurnEndTime < timer.Time)
                {
                    throwEndDirection = false;
                    if (!gameMgr.IsPitcherWalkOff(gameInfo.outCount + 1))
                        gameMgr.OnDirectionSO();
                }

                // A strikeout with fewer than three outs recorded holds for throwEndTime_SO (2 s).
                // Every other result, including a strikeout once outCount has reached 3, holds for
                // throwEndTime (1 s) before Score or TurnEnd.
                if (gameInfo.hitResult == HitResult.StrikeOut && gameInfo.outCount < 3) // 삼진 연출 체크
                {
                    if (timer.Active && throwEndTime_SO < timer.Time)
                    {
                        if (0 < runnerMgr.GetScoreRunner())
                            gameMgr.SetGameState(StateType.Score);
                        else
                            gameMgr.SetGameState(StateType.TurnEnd);
                    }
                }
                else
                {
                    if (timer.Active && throwEndTime < timer.Time)
                    {
                        if (0 < runnerMgr.GetScoreRunner())
                            gameMgr.SetGameState(StateType.Score);
                        else
                            gameMgr.SetGameState(StateType.TurnEnd);
                    }
                }
            }

        }

        protected virtual void OnExitThrowEnd()
        {

        }

        // 13. Hold
        protected virtual void OnEnterHold()
        {
            // A hold plays its commentary and the jeer of the defending team's crowd, then a
            // direction per base. Base_2 splits by whether the player bats, and any base other
            // than first or second uses the third-base direction.
            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Hold);

            if (gameMgr.defenseTeam == gameMgr.homeTeam)
                gameSound.PlaySound(EffectSoundType.CrowdJeer_Home);
            else
                gameSound.PlaySound(EffectSoundType.CrowdJeer_Away);

            directionPlayTime = 0f;
            if (gameInfo.holdBase == BaseType.Base_1)
                gameMgr.PlayDirection(IngameDirectionType.Hold_1B, out directionTime);
            else if (gameInfo.holdBase == BaseType.Base_2)
            {
                if (attackTeam.isMyTeam)
                    gameMgr.PlayDirection(IngameDirectionType.Hold_2B_Att, out directionTime);
                else
                    gameMgr.PlayDirection(IngameDirectionType.Hold_2B_Def, out directionTime);
            }
            else
                gameMgr.PlayDirection(IngameDirectionType.Hold_3B, out directionTime);

            // When a steal is on during the hold, the steal is started and the state goes straight
            // to Control. The non-steal path waits in OnUpdateHold.
            if (gameInfo.isSteal)
            {
                enableStealCam = true;
                playerMgr.ActiveSteal(true);
                gameMgr.SetGameState(StateType.Control);
            }
        }

        protected virtual void OnUpdateHold()
        {
            // Without a steal, Hold ends no earlier than 2 s in, and only once the player manager
            // allows the turn to end.
            if (timer.Active && 2f < timer.Time && gameMgr.playerMgr.IsEnableTurnEnd() && !gameInfo.isSteal)
            {
                timer.Active = false;

                gameMgr.SetGameState(StateType.TurnEnd);
            }
        }

        protected virtual void OnExitHold()
        {

        }

        // 14. TurnEnd
        protected virtual void OnEnterTurnEnd()
        {
            // 실책 처리
            for (E_PLAYER_POSITION it = E_PLAYER_POSITION.ePP_P; it <= E_PLAYER_POSITION.ePP_RF; it++)
            {
                // Walks the fielding positions from ePP_P to ePP_RF in enum order and records each
                // fielder's errors from this turn.
                DefenseAI iter = defenseAIMgr.GetDefensePlayer(it);
                if (iter != null && 0 < iter.currentTurnErrorCount)
                    GameRecorder.OnError(iter.m_Player, iter.currentTurnErrorCount);
            }

            // Turn summary flags: forceout means some runner was out on a force, forceFail means
            // some runner finished beyond his start base, and outRunner counts runners out.
            // originRunnerOut holds GetScoreRunner() taken before anything is recorded; it is
            // passed to the situation records and decides the sacrifice-fly case.
            bool forceout = false;
            bool forceFail = false;
            int outRunner = 0;
            int originRunnerOut = runnerMgr.GetScoreRunner();

            // Active staff skills are finished, and skills that count by ball gain one unit per
            // turn.
            gameMgr.FinishStaffSkill();
            gameMgr.AddStaffSkillDuration(StaffSkiilApplyCase.Ball, 1);

            // The previous-ball data is kept, then cleared along with the ball manager's data when
            // IsReset() is true.
            gameInfo.prvBallData();

            if (gameMgr.IsReset())
            {
                gameInfo.prvBallDataReset();
                ballMgr.ClearBallData();
            }

            // i runs 0 to 2 for runners on first to third, using an offset from ePP_RUNNER_1B. The
            // same i is compared with (int)holdBase, so the pickoff check relies on BaseType
            // values lining up with these indexes.
            for (int i = 0; i < 3; i++)
            {
                PlayerAIAttack runner = runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                if (runner != null)
                {
                    // 포스아웃 여부 체크
                    if (runner.startBase < runner.safeBase)
                        forceFail = true;

                    // 아웃 기록
                    if (runner.isOut)
                    {
                        // Every runner out is charged to the current pitcher; a forced one also
                        // sets forceout.
                        GameRecorder.OnRunnerOut(defenseTeam.pitcher);
                        if (runner.isForce)
                            forceout = true;
                        ++outRunner;

                        if (!gameInfo.isSteal)
                        {
                            // Outside a steal, a runner out from the held base is recorded as a
                            // pickoff.
                            if ((int)gameInfo.holdBase == i)
                            {
                                GameRecorder.OnSituation(GameSituationType.PKO, runner.m_Player);
                            }
                        }
                    }
                    else if (runner.isScore)
                    {
                        // 득점 기록
                        GameRecorder.OnRunsSocred(runner.m_Player);
                    }

                    // 도루 기록
                    if (!gameInfo.isHit && gameInfo.hitResult != HitResult.HitByPitch)
                    {
                        // Steals are recorded only on turns with no hit and no hit-by-pitch. A
                        // forced runner is skipped on a walk, since that advance came from the
                        // walk.
                        if (!runner.isForce || gameInfo.hitResult != HitResult.Balls)
                        {
                            // Each runner index is matched to its own steal flag, so only the
                            // runner who actually attempted is judged.
                            if ((i == 0 && gameInfo.stealInfo.steal1Bto2B) || (i == 1 && gameInfo.stealInfo.steal2Bto3B) || (i == 2 && gameInfo.stealInfo.steal3BtoHome))
                            {
                                // A stolen base requires the runner to finish beyond his start
                                // base; otherwise the attempt is recorded as caught stealing under
                                // the condition below.
                                if (runner.safeBase > runner.startBase)
                                {
                                    GameRecorder.OnStolenBase(runner.m_Player, true);
                                    GameRecorder.OnSituation(GameSituationType.SB, runner.m_Player);
                                }
                                else if (gameInfo.outCount < 3 || runner.m_Player.aiAttack.isOut)   // 1,2 아웃후 실패시 3루에 남아있는 주자가 기록된다
                                {
                                    GameRecorder.OnStolenBase(runner.m_Player, false);  // CS일 경우 추가 도루 시도한 경우도 존재하는데 현재 방식은 최종 결과만 반영함
                                    GameRecorder.OnSituation(GameSituationType.CS, runner.m_Player);
                                }
                            }
                        }
                    }
                }
            }

            // Batter records are written only when the batter has an attack AI. Turn processing,
            // pitch analysis and the mission update further down are also inside this check.
            var aiAttack = attackTeam.curBatter.aiAttack;

            if (aiAttack != null)
            {
                if (!aiAttack.isOut)
                {
                    // With no runner forced out, the batter's base decides the hit: 1 to 4 bases
                    // give single, double, triple or home run. With a force out, the batter only
                    // gets an at-bat and a ground-out situation, even though he reached base.
                    if (!forceout)
                    {
                        switch (aiAttack.safeBase)
                        {
                            case 1:
                                GameRecorder.OnSingleHit(attackTeam.curBatter);
                                GameRecorder.OnSituation(GameSituationType.HIT, attackTeam.curBatter, originRunnerOut);
                                break;
                            case 2:
                                GameRecorder.OnDoubleHit(attackTeam.curBatter);
                                GameRecorder.OnSituation(GameSituationType.HIT_2B, attackTeam.curBatter, originRunnerOut);
                                break;
                            case 3:
                                GameRecorder.OnTripleHit(attackTeam.curBatter);
                                GameRecorder.OnSituation(GameSituationType.HIT_3B, attackTeam.curBatter, originRunnerOut);
                                break;
                            case 4:
                                GameRecorder.OnHomeRun(attackTeam.curBatter);
                                GameRecorder.OnSituation(GameSituationType.HR, attackTeam.curBatter, originRunnerOut);
                                break;
                            default:
                                // GroundDouble counts as a double regardless of the batter's
                                // safeBase.
                                if (gameInfo.hitResult == HitResult.GroundDouble)
                                {
                                    GameRecorder.OnDoubleHit(attackTeam.curBatter);
                                    GameRecorder.OnSituation(GameSituationType.HIT_2B, attackTeam.curBatter, originRunnerOut);
                                }
                                else if (gameInfo.isHit && 2 < gameInfo.outCount)
                                {
                                    // The third out was made on a runner before the batter reached
                                    // base: a fielder's choice, recorded as the force-out branch does.
                                    GameRecorder.OnAtBat(attackTeam.curBatter);
                                    GameRecorder.OnSituation(GameSituationType.GO, attackTeam.curBatter, originRunnerOut);
                                }

                                break;
                        }
                    }
                    else
                    {
                        GameRecorder.OnAtBat(attackTeam.curBatter);
                        GameRecorder.OnSituation(GameSituationType.GO, attackTeam.curBatter, originRunnerOut);
                    }

                    // 보정치
                    if (gameInfo.hitResult == HitResult.Homerun)
                    {
                        // These results are recorded from hitResult rather than from safeBase: a
                        // home run, a walk and a hit-by-pitch.
                        GameRecorder.OnHomeRun(attackTeam.curBatter);
                        GameRecorder.OnSituation(GameSituationType.HR, attackTeam.curBatter, originRunnerOut);
                    }
                    else if (gameInfo.hitResult == HitResult.Balls)
                    {
                        GameRecorder.OnBaseOnBalls(attackTeam.curBatter);
                        GameRecorder.OnSituation(GameSituationType.BB, attackTeam.curBatter, originRunnerOut);
                    }
                    else if (gameInfo.hitResult == HitResult.HitByPitch)
                    {
                        GameRecorder.OnHitByPitchedBall(attackTeam.curBatter);
                        GameRecorder.OnSituation(GameSituationType.HBP, attackTeam.curBatter, originRunnerOut);
                    }

                    // A batter who came home on the play is credited with a run scored.
                    if (aiAttack.isScore)
                        GameRecorder.OnRunsSocred(attackTeam.curBatter);
                }
                else
                {
                    // 아웃
                    if (gameInfo.hitResult == HitResult.StrikeOut || gameInfo.hitResult == HitResult.BuntOut)
                    {
                        // A bunt out is recorded the same way as a strikeout.
                        GameRecorder.OnStrikeOut(attackTeam.curBatter);
                        GameRecorder.OnSituation(GameSituationType.SO, attackTeam.curBatter);
                    }
                    else
                    {
                        bool isSacrifice = false;
                        // A sacrifice needs no force out and at least one runner advancing, plus
                        // either a bunt or a fly out on which a run scored. Example: a runner on
                        // third scores on a fly out, giving originRunnerOut 1, which records SF.
                        if (!forceout && forceFail)
                        {
                            if (gameInfo.isBuntReady || (gameInfo.hitResult == HitResult.FlyOut && 0 < originRunnerOut))
                            {
                                GameRecorder.OnSacrificeHit(attackTeam.curBatter);
                                if (gameInfo.isBuntReady)
                                    GameRecorder.OnSituation(GameSituationType.SAC, attackTeam.curBatter, originRunnerOut);
                                else if (gameInfo.hitResult == HitResult.FlyOut && 0 < originRunnerOut)
                                    GameRecorder.OnSituation(GameSituationType.SF, attackTeam.curBatter, originRunnerOut);
                                isSacrifice = true;
                            }
                        }

                        // A recorded sacrifice adds nothing further for the batter.
                        if (isSacrifice)
                        {
                        }
                        else if (aiAttack.isForce)
                        {
                            // A forced batter out counts as a hit-out. A fly out is AO; otherwise
                            // the runners out on the play choose the situation: 0 gives GO, 1
                            // gives GDP, and 2 or more gives TP.
                            GameRecorder.OnHitOut(attackTeam.curBatter);
                            if (gameInfo.hitResult == HitResult.FlyOut)
                            {
                                GameRecorder.OnSituation(GameSituationType.AO, attackTeam.curBatter);
                            }
                            else
                            {
                                if (outRunner == 0)
                                    GameRecorder.OnSituation(GameSituationType.GO, attackTeam.curBatter, originRunnerOut);
                                else if (outRunner == 1)
                                    GameRecorder.OnSituation(GameSituationType.GDP, attackTeam.curBatter);
                                else
                                    GameRecorder.OnSituation(GameSituationType.TP, attackTeam.curBatter);
                            }
                        }
                        else
                        {
                            // Hit로 들어왔으나 forceout도 forceFail도 아닌 경우
                            switch (aiAttack.safeBase)
                            {
                                // A batter out without a force is still credited with a hit for
                                // the base he reached, from one to three. The out is then charged
                                // to the pitcher.
                                case 1:
                                    GameRecorder.OnSingleHit(attackTeam.curBatter);
                                    GameRecorder.OnSituation(GameSituationType.HIT, attackTeam.curBatter, originRunnerOut);
                                    break;
                                case 2:
                                    GameRecorder.OnDoubleHit(attackTeam.curBatter);
                                    GameRecorder.OnSituation(GameSituationType.HIT_2B, attackTeam.curBatter, originRunnerOut);
                                    break;
                                case 3:
                                    GameRecorder.OnTripleHit(attackTeam.curBatter);
                                    GameRecorder.OnSituation(GameSituationType.HIT_3B, attackTeam.curBatter, originRunnerOut);
                                    break;
                            }

                            GameRecorder.OnRunnerOut(defenseTeam.pitcher);
                        }
                    }
                }

                // Turn processing runs after all recording. The pitch analysis stores where the
                // pitch crossed and its pitch type.
                gameInfo.ProcessTurnEnd();

                defenseTeam.IncPitchAnalysisData(ballMgr.splineZeroPos, defenseTeam.pitcher.playerStatus.GetPitchTypeByID(gameInfo.pitchID));

                // 미션은 타자/주자/수비가 모두 끝날 타이밍에 갱신
                gameMgr.gameMission.Update(gameMgr);
            }

            // 심판 타격 판정 초기화
            for (int i = 0; i < 3; i++)
            {
                // Resets the judge at ePP_JUDGE_H and the two positions that follow it in the
                // enum.
                var judge = gameMgr.playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H + i);
                if (judge != null)
                    judge.Reset(true);
            }

            // Runner cleanup for the turn; OnUpdateTurnEnd calls runnerMgr.TurnEnd separately once
            // the wait has passed.
            runnerMgr.RunEnd();
        }

        protected virtual void OnUpdateTurnEnd()
        {
            // An intentional walk ends its turn after 0.3 s, any other turn after 1 s.
            float time = gameInfo.isIBB ? IBBTurnEndTime : turnEndTime;
            if (timer.Active && time < timer.Time)
            {
                timer.Active = false;

                // Pitcher stamina drops by case: a home run; a hit with the batter safe; any other
                // non-intentional pitch. An intentional walk costs no stamina.
                if (gameInfo.hitResult == HitResult.Homerun)
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Homerun);
                else if (gameInfo.isHit && !attackTeam.curBatter.aiAttack.isOut)
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Hit);
                else if (!gameInfo.isIBB)
                    gameMgr.CalcPitcherStamina(DecreaseStaminaType.Throw);

                // The pitcher's status is refreshed after the stamina change so the next pitch
                // uses the new values.
                defenseTeam.pitcher.playerStatus.RefreshStatus();

                runnerMgr.TurnEnd();

                // 다음 타자로 교체.
                if (gameInfo.IsNextBatter())
                {
                    // A finished plate appearance moves to the next batter and the batting order.
                    // Staff skills that count by batting gain one unit.
                    attackTeam.OnNextBatter();

                    attackTeam.IncBattingOrder();
                    gameMgr.AddStaffSkillDuration(StaffSkiilApplyCase.Batting, 1);
                }

                // Game end is checked before the out count. Outside the tutorial a walk-off win or
                // draw goes through WalkOff, while the tutorial always goes straight to GameEnd.
                if (gameInfo.IsGameEnd())
                {
                    if (!gameMgr.isTutorial)
                    {
                        if (gameMgr.IsWalkOff_Win() || gameMgr.IsWalkOff_Draw())
                            gameMgr.SetGameState(StateType.WalkOff);
                        else
                            gameMgr.SetGameState(StateType.GameEnd);
                    }
                    else
                        gameMgr.SetGameState(StateType.GameEnd);
                }
                else if (gameInfo.outCount > 2)
                {
                    // At three outs, isNext decides whether the play-mode switch for the coming
                    // half-inning runs. While inning is below passInning, halves are being skipped
                    // and the switch is suppressed. The exception is the last skipped half, the
                    // bottom of inning passInning - 1. There an all-auto style turns manual mode
                    // off, and other styles let the switch run. Example: passInning 5 and the
                    // bottom of 4 ends the skip.
                    bool isNext = true;

                    if (gameInfo.inning < gameInfo.passInning)
                    {
                        isNext = false;

                        // 이닝 교대 시점에 자동으로 변경   
                        if (gameInfo.passInning == gameInfo.inning + 1 && gameInfo.inningType == InningType.Bottom)
                        {
                            if (gameInfo.playStyle == PlayStyle.AllAuto)
                                gameInterface.OnManualMode(false);
                            else
                                isNext = true;
                        }
                    }

                    if (isNext)
                    {
                        // Attack style puts the player in simulation when his team was batting and
                        // in manual when it was fielding; Defense style does the reverse, each
                        // applied at the change of sides.
                        if (gameInfo.playStyle == PlayStyle.Attack)
                        {
                            if (attackTeam.isMyTeam)
                                gameInterface.OnSimulataionMode(false);
                            else if (defenseTeam.isMyTeam)
                                gameInterface.OnManualMode(false);
                        }
                        else if (gameInfo.playStyle == PlayStyle.Defense)
                        {
                            if (attackTeam.isMyTeam)
                                gameInterface.OnManualMode(false);
                            else if (defenseTeam.isMyTeam)
                                gameInterface.OnSimulataionMode(false);
                        }
                    }

                    // ChangeInning starts here in every three-out case, whatever isNext decided.
                    gameMgr.SetGameState(StateType.ChangeInning);

                    // changeLockInning counts down by one per change of sides and stops at zero.
                    if (0 < gameMgr.gameInfo.changeLockInning)
                        gameMgr.gameInfo.changeLockInning--;
                }
                else
                {
                    // With fewer than three outs, a new batter comes through BatterAdmission; the
                    // same batter goes straight back to PitchAndSteal.
                    if (gameInfo.IsNextBatter())
                        gameMgr.SetGameState(StateType.BatterAdmission);
                    else
                        gameMgr.SetGameState(StateType.PitchAndSteal);
                }
            }
        }

        protected virtual void OnExitTurnEnd()
        {
            // Only a return to PitchAndSteal resets the interface here; BatterAdmission resets it
            // on entry.
            if (gameMgr.GetNextGameState() == StateType.PitchAndSteal)
                gameInterface.OnReset();

            // The turn result is cleared only on exit, after OnUpdateTurnEnd has used hitResult
            // and isIBB for stamina and the next state.
            gameInfo.ResetResult();

            if(gameMgr.gameRecorder != null)
                gameMgr.gameRecorder.ChangeScore();

            // The turn end is reported to GameKeeper and every running effect is stopped before
            // the next state begins.
            GameKeeper.OnSend_INGAME_TURNEND();
            gameMgr.effectMgr.StopEffect();
        }

        // 15. Control
        protected virtual void OnEnterControl()
        {
        }

        protected virtual void OnUpdateControl()
        {
            // While the turn cannot end, the timer is held at zero, so controlEndTime counts from
            // the moment play settles. Example: play settles 5.3 s into Control, and the state
            // leaves about 2 s later, at roughly 7.3 s.
            if (!IsEnabledTurnEnd())
            {
                timer.Time = 0f;
                return;
            }

            // After the 2 s hold, Score follows when a runner scored, otherwise TurnEnd.
            if (controlEndTime < timer.Time)
            {
                if (0 < runnerMgr.GetScoreRunner())
                    gameMgr.SetGameState(StateType.Score);
                else
                    gameMgr.SetGameState(StateType.TurnEnd);
            }
        }

        protected bool IsEnabledTurnEnd()
        {
            // Once per steal, after the current camera has run for more than 2 s, it switches to
            // the second tracing camera on the ball. The target is dropped when the ball is caught
            // or absent, leaving the camera where it was placed.
            if (gameInfo.isSteal && enableStealCam && 2f < gameCamera.curCamTime)
            {
                enableStealCam = false;

                gameCamera.ActiveCamera(CameraType.TraceCamera_02);
                gameCamera.SetTarget(ballMgr.ballObject, false);
                gameCamera.SetTargetPos();

                if (ballMgr.ballType == BallType.CatchBall || ballMgr.ballType == BallType.None)
                    gameCamera.SetTarget(null, false);
            }

            // A home run never lets Control end through this check, so Control does not reach
            // Score or TurnEnd by itself on a home run.
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                return false;
            }
            if (gameInfo.hitResult == HitResult.GroundDouble)
            {
                // A ground-rule double waits only for the ball's impact, not for the players.
                return ballMgr.ballPhysics.IsImpacted();
            }

            if (!playerMgr.IsEnableTurnEnd())
            {
                return false;
            }

            return true;
        }

        protected virtual void OnExitControl()
        {

        }

        // 16. HomeRun
        protected virtual void OnEnterHomeRun()
        {
            // Three or more runners on base turn the home run into a grand slam. Example: runners
            // on all three bases gives Grandslam.
            if (runnerMgr.runnerCount >= 3)
                gameInfo.turnResult = TurnResult.Grandslam;
            else
                gameInfo.turnResult = TurnResult.Homerun;

            gameInterface.OnTurnResult(gameInfo.turnResult, attackTeam.curBatter);

            // The home-run effect plays only when the home team bats; the crowd cheer below picks
            // its side the same way.
            if (gameMgr.homeTeam == attackTeam)
                gameMgr.PlayHomerunEffect();

            gameSound.PlaySound(GameSoundUtil.GetCallHomeRun());

            if (gameMgr.attackTeam == gameMgr.homeTeam)
                gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Home);
            else
                gameSound.PlaySound(EffectSoundType.CrowdCheerHomerun_Away);

            // The runner manager handles the home run after the announcement and sounds.
            runnerMgr.OnHomerun();

            // Outside AI-only games, the defense moves to the home-run formation from the
            // constants table.
            if (!gameMgr.isAIGame)
                defenseAIMgr.SetFormation((int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.HomeRun_Formation_ID), true);

            // Pitcher and catcher are both sent the Wait trigger. Each must be present in the
            // defense AI manager here, as no null check is made.
            DefenseAI pitcher = defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_P);
            pitcher.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());

            DefenseAI catcher = defenseAIMgr.GetDefensePlayer(E_PLAYER_POSITION.ePP_C);
            catcher.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
        }

        protected virtual void OnUpdateHomeRun()
        {
            // The home-run presentation holds 6.5 s before scoring.
            if (timer.Active && homerunTime < timer.Time)
            {
                timer.Active = false;
                gameMgr.SetGameState(StateType.Score);
            }
        }

        protected virtual void OnExitHomeRun()
        {

        }

        // 17. Score
        protected virtual void OnEnterScore()
        {
            // Runs are added to the score only in local or tutorial games. Runs batted in are
            // credited unless two or more runners were out. Example: two runs with one runner out
            // gives two RBIs.
            if (gameMgr.isLocalGame || gameMgr.isTutorial)
            {
                int score = runnerMgr.GetScoreRunner();
                gameInfo.AddScore(score);

                if (playerMgr.GetOutRunnerCount() < 2)
                    GameRecorder.OnRunsBattedIn(attackTeam.curBatter, score);
            }

            // Outside the tutorial, a run that makes a batter walk-off, other than a home run,
            // goes to WalkOff. Otherwise the score sound plays, with gain or loss commentary from
            // the player's side, except after a home run or a ground-rule double.
            if (!gameMgr.isTutorial &&
                    gameMgr.IsBatterWalkOff(gameInfo.awayScore, gameInfo.homeScore) &&
                        gameInfo.hitResult != HitResult.Homerun)
            {
                gameMgr.SetGameState(StateType.WalkOff);
            }
            else
            {
                gameSound.PlaySound(EffectSoundType.Score);

                if (gameInfo.hitResult != HitResult.Homerun && gameInfo.hitResult != HitResult.GroundDouble)
                {
                    if (defenseTeam.isMyTeam == false)
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.GainPoint);
                    else
                        gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.LostPoint);
                }
            }
        }

        protected virtual void OnUpdateScore()
        {
            // The score presentation holds 2 s, then the turn is closed through TurnEnd.
            if (timer.Active && scoreTime < timer.Time)
            {
                timer.Active = false;
                gameMgr.SetGameState(StateType.TurnEnd);
            }
        }

        protected virtual void OnExitScore()
        {

        }

        // 18. ChangeInning
        protected virtual void OnEnterChangeInning()
        {
            // Starts the inning music, the change direction and its commentary, and lets the
            // runner manager handle the change.
            GameSound.PlayBGMSound(BGMSoundType.InGameInning, true, 0f, 0f);

            directionPlayTime = 0f;
            gameMgr.PlayDirection(IngameDirectionType.ChangeInning, out directionTime);
            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.InningChange);
            gameMgr.playerMgr.runnerMgr.ChangeInning();

            playerMgr.ActiveSetItemEffect(true, false, false);
        }

        protected virtual void OnUpdateChangeInning()
        {
            // The change of sides holds 4 s before ChangeInningEnd.
            if (timer.Active && changeInningTime < timer.Time)
            {
                timer.Active = false;
                gameMgr.SetGameState(StateType.ChangeInningEnd);
            }
        }

        protected virtual void OnExitChangeInning()
        {
            GameSound.StopBGMSound(BGMSoundType.InGameInning, 1f);

            // gameInfo switches the inning first, so gameMgr.ChangeInning receives the new inning
            // type.
            gameInfo.ChangeInning();

            gameMgr.ChangeInning(gameInfo.inningType);

            ballMgr.Reset();

            // Both teams' players and all runners are cleared, then the pitcher and fielders are
            // rebuilt from the teams as they stand after the change. The batter is created later,
            // in BatterAdmission.
            attackTeam.ClearPlayer();
            defenseTeam.ClearPlayer();
            playerMgr.ClearRunner();

            playerMgr.CreatePitcher();
            playerMgr.CreateDefender();
            defenseAIMgr.SetDefensePlayer();

            runnerMgr.DeActiveAllRunner();
        }

        // 19. ChangeInningEnd
        protected virtual void OnEnterChangeInningEnd()
        {
            // Reports the inning change to GameKeeper on entry.
            GameKeeper.OnSend_INGAME_INNING_CHANGE();
        }

        protected virtual void OnUpdateChangeInningEnd()
        {
            // Waits while GameKeeper holds the inning change, then moves to BatterAdmission once,
            // guarded by the timer flag.
            if (GameKeeper.IsPauseInningChange())
                return;

            if (!timer.Active)
                return;

            timer.Active = false;

            gameMgr.SetGameState(StateType.BatterAdmission);
        }

        protected virtual void OnExitChangeInningEnd()
        {
            // 체인지 연출은 상대가 스킵할 수도 있기 떄문에 결과 세팅은 여기서
            if(!gameMgr.isNetworkGame)
                gameMgr.RecoveryPitcherStamina();

            // Resets the pitcher record kept per inning.
            GameRecorder.InningPitcherRecord().Reset();
        }

        // 20. ChangePlayer
        protected virtual void OnEnterChangePlayer()
        {
            // The ball is reset and every player rebuilt before a single substitution direction is
            // picked. Whichever entry runs first sets didChange, and later entries skip the
            // direction.
            GameSound.PlayBGMSound(BGMSoundType.InGamePlayerChange, true, 0f, 0f);

            ballMgr.Reset();

            gameSound.StopCheer(1f);

            attackTeam.curBatter.SetActive(false);
            defenseTeam.ClearPlayer();

            playerMgr.CreatePitcher();
            playerMgr.CreateBatter();
            playerMgr.CreateDefender();
            defenseAIMgr.SetDefensePlayer();

            gameInterface.OnReset();

            directionPlayTime = 0f;

            if (!gameMgr.isAIGame)
            {
                bool didChange = false;

                // Defense changes take precedence when the defense belongs to the player or the
                // attack has none; otherwise attack changes are shown. AI-only games show none.
                if (0 < defenseTeam.changeList.Count && (defenseTeam.isMyTeam || attackTeam.changeList.Count == 0))
                {
                    foreach (ChangeViewData iter in defenseTeam.changeList)
                    {
                        if (didChange)
                            continue;

                        Player inPlayer = iter.inPlayer;

                        defenseTeam.changePlayerRole = inPlayer.playerRole;

                        // A pitcher change plays a hand-specific direction with commentary, a
                        // catcher change its own direction, and any other fielder the generic
                        // direction for his position.
                        if (inPlayer.playerRole == E_PLAYER_POSITION.ePP_P)
                        {
                            if (inPlayer.isLeftHand)
                                gameMgr.PlayDirection(IngameDirectionType.ChangePitcher_L, out directionTime);
                            else
                                gameMgr.PlayDirection(IngameDirectionType.ChangePitcher_R, out directionTime);

                            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.PitcherChange, inPlayer.playerBase.playerNO);
                            didChange = true;
                        }
                        else if (inPlayer.playerRole == E_PLAYER_POSITION.ePP_C)
                        {
                            gameMgr.PlayDirection(IngameDirectionType.ChangeCatcher, out directionTime);
                            didChange = true;
                        }
                        else
                        {
                            gameMgr.PlayDirection(IngameDirectionType.ChangeDefender, out directionTime, false, inPlayer.playerRole);
                            didChange = true;
                        }
                    }
                }
                else if (0 < attackTeam.changeList.Count)
                {
                    foreach (ChangeViewData iter in attackTeam.changeList)
                    {
                        // Every attack substitution is recorded as a change out and a change in,
                        // including those after the first, because recording comes before the
                        // skip. The defense loop records nothing.
                        GameRecorder.OnSituation(GameSituationType.CHANGE_OUT, iter.outPlayer);
                        GameRecorder.OnSituation(GameSituationType.CHANGE_IN, iter.inPlayer);

                        if (didChange)
                            continue;

                        Player inPlayer = iter.inPlayer;
                        attackTeam.changePlayerRole = inPlayer.playerRole;

                        if (inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER)
                        {
                            if (inPlayer.isLeftHand)
                                gameMgr.PlayDirection(IngameDirectionType.ChangeBatter_L, out directionTime);
                            else
                                gameMgr.PlayDirection(IngameDirectionType.ChangeBatter_R, out directionTime);

                            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.BatterChange, inPlayer.playerBase.playerNO);

                            // A pinch hitter also resets and readjusts the defense formation, as a
                            // new batter does in BatterAdmission.
                            defenseTeam.defenseForm.Reset();
                            gameMgr.AdjustDefenseFormation();

                            didChange = true;
                        }
                        else
                        {
                            gameMgr.PlayDirection(IngameDirectionType.ChangeRunner, out directionTime, false, inPlayer.playerRole);
                            didChange = true;
                        }
                    }
                }
            }

            // The plate appearance is recorded again after the substitutions, against the current
            // batter and pitcher.
            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);
        }

        protected virtual void OnUpdateChangePlayer()
        {
            // The change holds a flat 4 s whatever the direction length, with no timer.Active
            // check. It returns to PlayerStatusView, skipping BatterAdmission.
            if (changePlayerTime < timer.Time)
                gameMgr.SetGameState(StateType.PlayerStatusView);
        }

        protected virtual void OnExitChangePlayer()
        {
            GameSound.StopBGMSound(BGMSoundType.InGamePlayerChange, 0f);

            // Both change lists and roles are cleared on exit, so the next ChangePlayer starts
            // with nothing pending.
            attackTeam.changeList.Clear();
            defenseTeam.changeList.Clear();

            defenseTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
            attackTeam.changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
        }

        // 21. Pause
        protected virtual void OnEnterPause()
        {
            // Pausing refreshes the player status shown by the interface.
            gameInterface.RefreshPlayerStatus();
        }

        protected virtual void OnUpdatePause()
        {

        }

        protected virtual void OnExitPause()
        {

        }

        // 22. GameEnd
        protected virtual void OnEnterGameEnd()
        {
            // The recorder closes the game before the result gathers from gameMgr and before the
            // end is reported to GameKeeper.
            GameRecorder.OnGameEnd();
            gameResult.GatherBy(gameMgr);

            GameKeeper.OnSend_INGAME_GAMEEND();

            int myScore = 0;
            int opponentScore = 0;
            if (gameMgr.homeTeam.isMyTeam)
            {
                myScore = gameInfo.homeScore;
                opponentScore = gameInfo.awayScore;
            }
            else
            {
                myScore = gameInfo.awayScore;
                opponentScore = gameInfo.homeScore;
            }


            // Only a strictly higher score plays the win music. Example: a 3-3 draw plays
            // InGameLose.
            if (myScore > opponentScore)
            {
                GameSound.PlayBGMSound(BGMSoundType.InGameWin, true, 0f, 0f);
            }
            else
            {
                GameSound.PlayBGMSound(BGMSoundType.InGameLose, true, 0f, 0f);
            }

            directionPlayTime = 0f;
            gameMgr.PlayDirection(IngameDirectionType.GameEnd, out directionTime);
            gameMgr.commentaryMgr.PlayCommentary(CommentatorSoundType.Closing);
        }

        protected virtual void OnUpdateGameEnd()
        {
            // After 3 s the game exits; the timer is not stopped, since GameExit has no update
            // step here.
            if (timer.Active && gameEndTime < timer.Time)
            {
                gameMgr.SetGameState(StateType.GameExit);
            }
        }

        protected virtual void OnExitGameEnd()
        {

        }

        // 23. GameExit
        protected virtual void OnEnterGameExit()
        {
            // Hands the end of the game to the interface with the game mode and this module's
            // type.
            gameInterface.OnGameEnd(Instance.gameMode, GetModuleType());
        }

        protected virtual void OnUpdateGameExit()
        {

        }

        protected virtual void OnExitGameExit()
        {

        }

        // 25. WalkOFf
        protected virtual void OnEnterWalkOff()
        {
            Debug.Log("[INGAME] 끝내기 상황!!!!!!!!!! 뿌잉 ~~~~~~ ");

            // Checks in order: a walk-off win or draw for the defense, then an attacking walk-off.
            // A walk, hit-by-pitch or steal passes false as the first argument; any other
            // attacking walk-off, such as a batted ball, passes true.
            if (gameMgr.IsWalkOff_Win())
            {
                gameMgr.playerMgr.OnWalkOff_DEF_WIN();
            }
            else if (gameMgr.IsWalkOff_Draw())
            {
                gameMgr.playerMgr.OnWalkOff_DEF_DRAW();
            }
            else if (gameInfo.hitResult == HitResult.Balls || gameInfo.hitResult == HitResult.HitByPitch || gameInfo.isSteal)
            {
                gameMgr.playerMgr.OnWalkOff_ATK(false, false);
            }
            else
            {
                gameMgr.playerMgr.OnWalkOff_ATK(true, false);
            }
        }

        protected virtual void OnUpdateWalkOff()
        {
            // After walkoffTime, not walkoffHRTime, a win or draw ends the game with the second
            // argument set to true. Otherwise the turn is closed through TurnEnd, where the
            // records are written and IsGameEnd is checked.
            if (timer.Active && timer.Time > walkoffTime)
            {
                timer.Active = false;

                if (gameMgr.IsWalkOff_Win() || gameMgr.IsWalkOff_Draw())
                    gameMgr.SetGameState(StateType.GameEnd, true);
                else
                    gameMgr.SetGameState(StateType.TurnEnd);
            }
        }

        protected virtual void OnExitWalkOff()
        {

        }

        /// <summary>
        /// Looks up the current batter's parts data. When it is flagged as a routine, the routine
        /// direction plays and PlayDirection's result is returned, with directionTime set.
        /// Otherwise it returns false and directionTime is left untouched.
        /// </summary>
        private bool IsPlayerRoutine(IngameDirectionType dirType)
        {
            PlayerPartsData routineData = PlayerPartsTBL.GetData(attackTeam.curBatter.playerBase.playerData.partsID);
            if (routineData != null && routineData.isRoutine)
                return gameMgr.PlayDirection(dirType, out directionTime, routineData.routineID);

            return false;
        }

    }
}
