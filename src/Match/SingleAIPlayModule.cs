/*
 * Runs a single-player match as a simulation with both teams under AI control, skipping the
 * interactive states. Initialize sets AI control, staff-skill casting and the simulation speed,
 * and CalcTimeScale turns that speed into a per-state time scale. The admission and status-view
 * hooks go straight to PitchAndSteal. ThrowWait is entered as soon as the timer is active.
 * OnUpdateThrow moves the ball along its spline and triggers a pending AI swing or bunt from
 * timing values alone, without player input.
 */
namespace Match
{
    public class SingleAIPlayModule : SinglePlayModule
    {
        public override bool Initialize()
        {
            // The base setup runs first, and the control and casting values below then override
            // what it set.
            base.Initialize();

            gameMgr.awayTeam.controlType = ControlType.AI;
            gameMgr.homeTeam.controlType = ControlType.AI;

            // Only the player's own team follows the isAutoStaffSkill setting; the opponent always
            // casts automatically.
            gameMgr.myTeam.ChangeCaster(gameMgr.isAutoStaffSkill ? StaffSkillCasterType.Auto : StaffSkillCasterType.Manual);
            gameMgr.opTeam.ChangeCaster(StaffSkillCasterType.Auto);

            gameInfo.simulaionSpeed = GameSetting.simulGameSpeed;

            // A subclass can override GetModuleType, so this block runs only when the actual
            // module reports SingleAI.
            if (GetModuleType() == PlayModuleType.SingleAI)
            {
                // A CakeWalk level is raised to VeryEasy when the season's AI sensitivity is LV0.
                if (Season.Utility.GetSeasonDifficultAISensitive(Singleton<SeasonManager>.Inst.seasonLevel) == SeasonDifficultAISensitive.LV0
                    && GlobalConstTBL.level == GlobalConstLevel.CakeWalk)
                {
                    GlobalConstTBL.SetLevel(GlobalConstLevel.VeryEasy);
                }
                if (gameInfo.playStyle == PlayStyle.PlayClient)
                {
                    GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Simul);
                }
            }

            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SingleAI;
        }

        public override float CalcTimeScale(StateType state)
        {
            switch (state)
            {
                case StateType.MatchInfo:
                case StateType.AttackLineupInfo:
                case StateType.DefenseLineupInfo:
                    return 1.25f;
                case StateType.Pause:
                    return 1.0f;
                default:
                    // The speed setting is added to SimulationDefaultSpeed's enum value to pick a
                    // table entry. For example, a simulaionSpeed of 2 reads the entry two after
                    // SimulationDefaultSpeed, so these enum members must stay in order.
                    return GameCommonTBL.GetData((GameCommonData)((int)GameCommonData.SimulationDefaultSpeed + gameInfo.simulaionSpeed));
            }
        }

        protected override void OnEnterPitcherAdmission()
        {
            // The pitcher admission is skipped, so its update hook has nothing to do.
            gameMgr.SetGameState(StateType.BatterAdmission, false);
        }

        protected override void OnUpdatePitcherAdmission()
        {
        }

        protected override void OnEnterBatterAdmission()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            playerMgr.CreateBatter();

            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            gameMgr.skillCasting.RefreshGamePlayers();
            gameInterface.OnReset();
            gameInterface.RefreshPlayerStatus();
            gameInterface.RefreshPlayerRecord();
        }

        protected override void OnUpdateBatterAdmission()
        {
            gameMgr.SetGameState(StateType.PitchAndSteal, false);
        }

        protected override void OnEnterPlayerStatusView()
        {
            gameMgr.SetGameState(StateType.PitchAndSteal, false);
        }

        protected override void OnEnterPitchAndSteal()
        {
            gameCamera.ActiveCamera(CameraType.SingleAIPlayCamera);
            gameCamera.SetLock(true);

            // When a player change is pending, the timer is made inactive and the setup is
            // skipped. OnUpdatePitchAndSteal then never moves on to ThrowWait.
            if (gameMgr.CheckPlayerChange())
            {
                SinglePlayModule.timer.Active = false;
                return;
            }

            playerMgr.ActiveSetItemEffect(false, true, false);

            gameInterface.RefreshPlayerRecord();

            // Staff skills are optimized before they are updated, and the skill casting's player
            // list is refreshed before the AI pitch and steal are calculated.
            gameMgr.OptimizeStaffSkill();
            gameMgr.UpdateStaffSkill();

            gameMgr.skillCasting.RefreshGamePlayers();
            gameMgr.CalcAIPitchAndSteal();

            ballMgr.CatchTheBall(defenseTeam.pitcher.playerThrowHand);
        }

        protected override void OnUpdatePitchAndSteal()
        {
            if (SinglePlayModule.timer.Active)
            {
                gameMgr.SetGameState(StateType.ThrowWait, false);
            }
        }

        protected override void OnEnterThrowStart()
        {
            if (defenseTeam.pitcher != null)
                defenseTeam.pitcher.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1);

            // ActiveSteal(false) is called only when the defence AI's SIMULATION_TIME_BASE flag is
            // off.
            if (!Singleton<GameGlobal>.Inst.gameMgr.defenseAIMgr.SIMULATION_TIME_BASE)
                playerMgr.ActiveSteal(false);
        }

        protected override void OnEnterThrow()
        {
            ballMgr.SetBallType(BallType.PitchBall);
            gameSound.PlaySound(EffectSoundType.PitchBall);

            // The pitch's start point is the pitcher's throwing hand at release.
            GameUtil.aiSimulPitchStart = defenseTeam.pitcher.playerThrowHand.transform.position;

            if (gameInfo.aiBunt)
            {
                gameInterface.OnPressBunt(gameInfo.buntType);
            }

            // The pitch count rises on every pitch, bunts included.
            defenseTeam.pitcher.IncPitchCount(1);
        }

        protected override void OnUpdateThrow()
        {
            // The pitch is over when there is no spline ball or it has reached the end of its
            // path. If the ball was not hit, a PitchBall is destroyed and the state moves to
            // ThrowEnd.
            if (ballMgr.splineBall == null || ballMgr.pitchRatio >= 1f)
            {
                if (!gameInfo.isHit)
                {
                    if (ballMgr.ballType == BallType.PitchBall)
                        ballMgr.DestroyBall();
                    gameMgr.SetGameState(StateType.ThrowEnd, false);
                }
            }
            else
            {
                if (SinglePlayModule.timer.Time < 0.05f)
                {
                    // The timer is clamped to at least 0.05, so the ball position and the swing
                    // timing below both use the clamped value.
                    SinglePlayModule.timer.Time = 0.05f;
                }
                ballMgr.UpdateBallLocation(SinglePlayModule.timer.Time, gameInfo.ballSpeed);
            }

            var bt = 0f;
            if (gameInfo.aiSwing)
            {
                // bt is the ball's predicted path fraction once the swing motion finishes. For
                // example, a time of 0.3, a hitMotionTime of 0.2 and a ballSpeed of 1.0 give bt =
                // 0.5, which passes a hitRatio of 0.45.
                bt = (SinglePlayModule.timer.Time + Singleton<GameGlobal>.Inst.hitMotionTime) / gameInfo.ballSpeed;
            }
            else if (gameInfo.aiBunt)
            {
                bt = (SinglePlayModule.timer.Time + Singleton<GameGlobal>.Inst.buntTiming) / gameInfo.ballSpeed;
            }

            // The swing or bunt also fires when the pitch reaches the end of its path. Each AI
            // flag is cleared as it fires, so the action triggers only once.
            if (bt > gameInfo.hitRatio || ballMgr.pitchRatio >= 1f)
            {
                if (gameInfo.aiSwing)
                {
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

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();
        }
    }
}
