/*
 * Drives a client that only watches the networked match, reusing NetPlayModule for every hook it
 * does not override. Initialize reports View status and, unless gameMgr.isWatch is set, puts both
 * teams under AI control. Almost every timed hook adds a gameInfo.mainClient check, so only the
 * main client clears the timer and sends status packets. The other clients leave the timer running
 * and follow the server. Some hooks also drop parts of the parent's logic, such as countdown
 * updates or special play endings.
 */
using UnityEngine;

namespace Match
{
    public class NetViewPlayModule : NetPlayModule
    {
        /// <summary>
        /// Re-declared because the parent's property is private; it reads the same
        /// Instance.matchProtocol.
        /// </summary>
        private MatchProtocol matchProtocol => Instance.matchProtocol;

        public override bool Initialize()
        {
            if (gameInfo.matchStatus == MatchStatus.Max)
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Loading);
                gameCamera.ActiveWatchCamera(CameraType.Pitcher_View_01);
                gameCamera.ActiveCamera(CameraType.GameStart_Wait_01);
            }
            else
            {
                matchProtocol.OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
                // When isWatch is set, the teams' existing controlType values are left unchanged.
                if (!gameMgr.isWatch)
                {
                    gameMgr.awayTeam.controlType = ControlType.AI;
                    gameMgr.homeTeam.controlType = ControlType.AI;
                }
            }

            gameMgr.awayTeam.ChangeCaster(StaffSkillCasterType.Manual);
            gameMgr.homeTeam.ChangeCaster(StaffSkillCasterType.Manual);

            return true;
        }

        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.NetworkView;
        }

        protected override void OnUpdateDefenseLineupInfo()
        {
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 5.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.IntroComplete);
            }
        }

        protected override void OnUpdatePlayerStatusView()
        {
            // Unlike the parent, this does not update the playerStatusTime countdown.
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && GameCommonTBL.GetData(GameCommonData.PVP_Information_Limit_Time) < SinglePlayModule.timer.Time)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.BatterAdmissionComplete);
            }
        }

        protected override void OnUpdatePitchAndSteal()
        {
            // The main client picks a random pitch at once, whatever the defence's controlType,
            // and moves to ThrowWait. Other clients stay in PitchAndSteal.
            if (SinglePlayModule.timer.Active && gameInfo.mainClient)
            {
                SinglePlayModule.timer.Active = false;
                gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetRandomPitchID();

                gameMgr.OnSelectPitchType();
                gameMgr.SetGameState(StateType.ThrowWait, false);
            }
        }

        protected override void OnUpdateThrowEnd()
        {
            // The direction check runs on every client, but only the main client ends the play.
            if (throwEndDirection && IBBTurnEndTime < SinglePlayModule.timer.Time)
            {
                throwEndDirection = false;
                gameMgr.OnDirectionSO();
            }
            // The parent's steal, walk and strikeout cases are not checked here; every play ends
            // after 1 second.
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateTurnEnd()
        {
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 1.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.TurnEndComplete);
            }
        }

        protected override void OnUpdateControl()
        {
            if (!IsEnabledTurnEnd())
            {
                SinglePlayModule.timer.Time = 0;
                return;
            }

            if (SinglePlayModule.timer.Time > 2.0f && gameInfo.mainClient)
            {
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
                gameMgr.SetGameState(StateType.ControlEnd, false);
            }
        }

        protected override void OnUpdateHomeRun()
        {
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > homerunTime)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.InPlayEnd);
            }
        }

        protected override void OnUpdateScore()
        {
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 2.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ScoreComplete);
            }
        }

        protected override void OnUpdateChangeInningEnd()
        {
            if (!SinglePlayModule.timer.Active) return;

            // On a client that is not main, the timer stays active and this check repeats every
            // frame.
            if (gameInfo.mainClient)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangeInningComplete);
            }
        }

        protected override void OnUpdateChangePlayer()
        {
            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time > 4.0f)
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
            }
        }

        /// <summary>
        /// base.OnUpdatePause is not called here, unlike in NetPlayModule. The countdown still
        /// updates on every client.
        /// </summary>
        protected override void OnUpdatePause()
        {
            var limitTime = GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime);
            gameInfo.changePlayerTime = limitTime - SinglePlayModule.timer.Time;

            if (gameInfo.mainClient && SinglePlayModule.timer.Active && SinglePlayModule.timer.Time >= GameCommonTBL.GetData(GameCommonData.PVPSubstituteLimitTime))
            {
                SinglePlayModule.timer.Active = false;
                matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
            }
        }
    }
}
