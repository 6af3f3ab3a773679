/*
 * Coordinates one baseball match. It owns every match subsystem (state machine, play modules,
 * interface, sound, camera, ball, players, defense AI, commentary, effects), the away and home
 * Team objects, and the shared gameInfo record that most methods read and write. The constructor
 * only builds empty subsystems, so Initialize must run next to bind the teams from a DataManager
 * and set up the scene-dependent parts; Update and FixedUpdate then tick the subsystems each frame
 * unless the match is paused. attackTeam and defenseTeam are aliases of awayTeam and homeTeam that
 * ChangeInning swaps, and every mode flag is derived from the current play module. Pitch outcomes
 * enter through OnThrowEnd, batted-ball events through OnBallReport, and fielding and baserunning
 * judgments through OnJudgeReport, which turns outs and safes into OnJudgeRunnerOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    #region GameManager
    /// <summary>
    /// 경기에 관련된 매니져
    /// </summary> 
    public class GameManager
    {
        /// <summary>
        /// Starts at 0 in the constructor and is overwritten with the DataManager's value in
        /// Initialize.
        /// </summary>
        public int playCount { get; private set; }

        /// <summary>
        /// Public field copied from the DataManager in Initialize; nothing else in this class reads
        /// or writes it.
        /// </summary>
        public bool isWatch;

        public GameInfo gameInfo { get; private set; }

        /// <summary>
        /// Kept private so the state machine is reached only through SetGameState, GetGameState and
        /// GetNextGameState; FixedUpdate is the only place it is ticked, so state transitions
        /// advance on physics steps.
        /// </summary>
        GameState gameState { get; set; }

        public GameModule gameModule { get; private set; }

        public GameModuleUI gameModuleUI { get; private set; }

        public GameInterface gameInterface { get; private set; }

        public GameSound gameSound { get; private set; }

        public GameCamera gameCamera { get; private set; }

        public GameRecorder gameRecorder { get; private set; }

        public GameSituation gameSituation { get; private set; }

        /// <summary>
        /// A second GameSituation that is built, initialized and destroyed together with
        /// gameSituation; the pitcher recovery math in this class reads only gameSituation.
        /// </summary>
        public GameSituation sendSituation { get; private set; }

        /// <summary>
        /// Created in Initialize only for Season, TurnVersus, HomerunMode and ClubOccupy and
        /// cleared in Destroy; CheckPlayerChange branches on whether it is null to pick between
        /// changing players at once and handing the change to GameKeeper.
        /// </summary>
        public GameKeeper gameKeeper { get; private set; }

        public GameMission gameMission { get; private set; }

        public GameForceSystem gameForce { get; private set; }

        public CommentaryManager commentaryMgr { get; private set; }

        /// <summary>
        /// Not built by the constructor; Initialize looks it up on a scene object, so it stays null
        /// when the scene has no such object.
        /// </summary>
        public EffectManager effectMgr { get; private set; }

        public BallManager ballMgr { get; private set; }

        public PlayerManager playerMgr { get; private set; }

        public AIPlayerFunction aiPlayerFunc { get; private set; }

        public DefenseAIManager defenseAIMgr { get; private set; }

        public ResourceCacheManager resourceCacheMgr { get; private set; }

        public StadiumManager stadiumMgr { get; private set; }

        public MatchChangeManager changeMgr { get; private set; }

        public SkillCasting skillCasting { get; private set; }

        /// <summary>
        /// Created in Initialize, not the constructor, and read every frame by SkipUpdate through
        /// Update, so Update relies on Initialize having run first.
        /// </summary>
        public CustomTimer skipTimer { get; private set; }

        public CameraSlowMotionManager slowMotionMgr { get; private set; }

        public Team awayTeam { get; private set; }

        public Team homeTeam { get; private set; }

        /// <summary>
        /// attackTeam and defenseTeam are references to awayTeam and homeTeam, never separate Team
        /// objects; ChangeInning and the constructor decide which is which, so comparisons like
        /// attackTeam == homeTeam work by reference.
        /// </summary>
        public Team attackTeam { get; private set; }

        public Team defenseTeam { get; private set; }

        /// <summary>
        /// Set in Initialize: the away team if it is flagged as the player's team, otherwise the
        /// home team.
        /// </summary>
        public Team myTeam { get; private set; }

        public Team opTeam { get; private set; }

        public FieldType myTeamType { get; private set; }

        public FieldType opTeamType { get; private set; }

        public PlayModuleType curModuleType
        {
            // Every mode flag below is built from this value; with no active module it returns
            // PlayModuleType.Max, which matches none of the checks, so all mode flags read false.
            get { return (gameModule.curModule != null) ? gameModule.curModule.GetModuleType() : PlayModuleType.Max; }
        }

        public bool isLocalGame
        {
            // Single, club-occupy and turn-versus games count as local; this gates the auto
            // options below, isGameStop and the walk-off check in OnJudgeReport.
            get { return isSingleGame || isClubOccupy || isTurnVersus; }
        }

        public bool isNetworkGame
        {
            get { return curModuleType == PlayModuleType.Network || curModuleType == PlayModuleType.NetworkAI || curModuleType == PlayModuleType.NetworkView; }
        }

        public bool isManualGame
        {
            // PlayModuleType.None counts as a manual game and also as a single game, so a None
            // module reads as manual, single and local at the same time.
            get { return curModuleType == PlayModuleType.None || curModuleType == PlayModuleType.Network || curModuleType == PlayModuleType.ClubOccupy || isTurnVersus || isTutorial || isHomerun; }
        }

        public bool isAIGame
        {
            // The AI, View and Network/Single/ClubOccupy groups are disjoint module lists, so a
            // module type is in at most one of isAIGame and isViewGame.
            get { return curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.NetworkAI || curModuleType == PlayModuleType.ClubOccupyAI; }
        }

        public bool isViewGame
        {
            get { return curModuleType == PlayModuleType.SingleView || curModuleType == PlayModuleType.NetworkView || curModuleType == PlayModuleType.ClubOccupyView; }
        }

        public bool isTutorial
        {
            get { return curModuleType == PlayModuleType.Tutorial; }
        }

        public bool isTurnVersus
        {
            get { return curModuleType == PlayModuleType.TurnVersus; }
        }

        public bool isHomerun
        {
            // True for both homerun module types; isHomerunDerby and isHomerunMode below split
            // them.
            get { return curModuleType == PlayModuleType.HomerunDerby || curModuleType == PlayModuleType.HomerunMode; }
        }

        public bool isHomerunDerby
        {
            get { return curModuleType == PlayModuleType.HomerunDerby; }
        }

        public bool isHomerunMode
        {
            get { return curModuleType == PlayModuleType.HomerunMode; }
        }

        public bool isClubOccupy
        {
            get { return curModuleType == PlayModuleType.ClubOccupy || curModuleType == PlayModuleType.ClubOccupyAI || curModuleType == PlayModuleType.ClubOccupyView; }
        }

        public bool isSingleGame
        {
            // None is grouped with SingleAI and SingleView, so a None module is treated as a
            // single-player game.
            get { return curModuleType == PlayModuleType.None || curModuleType == PlayModuleType.SingleAI || curModuleType == PlayModuleType.SingleView; }
        }

        public bool isWithDH
        {
            // Reads straight from gameInfo, which is never null after construction.
            get { return gameInfo.isWithDH; }
        }

        public bool isAllStar
        {
            get { return gameInfo.isAllStar; }
        }

        public bool isCatcherLead
        {
            get { return GameSetting.IsPlayOptionCatcherLead; }
        }

        public bool isAutoTracking
        {
            get { return GameSetting.IsPlayOptionAutoTracking; }
        }

        /// <summary>
        /// The auto-release, auto-throw and auto-running options only take effect in local games;
        /// in any network module these read false whatever the player's settings say.
        /// </summary>
        public bool isAutoRelease
        {
            get { return isLocalGame && GameSetting.IsPlayOptionAutoRelease; }
        }

        public bool isAutoThrow
        {
            get { return isLocalGame && GameSetting.IsPlayOptionAutoThrow; }
        }

        public bool isAutoRunning
        {
            get { return isLocalGame && GameSetting.IsPlayOptionAutoRunning; }
        }

        public bool isAutoStaffSkill
        {
            get { return GameSetting.IsPlayOptionAutoStaffSkill; }
        }

        public bool isGameStop
        {
            // The stop flag in gameInfo only pauses local, tutorial and homerun games; in network
            // modules it is ignored and Update keeps running.
            get { return ((isLocalGame || isTutorial || isHomerun) && gameInfo.isGameStop); }
        }

        public PlayType playType
        {
            get
            {
                // AI modules map to Simul and View modules to View; everything else, including
                // tutorial, turn-versus and network play, maps to Play.
                if (isAIGame)
                    return PlayType.Simul;
                else if (isViewGame)
                    return PlayType.View;
                else
                    return PlayType.Play;
            }
        }

        /// <summary>
        /// Builds every subsystem empty and starts with away batting and home fielding, as in a top
        /// half; gameKeeper, effectMgr, skipTimer, gameMission, myTeam and opTeam stay null until
        /// Initialize.
        /// </summary>
        public GameManager()
        {
            playCount = 0;
            gameInfo = new GameInfo();
            gameState = new GameState();
            gameModule = new GameModule();
            gameModuleUI = new GameModuleUI();
            gameInterface = new GameInterface();
            gameSound = new GameSound();
            gameCamera = new GameCamera();
            gameRecorder = new GameRecorder();
            gameSituation = new GameSituation(0);
            sendSituation = new GameSituation(0);
            gameForce = new GameForceSystem();
            commentaryMgr = new CommentaryManager();
            ballMgr = new BallManager();
            playerMgr = new PlayerManager();
            aiPlayerFunc = new AIPlayerFunction();
            defenseAIMgr = new DefenseAIManager();
            resourceCacheMgr = new ResourceCacheManager();
            stadiumMgr = new StadiumManager();
            changeMgr = new MatchChangeManager();
            skillCasting = new SkillCasting();
            slowMotionMgr = new CameraSlowMotionManager();
            awayTeam = new Team();
            homeTeam = new Team();
            attackTeam = awayTeam;
            defenseTeam = homeTeam;
            watcherInfo = new WatcherInfo();
        }

        /// <summary>
        /// Binds the match to a DataManager and always returns true. When simulator is true, sound,
        /// camera, resource cache, ball, defense AI and stadium are left as the constructor built
        /// them, while players, recorder, interface and situations are still initialized.
        /// </summary>
        public bool Initialize(DataManager dataMgr, bool simulator)
        {
            isWatch = dataMgr.isWatch;

            playCount = dataMgr.playCount;

            // 게임정보
            gameInfo.Reset(dataMgr.setInfo);
            // The hold count is reset after Reset copies in the new setup info.
            gameInfo.ResetHoldCount();

            // 양팀
            awayTeam.Initialize(dataMgr.teamMgr.awayTeam);
            homeTeam.Initialize(dataMgr.teamMgr.homeTeam);
            // Exactly one team becomes myTeam: the away team when it is flagged as mine, otherwise
            // the home team, even if neither is flagged.
            if (awayTeam.isMyTeam)
            {
                myTeam = awayTeam;
                opTeam = homeTeam;
                myTeamType = FieldType.Away;
                opTeamType = FieldType.Home;
            }
            else
            {
                myTeam = homeTeam;
                opTeam = awayTeam;
                myTeamType = FieldType.Home;
                opTeamType = FieldType.Away;
            }

            if (!simulator)
            {
                gameSound.Initialize();
                gameCamera.Initialize();
                resourceCacheMgr.Initialize(false);
                ballMgr.Initialize();
                defenseAIMgr.Initialize();
                stadiumMgr.Initialize(false);
            }

            playerMgr.Initialize(simulator);
            // Receives this manager after both teams and myTeam/opTeam have been set.
            gameRecorder.Initialize(this);
            gameInterface.Initialize();
            gameSituation.Initialize();
            sendSituation.Initialize();
            // In other game modes gameKeeper keeps its current value, which is null after
            // construction or after Destroy.
            if (dataMgr.gameMode == GameMode.Season || dataMgr.gameMode == GameMode.TurnVersus || dataMgr.gameMode == GameMode.HomerunMode || dataMgr.gameMode == GameMode.ClubOccupy)
                gameKeeper = new GameKeeper(this);

            // 상황연출매니져
            GameObject goEffect = GameObject.Find("EffectManager");
            if (goEffect != null)
            {
                this.effectMgr = goEffect.GetComponent<EffectManager>();
                if (this.effectMgr != null)
                    this.effectMgr.Initialize();
            }

            // 스토리 상황
            gameMission = dataMgr.gameMission;

            // The timer starts active, which makes SkipUpdate spend about the first second
            // counting time instead of listening for skip clicks.
            skipTimer = new CustomTimer();
            skipTimer.Active = true;

            // The penalty flag is turned into the interface's cursor type; see SetPanelty.
            this.SetPanelty(dataMgr.isPanelty);

            // Strike-zone center and size are computed here; GetHitSwingMotion and
            // CalcAIPitchAndSteal read them through Utility.
            Utility.CalcStrikeZone();

            return true;
        }

        /// <summary>
        /// Tears down the match; gameKeeper is cleared before it is dropped. Situations, recorder
        /// and camera are destroyed without a null check, the rest only when present, and only
        /// stadiumMgr, gameSound, resourceCacheMgr and changeMgr (plus gameMission and gameKeeper)
        /// are set to null here.
        /// </summary>
        public void Destroy()
        {
            gameMission = null;

            if (gameKeeper != null)
            {
                gameKeeper.Clear();
                gameKeeper = null;
            }

            gameSituation.Destroy();
            sendSituation.Destroy();
            gameRecorder.Destroy();
            gameCamera.Destroy();

            if (gameSound != null)
                gameSound.Destroy();

            if (resourceCacheMgr != null)
                resourceCacheMgr.Destroy();

            // Method names Destory and Destoy are spelled as declared on those types.
            if (stadiumMgr != null)
                stadiumMgr.Destory();

            if (changeMgr != null)
                changeMgr.Destroy();

            if (effectMgr != null)
                effectMgr.Destroy();

            if (playerMgr != null)
                playerMgr.Destoy();

            stadiumMgr = null;
            gameSound = null;
            resourceCacheMgr = null;
            changeMgr = null;
        }

        /// <summary>
        /// Per-frame tick. While the match is stopped it writes a time scale of 0 every frame and
        /// skips all subsystem updates, including the skip input check.
        /// </summary>
        public void Update()
        {
            // 일시정지
            if (isGameStop)
            {
                Time.timeScale = 0.0f;
                return;
            }

            // Ball, camera, sound, both teams, commentary, slow motion and stadium are updated in
            // this fixed order before the skip input is polled.
            ballMgr.Update();
            gameCamera.Update();
            gameSound.Update();
            awayTeam.Update();
            homeTeam.Update();
            commentaryMgr.Update();
            slowMotionMgr.Update();
            stadiumMgr.Update();

            SkipUpdate();
        }

        /// <summary>
        /// Physics-step tick with the same pause rule as Update. Player movement and defense AI run
        /// before runners are updated, and the game state machine runs after all players have
        /// moved.
        /// </summary>
        public void FixedUpdate()
        {
            // 일시정지
            if (isGameStop)
            {
                Time.timeScale = 0.0f;
                return;
            }

            playerMgr.Update();
            defenseAIMgr.Update();
            playerMgr.UpdateRunner();

            gameState.Update();
            gameCamera.FixedUpdate();
        }

        /// <summary>
        /// Skip input gate. While the timer is active it accumulates frame time and, once more than
        /// 1.0 has passed, turns itself off; only then is a primary mouse press checked. If
        /// gameInterface.OnSkip returns false the timer stays off so the next click tries again;
        /// otherwise, or when there is no interface, the timer is switched back on.
        /// </summary>
        public void SkipUpdate()
        {
            if (skipTimer.Active)
            {
                skipTimer.AddDeltaTime();
                if (skipTimer.Time > 1.0f)
                    skipTimer.Active = false;
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (gameInterface != null)
                    {
                        if (!gameInterface.OnSkip())
                            return;
                    }

                    // Switching the timer back on sends the next frames into the counting branch
                    // instead of polling the mouse.
                    skipTimer.Active = true;
                }
            }
        }

        public delegate void AnimatorEventDelegate(Player player);

        /// <summary>
        /// One handler slot per AnimatorEventType index, two slots in total; assigning a handler
        /// replaces the previous one instead of combining delegates.
        /// </summary>
        AnimatorEventDelegate[] m_AnimatorEvent = new AnimatorEventDelegate[2];

        /// <summary>
        /// AnimatorEventType.Max is rejected, so it can never be used as an index; a null dele
        /// clears the slot.
        /// </summary>
        public void SetOnAnimatorEventFunction(AnimatorEventType type, AnimatorEventDelegate dele)
        {
            if (type == AnimatorEventType.Max)
                return;

            m_AnimatorEvent[(Int32)type] = dele;
        }

        /// <summary>
        /// Events of type Max and events with no registered handler are dropped silently.
        /// </summary>
        public void OnAnimatorEvent(AnimatorEventType type, Player player)
        {
            if (type == AnimatorEventType.Max)
                return;

            if (m_AnimatorEvent[(Int32)type] == null)
                return;

            m_AnimatorEvent[(Int32)type](player);
        }

        /// <summary>
        /// Changes the match state with two pre-steps. When the machine is in ChangeInning, any
        /// request other than ChangeInningEnd first forces ChangeInningEnd and then still applies
        /// the requested state, so two SetState calls happen. For the three batter-facing states
        /// the batter's animator is reset first.
        /// </summary>
        public void SetGameState(StateType type, bool force = false)
        {
            //이닝체인지 상태에 아무 동작안하고 있다가 블로킹해제될때 EndState로 보낸다.
            switch (gameState.curState)
            {
                case StateType.ChangeInning:  //리턴 상태에서 블로킹 동작을 한다.
                    if (type != StateType.ChangeInningEnd)
                        gameState.SetState(StateType.ChangeInningEnd, true);
                    break;
                case StateType.Pause:  //리턴 상태에서 블로킹 동작을 한다.
                    Debug.Log("AAA");
                    break;
            }

            // For PlayerStatusView, PitchAndSteal and ThrowStart the batter's attack situation is
            // reset to 0 and the bunt-start or hit-wait animation is replayed, chosen by the bBunt
            // animator flag. If the batter or its parameters are missing, this is skipped but the
            // state change below still happens.
            switch (type)
            {
                case StateType.PlayerStatusView:
                case StateType.PitchAndSteal:
                case StateType.ThrowStart:
                    {
                        if (attackTeam == null || attackTeam.curBatter == null || attackTeam.curBatter.parameter == null)
                            break;

                        playerMgr.SetAtkSituation(attackTeam.curBatter.playerRole, 0);

                        //타자 대기 상태 등록시점의 Animator 파라미터가 이전상태로 남아있어서 multi.state이벤트 발생으로 강제 타격모션이되지않도록 replay처리후 변경한다.
                        if (attackTeam.curBatter.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString()))
                            attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_BUNT.START");
                        else//일반타격
                            attackTeam.curBatter.PlayAnimationState("ATTACKER.BATTER.B_HIT_WAIT.HIT_WAIT");
                    }
                    break;
            }

            // The force flag is passed through unchanged.
            gameState.SetState(type, force);
        }

        public StateType GetGameState()
        {
            return gameState.curState;
        }

        public StateType GetNextGameState()
        {
            return gameState.nextState;
        }

        /// <summary>
        /// Computes where the pitch indicator sits for an AI pitch by shifting pitchPos by the
        /// difference between the last SPMax entries of the two BallData variants of the pitch.
        /// Example: pitchPos (10, 5), first variant (2, 3), second variant (1, 1) gives (10 - 2 +
        /// 1, 5 + 3 - 1) = (9, 7). The index comes from the first variant's count, so both tables
        /// need at least that many entries.
        /// </summary>
        public void CalcAIPitchIndicatorPos()
        {
            BallData bData = BallDataTBL.GetBallData(gameInfo.pitchID);
            BallData cData = BallDataTBL.GetBallData(gameInfo.pitchID, false);

            int maxSPIdx = bData.count - 1;

            gameInfo.pitchIndicatorPos = new Vector2(gameInfo.pitchPos.x - bData.SPMax[maxSPIdx].x + cData.SPMax[maxSPIdx].x,
                                                     gameInfo.pitchPos.y + bData.SPMax[maxSPIdx].y - cData.SPMax[maxSPIdx].y);
        }

        /// <summary>
        /// A pitchID below 1 means no pitch is chosen yet, so the pitcher's first pitch is used
        /// before the pitching calculation runs.
        /// </summary>
        public void OnSelectPitchType()
        {
            if (defenseTeam.isControl)
            {
            }

            if (gameInfo.pitchID < 1)
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();

            // The AI flag comes from the defending team, so a human-controlled defense keeps its
            // own choices.
            aiPlayerFunc.CalcPitching(defenseTeam.pitcher, defenseTeam.isAI);
        }

        /// <summary>
        /// Plays the strikeout cinematic and the catcher's reaction. playRate is the chance of the
        /// batter-side version: the batter table value when the batter is on the player's team,
        /// otherwise 100 minus the pitcher table value. Example: a pitcher value of 70 gives the
        /// batter side 30% and the pitcher side 70%. AI games always take the batter side.
        /// </summary>
        public void OnDirectionSO()
        {
            float playRate = 100.0f;
            if (attackTeam.isMyTeam)
            {
                playRate = IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_BATTER_MYTEAM);
            }
            else
            {
                playRate = 100 - IngameDirectionConstTBL.GetData(eIngameDirectionConst.CAMEREA_VIEWRATE_STRIKEOUT_PITCHER_MYTEAM);
            }

            if (isAIGame || Utility.CheckRandomPer100(playRate))
            {
                //타자의 삼진모션 연출
                if (gameInfo.isSwing)
                {
                    if (attackTeam.curBatter.isLeftHand)
                        PlayDirection(IngameDirectionType.StrikeOut_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_R);
                }
                else
                {
                    if (attackTeam.curBatter.isLeftHand)
                        PlayDirection(IngameDirectionType.Looking_StrikeOut_L);
                    else
                        PlayDirection(IngameDirectionType.Looking_StrikeOut_R);
                }

                // The catcher gets the catch-end flag; only with no live runners does it also get
                // a detail type: half the time one fixed value, otherwise a value chosen by the
                // batter's handedness.
                if (defenseTeam.catcher != null)
                {
                    defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    if (playerMgr.GetAliveRunnerCount() == 0)
                    {
                        if (Utility.CheckRandomPer100(50.0f))
                        {
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 101);
                        }
                        else if (attackTeam.curBatter.isLeftHand)
                        {
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
                        }
                        else
                        {
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
                        }
                    }
                }

            }
            else
            {
                //투수팀일 경우 투수 다이렉션 연출
                if (gameInfo.outCount < 3)
                {
                    if (defenseTeam.pitcher.isLeftHand)
                        PlayDirection(IngameDirectionType.StrikeOut_Pitcher_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_Pitcher_R);

                    if (defenseTeam.catcher != null)
                    {
                        defenseTeam.catcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                        if (attackTeam.curBatter.isLeftHand)
                        {
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 102);
                        }
                        else
                        {
                            defenseTeam.catcher.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 100);
                        }
                    }
                }
                else
                {
                    if (defenseTeam.pitcher.isLeftHand)
                        PlayDirection(IngameDirectionType.StrikeOut_Change_L);
                    else
                        PlayDirection(IngameDirectionType.StrikeOut_Change_R);
                }
            }

            // Before the third out the pitcher gets an emotion motion based on score, inning
            // score, home/away side and inning; a motion type of 0 means no motion is applied.
            if (defenseTeam.pitcher != null && gameInfo.outCount < 3)
            {
                INNING_END_EMOTION_TYPE emotionType = Utility.GetInningEndEmotionType(gameInfo.homeScore, gameInfo.awayScore, gameInfo.inningScore, defenseTeam.pitcher.isHomeTeam, gameInfo.inning);
                int pspMotionType, pspMotionIndex;
                Utility.GetPSOMotionType(emotionType, gameInfo.homeScore, gameInfo.awayScore, defenseTeam.pitcher.isHomeTeam, out pspMotionType, out pspMotionIndex);
                if (pspMotionType != 0)
                {
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, pspMotionType, pspMotionIndex, true);
                }
            }


            //PLAY만 진동적용
            if (!isAIGame)
            {
                GameSetting.PlayVibrate();
            }

        }

        /// <summary>
        /// Settles a pitch that was not put in play. The batter's hit-cancel flag is set when there
        /// was no swing, and each runner that is not stealing is sent back to its base before the
        /// result is scored. Results not listed in the switch leave turnResult as it was, yet the
        /// plate umpire and scoreboard are still refreshed.
        /// </summary>
        public void OnThrowEnd()
        {
            Player bat = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (bat != null)
                bat.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), (gameInfo.isSwing) ? 0 : 1);

            Player player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            if (player != null)
            {
                if (!gameInfo.stealInfo.steal1Bto2B)
                {
                    player.aiAttack.SetActionStatus(AttackStatus.returnbase);
                }
            }

            player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            if (player != null)
            {
                if (!gameInfo.stealInfo.steal2Bto3B)
                {
                    player.aiAttack.SetActionStatus(AttackStatus.returnbase);
                }
            }

            player = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
            if (player != null)
            {
                if (!gameInfo.stealInfo.steal3BtoHome)
                {
                    player.aiAttack.SetActionStatus(AttackStatus.returnbase);
                }
            }

            switch (gameInfo.hitResult)
            {
                case HitResult.Strike:
                    {
                        // The strike is counted before the umpire call is chosen, so strikeCount 1
                        // means this was the first strike and later strikes use the second call.
                        gameInfo.IncStrikeCount();
                        gameInfo.turnResult = TurnResult.Strike;

                        gameInterface.OnTurnResult(gameInfo.turnResult);

                        if (gameInfo.isSwing)
                            commentaryMgr.PlayCommentary(CommentatorSoundType.SwingStrike);
                        else
                        {
                            //멘트
                            commentaryMgr.PlayCommentary(CommentatorSoundType.Strike);
                        }

                        //공 사운드
                        gameSound.PlaySound(EffectSoundType.CatcherCatch);
                        if (gameInfo.strikeCount == 1)
                            gameSound.PlaySound(GameSoundUtil.GetCallStrike());
                        else
                            gameSound.PlaySound(GameSoundUtil.GetCallStrike2());


                        // The catcher is looked up through the global GameGlobal instance's player
                        // manager, not this class's playerMgr.
                        Player bat1 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                        if (bat1 != null)
                            bat1.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    }

                    break;
                case HitResult.StrikeOut:
                    {
                        if (gameInfo.isSwing)
                            commentaryMgr.PlayCommentary(CommentatorSoundType.SwingOut);
                        else
                        {
                            //멘트
                            commentaryMgr.PlayCommentary(CommentatorSoundType.StrikeOut);

                        }

                        //공 사운드
                        gameSound.PlaySound(EffectSoundType.CatcherCatch);
                        gameSound.PlaySound(GameSoundUtil.GetCallStrikeOut());

                        // The batter out goes through OnJudgeRunnerOut, which already reports
                        // TurnResult.Out to the interface; the result is then overwritten as
                        // StrikeOut and reported again, this time with the pitcher attached when
                        // the defense is the player's team.
                        OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);

                        gameInfo.turnResult = TurnResult.StrikeOut;

                        gameInterface.OnTurnResult(gameInfo.turnResult, (defenseTeam.isMyTeam) ? defenseTeam.pitcher : null);
                    }

                    break;
                case HitResult.Ball:
                    {
                        //공 사운드
                        gameSound.PlaySound(EffectSoundType.CatcherCatch);
                        // The call sound gets the ball count from before it is incremented; with
                        // two balls already counted it plays the call for 2 and the count then
                        // becomes 3.
                        gameSound.PlaySound(GameSoundUtil.GetCallBall(gameInfo.ballCount));

                        gameInfo.IncBallCount();

                        gameInfo.turnResult = TurnResult.Ball;

                        gameInterface.OnTurnResult(gameInfo.turnResult);

                        //멘트
                        commentaryMgr.PlayCommentary(CommentatorSoundType.Ball);

                        Player bat1 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                        if (bat1 != null)
                            bat1.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    }
                    break;
                case HitResult.Balls:
                    {
                        // An intentional walk plays only the intentional-walk call, with no
                        // commentary or catch sound; a normal walk plays commentary, the walk call
                        // and the catch sound.
                        if (!gameInfo.isIBB)
                        {
                            //멘트
                            commentaryMgr.PlayCommentary(CommentatorSoundType.BaseOnBalls);
                            //공 사운드
                            gameSound.PlaySound(GameSoundUtil.GetCallBaseOnBalls());
                            gameSound.PlaySound(EffectSoundType.CatcherCatch);

                            gameInfo.turnResult = TurnResult.BaseOnBalls;
                        }
                        else
                        {
                            //공 사운드
                            gameSound.PlaySound(GameSoundUtil.GetCallIntentionalWalk());

                            gameInfo.turnResult = TurnResult.IntentionalWalk;
                        }

                        // Walks advance runners with false and a hit-by-pitch with true; both go
                        // through the runner manager's base-on-balls handling.
                        playerMgr.runnerMgr.OnBaseOnBalls(false);
                        gameInterface.OnTurnResult(gameInfo.turnResult);

                        Player bat1 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                        if (bat1 != null)
                            bat1.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 1);
                    }
                    break;
                case HitResult.HitByPitch:
                    {
                        //멘트
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HitByPitch);
                        gameSound.StopCheer(1.0f);
                        //공 사운드
                        gameSound.PlaySound(EffectSoundType.HitByPitch);
                        gameSound.PlaySound(GameSoundUtil.GetCallHitByPitch());

                        // Cheering stops over 1.0 second before the hit-by-pitch sounds play.
                        playerMgr.runnerMgr.OnBaseOnBalls(true);

                        gameInfo.turnResult = TurnResult.HitByPitch;

                        gameInterface.OnTurnResult(gameInfo.turnResult);

                        if (!isAIGame)
                        {
                            GameSetting.PlayVibrate();
                        }

                        Player bat1 = Singleton<GameGlobal>.Inst.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                        if (bat1 != null)
                            bat1.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), 1);
                    }
                    break;
            }

            // The home-plate umpire receives whatever turnResult ended up as, including a value
            // left from an earlier play.
            Judge judge = playerMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null)
            {
                judge.SetTurnResult(gameInfo.turnResult);
            }

            gameInterface.OnRefreshScoreBoard();
        }

        /// <summary>
        /// Feeds the batter's animator for a bunt: fires the bunt trigger and copies the swing type
        /// and whether contact was made. Unlike OnSwing it does not set bSwing.
        /// </summary>
        public void OnBunt()
        {
            Player bat = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (bat != null)
            {
                bat.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true, 1);
                bat.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
                bat.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), (gameInfo.isHit) ? 1 : 0);
            }
        }

        /// <summary>
        /// Feeds the batter's animator for a full swing with the swing type, the contact flag and
        /// bSwing set to 1.
        /// </summary>
        public void OnSwing()
        {
            Player bat = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            if (bat != null)
            {
                bat.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)gameInfo.swingType);
                bat.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), (gameInfo.isHit) ? 1 : 0);
                bat.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 1);
            }
        }

        /// <summary>
        /// The logic module and the UI module are switched together with the same arguments; all
        /// mode flags change right after, since they read the current module.
        /// </summary>
        public void ChangeModule(PlayModuleType type, bool force = false)
        {
            gameModule.Change(type, force);
            gameModuleUI.Change(type, force);
        }

        /// <summary>
        /// Top innings put away at bat and home in the field, Bottom the reverse. Both teams'
        /// pitcher-change flags are cleared, and the stadium day/night look is skipped in simulator
        /// runs, where the stadium is never initialized.
        /// </summary>
        public void ChangeInning(InningType type, bool bSimulator = false)
        {
            if (type == InningType.Top)
            {
                attackTeam = awayTeam;
                defenseTeam = homeTeam;
            }
            else
            {
                attackTeam = homeTeam;
                defenseTeam = awayTeam;
            }

            attackTeam.isPitcherChange = false;
            defenseTeam.isPitcherChange = false;

            if (!bSimulator)
                stadiumMgr.SetInningDayNight(gameInfo.inning);
        }

        /// <summary>
        /// Applies a list of substitutions to one team and clears the player's own pause flag. If a
        /// substituted player is a live runner, that runner is rebuilt with the new player. The
        /// team's lists are then re-sorted for attack or defense depending on whether it is
        /// currently the attacking team.
        /// </summary>
        public void ChangePlayer(FieldType teamType, List<ChangeData> changeList, int[] runnerIDs)
        {
            gameInfo.isMyPause = false;
            Team team = (teamType == FieldType.Away) ? awayTeam : homeTeam;
            foreach (ChangeData data in changeList)
            {
                if (team.ChangePlayer(data.outPlayerID, data.inPlayerID))
                {
                    // runnerIDs holds the current runner IDs, index 0 for first base; without it,
                    // or when the team is not batting, no runner is synchronized.
                    if (runnerIDs == null)
                        continue;

                    if (attackTeam.teamInfo.fieldType != team.teamInfo.fieldType)
                        continue;

                    // The slot index maps onto runner positions: runnerIDs {0, 25, 0} with
                    // outgoing player 25 and incoming 31 finds index 1 and rebuilds the
                    // second-base runner as player 31.
                    for (int i = 0; i < runnerIDs.Length; i++)
                    {
                        if (runnerIDs[i] == data.outPlayerID)
                        {
                            SynchRunner((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i), data.inPlayerID);
                            break;
                        }
                    }
                }
            }

            if (team == attackTeam)
                team.ChangeListSortForAttack();
            else
                team.ChangeListSortForDefense();
        }

        /// <summary>
        /// Handles ball events for batted balls only; reports for any other ball type are ignored.
        /// </summary>
        public void OnBallReport(ObjectReportType reportType)
        {
            if (ballMgr.ballType != BallType.HitBall)
                return;

            switch (reportType)
            {
                // At the infield-fly judging moment, an infield fly judged by the defense AI is
                // announced to the interface and called.
                case ObjectReportType.BallInfieldFlyJudgeTiming:
                    {
                        if (defenseAIMgr.IsInfieldFly)
                        {
                            gameInterface.OnTurnResult(TurnResult.InFieldFly);
                            gameSound.PlaySound(GameSoundUtil.GetCallInFieldFly());
                        }
                    }
                    break;
                // On first impact the camera stops tracing the ball. In homerun modes only a hit
                // on a target mesh at the first bounce matters; in normal play a bunt out is
                // recorded at once and fair ground balls get fence or fair-ball calls.
                case ObjectReportType.BallImpact:
                    {
                        //카메라는 볼 방향을 보도록 하고
                        gameCamera.SetTraceBall(false);

                        if (isHomerun)
                        {
                            if (ballMgr.ballPhysics.GetBallBounceItem(0).GetImapctMeshAttribute() == MeshAttribute.TG_Target)
                            {
                                effectMgr.PlayEffectByPos(EffectType.CollisionTarget, ballMgr.ballPhysics.GetBallBounceItem(0).GetImpactPos());
                                gameSound.PlaySound(EffectSoundType.HitBump);
                            }
                        }
                        else
                        {
                            if (gameInfo.hitResult == HitResult.BuntOut)
                            {
                                OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                            }
                            else if (!gameInfo.isFoul && gameInfo.hitResult == HitResult.GroundBall)
                            {
                                Vector3 pos = Vector3.zero;
                                int type = 0;
                                // Collision type 0 plays the fence-hit sound. Otherwise a fair
                                // call plays only when LRValue is outside -40 to 40 and the ball
                                // is more than 30 from the origin: LRValue 45 at distance 35 gets
                                // the call, LRValue 20 does not.
                                if (ballMgr.ballPhysics.IsCollision(out pos, out type) && type == 0)
                                {
                                    gameSound.PlaySound(EffectSoundType.FenceHit);
                                }
                                else
                                {
                                    if (gameInfo.LRValue < -40.0f || 40.0f < gameInfo.LRValue)
                                    {
                                        if (ballMgr.GetBallPos().magnitude > 30.0f)
                                            gameSound.PlaySound(GameSoundUtil.GetCallFair());
                                    }
                                }
                            }

                            // Hit commentary plays only when the fielder catching the batted ball
                            // is an outfielder.
                            if (defenseAIMgr.CatchType == BALL_CATCH_TYPE.Hitball)
                            {
                                if (GameUtil.IsOutFielder(defenseAIMgr.CatchPlayerPosition))
                                {
                                    commentaryMgr.PlayCommentary(CommentatorSoundType.Hit);
                                }
                            }
                        }
                    }
                    break;
                // When the ball stops, a ground-rule double moves runners through the runner
                // manager.
                case ObjectReportType.BallEnd:
                    {
                        switch (gameInfo.hitResult)
                        {
                            case HitResult.GroundDouble:
                                this.playerMgr.runnerMgr.OnGroundDouble();
                                break;
                        }
                    }
                    break;

                // For a dead ball, a homerun forces the HomeRun state and a ground-rule double is
                // reported and moves runners; for every result the ball is then destroyed and the
                // camera target cleared.
                case ObjectReportType.BallDead:
                    {
                        switch (gameInfo.hitResult)
                        {
                            case HitResult.Homerun:
                                this.SetGameState(StateType.HomeRun, true);
                                break;
                            case HitResult.GroundDouble:
                                {
                                    gameInfo.turnResult = TurnResult.GroundRuleDouble;
                                    gameInterface.OnTurnResult(gameInfo.turnResult);

                                    this.playerMgr.runnerMgr.OnGroundDouble();
                                }
                                break;
                        }


                        ballMgr.DestroyBall();
                        gameCamera.SetTarget(null, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns a fielding or baserunning report from the AI into outs or safes. It does nothing
        /// once the game has ended, after the third out, on a foul unless the result is a fly out
        /// or bunt out, and on ground-rule doubles and homeruns.
        /// </summary>
        public void OnJudgeReport(AI_REPORT report, Player player, DefenseAI tagPlayer = null)
        {
            //경기가 끝난 상태에서는 판단처리를 하지 않음
            if (gameInfo.IsGameEnd())
                return;

            //이미 3아웃이 되었으면 더 이상 판단 로직을 사용하지 않음
            if (gameInfo.outCount > 2)
                return;

            if (gameInfo.isFoul && (gameInfo.hitResult != HitResult.FlyOut) && (gameInfo.hitResult != HitResult.BuntOut))
                return;

            if (gameInfo.hitResult == HitResult.GroundDouble)
                return;

            if (gameInfo.hitResult == HitResult.Homerun)
                return;

            switch (report)
            {
                // A caught fly puts the batter out.
                case AI_REPORT.eAR_FLY_CATCH:
                    OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    break;

                // Only the side that owns the defense (player-controlled or AI) judges. A throwing
                // error found by Judge_ThrowPlayerError clears the defense AI's three error-judge
                // fields; network games also send the base-reach message with ePP_RUNNER_TOTAL in
                // the runner slot.
                case AI_REPORT.eAR_ERRORBALL_CATCH:
                    {
                        if (defenseTeam.isControl || defenseTeam.isAI)
                        {
                            E_PLAYER_POSITION position = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer);

                            if (position != E_PLAYER_POSITION.ePP_NONE)
                            {
                                defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                                defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                                defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                            }

                            if (isNetworkGame)
                            {
                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, position);
                            }
                        }
                    }
                    break;

                case AI_REPORT.eAR_DEFENDER_BASE_CATCH:
                case AI_REPORT.eAR_DEFENDER_BASE_REACH:
                    {
                        // The runner judged is the one heading to the base this fielder is acting
                        // on; player must be non-null here because its defense AI is read before
                        // any check.
                        PlayerAIAttack runner = defenseAIMgr.GetBaseAheadRunner(player.aiDefense.ActionBase, true);

                        if (defenseTeam.isControl || defenseTeam.isAI)
                        {
                            // isSent makes sure exactly one base-reach message goes out in network
                            // games: the runner-specific one when a runner is judged, otherwise
                            // the ePP_RUNNER_TOTAL fallback below.
                            bool isSent = false;

                            E_PLAYER_POSITION position = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, runner);

                            if (position != E_PLAYER_POSITION.ePP_NONE)
                            {
                                defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                                defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                                defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                            }

                            if (runner != null)
                            {
                                if (!runner.isOut)
                                {
                                    // A runner is judged only if not yet out and in the
                                    // base-catch-out state: out if the base has not been reached,
                                    // safe if it has.
                                    if (runner.isBaseCatchOutState)
                                    {
                                        if (!runner.isBaseReach)
                                        {
                                            // These warnings are written only in simulation-time
                                            // mode during a double-play situation and do not
                                            // affect the result.
                                            if (defenseAIMgr.SIMULATION_TIME_BASE)
                                            {
                                                if (defenseAIMgr.DoublePlaySituation)
                                                {
                                                    Debug.LogWarningFormat("[병살] 병살 상황 주자아웃. 주자 : {0}", runner.m_Player.playerRole);
                                                }
                                            }

                                            OnJudgeRunnerOut(runner.m_Player.playerRole, true);

                                            if (isNetworkGame)
                                            {
                                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(runner.m_Player.playerRole, position, true);
                                                isSent = true;
                                            }
                                        }
                                        else
                                        {
                                            if (defenseAIMgr.SIMULATION_TIME_BASE)
                                            {
                                                if (defenseAIMgr.DoublePlaySituation)
                                                {
                                                    Debug.LogWarningFormat("[병살] 병살 상황 주자 세입. 주자 : {0}", runner.m_Player.playerRole);
                                                }
                                            }

                                            OnJudgeRunnerOut(runner.m_Player.playerRole, false);

                                            if (isNetworkGame)
                                            {
                                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(runner.m_Player.playerRole, position, false);
                                                isSent = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (isNetworkGame && !isSent)
                            {
                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, position);
                            }
                        }
                    }
                    break;

                // A runner reaching a base: the base it currently stands on becomes its safe base.
                // In local and tutorial games the owning side also checks for a walk-off; in other
                // games it sends the reach to the opponent instead.
                case AI_REPORT.eAR_ATTACKER_BASE_REACH:
                    {
                        player.aiAttack.IsSuccessScore();

                        //주자의 세입여부를 판단하기 위해, 세입 목표점으로 세입확정함.
                        player.aiAttack.safeBase = player.aiAttack.currentBase;

                        if (defenseTeam.isControl || defenseTeam.isAI)
                        {
                            if (isLocalGame || isTutorial)
                            {
                                // The projected score adds the runners about to score to the
                                // batting side. Example: bottom of the 9th, away 3, home 2, two
                                // scoring runners gives home 4, so IsBatterWalkOff returns true
                                // and the Score state is forced.
                                int awayScore = gameInfo.awayScore;
                                int homeScore = gameInfo.homeScore;

                                if (this.awayTeam == this.attackTeam)
                                {
                                    awayScore += playerMgr.runnerMgr.GetScoreRunner();
                                }
                                else if (this.homeTeam == this.attackTeam)
                                {
                                    homeScore += playerMgr.runnerMgr.GetScoreRunner();
                                }

                                if (IsBatterWalkOff(awayScore, homeScore))
                                {
                                    // A batter with no safe base is credited with first so the
                                    // winning hit counts (a walked batter's walk is recorded as such).
                                    if (attackTeam.curBatter.aiAttack.safeBase == 0 && !attackTeam.curBatter.aiAttack.isWalk)
                                        attackTeam.curBatter.aiAttack.safeBase = 1;

                                    SetGameState(StateType.Score, true);
                                }
                            }
                            else
                            {
                                Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_BASE_REACH(player);
                            }
                        }
                    }
                    break;

                // A tag on a specific runner follows the same rules as a base catch, except that
                // the tagged player is judged directly and the call is skipped when player or its
                // attack AI is missing.
                case AI_REPORT.eAR_DEFENDER_BASE_TAG:
                    if (defenseTeam.isControl || defenseTeam.isAI)
                    {
                        if ((player != null) && (player.aiAttack != null))
                        {
                            E_PLAYER_POSITION position = defenseAIMgr.Judge_ThrowPlayerError(tagPlayer, player.aiAttack);

                            if (position != E_PLAYER_POSITION.ePP_NONE)
                            {
                                defenseAIMgr.ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
                                defenseAIMgr.ThrowErrorJudgeTargetPlayer = null;
                                defenseAIMgr.ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
                            }

                            // A runner already out produces no judgment; only the ePP_RUNNER_TOTAL
                            // tag message is sent in network games.
                            if (!player.aiAttack.isOut)
                            {
                                if (!player.aiAttack.isBaseReach)
                                {
                                    OnJudgeRunnerOut(player.playerRole, true);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, position, true);
                                    }
                                }
                                else
                                {
                                    OnJudgeRunnerOut(player.playerRole, false);

                                    if (isNetworkGame)
                                    {
                                        Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.playerRole, position, false);
                                    }
                                }
                            }
                            else
                            {
                                if (isNetworkGame)
                                {
                                    Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, position);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Records one runner as out or safe and plays the matching feedback. An unknown position
        /// does nothing; a runner already marked out only logs an error and is processed again.
        /// </summary>
        public void OnJudgeRunnerOut(E_PLAYER_POSITION position, bool isOut)
        {
            PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(position);

            if (runner == null)
                return;

            if (runner.isOut)
            {
				Debug.LogError ("주자가 이미 아웃처리가 되어있어서 잘못된 동작을 할 수도 있다.");
            }

            runner.SetOut(isOut);

            // Each out increments the out count, refreshes the scoreboard, reports Out and extends
            // both teams' inning-based staff skills by 1; a runner heading for base 4 gets the
            // home-plate out call.
            if (isOut)
            {
                gameSound.StopCheer(1.0f);
                gameInfo.IncOutCount();
                gameInterface.OnRefreshScoreBoard();

                gameInfo.turnResult = TurnResult.Out;

                gameInterface.OnTurnResult(gameInfo.turnResult);

                AddStaffSkillDuration(StaffSkiilApplyCase.Inning, 1);

                if (runner.targetBase == 4)
                    gameSound.PlaySound(GameSoundUtil.GetCallHomeOut());
                else
                    gameSound.PlaySound(GameSoundUtil.GetCallOut());

                // Commentary depends on how many runners are out on the play: with one, the first
                // matching case among steal, hold judgment, foul fly out and ground ball is used;
                // with two, the play is treated as a double play; with more, nothing is said.
                int outRunnerCnt = playerMgr.GetOutRunnerCount();
                if (outRunnerCnt == 1)
                {
                    if (gameInfo.isSteal)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.StealFail);
                    else if (gameInfo.holdBase != BaseType.Max)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    else if (gameInfo.hitResult == HitResult.FlyOut && gameInfo.isFoul)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.FoulFlyOut);
                    else if (gameInfo.hitResult == HitResult.GroundBall)
                        commentaryMgr.PlayCommentary(CommentatorSoundType.DefenderThrowResult);
                }
                else if (outRunnerCnt == 2)
                {
                    Debug.LogWarningFormat("[병살]성공! {0}회{1} {2}아웃 병살 성공!", gameInfo.inning, gameInfo.inningType == InningType.Top ? "초" : "말", gameInfo.outCount);
                    commentaryMgr.PlayCommentary(CommentatorSoundType.DoublePlay);
				}
            }
            else
            {
                // A safe call gets commentary only while no runner is out on the play, and steal
                // success only when the judged runner is the one flagged to steal from that base;
                // only then is the runner passed to the interface.
                gameInfo.turnResult = TurnResult.Safe;

                Player getBasePlayer = null;

                int outRunnerCnt = playerMgr.GetOutRunnerCount();
                if (outRunnerCnt == 0)
                {
                    if (gameInfo.isSteal)
                    {
                        if ((position == E_PLAYER_POSITION.ePP_RUNNER_1B && gameInfo.stealInfo.steal1Bto2B) ||
                            (position == E_PLAYER_POSITION.ePP_RUNNER_2B && gameInfo.stealInfo.steal2Bto3B) ||
                            (position == E_PLAYER_POSITION.ePP_RUNNER_3B && gameInfo.stealInfo.steal3BtoHome))
                        {
                            commentaryMgr.PlayCommentary(CommentatorSoundType.StealSuccess);
                            getBasePlayer = runner.m_Player;
                        }
                    }
                    else if (gameInfo.holdBase != BaseType.Max)
                    {
                        commentaryMgr.PlayCommentary(CommentatorSoundType.HoldJudge);
                    }
                }

                gameInterface.OnTurnResult(gameInfo.turnResult, getBasePlayer);

                if (runner.targetBase == 4)
                    gameSound.PlaySound(GameSoundUtil.GetCallHomeSafe());
                else
                    gameSound.PlaySound(GameSoundUtil.GetCallSafe());
            }

            //주자아웃/세입 판단은 목표점이 주자병에게 전달되고 성공/실패한다,
            playerMgr.JudgeRunnerOut(isOut, runner.targetBase, runner.isCompete);

            defenseAIMgr.OnRunnerOut(isOut);

            if (this.gameCamera.cameraType == CameraType.Contend_base1)
                slowMotionMgr.StopSlowMotion(CameraSlowMotionKind.Contend_1B);
            else if (this.gameCamera.cameraType == CameraType.Contend_home)
                slowMotionMgr.StopSlowMotion(CameraSlowMotionKind.Contend_Home);
        }

        /// <summary>
        /// Sets or clears a runner's steal flag and start delay. A steal delay starts from a random
        /// value based on runner speed; when the catcher's defense beats the runner's speed by more
        /// than StatCompareMin, an offset is added and the total is capped by the StealStartTimeMin
        /// (or AI) value. A forced steal overrides everything. Clearing a steal stores a delay of
        /// 0.
        /// </summary>
        public void SetStealToggle(E_PLAYER_POSITION position, bool steal)
        {
            float delayTime = 0.0f;
            if (steal)
            {
                Player player = playerMgr.GetPlayer(position);
                if (player != null)
                {
                    delayTime = Utility.GetRandomStealDelayTime(attackTeam.isAI, player.playerStatus.GetStatus(PlayerStatusType.C_Speed));

                    if (defenseTeam.catcher != null)
                    {
                        // Worked example: defense 80 and speed 50 give diff 30; with
                        // StatCompareMax 60, t = 0.5, and offsets 0 to 0.4 add 0.2. Diffs above
                        // the maximum are clamped first, so t never exceeds 1.
                        float diff = defenseTeam.catcher.playerStatus.GetStatus(PlayerStatusType.C_Defense) - player.playerStatus.GetStatus(PlayerStatusType.C_Speed);
                        if (GameConfigTBL.GetData(GameConfigType.StatCompareMin) < diff)
                        {
                            diff = Mathf.Min(diff, GameConfigTBL.GetData(GameConfigType.StatCompareMax));
                            float t = diff / GameConfigTBL.GetData(GameConfigType.StatCompareMax);
                            float offset = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMin), GameConfigTBL.GetData(GameConfigType.StatCompareOffsetMax), t);
                            delayTime += offset;

                            if (attackTeam.isAI)
                                delayTime = Mathf.Min(delayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMinAI));
                            else
                                delayTime = Mathf.Min(delayTime, GameConfigTBL.GetData(GameConfigType.StealStartTimeMin));
                        }
                    }
                }

                if (gameForce.isActive == true)
                {
                    // 강제 훔치기 상태라면 디폴트 시간다
                    delayTime = gameForce.runForce.StealDelayTime;
                }
            }

            // Only the three runner positions store anything; other positions are ignored.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    gameInfo.stealInfo.steal1Bto2B = steal;
                    gameInfo.stealInfo.stealDelayTime1Bto2B = delayTime;
                    break;

                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    gameInfo.stealInfo.steal2Bto3B = steal;
                    gameInfo.stealInfo.stealDelayTime2Bto3B = delayTime;
                    break;

                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    gameInfo.stealInfo.steal3BtoHome = steal;
                    gameInfo.stealInfo.stealDelayTime3BtoHome = delayTime;
                    break;
            }
        }


        /// <summary>
        /// Makes the three runner slots match the given IDs, where 0 means the base should be
        /// empty. The first slot that differs (empty but ID nonzero, or occupied by another player)
        /// causes all three runners to be destroyed and recreated; the loop then goes on checking
        /// later slots against the rebuilt runners.
        /// </summary>
        public void SynchRunner(int runnerID1, int runnerID2, int runnerID3)
        {
            Player runner = null;
            int[] runnerID = new[] { runnerID1, runnerID2, runnerID3 };
            for (int i = 0; i < 3; i++)
            {
                runner = playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_RUNNER_1B + i));
                if (runner == null)
                {
                    if (runnerID[i] == 0)
                        continue;
                }
                else
                {
                    if (runner.playerID == runnerID[i])
                        continue;
                }

                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, runnerID1);
                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, runnerID2);
                playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_3B, runnerID3);
            }
        }

        /// <summary>
        /// Replaces a single runner by ID; it never creates a runner on an empty base, and it
        /// ignores non-runner positions and a slot that already holds that ID.
        /// </summary>
        public void SynchRunner(E_PLAYER_POSITION eRunner, int runnerId)
        {
            if (eRunner < E_PLAYER_POSITION.ePP_RUNNER_1B || eRunner > E_PLAYER_POSITION.ePP_RUNNER_3B)
                return;

            Player runner = playerMgr.GetPlayer(eRunner);

            if (runner == null)
                return;

            if (runner.playerID == runnerId)
                return;

            playerMgr.DestoyPlayer(eRunner);
            playerMgr.CreateRunner(eRunner, runnerId);
        }

        /// <summary>
        /// Re-sends or replays the current step of the match for network sync. Most states resend
        /// their completion status only when gameInfo.matchStatus shows that step is complete;
        /// PitchAndSteal is re-entered by force, ThrowWait reselects the pitch and resends both
        /// throw-ready messages, and Throw marks the attack's throw as finished.
        /// </summary>
        public void OnSynchMatchState()
        {
            switch (GetGameState())
            {
                case StateType.None:
                    {
                        // From None, InPlayEnd is sent while either team is still in its intro,
                        // and the machine is then forced to Wait.
                        if ((homeTeam.matchPlayerState == MatchPlayerStatus.Intro)
                            || (awayTeam.matchPlayerState == MatchPlayerStatus.Intro))
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                        }

                        SetGameState(StateType.Wait, true);
                    }
                    break;
                case StateType.Wait:
                    {
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                    }
                    break;
                case StateType.DefenseLineupInfo:
                    {
                        if (gameInfo.matchStatus == MatchStatus.IntroComplete)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
                        }
                    }
                    break;
                case StateType.BatterAdmission:
                    {
                        if (gameInfo.matchStatus == MatchStatus.BatterAdmissionComplete)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                        }
                    }
                    break;
                case StateType.PitchAndSteal:
                    {
                        SetGameState(StateType.PitchAndSteal, true);
                    }
                    break;
                case StateType.ThrowWait:
                    {
                        OnSelectPitchType();
                        Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
                        Instance.matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
                    }
                    break;
                case StateType.Throw:
                    {
                        gameInfo.isAttackThrowEnd = true;
                    }
                    break;
                case StateType.TurnEnd:
                    {
                        if (gameInfo.matchStatus == MatchStatus.TurnEndComplete)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
                        }
                    }
                    break;
                case StateType.Score:
                    {
                        if (gameInfo.matchStatus == MatchStatus.ScoreComplete)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
                        }
                    }
                    break;
                case StateType.ChangeInningEnd:
                    {
                        Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
                    }
                    break;
                case StateType.ThrowEnd:
                case StateType.ControlEnd:
                case StateType.HomeRun:
                    {
                        if (gameInfo.matchStatus == MatchStatus.InPlayEnd)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                        }
                    }
                    break;
                case StateType.ChangePlayer:
                    {
                        if (gameInfo.matchStatus == MatchStatus.ChangePlayerComplete)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                        }
                    }
                    break;
                // A pause not started by this player is answered with an unpause message.
                case StateType.Pause:
                    {
                        if (!gameInfo.isMyPause)
                        {
                            gameInfo.isMyPause = false;
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores some of the current pitcher's stamina at a half-inning change, from the second
        /// inning on. It counts completed plate-appearance results in the half-inning just before
        /// the one now starting: the previous inning's bottom when now in a top half, the same
        /// inning's top when now in a bottom half.
        /// </summary>
        public void RecoveryPitcherStamina()
        {
            if (gameInfo.inning > 1)
            {
                float fPitcherRec = defenseTeam.pitcher.playerStatus.GetStatus(PlayerStatusType.P_Recovery);
                float protageCorrection = 0.0f;

                List<GameSituationInfo> situationInfo = null;

                if (gameInfo.inningType == InningType.Top)
                    situationInfo = gameSituation.GetListToInning(gameInfo.inning - 1, InningType.Bottom);
                else
                    situationInfo = gameSituation.GetListToInning(gameInfo.inning, InningType.Top);

                if (situationInfo != null)
                {
                    foreach (GameSituationInfo sit in situationInfo)
                    {
                        if ((sit.situation == GameSituationType.HIT) ||
                            (sit.situation == GameSituationType.HIT_2B) ||
                            (sit.situation == GameSituationType.HIT_3B) ||
                            (sit.situation == GameSituationType.HR) ||
                            (sit.situation == GameSituationType.BB) ||
                            (sit.situation == GameSituationType.HBP) ||
                            (sit.situation == GameSituationType.SF) ||
                            (sit.situation == GameSituationType.SAC) ||
                            (sit.situation == GameSituationType.SO) ||
                            (sit.situation == GameSituationType.GO) ||
                            (sit.situation == GameSituationType.AO) ||
                            (sit.situation == GameSituationType.GDP) ||
                            (sit.situation == GameSituationType.TP))
                        {
                            protageCorrection += 1.0f;
                        }
                    }
                }

                // proCorrectionRes is a status-based multiplier derived from the pitcher's
                // recovery stat and the two table bounds.
                float proCorrectionRes = Utility.CalcStatus(GameRuleData.RECOVERY_INN_PROTAGE_MAX,
                                                            GameRuleData.RECOVERY_INN_PROTAGE_MIN, fPitcherRec);

                float Basic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_BASIC);
                float Limit = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_LIMIT);
                float Variable_Basic = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_BASIC);
                float Variable_Decrease_Con = GameRuleTBL.GetData(GameRuleData.RECOVERY_INN_VARIABLE_DECREASE_CON);

                // Example: 4 counted results, 60 pitches, decrease constant 0.5, 9 outs and
                // variable basic 10 give 4 × 60 × 0.5 / 9 / 10 ≈ 1.33; with Basic 5 the result is
                // 6.33, times a multiplier of 1.2 is 7.6, and a Limit of 10 leaves 7.6 to add.
                float finalRes = Basic + (protageCorrection *
                                          defenseTeam.pitcher.playerBase.pitchCount *
                                          Variable_Decrease_Con /
                                          defenseTeam.pitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs) /
                                          Variable_Basic);
                defenseTeam.pitcher.StaminaValue += Mathf.Min(finalRes * proCorrectionRes, Limit);
            }
        }

        /// <summary>
        /// Drains the pitcher's stamina for one event. Network games skip this entirely. The
        /// release quality picks a min/max pair; any release type not listed uses the Power pair.
        /// </summary>
        public void CalcPitcherStamina(DecreaseStaminaType type, int count = 1)
        {
            if (isNetworkGame)
                return;

            float maxC, minC;
            switch (gameInfo.pitchRelease)
            {
                case PitchRelease.Normal:
                    {
                        maxC = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Max);
                        minC = GameRuleTBL.GetData(GameRuleData.Normal_Decrease_Con_Min);
                    }
                    break;
                default:
                case PitchRelease.Power:
                    {
                        maxC = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Max);
                        minC = GameRuleTBL.GetData(GameRuleData.Power_Decrease_Con_Min);
                    }
                    break;
                case PitchRelease.Best:
                    {
                        maxC = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Max);
                        minC = GameRuleTBL.GetData(GameRuleData.Best_Decrease_Con_Min);
                    }
                    break;
                case PitchRelease.Fail:
                    {
                        maxC = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Max);
                        minC = GameRuleTBL.GetData(GameRuleData.Fail_Decrease_Con_Min);
                    }
                    break;
            }

            Player player = defenseTeam.pitcher;
            // Mathf.Lerp clamps releaseRate to 0..1. Example: min 0.5, max 1.5, rate 0.4 gives
            // 0.9; count 2 makes 1.8, and a Hit adds its constant. Hold replaces the whole amount,
            // ignoring release and count.
            float decreaseStamina = Mathf.Lerp(minC, maxC, gameInfo.releaseRate) * count;
            switch (type)
            {
                case DecreaseStaminaType.Hit:
                    decreaseStamina += GameRuleTBL.GetData(GameRuleData.Hit_Decrease_Con);
                    break;
                case DecreaseStaminaType.Homerun:
                    decreaseStamina += GameRuleTBL.GetData(GameRuleData.HR_Decrease_Con);
                    break;
                case DecreaseStaminaType.Hold:
                    decreaseStamina = GameRuleTBL.GetData(GameRuleData.HoldStaminaMinus);
                    break;

            }

            // The full-count rule scales the drain by a table factor, and stamina never goes below
            // 0.
            if (gameInfo.gameRule == GameRule.FullCount)
                decreaseStamina *= GameRuleTBL.GetData(GameRuleData.Fullcount_StaminaMinus_Protage);


            player.StaminaValue -= decreaseStamina;
            if (player.StaminaValue < 0)
                player.StaminaValue = 0;
        }

        /// <summary>
        /// Makes at most one automatic substitution for AI-run teams and returns true once it is
        /// issued. The defense is checked first, pitcher before fielder, then the attack, pinch
        /// hitter before pinch runner. While changeLockInning is above 0 for an AI defense, the
        /// method returns false at once and the attack is not checked either.
        /// </summary>
        public bool CheckPlayerChange()
        {
            //자동교체 체크
            if (defenseTeam.isAI)
            {
                if (gameInfo.changeLockInning > 0)
                {
                    return false;
                }

                int changeTarget = -1;

                // In network games the AI only considers a change when the team still has pauses
                // left (pauseCount above 0).
                if (!isNetworkGame || defenseTeam.pauseCount > 0)
                {
                    if (isAllStar)
                        changeTarget = aiPlayerFunc.CheckPitcherChange_AllStar();
                    else
                        changeTarget = aiPlayerFunc.CheckPitcherChange();
                }


                if (changeTarget != -1)
                {
                    // Each change follows the same order: Start with the side flag, Change with
                    // incoming and outgoing IDs, then ChangeComplete to get the list; a failure at
                    // either step aborts with false.
                    changeMgr.Start(false);

                    if (!changeMgr.Change(defenseTeam.pitchers[changeTarget].playerID, defenseTeam.pitcher.playerID))
                    {
                        return false;
                    }

                    List<ChangeData> changeList = null;

                    if (!changeMgr.ChangeComplete(out changeList))
                    {
                        return false;
                    }


                    // In network games a pause and the change list are sent; a local game without
                    // a keeper applies the change at once and enters ChangePlayer, while a
                    // keeper-run game sends the list to GameKeeper and pauses until it comes back.
                    if (isNetworkGame)
                    {
                        //네  트  워  크
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(this.awayTeam == this.defenseTeam, changeList);
                    }
                    else
                    {
                        //소  리

                        //단색 게임
                        if (gameKeeper == null)
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            this.ChangePlayer(defenseTeam.teamInfo.fieldType, changeList, null);
                            SetGameState(StateType.ChangePlayer);
                        }
                        //게임 키퍼
                        else
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            GameKeeper.OnSend_INGAME_PLAYER_CHANGE(this.awayTeam == this.defenseTeam, changeList);
                            //교체 리스트가 채워질때까지 멈춘다.
                            SetGameState(StateType.Pause, true);
                        }
                    }

                    return true;
                }
                else
                {
                    int defenderChangeTarget = -1;
                    PlayerPosition position = PlayerPosition.Max;


                    if (!isNetworkGame || defenseTeam.pauseCount > 0)
                    {
                        defenderChangeTarget = aiPlayerFunc.CheckDefenderChange(out position);
                    }


                    if (defenderChangeTarget != -1 && position != PlayerPosition.Max)
                    {
                        changeMgr.Start(false);

                        // The incoming fielder is taken from the batters list and the outgoing one
                        // from the defender map at the chosen position.
                        if (!changeMgr.Change(defenseTeam.batters[defenderChangeTarget].playerID, defenseTeam.defender[position].playerID))
                        {
                            return false;
                        }

                        List<ChangeData> changeList = null;

                        if (!changeMgr.ChangeComplete(out changeList))
                        {
                            return false;
                        }


                        if (isNetworkGame)
                        {
                            //네  트  워  크
                            Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true);
                            Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(this.awayTeam == this.defenseTeam, changeList);
                        }
                        else
                        {
                            if (gameKeeper == null)
                            {
                                this.gameSound.PlaySound(EffectSoundType.CallTime);
                                this.ChangePlayer(defenseTeam.teamInfo.fieldType, changeList, null);
                                SetGameState(StateType.ChangePlayer);
                            }
                            else
                            {
                                this.gameSound.PlaySound(EffectSoundType.CallTime);
                                GameKeeper.OnSend_INGAME_PLAYER_CHANGE(this.awayTeam == this.defenseTeam, changeList);
                                //교체 리스트가 채워질때까지 멈춘다.
                                SetGameState(StateType.Pause, true);
                            }
                        }

                        return true;
                    }
                }
            }


            //자동교체 체크
            if (attackTeam.isAI)
            {
                int changeTarget = -1;

                if (!isNetworkGame || attackTeam.pauseCount > 0)
                {
                    changeTarget = aiPlayerFunc.CheckBatterChange();
                }

                if (changeTarget != -1)
                {
                    changeMgr.Start(true);

                    if (!changeMgr.Change(attackTeam.batters[changeTarget].playerID, attackTeam.curBatter.playerID))
                    {
                        return false;
                    }

                    List<ChangeData> changeList = null;

                    if (!changeMgr.ChangeComplete(out changeList))
                    {
                        return false;
                    }


                    // Unlike the defensive branches, network attack-side changes also force the
                    // Pause state after sending.
                    if (isNetworkGame)
                    {
                        //네  트  워  크
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(this.awayTeam == this.attackTeam, changeList);
                        SetGameState(StateType.Pause, true);
                    }
                    else
                    {
                        //단색 게임
                        if (gameKeeper == null)
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            this.ChangePlayer(attackTeam.teamInfo.fieldType, changeList, null);
                            SetGameState(StateType.ChangePlayer);
                        }
                        //게임 키퍼
                        else
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            GameKeeper.OnSend_INGAME_PLAYER_CHANGE(this.awayTeam == this.attackTeam, changeList);
                            //교체 리스트가 채워질때까지 멈춘다.
                            SetGameState(StateType.Pause, true);
                        }
                    }

                    return true;
                }

                int targetIndex = -1;
                Player targetPlayer = null;

                if (!isNetworkGame || attackTeam.pauseCount > 0)
                {
                    targetIndex = aiPlayerFunc.CheckRunnerChange(out targetPlayer);
                }

                if (targetIndex != -1 && targetPlayer != null)
                {
                    changeMgr.Start(true);

                    if (!changeMgr.Change(attackTeam.batters[targetIndex].playerID, targetPlayer.playerID))
                    {
                        return false;
                    }

                    List<ChangeData> changeList = null;

                    if (!changeMgr.ChangeComplete(out changeList))
                    {
                        return false;
                    }


                    if (isNetworkGame)
                    {
                        //네  트  워  크
                        Instance.matchProtocol.OnSend_N_MATCH_PAUSE(true);
                        Instance.matchProtocol.OnSend_N_MATCH_PLAYER_CHANGE(this.awayTeam == this.attackTeam, changeList);
                        SetGameState(StateType.Pause, true);
                    }
                    else
                    {
                        //단색 게임
                        if (gameKeeper == null)
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            this.ChangePlayer(attackTeam.teamInfo.fieldType, changeList, null);
                            SetGameState(StateType.ChangePlayer);
                        }
                        //게임 키퍼
                        else
                        {
                            this.gameSound.PlaySound(EffectSoundType.CallTime);
                            GameKeeper.OnSend_INGAME_PLAYER_CHANGE(this.awayTeam == this.attackTeam, changeList);
                            //교체 리스트가 채워질때까지 멈춘다.
                            SetGameState(StateType.Pause, true);
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fast-forwards AI-vs-AI pitches. Each pass prepares and simulates one pitch; the loop
        /// continues only for a counted strike, ball or foul with no steal running. It returns,
        /// leaving the pitch to be played out, on a hit-by-pitch, a ball in play, a steal, a third
        /// strike or fourth ball that would end the at-bat, or a failed bunt with two strikes.
        /// </summary>
        public void CalcAIPitchAndSteal()
        {
            while (true)
            {
                gameInfo.ResetResult();

                skillCasting.RefreshGamePlayers();

                // The hit indicator is centered on the strike zone computed in Initialize before
                // the pitch is built.
                gameInfo.hitIndicatorPos = Utility.strikeZoneCenter;

                playerMgr.runnerMgr.OnEnterPitchAndSteal();

                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();

                aiPlayerFunc.CalcPitching(defenseTeam.pitcher, true);

                gameInfo.aiHitTiming = aiPlayerFunc.CalcAIHitTimming(gameInfo.pitchRelease);

                CalcAIPitchIndicatorPos();

                BallData data = BallDataTBL.GetBallData(gameInfo.pitchID);
                // The pitch spline runs from the fixed AI start point to the chosen pitch
                // position; the swing decision below reads its zero point.
                ballMgr.BuildSplinePoint(data, gameInfo.ballMovement, GameUtil.aiSimulPitchStart, gameInfo.pitchPos);

                gameInfo.isHitByPitch = playerMgr.CheckHitByPitch();
                if (gameInfo.isHitByPitch)
                {
                    return;
                }

                playerMgr.aiPlayerFunc.CalcRunnerSteal();
                playerMgr.aiPlayerFunc.CalcRunnerLead();

                gameInfo.aiBunt = false;
                gameInfo.aiSwing = false;

                gameInfo.aiBunt = aiPlayerFunc.CalcActiveBunt(defenseTeam.pitcher, attackTeam.curBatter);

                gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();

                if (gameInfo.aiBunt)
                {

                    gameInfo.buntType = aiPlayerFunc.CalcAIBuntLR();
                    // Bunt timing example: buntTiming 0.2 and ballSpeed 2 give a hit ratio of 0.9
                    // - 0.1 = 0.8.
                    gameInfo.hitRatio = 0.9f - Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed;

                    // isBuntReady is true only while OnBunt runs.
                    gameInfo.isBuntReady = true;
                    playerMgr.OnBunt();
                    gameInfo.isBuntReady = false;

                    // A missed or fouled bunt with under two strikes is counted as a strike unless
                    // it is a missed bunt during a steal; with two strikes it returns instead of
                    // counting the strike.
                    if (gameInfo.isHit == false || gameInfo.isFoul == true)
                    {
                        if (gameInfo.strikeCount < 2)
                        {
                            if (gameInfo.isFoul == false && gameInfo.isSteal == true)
                                return;

                            gameInfo.IncStrikeCount();

                            if (!isNetworkGame)
                            {
                                defenseTeam.pitcher.IncPitchCount();
                            }

                            CalcPitcherStamina(DecreaseStaminaType.Throw);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    float battingEye = attackTeam.curBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);

                    gameInfo.aiSwing = aiPlayerFunc.CalcAISwing(gameInfo.pitchRelease, this.ballMgr.splineZeroPos, battingEye, gameInfo.ballCount, gameInfo.strikeCount, attackTeam.curBatter.isLeftHand);

                    // A taken pitch is judged by where the spline's zero point falls: strikes
                    // count up to two and balls up to three, and the next one returns without
                    // being counted.
                    if (gameInfo.aiSwing == false)
                    {
                        if (GameUtil.IsStrike((Vector3)this.ballMgr.splineZeroPos) == true)
                        {
                            if (gameInfo.strikeCount < 2)
                            {
                                gameInfo.IncStrikeCount();
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (gameInfo.ballCount < 3)
                            {
                                gameInfo.IncBallCount();
                            }
                            else
                            {
                                return;
                            }
                        }

                        // A steal stops the loop after the taken pitch has been counted, so the
                        // runner's attempt is played out.
                        if (gameInfo.isSteal == true)
                            return;

                        if (!isNetworkGame)
                        {
                            defenseTeam.pitcher.IncPitchCount();
                        }

                        CalcPitcherStamina(DecreaseStaminaType.Throw);
                    }
                    else
                    {
                        //eng 가장 가까운 즉 0.8를 기준으로 빠른 또는 느린 구속을 구한다

                        int cnt = 0;
                        float SplineT = 0.8f;
                        Vector3 currentPos = Vector3.zero;
                        float offsetZ = 0.0f;

                        while (cnt < 40)
                        {
                            if (SplineT >= 1)
                            {
                                SplineT = 0.7f;
                                break;
                            }
                            currentPos = this.ballMgr.splineBall.FindPosition(SplineT);

                            offsetZ = Mathf.Abs(currentPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1));

                            // A match on the very first sample, or t reaching 1, falls back to t =
                            // 0.7.
                            if (gameInfo.aiHitTiming <= offsetZ)
                            {
                                //한번도 못찾은 경우는 실패
                                if (cnt == 0 || cnt == 40)
                                {
                                    SplineT = 0.7f;
                                    break;
                                }
                                SplineT -= 0.005f;
                                int posCnt = 0;
                                while (posCnt < 5)
                                {
                                    currentPos = this.ballMgr.splineBall.FindPosition(SplineT);

                                    offsetZ = Mathf.Abs(currentPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1));

                                    if (gameInfo.aiHitTiming <= offsetZ)
                                        break;
                                    posCnt++;
                                    SplineT += 0.001f;
                                }
                                break;
                            }

                            cnt++;
                            SplineT += 0.005f;
                        }

                        // hitRatio subtracts the motion lead time: t 0.83 with hitMotionTime 0.1
                        // and ballSpeed 2 gives 0.78.
                        gameInfo.hitRatio = SplineT - Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;

                        playerMgr.OnSwing(gameInfo.hitIndicatorPos);
                        // A foul adds a strike only below two strikes, so fouls at two strikes
                        // keep the loop going; a missed swing follows the bunt rules, and any fair
                        // contact returns.
                        if (gameInfo.isFoul == true)
                        {
                            if (gameInfo.strikeCount < 2)
                                gameInfo.IncStrikeCount();

                            if (!isNetworkGame)
                            {
                                defenseTeam.pitcher.IncPitchCount();
                            }

                            CalcPitcherStamina(DecreaseStaminaType.Throw);
                        }
                        else
                        {
                            if (gameInfo.isHit == false)
                            {
                                if (gameInfo.strikeCount < 2)
                                {
                                    if (gameInfo.isSteal == true)
                                        return;

                                    gameInfo.IncStrikeCount();

                                    if (!isNetworkGame)
                                    {
                                        defenseTeam.pitcher.IncPitchCount();
                                    }

                                    CalcPitcherStamina(DecreaseStaminaType.Throw);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts crowd cheering for the batting team unless a cheer is already playing. The
        /// batter's own song is tried first at 30% when its name string is longer than 5
        /// characters; otherwise, at another 30%, a team cheer; otherwise, at two strikes only, a
        /// fighting cheer chosen by which team is defending.
        /// </summary>
        public void PlayCheer()
        {
            if (gameSound.isPlayingCheer)
                return;

            if (attackTeam.curBatter.playerBase.playerData.cheerSong.Length > 5 &&
                Utility.CheckRandomPer100(30.0f))
            {
                gameSound.PlayCheer(attackTeam.curBatter.playerBase.playerData.cheerSong);
            }
            else if (Utility.CheckRandomPer100(30.0f))
            {
                TeamListData teamList = TeamListTBL.GetData(attackTeam.teamInfo.teamID);
                if (teamList != null)
                {
                    int count = 0;

                    // Team cheers are counted from the start until the first entry shorter than 5
                    // characters, up to 10, so teamCheer needs 10 entries when all are long.
                    for (; count < 10; count++)
                    {
                        if (teamList.teamCheer[count].Length < 5)
                            break;
                    }

                    // The roll covers the two built-in songs plus the counted team cheers: with
                    // count 3 the roll is 0–4, where 0 and 1 pick the built-in home/away songs and
                    // 2–4 pick teamCheer[0..2].
                    int rand = UnityEngine.Random.Range(0, count + 2);
                    switch (rand)
                    {
                        case 0: gameSound.PlayCheer((attackTeam == homeTeam) ? CheerSoundType.Home_1 : CheerSoundType.Away_1); break;
                        case 1: gameSound.PlayCheer((attackTeam == homeTeam) ? CheerSoundType.Home_2 : CheerSoundType.Away_2); break;
                        default: gameSound.PlayCheer(teamList.teamCheer[rand - 2]); break;
                    }
                }
            }
            else if (gameInfo.strikeCount == 2)
            {
                gameSound.PlayCheer((defenseTeam == homeTeam) ? CheerSoundType.Home_Fighting : CheerSoundType.Away_Fighting);
            }
        }

        /// <summary>
        /// True once play is past the finishing half-inning or in it. With finish 9 Bottom: 9 Top
        /// is false, 9 Bottom is true and 10 Top is true.
        /// </summary>
        public bool IsFinishInning()
        {
            return (gameInfo.inning > gameInfo.finishInning ||
                (gameInfo.inning == gameInfo.finishInning && gameInfo.inningType == gameInfo.finishInningType));
        }

        /// <summary>
        /// Rebuilds a match from the DataManager's saved snapshot: counts, inning and half, total
        /// and per-inning scores, hits, balls and errors, then switches sides with ChangeInning.
        /// That switch must come before the batting order and pitcher are read, since both go
        /// through attackTeam and defenseTeam. Returns false only when there is no game info or
        /// score.
        /// </summary>
        public bool RestartMatch()
        {
            if (gameInfo == null || gameInfo.gameScore == null)
                return false;

            DataManager dataMgr = Instance.dataMgr;

            gameInfo.SetOutCount(dataMgr.gameLoader.outCount);
            gameInfo.SetStrikeCount(dataMgr.gameLoader.strikeCount);
            gameInfo.SetBallCount(dataMgr.gameLoader.ballCount);

            gameInfo.gameScore.Reset(1, Config.gameMaxInning);
            gameInfo.gameScore.SetInning(dataMgr.gameLoader.playInning);
            gameInfo.gameScore.SetInningType(dataMgr.gameLoader.playInningType);

            gameInfo.gameScore.awayScore = dataMgr.gameLoader.awayTeamInfo.score;
            foreach (var inningScore in dataMgr.gameLoader.awayTeamInfo.inningScore)
                gameInfo.gameScore.awayInningScore.SetScore(inningScore.inning, inningScore.score);

            gameInfo.gameScore.homeScore = dataMgr.gameLoader.homeTeamInfo.score;
            foreach (var inningScore in dataMgr.gameLoader.homeTeamInfo.inningScore)
                gameInfo.gameScore.homeInningScore.SetScore(inningScore.inning, inningScore.score);

            gameInfo.gameScore.awayRecord.SetHits(dataMgr.gameLoader.awayTeamInfo.hitCount);
            gameInfo.gameScore.awayRecord.SetBalls(dataMgr.gameLoader.awayTeamInfo.ballCount);
            gameInfo.gameScore.awayRecord.SetErrors(dataMgr.gameLoader.awayTeamInfo.errorCount);

            gameInfo.gameScore.homeRecord.SetHits(dataMgr.gameLoader.homeTeamInfo.hitCount);
            gameInfo.gameScore.homeRecord.SetBalls(dataMgr.gameLoader.homeTeamInfo.ballCount);
            gameInfo.gameScore.homeRecord.SetErrors(dataMgr.gameLoader.homeTeamInfo.errorCount);

            this.ChangeInning(dataMgr.gameLoader.playInningType, false);

            if (this.attackTeam == this.awayTeam)
            {
                attackTeam.SetBattingOrder(dataMgr.gameLoader.awayTeamInfo.batterIndex);
            }
            else
            {
                attackTeam.SetBattingOrder(dataMgr.gameLoader.homeTeamInfo.batterIndex);
            }

            // The current pitcher's pitch count is reset and stamina is restored from the saved
            // player entry matched by pitcher ID on the fielding team's side.
            defenseTeam.pitcher.playerBase.pitchCount = 0;

            {
                xPlayerData targetData = null;
                if (this.defenseTeam == this.awayTeam)
                {
                    foreach (var data in dataMgr.gameLoader.awayTeamInfo.players)
                    {
                        if (data.playerID == defenseTeam.pitcher.playerID)
                        {
                            targetData = data;
                            break;
                        }
                    }
                }
                else if (this.defenseTeam == this.homeTeam)
                {
                    foreach (var data in dataMgr.gameLoader.homeTeamInfo.players)
                    {
                        if (data.playerID == defenseTeam.pitcher.playerID)
                        {
                            targetData = data;
                            break;
                        }
                    }
                }

                defenseTeam.pitcher.StaminaRate = targetData.staminaRate;
            }

            {
                int runner1B = dataMgr.gameLoader.runner_01base.playerID;
                int runner2B = dataMgr.gameLoader.runner_02base.playerID;
                int runner3B = dataMgr.gameLoader.runner_03base.playerID;

                // The runners are rebuilt from the saved base IDs, with 0 meaning an empty base.
                SynchRunner(runner1B, runner2B, runner3B);
            }

            return true;
        }

        /// <summary>
        /// Picks the defensive formation. A team with a formation set manually and not AI-run uses
        /// it directly; otherwise formationId is reset to 0 and the auto table is searched for the
        /// lowest uID whose rules all match.
        /// </summary>
        public void AdjustDefenseFormation()
        {
            if ((defenseTeam.defenseForm.formationId <= 0) || defenseTeam.isAI)
            {

                defenseTeam.defenseForm.formationId = 0;
                int targetFormationId = int.MaxValue;

                AutoFormationData targetFormation = null;

                Player batter = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
                if (batter != null)
                {
                    Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
                    Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
                    Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

                    var formationList = AutoDefenseFormationTBL.GetDataList();
                    for (int i = 0; i < formationList.Count; i++)
                    {
                        targetFormation = formationList[i];
                        // Only entries with a smaller uID than the current best are tested, so the
                        // result is the lowest matching uID whatever the list order.
                        if (targetFormation.uID < targetFormationId)
                        {
                            // The score difference is taken from the player's team's side (home
                            // when home is the player's team), not from the defending team's side.
                            int scoreDiff = (homeTeam.isMyTeam) ?
                                gameInfo.homeScore - gameInfo.awayScore : gameInfo.awayScore - gameInfo.homeScore;

                            if ((targetFormation.scoreMin <= scoreDiff && scoreDiff <= targetFormation.scoreMax) &&
                            (targetFormation.inningMin <= gameInfo.inning && gameInfo.inning <= targetFormation.inningMax) &&
                            (targetFormation.outCountMin <= gameInfo.outCount && gameInfo.outCount <= targetFormation.outCountMax) &&
                            (targetFormation.strikeCountMin <= gameInfo.strikeCount && gameInfo.strikeCount <= targetFormation.strikeCountMax) &&
                            (targetFormation.ballCountMin <= gameInfo.ballCount && gameInfo.ballCount <= targetFormation.ballCountMax) &&

                            (
                            (targetFormation.runnerEmpty == 1 && runner1B == null && runner2B == null && runner3B == null) ||
                            (targetFormation.runner1B == 1 && runner1B != null && runner2B == null && runner3B == null) ||
                            (targetFormation.runner2B == 1 && runner1B == null && runner2B != null && runner3B == null) ||
                            (targetFormation.runner3B == 1 && runner1B == null && runner2B == null && runner3B != null) ||
                            (targetFormation.runner1B2B == 1 && runner1B != null && runner2B != null && runner3B == null) ||
                            (targetFormation.runner1B3B == 1 && runner1B != null && runner2B == null && runner3B != null) ||
                            (targetFormation.runner2B3B == 1 && runner1B == null && runner2B != null && runner3B != null) ||
                            (targetFormation.runnerFull == 1 && runner1B != null && runner2B != null && runner3B != null)
                            ) &&

                            (
                            (runner1B == null || (targetFormation.runner1BSpeedMin <= runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner1B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= targetFormation.runner1BSpeedMax)) &&
                            (runner2B == null || (targetFormation.runner2BSpeedMin <= runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner2B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= targetFormation.runner2BSpeedMax)) &&
                            (runner3B == null || (targetFormation.runner3BSpeedMin <= runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed) && runner3B.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= targetFormation.runner3BSpeedMax))
                            ) &&

                            (
                            (targetFormation.hitterSpeedMin <= batter.playerStatus.GetStatus(PlayerStatusType.C_Speed) && batter.playerStatus.GetStatus(PlayerStatusType.C_Speed) <= targetFormation.hitterSpeedMax) &&
                            (targetFormation.hitterPowerMin <= batter.playerStatus.GetStatus(PlayerStatusType.B_Power) && batter.playerStatus.GetStatus(PlayerStatusType.B_Power) <= targetFormation.hitterPowerMax)
                            ) &&

                            (
                            targetFormation.HitType == 0 ||
                            (targetFormation.HitType == 1 && batter.isLeftHand) ||
                            (targetFormation.HitType == 2 && !batter.isLeftHand)
                            )
                            )
                                targetFormationId = targetFormation.uID;
                        }
                    }
                }

                // Tutorials always use the default formation, as does a search with no match.
                if (isTutorial)
                    targetFormationId = int.MaxValue;

                if (targetFormationId == int.MaxValue)
                {
                    defenseTeam.defenseForm.adjustFormId = (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID);
                }
                else
                {
                    var formation = AutoDefenseFormationTBL.GetFormationData(targetFormationId);
                    defenseTeam.defenseForm.adjustFormId = formation.formationGroupID;
                }

                defenseAIMgr.SetFormation(defenseTeam.defenseForm.adjustFormId, false);
            }
            else
            {
                defenseAIMgr.SetFormation(defenseTeam.defenseForm.formationId, false);
            }
        }

        /// <summary>
        /// Plays the homerun fireworks and flash. Low quality skips both. Fire needs an open-air
        /// stadium, inning 5 or later and a path string longer than 5 characters; the flash only
        /// needs its path string to be longer than 5 characters.
        /// </summary>
        public void PlayHomerunEffect()
        {
            //저사양은 홈런 이펙트 아에 출력 안함.
            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                return;

            if (stadiumMgr.stadiumData.isDome == false && 5 <= gameInfo.inning && 5 < stadiumMgr.stadiumData.HRFirePath.Length)
            {
                effectMgr.PlayEffect(EffectType.HomeRun, stadiumMgr.stadiumData.HRFirePath);
            }

            if (5 < stadiumMgr.stadiumData.HRFlashPath.Length)
            {
                effectMgr.PlayEffect(EffectType.Flash, stadiumMgr.stadiumData.HRFlashPath);
            }
        }

        /// <summary>
        /// Cancels a steal into a base whose runner is not also stealing. Second base is checked
        /// before first on purpose: with runners on all bases, 1B and 2B flagged and 3B not, the 2B
        /// steal is cancelled first, which then cancels the 1B steal too.
        /// </summary>
        public void CheckStealToggle()
        {
            if (gameInfo.stealInfo.steal2Bto3B)
            {
                if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null && !gameInfo.stealInfo.steal3BtoHome)
                {
                    gameInfo.stealInfo.steal2Bto3B = false;
                    gameInfo.stealInfo.stealDelayTime2Bto3B = 0;
                }
            }

            if (gameInfo.stealInfo.steal1Bto2B)
            {
                if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null && !gameInfo.stealInfo.steal2Bto3B)
                {
                    gameInfo.stealInfo.steal1Bto2B = false;
                    gameInfo.stealInfo.stealDelayTime1Bto2B = 0;
                }
            }
        }

        // 타격스윙모션 타입 획득
        public SwingType GetHitSwingMotion(bool isBunt = false)
        {
            //플레이어 획득
            Player player = playerMgr.batter;

            //타격모션 r_BlendTree 제어
            float fBlendX = 0.0f;
            // Each axis compares the hit indicator with the strike-zone center and feeds
            // Utility.Ratio the range from the center to half the zone size on that side; the far
            // side's result is negated, and an indicator exactly at the center leaves the blend at
            // 0.
            float fBlendY = 0.0f;
            if (gameInfo.hitIndicatorPos.x < Utility.strikeZoneCenter.x)
            {
                fBlendX = Utility.Ratio(Utility.strikeZoneCenter.x,
                                        Utility.strikeZoneCenter.x + (Utility.strikeZoneSize.width / 2.0f),
                                        gameInfo.hitIndicatorPos.x);
            }
            else if (gameInfo.hitIndicatorPos.x > Utility.strikeZoneCenter.x)
            {
                fBlendX = -Utility.Ratio(Utility.strikeZoneCenter.x,
                                         Utility.strikeZoneCenter.x - (Utility.strikeZoneSize.width / 2.0f),
                                         gameInfo.hitIndicatorPos.x);
            }

            if (gameInfo.hitIndicatorPos.y < Utility.strikeZoneCenter.y)
            {
                fBlendY = Utility.Ratio(Utility.strikeZoneCenter.y,
                                        Utility.strikeZoneCenter.y + (Utility.strikeZoneSize.height / 2.0f),
                                        gameInfo.hitIndicatorPos.y);
            }
            else if (gameInfo.hitIndicatorPos.y > Utility.strikeZoneCenter.y)
            {
                fBlendY = -Utility.Ratio(Utility.strikeZoneCenter.y,
                                         Utility.strikeZoneCenter.y - (Utility.strikeZoneSize.height / 2.0f),
                                         gameInfo.hitIndicatorPos.y);
            }

            // Both blend values are written to the batter's animator before the swing type is
            // chosen.
            player.parameter.SetParameterFLOAT("HIT Blend X", fBlendX);
            player.parameter.SetParameterFLOAT("HIT Blend Y", fBlendY);

            int index = 0;

            // Index 0 means the indicator is inside both dead zones; otherwise the grid index is
            // computed.
            if (!((-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= fBlendX && fBlendX <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X)) &&
                (-GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= fBlendY && fBlendY <= GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y))))
            {
                index = GetHitBlendXYIndex(fBlendX, fBlendY, player.isLeftHand);
            }

            // Contact chooses a foul or hit type, a hit-by-pitch uses Normal, and everything else
            // is a missed swing.
            if (gameInfo.isHit)
            {
                if (gameInfo.isFoul)//파울
                {
                    return GetFoulSwingType(player, index, isBunt);
                }

                //히트
                return GetHitSwingType(player, index, isBunt);
            }
            else if (gameInfo.isHitByPitch)
            {
                return SwingType.Normal;
            }

            //헛스윙
            return GetHutSwingType(player, fBlendX, fBlendY, index, isBunt);
        }

        /// <summary>
        /// Maps blend values to a 3×3 grid numbered 1–9, top-left to bottom-right. X gives the
        /// column (below -deadX, inside, at or above deadX); Y gives the row: below the negative
        /// dead zone maps to 7–9, at or above the positive dead zone to 1–3, in between to 4–6.
        /// Left-handed batters swap columns 1 and 3. Example: X below the dead zone with Y inside
        /// gives 4 for right-handers and 6 for left-handers.
        /// </summary>
        public int GetHitBlendXYIndex(float blendX, float blendY, bool bLeft)
        {
            //XY
            int index = 5;
            if (blendX < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X))
            {
                index = 1;
            }
            else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_X) <= blendX)
            {
                index = 3;
            }
            else
            {
                index = 2;
            }

            if (blendY < -GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y))
            {
                switch (index)
                {
                    case 1:
                        index = (bLeft) ? 9 : 7;
                        break;
                    case 2:
                        index = 8;
                        break;
                    case 3:
                        index = (bLeft) ? 7 : 9;
                        break;
                }
            }
            else if (GameConfigTBL.GetData(GameConfigType.HitBlendDeadZone_Y) <= blendY)
            {
                switch (index)
                {
                    case 1:
                        index = (bLeft) ? 3 : 1;
                        break;
                    case 2:
                        index = 2;
                        break;
                    case 3:
                        index = (bLeft) ? 1 : 3;
                        break;
                }
            }
            else
            {
                switch (index)
                {
                    case 1:
                        index = (bLeft) ? 6 : 4;
                        break;
                    case 2:
                        index = 5;
                        break;
                    case 3:
                        index = (bLeft) ? 4 : 6;
                        break;
                }
            }

            return index;
        }

        // 히트 모션 타입 획득
        public SwingType GetHitSwingType(Player player, int index, bool isBunt = false)
        {
            if (isHomerun)
            {
                return (gameInfo.hitResult == HitResult.Homerun) ? SwingType.Homerun : SwingType.Homerun_Granny;
            }

            if (isBunt)
                return SwingType.BuntSwing;

            //규정거리
            float ImpactDistance = gameInfo.impactDistance;
            if (Singleton<GameGlobal>.Inst.bigHomerunDistance < ImpactDistance && gameInfo.hitResult == HitResult.Homerun)
            {
                return (Utility.CheckRandomPer100(50.0f)) ? SwingType.Kick : SwingType.Power_2;
            }
            else if (Singleton<GameGlobal>.Inst.bigHitDistance <= ImpactDistance)
            {
                return SwingType.Power;
            }

            return SwingType.Normal;
        }

        // 파울 모션 타입 획득
        public SwingType GetFoulSwingType(Player player, int index, bool isBunt = false)
        {
            if (isBunt)
                return SwingType.BuntFoul;

            return SwingType.Foul;
        }

        // 헛스윙 모션 타입 획득
        public SwingType GetHutSwingType(Player player, float blendX, float blendY, int index, bool isBunt = false)
        {
            if (isHomerun)
            {
                return (30.0f < UnityEngine.Random.Range(0.0f, 100.0f)) ? SwingType.Hut_HR_7_Bottom : SwingType.Hut_HR_8_Bottom;
            }

            if (gameInfo.strikeCount >= 2)
            {
                return (isBunt) ? SwingType.BuntOut : (SwingType)UnityEngine.Random.Range((int)SwingType.Out_1_HitterEventKind, (int)SwingType.Out_3_HitterEventKind);
            }

            if (isBunt)
                return SwingType.BuntHut;

            // Below two strikes the grid index chooses the miss direction; index 0 (dead zone) or
            // any other value falls through to Hut_Center_1.
            switch (index)
            {
                case 1:
                    return SwingType.Hut_TL;
                case 2:
                    return SwingType.Hut_Top;
                case 3:
                    return SwingType.Hut_TR;
                case 4:
                    return SwingType.Hut_Left;
                case 5:
                    return SwingType.Hut_Center_1;
                case 6:
                    return SwingType.Hut_Right;
                case 7:
                    return SwingType.Hut_BL;
                case 8:
                    return SwingType.Hut_Bottom;
                case 9:
                    return SwingType.Hut_BR;
            }

            return SwingType.Hut_Center_1;
        }

        /// <summary>
        /// Tests one AI situation row against the current game. A missing row is false; a -1 in
        /// runner state, outs, strikes or balls is a wildcard, and the score type must match or be
        /// Any. PlayDirection passes the score trend as scoreType and the score difference as
        /// scoreUnit.
        /// </summary>
        public bool IsEqualSituation(int situationID, int scoreType, int scoreUnit)
        {
            AISituationData data = AISituationTBL.GetData(situationID);
            if (data != null &&
                data.scoreUnitMin <= scoreUnit && scoreUnit <= data.scoreUnitMax)
            {
                if ((data.runnerState == (BaseRunnerState)(-1)) || (data.runnerState == playerMgr.runnerMgr.GetBaseRunnerState()))
                {
                    if (data.outCount == -1 || data.outCount == gameInfo.outCount)
                    {
                        if (data.strikeCount == -1 || data.strikeCount == gameInfo.strikeCount)
                        {
                            if (data.ballCount == -1 || data.ballCount == gameInfo.ballCount)
                            {
                                if (((int)data.scoreType == scoreType) || (data.scoreType == AISituationTBL.ScoreType.Any))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Condition codes: 0 always passes, 1 and 2 compare impactDistance against the value as a
        /// lower or upper bound, 3 and 4 do the same for LRValue, and 10 requires the batter's
        /// number to equal the value. Unknown codes log an error and fail.
        /// </summary>
        private bool isDirectionCondition(int condition, int value)
        {
            switch (condition)
            {
                case 0: return true;    // 항상 적용
                case 1: if (value <= gameInfo.impactDistance) return true; break;
                case 2: if (gameInfo.impactDistance <= value) return true; break;
                case 3: if (value <= gameInfo.LRValue) return true; break;
                case 4: if (gameInfo.LRValue <= value) return true; break;
                case 10: if (attackTeam.curBatter.playerNo == value) return true; break;    // HIT_BALLER 가 특정 번호가 일때만.
                default:
                    Debug.LogErrorFormat("not exist direction condition : {0}", condition);
                    break;
            }

            return false;
        }

        /// <summary>
        /// Target codes 11–13 are the pitcher, catcher and batter; 14 and 15 use the given
        /// position. Any other code, including the 99 the camera code uses for the ball, returns
        /// null.
        /// </summary>
        private Player GetDirectionTargetPlayer(int targetType, E_PLAYER_POSITION position)
        {
            switch (targetType)
            {
                case 11: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);
                case 12: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_C);
                case 13: return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
                case 14: return playerMgr.GetPlayer(position);         // HIT_BALLER
                case 15: return playerMgr.GetPlayer(position);
            }

            return null;
        }

        /// <summary>
        /// The motion string is parsed into the enum for the target kind; Enum.Parse throws if the
        /// name is not a member. Random.Range with indexMax + 1 makes the motion index inclusive of
        /// indexMax. Nothing happens when the target player is missing, so the string is not parsed
        /// then.
        /// </summary>
        private void PlayDirectionMotion(int targetType, E_PLAYER_POSITION position, string motion, int indexMin, int indexMax)
        {
            Player targetPlayer = GetDirectionTargetPlayer(targetType, position);
            if (targetPlayer == null)
                return;

            switch (targetType)
            {
                case 11:
                    E_PITCHER_SITUATION psm = (E_PITCHER_SITUATION)Enum.Parse(typeof(E_PITCHER_SITUATION), motion);
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_P, (int)psm, UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;
                case 12:
                    E_CATCHER_SITUATION csm = (E_CATCHER_SITUATION)Enum.Parse(typeof(E_CATCHER_SITUATION), motion);
                    playerMgr.SetDefSituation(E_PLAYER_POSITION.ePP_C, (int)csm, UnityEngine.Random.Range(indexMin, indexMax + 1));
                    if (csm == E_CATCHER_SITUATION.Change)
                    {
                        // For the catcher's Change motion the catcher is moved to the pitcher's
                        // spot, then both are reset to their own positions.
                        targetPlayer.SetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P).GetPosition(), false);

                        // 원래 포지션으로 리셋.
                        playerMgr.ResetPosition(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P));
                        playerMgr.ResetPosition(targetPlayer);
                    }
                    break;
                case 13:
                    E_BATTER_SITUATION tsm = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);
                    playerMgr.SetAtkSituation(E_PLAYER_POSITION.ePP_BATTER, (int)tsm, UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;
                case 14:
                    E_BATTER_SITUATION bsm = (E_BATTER_SITUATION)Enum.Parse(typeof(E_BATTER_SITUATION), motion);
                    playerMgr.SetAtkSituation(position, (int)bsm, UnityEngine.Random.Range(indexMin, indexMax + 1));      // HIT_BALLER
                    break;
                case 15:

                    E_DEFENDER_SITUATION dsm = (E_DEFENDER_SITUATION)Enum.Parse(typeof(E_DEFENDER_SITUATION), motion);
                    playerMgr.SetDefSituation(position, (int)dsm, UnityEngine.Random.Range(indexMin, indexMax + 1));
                    break;
            }
        }

        /// <summary>
        /// Convenience overloads: no mirroring, no fixed position (TOTAL) and the default camera
        /// routine.
        /// </summary>
        public bool PlayDirection(IngameDirectionType type)
        {
            float temp;
            return PlayDirection(type, out temp, false, E_PLAYER_POSITION.TOTAL);
        }

        public bool PlayDirection(IngameDirectionType type, out float playTime, int routine = 0)
        {
            return PlayDirection(type, out playTime, false, E_PLAYER_POSITION.TOTAL, routine);
        }

        /// <summary>
        /// Chooses and plays one weighted direction for the type. Each dictionary entry groups the
        /// rows of one direction; the whole group is rejected if any row fails its situation check
        /// or any of its three conditions. Groups whose first row has a positive probability become
        /// candidates, except those whose first row has a negative directionLink: the last such
        /// group is kept as a linked direction played alongside the winner. No candidates means
        /// nothing plays and false is returned.
        /// </summary>
        public bool PlayDirection(IngameDirectionType type, out float playTime, bool mirror, E_PLAYER_POSITION position = E_PLAYER_POSITION.TOTAL, int routine = 0)
        {
            playTime = 0.0f;
            gameInfo.nextDirectionType = IngameDirectionType.Max;

            Dictionary<int, List<IngameDirectionConditionData>> dic = IngameDirectionConditionTBL.GetData(type);
            if (dic == null)
                return false;

            int diffScore = (attackTeam == homeTeam) ? gameInfo.homeScore - gameInfo.awayScore : gameInfo.awayScore - gameInfo.homeScore;
            int trend = 0;      // 타격팀 SITUATION 리스트에서 스코어 경향 획득 : 동점 점수차 0, 우세 1, 열세 2
            if (diffScore != 0)
                trend = (0 < diffScore) ? 1 : 2;

            int direction_Total_Probability = 0;
            List<IngameDirectionConditionData> directionLink = new List<IngameDirectionConditionData>();
            Dictionary<int, List<IngameDirectionConditionData>> temp = new Dictionary<int, List<IngameDirectionConditionData>>();

            // dic 의 각 value 리스트는 같은 directionID 를 가진 객체들로 이뤄짐. Key 는 그것의 uID;
            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> array in dic)
            {
                bool bCheck = true;     // 현재 directionID 가 재생되는지에 대한 판단.

                // array 리스트의 현재 directionID 을 가진 각 객체에 대해 조건 처리.
                for (int i = 0; i < array.Value.Count; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (0 < array.Value[i].situationID)
                        {
                            if (IsEqualSituation(array.Value[i].situationID, trend, diffScore) == false)
                            {
                                bCheck = false;
                                break;
                            }
                        }

                        // ex) 타구 거리 비교
                        if (isDirectionCondition(array.Value[i].condition[j], array.Value[i].conditionValue[j]) == false)
                        {
                            bCheck = false;
                            break;
                        }
                    }

                    // array.Values.Count 만큼 for 문 조건 중 하나라도 실패했을때만 탈출. 모두 참일 때 즉 재생되도록 판단되면 재생.
                    if (bCheck == false)
                        break;
                }

                // for문 조건 중 하나라도 실패하여 false 가 떨어졌을 경우 이번 array uId 는 넘기고 다음 것 체크.
                if (bCheck == false)
                    continue;

                // 확률이 0 이상일
                if (0 < array.Value[0].probability)
                {
                    if (array.Value[0].directionLink < 0)
                    {
                        // 최초 항목이 연결 데이터이면 무조건 실행.
                        directionLink = array.Value;
                    }
                    else
                    {
                        // 최초 항목이 연결 데이터가 아니면 일반 처리.
                        temp.Add(array.Key, array.Value);
                        direction_Total_Probability += array.Value[0].probability;
                    }
                }
            }

            // 재생할 데이터가 없을 경우 종료
            if (temp.Count == 0)
                return false;

            // 확률 처리.
            direction_Total_Probability = UnityEngine.Random.Range(0, Mathf.Max(direction_Total_Probability, 100));

            List<IngameDirectionConditionData> targetList = null;
            foreach (KeyValuePair<int, List<IngameDirectionConditionData>> candidate in temp)
            {
                direction_Total_Probability -= candidate.Value[0].probability;
                if (0 <= direction_Total_Probability)
                    continue;

                targetList = candidate.Value;
                break;
            }

            if (targetList == null)
                return false;

            // The linked direction plays first; the returned play time comes only from the chosen
            // one.
            PlayDirection(ref directionLink, position, routine);
            playTime = PlayDirection(ref targetList, position, routine);

            return true;
        }

        /// <summary>
        /// Plays every row of one direction and returns the longest directionTime. The camera
        /// target comes from the first row that resolves to a player; the camera type from the
        /// first row whose type string is longer than one character, parsed by name. Target type 99
        /// follows the ball, no target uses a free camera, and any other target follows that
        /// player's body.
        /// </summary>
        private float PlayDirection(ref List<IngameDirectionConditionData> listData, E_PLAYER_POSITION position, int routine)
        {
            float playTime = 0f;
            CameraType camType = CameraType.Max;
            int camTargetType = 0;
            Player camTarget = null;

            foreach (IngameDirectionConditionData data in listData)
            {
                //재생시간
                if (playTime < data.directionTime)
                    playTime = data.directionTime;

                //카메라
                if (camTarget == null)
                {
                    camTargetType = data.camTarget;
                    camTarget = GetDirectionTargetPlayer(data.camTarget, position);
                }

                if (camType == CameraType.Max && 1 < data.camType.Length)
                {
                    camType = (CameraType)Enum.Parse(typeof(CameraType), data.camType);
                    if (camType != CameraType.Max)
                    {
                        if (camTargetType == 99)
                        {
                            gameCamera.ActiveCamera(camType, false, ballMgr.ballObject, routine);
                        }
                        else if (camTarget == null)
                        {
                            gameCamera.ActiveCamera(camType, routine);
                        }
                        else
                        {
                            gameCamera.ActiveCamera(camType, false, camTarget.playerBody, routine);
                        }
                    }
                }

                //모션
                PlayDirectionMotion(data.motionPlayer, position, data.motion, data.motionMin, data.motionMax);

                //다음 연출
                if (data.nextDirection != IngameDirectionType.Max)
                    gameInfo.nextDirectionType = data.nextDirection;
            }

            return playTime;
        }

        /// <summary>
        /// The penalty flag picks the player cursor type, otherwise the base cursor type, stored as
        /// a byte.
        /// </summary>
        void SetPanelty(bool isPanelty)
        {
            gameInterface.paneltyType = (byte)((isPanelty) ? CastingType.CURSOR_TYPE_PLAYER : CastingType.CURSOR_TYPE_BASE);
        }

        /// <summary>
        /// A walk-off for the batting side needs inning 9 or later, the bottom half and the home
        /// side ahead using the projected scores passed in: 9th bottom, 3–4 is true; 3–3 is false.
        /// </summary>
        public bool IsBatterWalkOff(int awayScore, int homeScore)
        {
            if (gameInfo.inning >= 9 && gameInfo.inningType == InningType.Bottom &&
                awayScore < homeScore)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A strikeout that ends the game at the given out count.
        /// </summary>
        public bool IsPitcherWalkOff(int outCount)
        {
            if (gameInfo.hitResult == HitResult.StrikeOut &&
                gameInfo.gameScore.IsGameEnd(outCount))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the fielding side leads: home ahead in a top half, away ahead in a bottom
        /// half.
        /// </summary>
        public bool IsWalkOff_Win()
        {
            if ((gameInfo.inningType == InningType.Top &&
                gameInfo.homeScore > gameInfo.awayScore) ||
                (gameInfo.inningType == InningType.Bottom &&
                gameInfo.awayScore > gameInfo.homeScore))
            {
                return true;
            }

            return false;
        }

        public bool IsWalkOff_Draw()
        {
            if (gameInfo.awayScore == gameInfo.homeScore)
                return true;

            return false;
        }

        /// <summary>
        /// The staff-skill methods below apply the same call to both teams' skill managers, away
        /// first.
        /// </summary>
        public void OptimizeStaffSkill()
        {
            awayTeam.sSkillMgr.Optimize(false);
            homeTeam.sSkillMgr.Optimize(false);
        }

        public void UpdateStaffSkill()
        {
            awayTeam.sSkillMgr.Update(awayTeam.sSkillCaster);
            homeTeam.sSkillMgr.Update(homeTeam.sSkillCaster);
        }

        public void FinishStaffSkill()
        {
            awayTeam.sSkillMgr.Finish(awayTeam.sSkillCaster);
            homeTeam.sSkillMgr.Finish(homeTeam.sSkillCaster);
        }

        /// <summary>
        /// Called with the Inning case and 1 for every out recorded in OnJudgeRunnerOut.
        /// </summary>
        public void AddStaffSkillDuration(StaffSkiilApplyCase type, int duration)
        {
            awayTeam.sSkillMgr.AddDuration(type, duration);
            homeTeam.sSkillMgr.AddDuration(type, duration);
        }

        /// <summary>
        /// True for results that finish a plate appearance with no live ball left to play (walks,
        /// hit-by-pitch, strikeout, outs, sacrifices, ground double, homerun); all others return
        /// false.
        /// </summary>
        public bool IsReset()
        {
            switch (gameInfo.hitResult)
            {
                case HitResult.HitByPitch:      /*! 사구. */
                case HitResult.Balls:           /*! 볼넷. 타구가 없으니 게임을 리셋한다.  */
                case HitResult.StrikeOut:       /*! 삼진. 타구가 없으니 게임을 리셋한다.  */
                case HitResult.FlyOut:          /*! 플라이 아웃. */
                case HitResult.BuntOut:         /*! 번트 아웃. */
                case HitResult.SacrificeFly:
                case HitResult.SacrificeBunt:
                case HitResult.GroundBall:      /*! 땅볼. */
                case HitResult.GroundDouble:    /*! 병살. */
                case HitResult.Homerun:         /*! 홈런. */
                    return true;
            }

            return false;
        }

        #region 네트워크 플레이어
        /// <summary>
        /// Created in the constructor, so the null checks below only matter if it is replaced.
        /// </summary>
        public WatcherInfo watcherInfo { get; private set; }
        //네트워크 플레이어들의 동시 실행 시퀀스를 제어하기 위해서.
        //로컬에서는 사용하지 않는다.
        //상대의 소요시간을 대기하여 타이밍을 맞춤.
        public byte btWatch
        {
            // Reads 0 when there is no watcher info; the setter forwards to SetObserver and does
            // nothing without watcher info.
            get { return (watcherInfo != null) ? watcherInfo.btWatch : (byte)0; }
            set
            {
                if (watcherInfo != null)
                {
                    watcherInfo.SetObserver(value);
                }
            }
        }

        /// <summary>
        /// True only when both teams report the same given player state.
        /// </summary>
        public bool isSyncPlayerState(MatchPlayerStatus s) { return homeTeam.matchPlayerState == s && awayTeam.matchPlayerState == s; }
        #endregion

        public delegate void delegateVoid();
        /// <summary>
        /// Static, so one handler is shared by every GameManager instance; it starts null until
        /// something assigns it.
        /// </summary>
        public static delegateVoid onRefreshStrikeZone = null;
    }
    #endregion

}
