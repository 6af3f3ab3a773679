/*
 * Runs the networked match for a client that plays one side itself, building on the single-play
 * state hooks and reporting progress to the server through matchProtocol. Initialize reports
 * Loading or Play status and hands the local team Player control. Most update hooks wait on the
 * shared SinglePlayModule.timer until a state-specific threshold, clear timer.Active so the step
 * fires once, and send a MatchStatus or other packet instead of advancing the state locally. A few
 * hooks do call gameMgr.SetGameState directly. OnUpdate switches the whole client to the
 * NetworkView module once touchTime passes the PVPForcedConversion table value.
 */
using UnityEngine;

namespace Match
{
    public class NetPlayModule : SinglePlayModule
    {
        /// <summary>
        /// Reads Instance.matchProtocol on every access rather than caching it.
        /// </summary>
        private MatchProtocol matchProtocol => Instance.matchProtocol;

        public override bool Initialize()
        {
            // When matchStatus is Max, the client only reports Loading and shows the start-wait
            // cameras. Otherwise it reports Play and takes control of its own team at once.
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveWatchCamera(CameraType.Pitcher_View_01);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                // Only the team flagged isMyTeam becomes Player-controlled; the other team keeps
                // whatever controlType it already had.
                if (attackTeam.isMyTeam)
                    attackTeam.controlType = ControlType.Player;
                else
                    defenseTeam.controlType = ControlType.Player;

            }

            // Both branches end with manual staff-skill casting for both teams.
            gameMgr.awayTeam.ChangeCaster(StaffSkillCasterType.Manual);
            gameMgr.homeTeam.ChangeCaster(StaffSkillCasterType.Manual);

            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.Network;
        }

        public override void OnUpdate(StateType state)
        {
            // The base update runs first, so the forced switch below happens after this frame's
            // normal state handling.
            base.OnUpdate(state);

            // touchTime is reset before the switch so the count starts from zero, and checkInput
            // is raised for the NetworkView module that takes over.
            if (touchTime > GameCommonTBL.GetData(GameCommonData.PVPForcedConversion))
            {
                touchTime = 0;
                gameInfo.checkInput = true;
                gameMgr.ChangeModule(PlayModuleType.NetworkView, false);
            }
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            // The intro is reported complete 5 seconds after the timer is active; clearing Active
            // stops the packet from being sent again on later frames.
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 5.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnEnterBatterAdmission()
        {
            base.OnEnterBatterAdmission();

            // The hold count is reset after the base entry logic has run.
            gameInfo.ResetHoldCount();
        }

        protected override void OnUpdateBatterAdmission()
        {
            // Once directionTime has passed, this client moves itself to PlayerStatusView without
            // waiting on the server.
            if (SinglePlayModule.timer.Active && directionTime < SinglePlayModule.timer.Time)
            {
                SinglePlayModule.timer.Active = false;
                gameMgr.SetGameState(StateType.PlayerStatusView, false);
            }
        }

        protected override void OnEnterPlayerStatusView()
        {
            base.OnEnterPlayerStatusView();
        }

        protected override void OnUpdatePlayerStatusView()
        {
            if (SinglePlayModule.timer.Active)
            {
                var infoLimitTime = GameCommonTBL.GetData(GameCommonData.PVP_Information_Limit_Time);
                // playerStatusTime is the countdown shown for the status view, clamped at 0. For
                // example, with a limit of 10 and a timer of 12.5, it reads 0 instead of -2.5.
                gameInfo.playerStatusTime = Mathf.Max(0, infoLimitTime - SinglePlayModule.timer.Time);
                if (infoLimitTime < SinglePlayModule.timer.Time)
                {
                    SinglePlayModule.timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
                }
            }
        }

        protected override void OnEnterPitchAndSteal()
        {
            // The countdown is preset to the full limit before the base entry runs, and the
            // defence-form switch is sent only after it.
            gameInfo.pitchAndStealTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
            base.OnEnterPitchAndSteal();
            matchProtocol.OnSend_N_MATCH_SWITCH_DEFFORM();
        }

        protected override void OnUpdatePitchAndSteal()
        {
            var limitTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
            // Unlike the status view, this countdown is not clamped and goes negative once the
            // limit has passed.
            gameInfo.pitchAndStealTime = limitTime - SinglePlayModule.timer.Time;

            // The default of limit + 1 acts as a fallback that fires one second after the limit
            // even if the timer is no longer active.
            var condition = limitTime + 1.0f;
            // When the local attacker faces an AI defence, the AI pitches after a shorter delay.
            // The table holds milliseconds, so 1500 becomes 1.5 seconds, and a different delay is
            // used when runners are on base.
            if (attackTeam.isControl && defenseTeam.isAI)
            {
                if (0 < runnerMgr.runnerCount)
                {
                    condition = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTimeInRunner) / 1000f;
                }
                else
                {
                    condition = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTime) / 1000f;
                }
            }
            // isPitchStart blocks this path once a pitch has begun. The state change to ThrowWait
            // at the end stops the check from repeating.
            if (!gameInfo.isPitchStart && ((SinglePlayModule.timer.Active && (limitTime < SinglePlayModule.timer.Time))
                || condition < SinglePlayModule.timer.Time))
            {
                SinglePlayModule.timer.Active = false;

                // A locally controlled defence goes through the interface's "OnPitch" delegate,
                // while an AI defence picks a random pitch ID. A remote human defence selects
                // nothing here and only moves on to ThrowWait.
                if (defenseTeam.isControl)
                {
                    gameInterface.ExeDelegate("OnPitch");
                }
                else
                {
                    if (defenseTeam.isAI)
                    {
                        gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();
                    }
                }

                if (defenseTeam.isControl || defenseTeam.isAI)
                {
                    gameMgr.OnSelectPitchType();
                }
                gameMgr.SetGameState(StateType.ThrowWait, false);
            }
        }

        protected override void OnEnterThrowWait()
        {
            // A hitResult of Balls on entry marks the pitch as isIBB, which later changes how
            // OnUpdateThrowEnd finishes.
            if (gameInfo.hitResult == HitResult.Balls)
            {
                gameInfo.isIBB = true;
            }
        }

        protected override void OnUpdateThrowWait()
        {
            if (!SinglePlayModule.timer.Active) return;

            if (defenseTeam.isControl && !attackTeam.isAI)
            {
                var limitTime = GameCommonTBL.GetData(GameCommonData.PVPActionLimitTime);
                // totalTime is the time since the pitch-and-steal phase began. pitchAndStealTime
                // was left at limit minus the time elapsed there. For example, with a limit of 10
                // and a pitch at 0.4 s it holds 9.6, so 0.8 s into ThrowWait gives 0.8 + 10 - 9.6
                // = 1.2.
                var totalTime = (SinglePlayModule.timer.Time + limitTime) - gameInfo.pitchAndStealTime;

                var condition = 0f;
                if (0 < runnerMgr.runnerCount)
                {
                    condition = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTimeInRunner) / 1000f;
                }
                else
                {
                    condition = GameCommonTBL.GetData(GameCommonData.GamePlay_PitchingDelayTime) / 1000f;
                }

                // With a 1.5-second delay, that 1.2 keeps the pitcher waiting until the combined
                // time reaches the delay.
                if (totalTime < condition)
                {
                    return;
                }
            }

            SinglePlayModule.timer.Active = false;

            // A client can send both completions at once: the pitcher one if its defence is
            // controlled or AI, and the batter one if it drives the attack or an AI attack.
            if (defenseTeam.isControl || defenseTeam.isAI)
            {
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE();
            }
            if ((attackTeam.isControl && defenseTeam.isAI) || attackTeam.isAI)
            {
                matchProtocol.OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();
            }
        }

        protected override void OnEnterHit()
        {
            base.OnEnterHit();

            // Only the client whose attack team is controlled or AI reports the hit, so it is sent
            // from a single side.
            if (attackTeam.isControl || attackTeam.isAI)
            {
                Instance.matchProtocol.OnSend_N_MATCH_HIT();
            }
        }

        protected override void OnEnterThrowEnd()
        {
            base.OnEnterThrowEnd();

            // isAttackThrowEnd and the THROWEND packet come from the attacking side only. The
            // steal handling below runs on every client.
            if (attackTeam.isControl || attackTeam.isAI)
            {
                gameInfo.isAttackThrowEnd = true;
                matchProtocol.OnSend_N_MATCH_THROWEND();
            }

            if (gameInfo.isSteal)
            {
                gameMgr.defenseAIMgr.OnSteal();
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            if (!SinglePlayModule.timer.Active) return;

            // While a steal is in progress with fewer than three outs, this hook does nothing
            // further.
            if (gameInfo.isSteal && gameInfo.outCount < 3)
                return;

            // A walk flagged isIBB ends the play once directionTime has passed, and returns before
            // the usual delays apply.
            if (gameInfo.isIBB && gameInfo.hitResult == HitResult.Balls
                && SinglePlayModule.timer.Active && directionTime < SinglePlayModule.timer.Time)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                return;
            }

            // The direction runs once per play because the flag is cleared, and the status checks
            // below still run in the same frame.
            if (throwEndDirection && IBBTurnEndTime < SinglePlayModule.timer.Time)
            {
                throwEndDirection = false;
                gameMgr.OnDirectionSO();
            }

            // A strikeout that does not end the inning waits 2 seconds, and every other result
            // waits 1 second.
            if (gameInfo.hitResult == HitResult.StrikeOut && gameInfo.outCount < 3)
            {
                if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2.0f)
                {
                    SinglePlayModule.timer.Active = false;
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                }
            }
            else if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnEnterTurnEnd()
        {
            base.OnEnterTurnEnd();

            // The situation is sent before sendSituation is destroyed; reversing the two calls
            // would discard it before it goes out.
            matchProtocol.OnSend_N_MATCH_SITUATION();
            gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateTurnEnd()
        {
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
            }
        }

        protected override void OnExitTurnEnd()
        {
            base.OnExitTurnEnd();

            // A team still left on AI whose player status is Play is handed back to Player
            // control, and mainClient is cleared on this client.
            if (defenseTeam.isAI && defenseTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                gameMgr.gameInfo.mainClient = false;
                defenseTeam.controlType = ControlType.Player;
            }
            if (attackTeam.isAI && attackTeam.matchPlayerState == MatchPlayerStatus.Play)
            {
                gameMgr.gameInfo.mainClient = false;
                attackTeam.controlType = ControlType.Player;
            }
        }

        protected override void OnUpdateControl()
        {
            // While turn end is not allowed, timer.Time is pinned at 0, so the 2-second count
            // starts only once IsEnabledTurnEnd is true.
            if (!IsEnabledTurnEnd())
            {
                SinglePlayModule.timer.Time = 0;
                return;
            }

            // This check is not gated on timer.Active; the move to ControlEnd is what keeps it
            // from repeating.
            if (SinglePlayModule.timer.Time > 2.0f)
            {
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                gameMgr.SetGameState(StateType.ControlEnd, false);
            }
        }

        protected override void OnUpdateHomeRun()
        {
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > homerunTime)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateScore()
        {
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
            }
        }

        protected override void OnEnterChangeInningEnd()
        {
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (!SinglePlayModule.timer.Active) return;

            // No delay applies here: completion is reported on the first update with an active
            // timer.
            SinglePlayModule.timer.Active = false;
            matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
        }

        protected override void OnEnterChangePlayer()
        {
            base.OnEnterChangePlayer();

            matchProtocol.OnSend_N_MATCH_SITUATION();
            gameMgr.sendSituation.Destroy();
        }

        protected override void OnUpdateChangePlayer()
        {
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 4.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        protected override void OnEnterGameExit()
        {
            base.OnEnterGameExit();
        }

        protected override void OnEnterPause()
        {
            // changePlayerTime is preset to the full substitution limit before the base entry
            // runs.
            gameInfo.changePlayerTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            base.OnEnterPause();
        }

        protected override void OnUpdatePause()
        {
            base.OnUpdatePause();

            var limitTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            // This countdown is unclamped. The limit test below uses >=, unlike the > used
            // elsewhere in this class.
            gameInfo.changePlayerTime = limitTime - SinglePlayModule.timer.Time;

            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time >= GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime))
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
            }
        }

        protected override void OnEnterWalkOff()
        {
            base.OnEnterWalkOff();

            // The situation is sent and destroyed only when the away score is at least the home
            // score.
            if (gameInfo.awayScore >= gameInfo.homeScore)
            {
                matchProtocol.OnSend_N_MATCH_SITUATION();
                gameMgr.sendSituation.Destroy();
            }
        }

        protected override void OnUpdateWalkOff()
        {
            if (SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 3.0f)
            {
                SinglePlayModule.timer.Active = false;

                // After 3 seconds, a walk-off win or draw ends the game locally; any other outcome
                // is reported to the server as ScoreComplete.
                if (gameMgr.IsWalkOff_Win() || gameMgr.IsWalkOff_Draw())
                {
                    gameMgr.SetGameState(StateType.GameEnd, true);
                }
                else
                {
                    matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
                }
            }
        }
    }
}
