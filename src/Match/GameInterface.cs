/*
 * Connects UI input and UI screens to the match simulation. UI code calls the On... methods, which
 * update the shared GameInfo, drive the GameManager state machine, and either send the action
 * through the match protocol in network games or apply it locally. Every game object is reached
 * through properties that resolve Instance.gameMgr on each read, so the class keeps little state
 * of its own. Notifications flow the other way through the nested UIDelegaters table: screens
 * register handlers under string keys, and the notifier methods near the end invoke them by key
 * with an object array. Initialize empties that table, so handlers must be registered after it
 * runs.
 */
using UnityEngine;

namespace Match
{
    public class GameInterface
    {
        /// <summary>
        /// Signature every UI handler must match. All arguments arrive boxed in one object array,
        /// so a handler must know, per key, the order and types its caller passes. For example,
        /// OnGameEnd sends a GameMode followed by a PlayModuleType.
        /// </summary>
        public delegate void dgOnInterface(object[] args);

        /// <summary>
        /// The handler table is created here, so AddDelegate and the other wrappers never find it
        /// null, even before Initialize is called.
        /// </summary>
        public GameInterface()
        {
            uiDelegaters = new UIDelegaters();
        }

        //================================================================
        //Properties.
        //================================================================

        //--------------------------------------------------------------------------------
        // Delegates.
        //--------------------------------------------------------------------------------
        private UIDelegaters uiDelegaters { get; set; }
        #region 유니티 로직
        //--------------------------------------------------------------------------------
        // Game Infos.
        //--------------------------------------------------------------------------------
        private GameManager gameMgr { get { return Instance.gameMgr; } }
        /// <summary>
        /// Like every accessor below, this one resolves through Instance.gameMgr on each read and
        /// caches nothing. If the manager swaps its GameInfo, managers or teams, these properties
        /// return the current objects.
        /// </summary>
        private GameInfo gameInfo { get { return gameMgr.gameInfo; } }

        private MatchProtocol matchProtocol { get { return Instance.matchProtocol; } }
        private BallManager ballMgr { get { return gameMgr.ballMgr; } }
        private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        private DefenseAIManager defenseAIMgr { get { return gameMgr.defenseAIMgr; } }
        private Team defenseTeam { get { return gameMgr.defenseTeam; } }
        /// <summary>
        /// Both teams are read from the manager at call time, so they follow whichever team the
        /// manager currently reports in the attack and defense roles.
        /// </summary>
        private Team attackTeam { get { return gameMgr.attackTeam; } }
        #endregion
        private float lastSkipTime { get; set; }
        #region 유니티 로직
        /// <summary>
        /// Only paneltyType 2 counts as a penalty; any other byte, including the default 0, leaves
        /// this false. While it is true, the non-local branches of OnManualMode and
        /// OnSimulataionMode do nothing.
        /// </summary>
        public bool isPanelty { get { return paneltyType == 2 ? true : false; } }
        public byte paneltyType { get; set; }
        #endregion
        //================================================================
        //Functions.
        //================================================================
        public void Initialize()
        {
            // Drops every registered handler. Screens that registered earlier must register again,
            // or ExeDelegate will silently skip their keys.
            uiDelegaters.Clear();
        }

        public void AddDelegate(string key, dgOnInterface onInterface)
        {
            // Registers the handler only when the key is new. A second Add with the same key is
            // ignored and the first handler stays, so use AttachDelegate to extend an existing
            // key.
            uiDelegaters.Add(key, onInterface);
        }

        public void AttachDelegate(string key, dgOnInterface onInterface)
        {
            // Adds the handler to the key's chain and creates the key if needed. Attaching a
            // handler that is already in the chain once does not give it a second copy.
            uiDelegaters.Attach(key, onInterface);
        }

        public void DelDelegate(string key)
        {
            // Removes the whole chain for the key, not a single handler. Unknown keys are ignored.
            uiDelegaters.Remove(key);
        }

        public void ExeDelegate(string key, params object[] args)
        {
            // Invokes the key's handlers with args as the array. A key with no handler is a silent
            // no-op, so a misspelled key fails without any error.
            uiDelegaters.Execute(key, args);
        }
        #region 유니티 로직
        /// <summary>
        /// Moves past the current presentation state when the player skips. nextState starts at
        /// StateType.Max as a "no change" marker and is applied at the end only if a branch
        /// replaced it. The method returns false only in PlayerStatusView while the pointer is over
        /// UI, so callers can tell the tap belonged to a widget. Every other path returns true,
        /// even when nothing changes.
        /// </summary>
        public bool OnSkip()
        {
            StateType curState = gameMgr.GetGameState();
            StateType nextState = StateType.Max;

            // In network play, states the server must agree on send a match status message instead
            // of setting nextState. Each handled case also raises OnGameMessage for the UI.
            if (gameMgr.curModuleType == PlayModuleType.Network ||
                gameMgr.curModuleType == PlayModuleType.NetworkView)
            {
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        OnGameMessage();
                        break;

                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        OnGameMessage();
                        break;

                    case StateType.DefenseLineupInfo:
                        // The intro end is reported to the server, and no local state change
                        // happens here.
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                        OnGameMessage();
                        break;

                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        OnGameMessage();
                        break;

                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        OnGameMessage();
                        break;

                    case StateType.PlayerStatusView:
                        // A tap over a UI element is not a skip. Returning false before the status
                        // message leaves both the server and the local state untouched.
                        if (UIUtil.IsOverUI())
                            return false;

                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                        OnGameMessage();
                        break;

                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        OnGameMessage();
                        break;

                    case StateType.ChangePlayer:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                        OnGameMessage();
                        break;

                    case StateType.HomeRun:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                        OnGameMessage();
                        break;

                    // These states do nothing on skip in network play; nextState stays at Max.
                    case StateType.Score:
                    case StateType.ChangeInningEnd:
                        //do nothing
                        break;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.TurnVersus)
            {
                switch (curState)
                {
                    case StateType.MatchInfo:
                        // A continued turn-based game skips the lineup screens, so MatchInfo jumps
                        // straight to PlayerStatusView instead of AttackLineupInfo.
                        if (Instance.dataMgr.isContinuGame)
                            nextState = StateType.PlayerStatusView;
                        else
                            nextState = StateType.AttackLineupInfo;
                        break;

                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;

                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;

                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        break;

                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        break;

                    case StateType.PlayerStatusView:
                        if (UIUtil.IsOverUI())
                            return false;
                        nextState = StateType.PitchAndSteal;
                        break;

                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        break;

                    case StateType.ChangePlayer:
                        nextState = StateType.PlayerStatusView;
                        break;

                    case StateType.HomeRun:
                        nextState = StateType.Score;
                        break;

                    // Unlisted states return true at once and leave the state unchanged.
                    default:
                        return true;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.Single ||
                     gameMgr.curModuleType == PlayModuleType.SingleView ||
                     gameMgr.curModuleType == PlayModuleType.ClubOccupy ||
                     gameMgr.curModuleType == PlayModuleType.ClubOccupyView ||
                     gameMgr.curModuleType == PlayModuleType.Tutorial)
            {
                // Offline manual, view, club and tutorial modes all walk one fixed chain:
                // MatchInfo, AttackLineupInfo, DefenseLineupInfo, PitcherAdmission,
                // BatterAdmission, PlayerStatusView, then PitchAndSteal. ChangePlayer returns to
                // PlayerStatusView, and HomeRun goes to Score.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;

                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;

                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;

                    case StateType.PitcherAdmission:
                        nextState = StateType.BatterAdmission;
                        break;

                    case StateType.BatterAdmission:
                        nextState = StateType.PlayerStatusView;
                        break;

                    case StateType.PlayerStatusView:
                        if (UIUtil.IsOverUI())
                            return false;
                        nextState = StateType.PitchAndSteal;
                        break;

                    case StateType.ChangeInning:
                        nextState = StateType.ChangeInningEnd;
                        break;

                    case StateType.ChangePlayer:
                        nextState = StateType.PlayerStatusView;
                        break;

                    case StateType.HomeRun:
                        nextState = StateType.Score;
                        break;

                    default:
                        return true;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.SingleAI ||
                     gameMgr.curModuleType == PlayModuleType.ClubOccupyAI)
            {
                // Simulation modes can skip only the three intro screens. Any other state keeps
                // nextState at Max and returns true.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;

                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;

                    case StateType.DefenseLineupInfo:
                        nextState = StateType.PitcherAdmission;
                        break;
                }
            }
            else if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
            {
                // Network simulation skips the first two intro screens locally. Like the manual
                // network mode, it reports the end of DefenseLineupInfo to the server instead of
                // moving on itself.
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.AttackLineupInfo;
                        break;

                    case StateType.AttackLineupInfo:
                        nextState = StateType.DefenseLineupInfo;
                        break;

                    case StateType.DefenseLineupInfo:
                        matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                        OnGameMessage();
                        break;
                }
            }
            else if (gameMgr.isHomerunDerby)
            {
                switch (curState)
                {
                    case StateType.MatchInfo:
                        nextState = StateType.PitchAndSteal;
                        break;

                    default:
                        return true;
                }
            }
            else if (gameMgr.isHomerunMode)
            {
                // Home run mode reacts only in GameEnd, where the skip becomes an exit.
                switch (curState)
                {
                    case StateType.GameEnd:
                        nextState = StateType.GameExit;
                        break;

                    default:
                        break;
                }
            }

            // Example: in the Single module, BatterAdmission sets nextState to PlayerStatusView,
            // and it is applied here. In the Network module, HomeRun leaves nextState at Max, so
            // only the server message sent above takes effect.
            if (nextState != StateType.Max)
                gameMgr.SetGameState(nextState);
            return true;
        }

        public void OnMatchRestart()
        {
            // The state moves to BatterAdmission only when the manager reports that the restart
            // succeeded; otherwise nothing changes.
            if (gameMgr.RestartMatch())
                gameMgr.SetGameState(StateType.BatterAdmission, true);
        }

        /// <summary>
        /// Returns the field to its pre-pitch layout. AI defense, runners and ball are reset first,
        /// then players and judges. AdjustDefenseFormation runs after ResetPosition, so the
        /// formation is applied on top of the reset positions rather than being overwritten by
        /// them.
        /// </summary>
        public void OnReset()
        {
            defenseAIMgr.Reset();
            playerMgr.runnerMgr.Reset(false);
            ballMgr.Reset();

            Player player = null;
            // Walks 13 consecutive E_PLAYER_POSITION values starting at ePP_P. This relies on
            // those positions being contiguous in the enum. Positions with no player return null
            // and are skipped.
            for (int i = 0; i < 13; ++i)
            {
                player = playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_P + i));
                if (player != null)
                {
                    player.Reset();
                    playerMgr.ResetPosition(player);
                }
            }

            gameMgr.AdjustDefenseFormation();
            // Same pattern for the 4 judge positions that start at ePP_JUDGE_H; missing judges are
            // skipped.
            for (int i = 0; i < 4; ++i)
            {
                Judge judge = playerMgr.GetJudge((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_JUDGE_H + i));
                if (judge != null)
                {
                    judge.Reset();
                }
            }
        }

        /// <summary>
        /// Recalculates status for every batter and pitcher on both teams, skipping null array
        /// slots. OnSimulataionMode calls this before switching a local game to an AI module.
        /// </summary>
        public void RefreshPlayerStatus()
        {
            Player player = null;
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; ++i)
            {
                player = gameMgr.attackTeam.batters[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; ++i)
            {
                player = gameMgr.attackTeam.pitchers[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; ++i)
            {
                player = gameMgr.defenseTeam.batters[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; ++i)
            {
                player = gameMgr.defenseTeam.pitchers[i];
                if (player != null)
                {
                    player.playerStatus.RefreshStatus();
                }
            }
        }

        /// <summary>
        /// Uses the same four-array traversal as RefreshPlayerStatus but refreshes each player's
        /// accumulated record through its recorder.
        /// </summary>
        public void RefreshPlayerRecord()
        {
            Player player = null;
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; ++i)
            {
                player = gameMgr.attackTeam.batters[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; ++i)
            {
                player = gameMgr.attackTeam.pitchers[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; ++i)
            {
                player = gameMgr.defenseTeam.batters[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; ++i)
            {
                player = gameMgr.defenseTeam.pitchers[i];
                if (player != null)
                {
                    player.recorder.RefreshTotalReocrd();
                }
            }
        }

        /// <summary>
        /// Stores the new formation on the defending team and lays it out at once. Network games
        /// then notify the other side, while local games only refresh the UI through the
        /// OnRefreshFormShift handler.
        /// </summary>
        public void OnSwitchDefenseFormation(int formId)
        {
            defenseTeam.defenseForm.formationId = formId;
            gameMgr.AdjustDefenseFormation();

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
            }
            else
            {
                OnRefreshFormShift();
            }
        }

        /// <summary>
        /// Sets the stop flag first, then handles sound and time scale. Sound is paused only when
        /// both bPause and bSoundStop are true. Every other combination takes the else branch,
        /// which sets Time.timeScale to GameGlobal.timeScale and unpauses the sound. Example:
        /// OnTime(true, false) marks the game stopped but restores the time scale and leaves the
        /// sound playing.
        /// </summary>
        public void OnTime(bool bPause, bool bSoundStop = true)
        {
            gameMgr.gameInfo.isGameStop = bPause;
            if (bPause && bSoundStop)
            {
                gameMgr.gameSound.Pause();
            }
            else
            {
                Time.timeScale = GameGlobal.timeScale;
                gameMgr.gameSound.UnPause();
            }
        }
        #endregion

        /// <summary>
        /// Starts a substitution by marking the pause as this side's through isMyPause. Network
        /// games also send a pause message and play the call-time sound. Every game then enters the
        /// Pause state.
        /// </summary>
        public void OnChangePlayer()
        {
            gameMgr.gameInfo.isMyPause = true;
            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(true, true);
                gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);

            }
            gameMgr.SetGameState(StateType.Pause);
        }

        /// <summary>
        /// Ends the substitution. Network games send the change list, flagged with whether the away
        /// team is ours. Other non-local games close the waiting UI and apply the change directly.
        /// Local games only clear isMyPause here.
        /// </summary>
        public void OnChangePlayerComplete(System.Collections.Generic.List<ChangeData> datas)
        {
            gameMgr.gameInfo.isMyPause = false;

            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(gameMgr.awayTeam.isMyTeam, datas);
            }
            else if (gameMgr.isLocalGame == false)
            {
                WaitingUI.Active(false, true);

                FieldType type = gameMgr.awayTeam.isMyTeam ? FieldType.Away : FieldType.Home;
                // Runner IDs are indexed 0 to 2 for first, second and third base. Empty bases keep
                // the default 0, and so do all three when IsEmptyRunner is true.
                int[] runnerIDs = new int[3];
                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Player player = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        player = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                        if (player != null)
                            runnerIDs[i] = player.playerID;
                    }
                }

                gameMgr.ChangePlayer(type, datas, runnerIDs);
            }
        }

        /// <summary>
        /// Cancels a substitution. Network games send an unpause and change no state here, while
        /// local games resume at PitchAndSteal directly.
        /// </summary>
        public void OnChangePlayerCancel()
        {
            gameMgr.gameInfo.isMyPause = false;
            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
            }
            else
            {
                gameMgr.SetGameState(StateType.PitchAndSteal);
            }
        }

        #region 유니티 로직
        /// <summary>
        /// Network only: sends the pause message with its second flag false, unlike
        /// OnChangePlayer's true, true. It neither sets isMyPause nor changes the state.
        /// </summary>
        public void OnChangePlayerMeToo()
        {
            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_MATCH_PAUSE(true, false);
            }
        }

        /// <summary>
        /// The option UI is notified first. If options change during PitchAndSteal, the pitch type
        /// and the AI pitch indicator position are recomputed immediately.
        /// </summary>
        public void OnAdjustOption()
        {
            OnAdjustOptionUI();
            if (gameMgr.GetGameState() == StateType.PitchAndSteal)
            {
                gameMgr.OnSelectPitchType();
                gameMgr.CalcAIPitchIndicatorPos();
            }
        }
        #endregion

        #region 유니티 로직
        /// <summary>
        /// Switches to watch-only presentation. Local games choose the club or single view module
        /// and pass whether the state is PitchAndSteal. Spectators go to WatchAction and other
        /// network games to NetworkView, both with false.
        /// </summary>
        public void OnViewMode(bool setPlayStyle = false)
        {
            if (setPlayStyle)
                gameMgr.gameInfo.SetPlayStyle_All();

            if (gameMgr.isLocalGame)
            {
                if (gameMgr.isClubOccupy)
                    gameMgr.ChangeModule(PlayModuleType.ClubOccupyView, gameMgr.GetGameState() == StateType.PitchAndSteal);
                else
                    gameMgr.ChangeModule(PlayModuleType.SingleView, gameMgr.GetGameState() == StateType.PitchAndSteal);
            }
            else if (gameMgr.isWatch)
            {
                gameMgr.ChangeModule(PlayModuleType.WatchAction, false);
            }
            else
            {
                gameMgr.ChangeModule(PlayModuleType.NetworkView, false);
            }
        }

        /// <summary>
        /// Returns to manual control. In non-local games an active penalty blocks the switch
        /// entirely, so the current module stays in place.
        /// </summary>
        public void OnManualMode(bool setPlayStyle = false)
        {
            if (setPlayStyle)
                gameMgr.gameInfo.SetPlayStyle_All();

            if (gameMgr.isLocalGame)
            {
                if (gameMgr.isClubOccupy)
                    gameMgr.ChangeModule(PlayModuleType.ClubOccupy, false);
                else
                    gameMgr.ChangeModule(PlayModuleType.Single, false);
            }
            else
            {
                if(!gameMgr.gameInterface.isPanelty)
                {
                    if (gameMgr.isWatch)
                        gameMgr.ChangeModule(PlayModuleType.WatchAction, false);
                    else
                        gameMgr.ChangeModule(PlayModuleType.Network, false);
                }
            }
        }

        /// <summary>
        /// The UI is notified before any module change. Local games refresh player status first,
        /// then pick the club or single AI module, passing whether the switch happens during
        /// PitchAndSteal.
        /// </summary>
        public void OnSimulataionMode(bool setPlayStyle = false)
        {
            if (setPlayStyle)
                gameMgr.gameInfo.SetPlayStyle_All();

            OnChangeSimulation();
            if (gameMgr.isLocalGame)
            {
                RefreshPlayerStatus();
                if (gameMgr.isClubOccupy)
                    gameMgr.ChangeModule(PlayModuleType.ClubOccupyAI, gameMgr.GetGameState() == StateType.PitchAndSteal);
                else
                    gameMgr.ChangeModule(PlayModuleType.SingleAI, gameMgr.GetGameState() == StateType.PitchAndSteal);
            }
            else
            {
                // Network simulation switches to the NetworkAI module, and only when no penalty is
                // active.
                if (!gameMgr.gameInterface.isPanelty)
                    gameMgr.ChangeModule(PlayModuleType.NetworkAI, false);
            }
        }

        /// <summary>
        /// Sets the pending next module back to the current one, so any queued switch resolves to
        /// the module the game is already in.
        /// </summary>
        public void OnCancleModuleChange()
        {
            gameMgr.gameModule.SetNextModule(gameMgr.curModuleType);
        }

        /// <summary>
        /// Cycles the simulation speed between 0 and 1: 0 becomes 1, and 1 becomes 2, which wraps
        /// to 0. A stored value above 1, such as 5, goes to 6 and then ends at 0. The new value is
        /// saved as a setting.
        /// </summary>
        public void OnSimulationSpeed()
        {
            gameInfo.simulaionSpeed++;
            if (gameInfo.simulaionSpeed > 1)
                gameInfo.simulaionSpeed = 0;

            GameSetting.UpdateSetting(SettingType.SimulGameSpeed, gameInfo.simulaionSpeed);
        }

        /// <summary>
        /// View games cycle the spectator camera. Otherwise the camera cycles on the batter's side,
        /// using the current batter's handedness, when our team bats, or on the pitcher's side when
        /// we field. The strike zone UI is then resized for the new camera.
        /// </summary>
        public void OnViewCamChange()
        {
            if (gameMgr.isViewGame)
            {
                gameMgr.gameCamera.NextViewCamera();
            }
            else
            {
                if (gameMgr.attackTeam.isMyTeam)
                    gameMgr.gameCamera.NextBatterCamera(gameMgr.attackTeam.curBatter.isLeftHand);
                else
                    gameMgr.gameCamera.NextPitcherCamera();

                OnResizeStrikeZone();
            }
        }

        /// <summary>
        /// Emoticons always go through the match protocol, whatever the game type.
        /// </summary>
        public void OnSendEmoticon(int ID, bool isAttackTeam)
        {
            matchProtocol.OnSend_N_MATCH_EMOTICON(ID, isAttackTeam);
        }

        /// <summary>
        /// Spends one shield from the home run derby info before the UI effect is shown.
        /// </summary>
        public void OnShield()
        {
            Instance.dataMgr.hrDerby.hrInfo.DecShieldCount();
            OnShieldEffect();
        }

        /// <summary>
        /// The crowd sound starts before the UI handler under the OnBurningStart key runs.
        /// </summary>
        public void OnBurningStart()
        {
            gameMgr.gameSound.PlaySound(EffectSoundType.BurningCrowd);
            OnBurningEffect();
        }

        /// <summary>
        /// Routes a staff skill by game type. Network games send it to the server. Games without a
        /// game keeper reserve it on the team's skill manager at once. Games with one forward it
        /// through GameKeeper. In the local path, a FieldType other than Away or Home does nothing.
        /// </summary>
        public void UseStaffSkill(FieldType fieldType, int staffID, int skillID)
        {
            if (gameMgr.isNetworkGame)
            {
                matchProtocol.OnSend_N_STAFF_OPERATION(fieldType, staffID, skillID);
            }
            else if (gameMgr.gameKeeper == null)
            {
                if (fieldType == FieldType.Away)
                    gameMgr.awayTeam.sSkillMgr.OnReserve(skillID, staffID);
                else if (fieldType == FieldType.Home)
                    gameMgr.homeTeam.sSkillMgr.OnReserve(skillID, staffID);
            }
            else
            {
                GameKeeper.OnSend_INGAME_STAFF_OPERATION(fieldType, staffID, skillID);
            }
        }

        /// <summary>
        /// Reserves a skill that arrived from elsewhere. The ticket ID goes into the OnReserve
        /// argument that UseStaffSkill fills with a staff ID. Any FieldType other than Away is
        /// treated as Home here.
        /// </summary>
        public void OnActionStaffSkill(FieldType fieldType, int skillID, int ticketID)
        {
            StateType state = gameMgr.GetGameState();
            Team team = fieldType == FieldType.Away ? gameMgr.awayTeam : gameMgr.homeTeam;
            team.sSkillMgr.OnReserve(skillID, ticketID);
            OnRefreshStaffSkillUI();
        }

        /// <summary>
        /// Watcher chat always goes through the match protocol.
        /// </summary>
        public void OnSendChat(int id)
        {
            matchProtocol.OnSend_N_WATCHER_CHAT(id);
        }
        #endregion
        /// <summary>
        /// Stores the opposite of the manager's current isAutoTracking as the new auto-tracking
        /// setting.
        /// </summary>
        public void OnAutoContact()
        {
            GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, !gameMgr.isAutoTracking);
        }
        #region 유니티 로직
        /// <summary>
        /// Acts only when our team bats. Against an AI defense, a random pitch is picked for the AI
        /// pitcher before the move to ThrowWait.
        /// </summary>
        public void OnBatterReady()
        {
            if (!attackTeam.isMyTeam)
                return;

            if (defenseTeam.isAI)
            {
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                gameMgr.OnSelectPitchType();
            }

            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        /// <summary>
        /// A bunt is accepted only while the ball type is BallType.None and, unless forced, before
        /// a swing has been registered.
        /// </summary>
        public void OnBunt(bool force = false)
        {
            if (ballMgr.ballType != BallType.None)
                return;

            if (force == false && gameInfo.isSwing == true)
                return;

            //bunt data setting
            gameInfo.errorTunnelChance = UnityEngine.Random.Range(0.0f, 100.0f);
            gameInfo.errorFumbleChance = UnityEngine.Random.Range(0.0f, 100.0f);

            // The fielding error values are rolled per attempt and stored in gameInfo before
            // Pre_Calculate_Defense is called below. The left-right angle is drawn between the two
            // table bounds.
            float left = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MAX);
            float right = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MIN);

            gameInfo.errorLRDegeree = UnityEngine.Random.Range(left, right);
            // Random.Range with int arguments excludes the upper bound, so the height angle is 5
            // to 29 before the byte cast.
            gameInfo.errorLHDegeree = (byte)UnityEngine.Random.Range(5, 30);

            gameInfo.errorPower = (byte)UnityEngine.Random.Range(AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MIN),
                                                                 AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MAX));

            // In player-driven games, the hit ratio is copied from the pitch and the batter's bunt
            // is started. AI games skip both and only pre-calculate the defense. The true argument
            // differs from OnSwing, which passes false.
            if (gameMgr.isAIGame == false)
            {
                gameInfo.hitRatio = ballMgr.pitchRatio;
                playerMgr.OnBunt();
                playerMgr.Pre_Calculate_Defense(true);
            }
            else
            {
                playerMgr.Pre_Calculate_Defense(true);
            }

            // A hit-by-pitch stops here, after the defense pre-calculation but before a swing
            // motion is chosen or sent.
            if (gameInfo.isHitByPitch)
                return;
            gameInfo.swingType = gameMgr.GetHitSwingMotion(true);

            // The swing message goes out before the local gameMgr.OnBunt runs.
            if (gameMgr.isNetworkGame)
                Instance.matchProtocol.OnSend_N_MATCH_SWING();

            gameMgr.OnBunt();
        }

        /// <summary>
        /// After the Balls result that OnBallsThrow sets, pressing bunt clears the bunt-ready flag
        /// instead of entering the stance.
        /// </summary>
        public void OnPressBunt(BuntType buntType)
        {
            if (gameInfo.hitResult == HitResult.Balls)
            {
                gameInfo.isBuntReady = false;
                return;
            }

            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                // The batter's bBunt parameter is written only when it is not already true.
                if (player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()) == false)
                    player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 1);
            }

            gameInfo.isBuntReady = true;
            gameInfo.buntType = buntType;

            if (gameMgr.isNetworkGame)
            {
                // Only a side whose attack team is controlled here or run by AI sends the bunt
                // message.
                if (attackTeam.isControl || attackTeam.isAI)
                    Instance.matchProtocol.OnSend_N_MATCH_BUNT();
            }
        }

        /// <summary>
        /// Leaving the bunt stance is refused once a swing has happened. Otherwise bBunt is
        /// cleared, and network games send the same OnSend_N_MATCH_BUNT message as OnPressBunt.
        /// </summary>
        public void OnReleaseBunt(BuntType buntType)
        {
            if (gameInfo.isSwing == true)
                return;

            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (player != null)
            {
                if (player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()) == true)
                    player.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
            }

            gameInfo.isBuntReady = false;

            if (gameMgr.isNetworkGame)
            {
                if (attackTeam.isControl || attackTeam.isAI)
                    Instance.matchProtocol.OnSend_N_MATCH_BUNT();
            }
        }
        #endregion
        #region Swing.
        /// <summary>
        /// Positional entry point. It is ignored outside the Throw state, so the stored indicator
        /// position changes only while a pitch is live.
        /// </summary>
        public void OnSwing(Vector2 indicatorPos, bool force = false)
        {
            if (gameMgr.GetGameState() != StateType.Throw)
                return;

            gameInfo.hitIndicatorPos = indicatorPos;
            OnSwing(force);
        }
        #region 유니티 로직

        /// <summary>
        /// Guards run in order: hit-by-pitch, a ball that is not a pitch, a Balls result, then a
        /// repeated swing unless forced. The error rolls that follow mirror OnBunt.
        /// </summary>
        public void OnSwing(bool force = false)
        {
            if (gameInfo.isHitByPitch)
                return;

            if (ballMgr.ballType != BallType.PitchBall)
                return;

            if (gameInfo.hitResult == HitResult.Balls)
                return;

            if (force == false && gameInfo.isSwing == true)
                return;

            //swing data setting
            gameInfo.errorTunnelChance = UnityEngine.Random.Range(0.0f, 100.0f);
            gameInfo.errorFumbleChance = UnityEngine.Random.Range(0.0f, 100.0f);

            float left = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MAX);
            float right = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MIN);

            gameInfo.errorLRDegeree = UnityEngine.Random.Range(left, right);
            gameInfo.errorLHDegeree = (byte)UnityEngine.Random.Range(5, 30);

            gameInfo.errorPower = (byte)UnityEngine.Random.Range(AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MIN),
                                                                 AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MAX));

            // Reads the indicator position stored by the positional overload. Calling this
            // overload directly reuses whatever position was stored last.
            if (gameMgr.isAIGame == false)
            {
                gameInfo.hitRatio = ballMgr.pitchRatio;
                playerMgr.OnSwing(gameInfo.hitIndicatorPos);
                playerMgr.Pre_Calculate_Defense(false);
            }
            else
            {
                playerMgr.Pre_Calculate_Defense(false);
            }


            Vector3 vMoveSpeed = Vector3.zero;
            gameInfo.swingType = gameMgr.GetHitSwingMotion(false);

            // HitMiss1 plays only for a clean miss, meaning no hit and no hit-by-pitch.
            if (gameInfo.isHit && gameInfo.isFoul)
            {
            }
            else if (!gameInfo.isHitByPitch && !gameInfo.isHit)
            {
                gameMgr.gameSound.PlaySound(EffectSoundType.HitMiss1);
            }

            // The swing message goes out before the local gameMgr.OnSwing runs.
            if (gameMgr.isNetworkGame)
            {
                Instance.matchProtocol.OnSend_N_MATCH_SWING();
            }

            if (gameInfo.swingType == SwingType.None)
                UnityEngine.Debug.Log("gameInfo.swingType == SwingType.None");

            gameMgr.OnSwing();
        }

        /// <summary>
        /// Handles runner commands. isAdvance false sends a runner back to baseType, and true sends
        /// one forward to it. Nothing happens after TurnEnd or on a ground double or home run.
        /// Base_1 has only a retreat path and Base_H only an advance path.
        /// </summary>
        public void OnRun(BaseType baseType, bool isAdvance = true)
        {
            //투구 끝나면 리턴
            if (gameMgr.GetGameState() == StateType.TurnEnd)
                return;

            if (gameInfo.hitResult == HitResult.GroundDouble ||
                gameInfo.hitResult == HitResult.Homerun)
                return;

            switch (baseType)
            {
                case BaseType.Base_1:
                    // Retreat to first looks up the runner heading for base 2. A runner at
                    // half-way turns back at once. Otherwise, a runner still running or stopped is
                    // sent back to first when both permission checks allow it.
                    if (isAdvance == false)
                    {
                        E_PLAYER_POSITION playerRole = playerMgr.runnerMgr.GetRunnerAheadToBase(2);
                        Player runner = playerMgr.GetPlayer(playerRole);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;
                            if (runner.runState == E_RUN_STATE.RunTo2B)
                            {
                                if (runner.aiAttack.isHalfWay)
                                {
                                    runner.aiAttack.SetActionStatus(AttackStatus.returnbase);
                                    return;
                                }
                                else
                                {
                                    //도루는 투구되기 전에 선언되므로 2루주자 중간돌파 당했을때 되돌리기 수행하지 않는다. 
                                    if ((runner.aiAttack.GetActionStatus() == AttackStatus.run && runner.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) ||
                                        (runner.aiAttack.GetActionStatus() == AttackStatus.moveStop))
                                    {
                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_1, isAdvance) &&
                                            runner.aiAttack.IsEnableReturnRun())
                                        {
                                            //도루 실패일때 호출하므로 두번째 인자 중간돌파 가능여부를 false로 한다.
                                            playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_1, false, false);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        // Fallback when no runner was turned back above: the runner
                        // GetNextBasePlayer returns for 2 is retargeted to first, unless it is
                        // out.
                        runner = playerMgr.GetNextBasePlayer(2);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;

                            runner.aiAttack.SetNextBase((int)BaseType.Base_1);
                        }
                    }
                    break;

                case BaseType.Base_2:
                    if (isAdvance == false)
                    {
                        // Mirrors the first-base case with the runner heading for 3. Here the
                        // running-or-stopped test comes before the half-way test, so a half-way
                        // runner that is neither running nor stopped is not turned back.
                        E_PLAYER_POSITION playerRole = playerMgr.runnerMgr.GetRunnerAheadToBase(3);
                        Player runner = playerMgr.GetPlayer(playerRole);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;
                            if (runner.runState == E_RUN_STATE.RunTo3B)
                            {
                                if ((runner.aiAttack.GetActionStatus() == AttackStatus.run && runner.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) ||
                                    (runner.aiAttack.GetActionStatus() == AttackStatus.moveStop))
                                {
                                    if (runner.aiAttack.isHalfWay)
                                    {
                                        runner.aiAttack.SetActionStatus(AttackStatus.returnbase);
                                        return;
                                    }
                                    else
                                    {
                                        //도루 실패일때 호출하므로 두번째 인자 중간돌파 가능여부를 false로 한다.
                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_2, isAdvance) &&
                                            runner.aiAttack.IsEnableReturnRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_2, false, false);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        runner = playerMgr.GetNextBasePlayer(3);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;

                            runner.aiAttack.SetNextBase((int)BaseType.Base_2);
                        }
                    }
                    else
                    {
                        // Advance to second prefers the runner heading to first, and otherwise
                        // takes the one standing on first. Runners that are out or have
                        // isCatchRunHold set are left alone.
                        E_PLAYER_POSITION playerRole = playerMgr.runnerMgr.GetRunnerAheadToBase(1);

                        if (playerRole == E_PLAYER_POSITION.ePP_NONE)
                            playerRole = playerMgr.runnerMgr.GetOnBaseRunner(1);

                        Player runner = playerMgr.GetPlayer(playerRole);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;
                            if (runner.aiAttack.isCatchRunHold)
                                return;

                            // Overrunning during a run to first needs overrun allowed, run status,
                            // movement not yet complete and both permission checks. A runner
                            // already on first needs only IsEnableRun2TargetBase.
                            if (runner.runState == E_RUN_STATE.RunTo1B)
                            {
                                if (runner.aiAttack.isEnableOverRun == true)
                                {
                                    if (runner.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        if ((runner.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) &&
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_2, isAdvance) &&
                                            runner.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_2, false, false);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (runner.runState == E_RUN_STATE.OnBase1B)
                            {
                                if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_2, isAdvance))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_2, false, false);
                                    return;
                                }
                            }
                        }
                    }
                    break;

                case BaseType.Base_3:
                    if (isAdvance == false)
                    {
                        // Retreat to third finds the runner whose current target base is 4,
                        // through a lookup that returns the attack component rather than the
                        // player.
                        PlayerAIAttack playerAttack = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
                        if (playerAttack != null)
                        {
                            //중간돌파중 주루취소일때 이름표에서 주루취소버튼을 누를 경우가 있다 이때는 하위 조건에 걸리지 않아 게임 멈춤현상이 발생한다.
                            if (playerAttack.isOut == true && playerAttack.isScore == false)
                                return;
                            if (playerAttack.m_Player.runState == E_RUN_STATE.RunToH)
                            {
                                if (playerAttack.isHalfWay)
                                {
                                    playerAttack.SetActionStatus(AttackStatus.returnbase);
                                    return;
                                }
                                else
                                {
                                    //도루 실패일때 호출하므로 두번째 인자 중간돌파 가능여부를 false로 한다.
                                    if ((playerAttack.GetActionStatus() == AttackStatus.run && playerAttack.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) ||
                                    (playerAttack.GetActionStatus() == AttackStatus.moveStop))
                                    {
                                        if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerAttack.m_Player.playerRole, (int)BaseType.Base_3, isAdvance) &&
                                            playerAttack.IsEnableReturnRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerAttack.m_Player.playerRole, (int)BaseType.Base_3, false, false);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        // Same fallback as the other retreats, retargeting the runner found for 4
                        // to third.
                        Player runner = playerMgr.GetNextBasePlayer(4);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;
                            runner.aiAttack.SetNextBase((int)BaseType.Base_3);
                        }
                    }
                    else
                    {
                        // Advance to third mirrors advance to second one base later: the runner
                        // heading to 2, otherwise the one on 2.
                        E_PLAYER_POSITION playerRole = playerMgr.runnerMgr.GetRunnerAheadToBase(2);

                        if (playerRole == E_PLAYER_POSITION.ePP_NONE)
                            playerRole = playerMgr.runnerMgr.GetOnBaseRunner(2);

                        Player runner = playerMgr.GetPlayer(playerRole);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut)
                                return;
                            if (runner.aiAttack.isCatchRunHold)
                                return;

                            if (runner.runState == E_RUN_STATE.RunTo2B)
                            {
                                if (runner.aiAttack.isEnableOverRun == true)
                                {
                                    if (runner.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        if ((runner.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) &&
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_3, isAdvance) &&
                                            runner.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_3, false, false);
                                            return;
                                        }
                                    }
                                }
                            }
                            else if (runner.runState == E_RUN_STATE.OnBase2B)
                            {
                                if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_3, isAdvance))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_3, false, false);
                                    return;
                                }
                            }
                        }
                    }
                    break;

                case BaseType.Base_H:
                    if (isAdvance == true)
                    {
                        // Advance home uses the runner heading to 3, otherwise the one on 3. A
                        // runner that is out, already on home or held by a catch is ignored. This
                        // branch does not return after SetBaseRun, but nothing follows the switch.
                        E_PLAYER_POSITION playerRole = playerMgr.runnerMgr.GetRunnerAheadToBase(3);

                        if (playerRole == E_PLAYER_POSITION.ePP_NONE)
                            playerRole = playerMgr.runnerMgr.GetOnBaseRunner(3);

                        Player runner = playerMgr.GetPlayer(playerRole);
                        if (runner != null)
                        {
                            if (runner.aiAttack.isOut || runner.runState == E_RUN_STATE.OnBaseH)
                                return;
                            if (runner.aiAttack.isCatchRunHold)
                                return;
                            if (runner.runState == E_RUN_STATE.RunTo3B)
                            {
                                if (runner.aiAttack.isEnableOverRun == true)
                                {
                                    if (runner.aiAttack.GetActionStatus() == AttackStatus.run)
                                    {
                                        if ((runner.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false) &&
                                            playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_H, isAdvance) &&
                                            runner.aiAttack.IsEnableOverRun())
                                        {
                                            playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_H, false, false);
                                        }
                                    }
                                }
                            }
                            else if (runner.runState == E_RUN_STATE.OnBase3B)
                            {
                                if (playerMgr.runnerMgr.IsEnableRun2TargetBase(playerRole, (int)BaseType.Base_H, isAdvance))
                                {
                                    playerMgr.runnerMgr.SetBaseRun(playerRole, (int)BaseType.Base_H, false, false);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs every base command in one direction. Advancing goes from home down to first, so the
        /// lead runner is handled before those behind it. Retreating goes from first up to home.
        /// </summary>
        public void OnRunAll(bool isAdvance = true)
        {
            if (isAdvance == true)
            {
                OnRun(BaseType.Base_H, true);
                OnRun(BaseType.Base_3, true);
                OnRun(BaseType.Base_2, true);
                OnRun(BaseType.Base_1, true);
            }
            else
            {
                OnRun(BaseType.Base_1, false);
                OnRun(BaseType.Base_2, false);
                OnRun(BaseType.Base_3, false);
                OnRun(BaseType.Base_H, false);
            }
        }

        /// <summary>
        /// The steal toggle is stored by the manager; nothing is sent or changed here.
        /// </summary>
        public void OnSteal(E_PLAYER_POSITION runnerType, bool isActive)
        {
            gameMgr.SetStealToggle(runnerType, isActive);
        }
        #endregion 유니티 로직
        /// <summary>
        /// The upper, down and level hit buttons all call the same positional swing, and the hit
        /// kind is not passed on.
        /// </summary>
        public void OnUpperHit(Vector2 indicatorPos)
        {
            OnSwing(indicatorPos);
        }

        public void OnDownHit(Vector2 indicatorPos)
        {
            OnSwing(indicatorPos);
        }

        public void OnLevelHit(Vector2 indicatorPos)
        {
            OnSwing(indicatorPos);
        }


        #endregion
        //--------------------------------------------------------------------------------
        // Pitching.
        //--------------------------------------------------------------------------------
        public void OnPitchStart()
        {
            gameInfo.isPitchStart = true;
        }
        #region 유니티 로직
        /// <summary>
        /// All pitch inputs are written to gameInfo before OnSelectPitchType and the move to
        /// ThrowWait. pitchType is converted to an ID through the current defending pitcher's
        /// status.
        /// </summary>
        public void OnPitch(Vector2 indicatorPos, PitchType pitchType, PitchRelease releaseType, float releaseRate, float speedRate)
        {
            gameInfo.pitchIndicatorPos = indicatorPos;
            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetPitchID(pitchType);
            gameInfo.pitchRelease = releaseType;
            gameInfo.releaseRate = releaseRate;
            gameInfo.ballSpeedRate = speedRate;

            gameMgr.OnSelectPitchType();
            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        //--------------------------------------------------------------------------------
        // Hold.
        //--------------------------------------------------------------------------------
        public void OnHold(BaseType baseType)
        {
            // Only BaseType values ordered before Base_3 are accepted; other values return with no
            // change. Every accepted hold stores the base and sets pitchRelease to
            // PitchRelease.Max.
            if (baseType < BaseType.Base_3)
            {
                gameInfo.holdBase = baseType;
                gameInfo.pitchRelease = PitchRelease.Max;

                // Local and tutorial games run the defensive hold and enter Hold. Other games
                // spend a hold count and go straight to ThrowWait.
                if (gameMgr.isLocalGame || gameMgr.isTutorial)
                {
                    switch (baseType)
                    {
                        case BaseType.Base_1:
                            gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base1);
                            break;

                        case BaseType.Base_2:
                            gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base2);
                            break;

                        case BaseType.Base_3:
                            gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base3);
                            break;
                    }

                    gameMgr.SetGameState(StateType.Hold, true);
                }
                else
                {
                    //만일 홀드 횟수가 0이라면 땔수 없었던 이유로 무시한다.
                    gameInfo.DecHoldCount();
                    gameMgr.SetGameState(StateType.ThrowWait, true);
                }
            }
        }

        //--------------------------------------------------------------------------------
        // Throw
        //--------------------------------------------------------------------------------
        public void OnThrow(BaseType baseType)
        {
            // Maps each base to a defense throw scenario, with BaseType.Max standing for a relay
            // throw. Unlisted values do nothing.
            switch (baseType)
            {
                case BaseType.Base_1:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.Base1);
                    break;

                case BaseType.Base_2:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.Base2);
                    break;

                case BaseType.Base_3:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.Base3);
                    break;

                case BaseType.Base_H:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.BaseH);
                    break;

                case BaseType.Max:
                    gameMgr.defenseAIMgr.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.Relay);
                    break;
            }
        }

        /// <summary>
        /// Throws at most once, at the lead stealing runner. A runner on third stealing home beats
        /// second to third, which beats first to second. Example: with runners on first and third
        /// both stealing, only the throw home is made.
        /// </summary>
        public void OnStealThrow()
        {
            if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null && gameInfo.stealInfo.steal3BtoHome == true)
            {
                OnThrow(BaseType.Base_H);
            }
            else if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null && gameInfo.stealInfo.steal2Bto3B == true)
            {
                OnThrow(BaseType.Base_3);
            }
            else if (gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null && gameInfo.stealInfo.steal1Bto2B == true)
            {
                OnThrow(BaseType.Base_2);
            }
        }

        //--------------------------------------------------------------------------------
        // Balls.
        //--------------------------------------------------------------------------------
        public void OnBallsThrow()
        {
            // Sets up a ball thrown without pitcher input: the pitcher's first pitch ID, a Balls
            // result, normal release and a fixed target chosen by the batter's handedness. The
            // game then moves to ThrowWait.
            gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
            gameMgr.OnSelectPitchType();

            gameInfo.hitResult = HitResult.Balls;
            gameInfo.pitchRelease = PitchRelease.Normal;
            gameInfo.pitchPos = gameMgr.attackTeam.curBatter.isLeftHand == true ? new Vector2(-1.63f, 1.37f) : new Vector2(1.47f, 1.32f);
            gameMgr.SetGameState(StateType.ThrowWait, true);
        }
        #endregion

        /// <summary>
        /// The notifiers from here on only forward to handlers by string key, and that key must
        /// match the one the UI registered. Some keys differ from the method name: OnAdjustOptionUI
        /// uses OnAdjustOption, OnBurningEffect uses OnBurningStart, and OnShieldEffect uses
        /// OnShield.
        /// </summary>
        public void OnGamePause()
        {
            ExeDelegate("OnGamePause");
        }

        public void OnGameEnd(GameMode mode, PlayModuleType type)
        {
            ExeDelegate("OnGameEnd", mode, type);
        }

        public void OnGameExit(GameMode mode, PlayModuleType type)
        {
            ExeDelegate("OnGameExit", mode, type);
        }

        public void OnPlayerChange(System.Collections.Generic.List<ChangeData> lstDatas)
        {
            ExeDelegate("OnPlayerChange", lstDatas);
        }

        public void OnTurnResult(TurnResult turnResult, Player player = null)
        {
            // The player argument defaults to null, and it is still passed, so the handler always
            // receives two arguments.
            ExeDelegate("OnTurnResult", turnResult, player);
        }

        public void OnGameMessage()
        {
            ExeDelegate("OnGameMessage");
        }

        public void OnShowEmoticon(int ID, bool bAttackTeam)
        {
            ExeDelegate("OnShowEmoticon", ID, bAttackTeam);
        }

        public void OnAdjustOptionUI()
        {
            ExeDelegate("OnAdjustOption");
        }

        public void OnChangeSimulation()
        {
            ExeDelegate("OnChangeSimulation");
        }

        public void OnResizeStrikeZone()
        {
            ExeDelegate("OnResizeStrikeZone");
        }

        public void OnRefreshScoreBoard()
        {
            ExeDelegate("OnRefreshScoreBoard");
        }

        public void OnShowExclamationError(Player player, bool bPitcher)
        {
            // Both error notifiers share the OnShowError key. The second argument is 0 for
            // exclamation and 1 for question; the third is 0 for a pitcher and 1 otherwise.
            // Example: OnShowQuestionError(p, false) sends [p, 1, 1].
            ExeDelegate("OnShowError", player, 0, bPitcher ? 0 : 1);
        }

        public void OnShowQuestionError(Player player, bool bPitcher)
        {
            ExeDelegate("OnShowError", player, 1, bPitcher ? 0 : 1);
        }

        public void OnShieldEffect()
        {
            ExeDelegate("OnShield");
        }

        public void OnSpecialBall(int ballID)
        {
            ExeDelegate("OnSpecialBall", ballID);
        }

        public void OnStartTime(int time)
        {
            ExeDelegate("OnStartTime", time);
        }

        public void OnBullsEye(bool isL, bool isC, bool isR)
        {
            ExeDelegate("OnBullsEye", isL, isC, isR);
        }        

        public void OnBurningEffect()
        {
            ExeDelegate("OnBurningStart");
        }

        public void OnStadiumHR(bool isL, bool isC, bool isR)
        {
            ExeDelegate("OnStadiumHR", isL, isC, isR);
        }

        public void OnRefreshFormShift()
        {
            ExeDelegate("OnRefreshFormShift");
        }

        public void OnHRResult(HRGameResult hrGameResult, int value, int subValue = 0, int rate = 0)
        {
            // Sent under the OnHRHitResult key. subValue and rate default to 0 but are always
            // passed, so the handler always receives four arguments.
            ExeDelegate("OnHRHitResult", hrGameResult, value, subValue, rate);
        }

        public void OnRefreshStaffSkillUI()
        {
            ExeDelegate("OnRefreshStaffSkillUI");
        }

        public void OnSkillEvent(FieldType fieldType, int skillID)
        {
            ExeDelegate("OnSkillEvent", fieldType, skillID);
        }

        public void OnShowChat(string teamName, int chatID)
        {
            // Chat is shown only to spectators and is routed to the action or simulation handler
            // by module; any other module type shows nothing.
            if (!gameMgr.isWatch)
                return;

            switch (gameMgr.curModuleType)
            {
                case PlayModuleType.NetworkView:
                    ExeDelegate("OnShowChat_Action", teamName, chatID);
                    break;

                case PlayModuleType.NetworkAI:
                    ExeDelegate("OnShowChat_Simul", teamName, chatID);
                    break;
            }
        }

        /// <summary>
        /// Keyed table of multicast handlers. Add keeps the first handler for a key, Attach appends
        /// to a key's chain, Remove drops the whole chain, and Execute does nothing for a missing
        /// key.
        /// </summary>
        public class UIDelegaters
        {
            //================================================================
            //Variables.
            //================================================================
            private System.Collections.Generic.Dictionary<string, dgOnInterface> dicDelegates;


            //================================================================
            //Constructor/Distructor.
            //================================================================
            public UIDelegaters()
            {
                // The field is always null when the constructor runs, so the table is always
                // created here.
                if (dicDelegates == null)
                    dicDelegates = new System.Collections.Generic.Dictionary<string, dgOnInterface>();
            }


            //================================================================
            //Properties.
            //================================================================
            bool isAvailable { get { return dicDelegates != null; } }
            /// <summary>
            /// isAvailable guards writes and isExistData guards reads. An empty table counts as
            /// having no data, so IsContain, Remove and Execute return early without a lookup.
            /// </summary>
            bool isExistData { get { return dicDelegates != null && dicDelegates.Count > 0; } }


            //================================================================
            //Functions.
            //================================================================
            public bool IsContain(string key)
            {
                if (!isExistData)
                    return false;

                return dicDelegates.ContainsKey(key);
            }

            public void Add(string key, dgOnInterface onInterface)
            {
                if (!isAvailable)
                    return;

                // A duplicate key returns quietly instead of letting Dictionary.Add throw.
                if (IsContain(key))
                    return;

                dicDelegates.Add(key, onInterface);
            }

            public void Attach(string key, dgOnInterface onInterface)
            {
                if (!isAvailable)
                    return;

                // A new key goes through Add, so the chain starts with just this handler.
                if (!IsContain(key))
                    Add(key, onInterface);
                else
                {
                    //중복된 키값에 대한 이벤트 처리는 무시한다.
                    dicDelegates[key] -= onInterface;
                    // Removing before adding keeps a handler from doubling up. If it was already
                    // in the chain once, it stays there once and moves to the end of the
                    // invocation order.
                    dicDelegates[key] += onInterface;
                }
            }

            public void Remove(string key)
            {
                if (!isExistData)
                    return;

                if (!IsContain(key))
                    return;

                dicDelegates.Remove(key);
            }

            public void Execute(string key, params object[] args)
            {
                if (!isExistData)
                    return;

                dgOnInterface onInterface = null;
                // Handlers run synchronously in chain order, all receiving the caller's args
                // array.
                if (dicDelegates.TryGetValue(key, out onInterface))
                    onInterface(args);
            }

            public void Clear()
            {
                // Empties the table but keeps the dictionary itself, so later Add calls still
                // work.
                if (dicDelegates != null)
                    dicDelegates.Clear();
            }
        }
    }
}
