/*
 * Decides whether a player meets the condition attached to a skill, and re-applies skills to the
 * players currently on the field. RefreshGamePlayers walks the current batter, the runners on
 * first, second and third, and every defender. For each one, RefreshPlayerSkill resets the skill
 * status, lets the player's skill caster apply skills with this object, and refreshes the status
 * when something applied. IsSatisfySituation first checks that the skill's skillSituation fits the
 * player's role. It then dispatches on the skill's terms type to one predicate that reads the live
 * game state, the player's records or the game mode.
 */
using UnityEngine;

namespace Match
{
    public class SkillCasting
    {
        //==============================================
        // Private
        //----------------------------------------------
        private DataManager dMgr
        {
            // These three properties look up the managers and game info through Instance on every
            // access, so no reference is held between checks and each predicate sees the current
            // state.
            get { return Instance.dataMgr; }
        }

        private GameManager gMgr
        {
            get { return Instance.gameMgr; }
        }

        private GameInfo gInfo
        {
            get { return gMgr.gameInfo; }
        }

        /// <summary>
        /// A base counts as occupied when the player manager returns a player for that runner slot.
        /// The three properties feed the base-state predicates further down.
        /// </summary>
        private bool isRunner01B
        {
            get { return gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null ? true : false; }
        }

        private bool isRunner02B
        {
            get { return gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ? true : false; }
        }

        private bool isRunner03B
        {
            get { return gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null ? true : false; }
        }

        //==============================================
        // 게임에 존재하는 Player에 스킬을 다시 적용시킨다.
        //----------------------------------------------
        public void RefreshGamePlayers()
        {
            // Empty runner slots return null, and RefreshPlayerSkill skips null players, so empty
            // bases need no check here.
            RefreshPlayerSkill(gMgr.attackTeam.curBatter);
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
            RefreshPlayerSkill(gMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
            // Each entry of the defense team's defender collection is refreshed through its Value.
            foreach (var iter in gMgr.defenseTeam.defender)
            {
                RefreshPlayerSkill(iter.Value);
            }
        }

        //==============================================
        // Player에 스킬을 다시 적용시킨다.
        //----------------------------------------------
        public void RefreshPlayerSkill(Player player)
        {
            // Null players and players without a skill caster are returned early, so their skill
            // status is left unchanged and not reset.
            if (player == null)
            {
                return;
            }

            if (player.skillCaster == null)
            {
                return;
            }

            bool isApply = false;
            // The skill status is reset before ApplyTo so it is rebuilt from what applies now.
            // ApplyTo receives this instance as its second argument.
            player.playerBase.skillStatus.Reset();

            // playerSkill
            if (player.skillCaster.ApplyTo(player, this))
            {
                isApply = true;
            }

            // The player status is recomputed only when ApplyTo returns true.
            if (isApply == true)
            {
                player.playerStatus.RefreshStatus();
            }
        }

        //==============================================
        // 해당 skill을 선수가 적용받을 수 있는지 조건 체크
        //----------------------------------------------
        public bool IsSatisfySituation(SkillData skill, Player player)
        {
            // A null skill or a null player fails the condition.
            if (skill == null || player == null)
            {
                return false;
            }

            // The role filter runs before the terms switch, so a skill rejected by role fails
            // whatever its terms type.
            if (CheckPlayerRole(skill, player) == false)
            {
                return false;
            }

            // Terms types that carry a threshold or an identifier pass skill.termsValue; the rest
            // read only the game state or the player.
            switch (skill.termsType)
            {
                case SkillTermsType.eTerms_FirstStageInning:                return IsSatisfy_FirstStageInning();
                case SkillTermsType.eTerms_MiddleStageInning:               return IsSatisfy_MiddleStageInning();
                case SkillTermsType.eTerms_LastStageInning:                 return IsSatisfy_LastStageInning();
                case SkillTermsType.eTerms_OverStageInning:                 return IsSatisfy_OverStageInning();
                case SkillTermsType.eTerms_NowInningCheck:                  return IsSatisfy_NowInningCheck(skill.termsValue);

                case SkillTermsType.eTerms_Lose:                            return IsSatisfy_Lose(player);
                case SkillTermsType.eTerms_Draw:                            return IsSatisfy_Draw(player);
                case SkillTermsType.eTerms_Win:                             return IsSatisfy_Win(player);

                case SkillTermsType.eTerms_LoseRunCountCheck:               return IsSatisfy_LoseRunCountCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_WinRunCountCheck:                return IsSatisfy_WinRunCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_NoRunner:                        return IsSatisfy_NoRunner();
                case SkillTermsType.eTerms_ScoringRunner:                   return IsSatisfy_ScoringRunner();
                case SkillTermsType.eTerms_1BaseRunner:                     return IsSatisfy_1BaseRunner();
                case SkillTermsType.eTerms_2BaseRunner:                     return IsSatisfy_2BaseRunner();
                case SkillTermsType.eTerms_3BaseRunner:                     return IsSatisfy_3BaseRunner();
                case SkillTermsType.eTerms_FullBaseRunner:                  return IsSatisfy_FullBaseRunner();

                case SkillTermsType.eTerms_Infielder:                       return IsSatisfy_Infielder(player);
                case SkillTermsType.eTerms_Outfielder:                      return IsSatisfy_Outfielder(player);

                case SkillTermsType.eTerms_StartingPitcher:                 return IsSatisfy_StartingPitcher(player);
                case SkillTermsType.eTerms_MiddleRelief:                    return IsSatisfy_MiddleRelief(player);
                case SkillTermsType.eTerms_Closer:                          return IsSatisfy_Closer(player);

                case SkillTermsType.eTerms_0Out:                            return IsSatisfy_0Out();
                case SkillTermsType.eTerms_1Out:                            return IsSatisfy_1Out();
                case SkillTermsType.eTerms_2Out:                            return IsSatisfy_2Out();

                case SkillTermsType.eTerms_NoCount:                         return IsSatisfy_NoCount();
                case SkillTermsType.eTerms_2Strike:                         return IsSatisfy_2Strike();
                case SkillTermsType.eTerms_3Ball:                           return IsSatisfy_3Ball();
                case SkillTermsType.eTerms_FullCount:                       return IsSatisfy_FullCount();

                case SkillTermsType.eTerms_PAInStrikeOut:                   return IsSatisfy_PAInStrikeOut(player);
                case SkillTermsType.eTerms_PAInHBB:                         return IsSatisfy_PAInHBB(player);
                case SkillTermsType.eTerms_PAInHit:                         return IsSatisfy_PAInHit(player);
                case SkillTermsType.eTerms_PAIn2BaseHit:                    return IsSatisfy_PAIn2BaseHit(player);
                case SkillTermsType.eTerms_PAIn3BaseHit:                    return IsSatisfy_PAIn3BaseHit(player);
                case SkillTermsType.eTerms_PAInHomeRun:                     return IsSatisfy_PAInHomeRun(player);
                case SkillTermsType.eTerms_Before3PAOut:                    return IsSatisfy_Before3PAOut(player);
                case SkillTermsType.eTerms_Before3PAHit:                    return IsSatisfy_Before3PAHit(player);
                case SkillTermsType.eTerms_NoRecord:                        return IsSatisfy_NoRecord(player);

                case SkillTermsType.eTerms_VsRightPitcher:                  return IsSatisfy_VsRightPitcher(player);
                case SkillTermsType.eTerms_VsLeftPitcher:                   return IsSatisfy_VsLeftPitcher(player);

                case SkillTermsType.eTerms_BeforePAPSO:                     return IsSatisfy_BeforePAPSO(player);
                case SkillTermsType.eTerms_SOUpCountCheck:                  return IsSatisfy_SOUpCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_BeforePABB_PHBB:                 return IsSatisfy_BeforePABB_PHBB(player);
                case SkillTermsType.eTerms_BB_HBPDownCountCheck:            return IsSatisfy_BB_HBPDownCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_BeforePAPHit:                    return IsSatisfy_BeforePAPHit(player);
                case SkillTermsType.eTerms_HitDownCountCheck:               return IsSatisfy_HitDownCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_BeforePAPHomeRun:                return IsSatisfy_BeforePAPHomeRun(player);
                case SkillTermsType.eTerms_HomeRunDownCountCheck:           return IsSatisfy_HomeRunDownCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_PitchingUPCountCheck:            return IsSatisfy_PitchingUPCountCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_VsRightBatter:                   return IsSatisfy_VsRightBatter(player);
                case SkillTermsType.eTerms_VsLeftBatter:                    return IsSatisfy_VsLeftBatter(player);

                case SkillTermsType.eTerms_VsSubBatter:                     return IsSatisfy_VsSubBatter(player);
                case SkillTermsType.eTerms_BattingOrderNumberCheck:         return IsSatisfy_BattingOrderNumberCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_VsBattingOrderNumberCheck:       return IsSatisfy_VsBattingOrderNumberCheck(skill.termsValue, player);

                case SkillTermsType.eTerms_BeforePAHit:                     return IsSatisfy_BeforePAHit(player);
                case SkillTermsType.eTerms_BeforePAHomeRun:                 return IsSatisfy_BeforePAHomeRun(player);
                case SkillTermsType.eTerms_BeforeBatterHit:                 return IsSatisfy_BeforeBatterHit(player);
                case SkillTermsType.eTerms_BeforeBatterHomeRun:             return IsSatisfy_BeforeBatterHomeRun(player);

                case SkillTermsType.eTerms_BaseRunner:                      return IsSatisfy_BaseRunner(player);

                case SkillTermsType.eTerms_DefensePosSame:                  return IsSatisfy_DefensePosSame(player);

                case SkillTermsType.eTerms_InningStartBatter:               return IsSatisfy_InningStartBatter(player);
                case SkillTermsType.eTerms_InGameSubBatter:                 return IsSatisfy_InGameSubBatter(player);
                case SkillTermsType.eTerms_FirstER:                         return IsSatisfy_FirstER(player);

                case SkillTermsType.eTerms_InPennantRace:                   return IsSatisfy_InPennantRace();
                case SkillTermsType.eTerms_InPostSeason:                    return IsSatisfy_InPostSeason();
                case SkillTermsType.eTerms_VsPitcherYearCheck:              return IsSatisfy_VsPitcherYearCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_VsTeamCheck:                     return IsSatisfy_VsTeamCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_UseTeamDeckCheck:                return IsSatisfy_UseTeamDeckCheck(skill.termsValue, player);
                case SkillTermsType.eTerms_UseTeamStaffCheck:               return IsSatisfy_UseTeamStaffCheck(skill.termsValue, player);

                default:
                    // An unknown terms type is logged with the skill's uniqueID and its type, then
                    // falls through to return false.
                    Debug.LogErrorFormat("[AddStat] skill({0}) type({1}) is error", skill.uniqueID, skill.termsType);
                    break;
            }

            // Reached only from the default case, because every other case returns directly.
            return false;
        }

        //==============================================
        // 스킬에 역할이 맞는지 확인
        //----------------------------------------------
        private bool CheckPlayerRole(SkillData skill, Player player)
        {
            // Fielding roles reject a skillSituation of 1, and batter or runner roles reject 2;
            // any other value passes both. For example, skillSituation 2 fails for a runner on
            // first but passes for a catcher. ePP_NONE and roles not listed fail outright.
            switch (player.playerRole)
            {
                case E_PLAYER_POSITION.ePP_P:
                case E_PLAYER_POSITION.ePP_C:
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    return skill.skillSituation == 1 ? false : true;
                case E_PLAYER_POSITION.ePP_NONE:
                    return false;
                case E_PLAYER_POSITION.ePP_BATTER:
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    return skill.skillSituation == 2 ? false : true;
                default:
                    return false;
            }
        }

        //==============================================
        // 기본 조건 체크 함수들
        //----------------------------------------------
        private bool IsSatisfy_FirstStageInning() { return (0 < gInfo.inning && gInfo.inning <= 3 ? true : false); }
        /// <summary>
        /// Inning stages split as follows: 1 to 3 is first, 4 to 6 middle, 7 to 9 last, and 10 or
        /// more over. An inning of 0 matches none of them.
        /// </summary>
        private bool IsSatisfy_MiddleStageInning() { return (3 < gInfo.inning && gInfo.inning <= 6 ? true : false); }
        private bool IsSatisfy_LastStageInning() { return (6 < gInfo.inning && gInfo.inning <= 9 ? true : false); }
        private bool IsSatisfy_OverStageInning() { return (9 < gInfo.inning ? true : false); }
        /// <summary>
        /// Matches one exact inning; for example, termsValue 7 holds only in the seventh.
        /// </summary>
        private bool IsSatisfy_NowInningCheck(int termsValue) { return (termsValue == gInfo.inning ? true : false); }

        /// <summary>
        /// Lose and Win compare the scores from the player's own team's side, using isHomeTeam.
        /// Draw needs only equal scores and ignores the player.
        /// </summary>
        private bool IsSatisfy_Lose(Player player) { return (player.isHomeTeam ? (gInfo.homeScore < gInfo.awayScore ? true : false) : (gInfo.awayScore < gInfo.homeScore ? true : false)); }
        private bool IsSatisfy_Draw(Player player) { return (gInfo.homeScore == gInfo.awayScore ? true : false); }
        private bool IsSatisfy_Win(Player player) { return (player.isHomeTeam ? (gInfo.homeScore > gInfo.awayScore ? true : false) : (gInfo.awayScore > gInfo.homeScore ? true : false)); }

        /// <summary>
        /// The gap is the player's deficit. Example: a home player with home 2 and away 5 gives gap
        /// 3, which passes for termsValue 3 or more and fails for 2. A tie or a lead gives a gap of
        /// 0 or less and fails.
        /// </summary>
        private bool IsSatisfy_LoseRunCountCheck(int termsValue, Player player) { var gap = (player.isHomeTeam ? (gInfo.awayScore - gInfo.homeScore) : (gInfo.homeScore - gInfo.awayScore)); return ((0 < gap && gap <= termsValue) ? true : false); } // not include win
        /// <summary>
        /// Same range check with the gap taken as the player's lead, so a tie or a deficit fails.
        /// </summary>
        private bool IsSatisfy_WinRunCountCheck(int termsValue, Player player) { var gap = (player.isHomeTeam ? (gInfo.homeScore - gInfo.awayScore) : (gInfo.awayScore - gInfo.homeScore)); return ((0 < gap && gap <= termsValue) ? true : false); } // not include lose

        /// <summary>
        /// ScoringRunner needs a runner on second or third, FullBaseRunner needs all three bases,
        /// and NoRunner needs none.
        /// </summary>
        private bool IsSatisfy_NoRunner() { return (isRunner01B || isRunner02B || isRunner03B ? false : true); }
        private bool IsSatisfy_ScoringRunner() { return (isRunner02B || isRunner03B ? true : false); }
        private bool IsSatisfy_1BaseRunner() { return (isRunner01B ? true : false); }
        private bool IsSatisfy_2BaseRunner() { return (isRunner02B ? true : false); }
        private bool IsSatisfy_3BaseRunner() { return (isRunner03B ? true : false); }
        private bool IsSatisfy_FullBaseRunner() { return (isRunner01B && isRunner02B && isRunner03B ? true : false); }

        private bool IsSatisfy_Infielder(Player player)
        {
            // Infield is judged by batterPos and covers FB, SB, TB and SS only; every other
            // batterPos fails.
            switch (player.batterPos)
            {
                case PlayerPosition.FB:
                case PlayerPosition.SB:
                case PlayerPosition.TB:
                case PlayerPosition.SS:
                    return true;
                default:
                    break;
            }

            return false;
        }

        private bool IsSatisfy_Outfielder(Player player)
        {
            // Outfield covers LF, CF and RF by batterPos.
            switch (player.batterPos)
            {
                case PlayerPosition.LF:
                case PlayerPosition.CF:
                case PlayerPosition.RF:
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Starting and middle relief split pitchers by pitcherOrder: order 1 is the starter and
        /// any other order is relief. Non-pitchers fail both.
        /// </summary>
        private bool IsSatisfy_StartingPitcher(Player player) { return (player.isPitcher && player.recorder.pitcherOrder == 1 ? true : false); }
        private bool IsSatisfy_MiddleRelief(Player player) { return (player.isPitcher && player.recorder.pitcherOrder != 1 ? true : false); }
        private bool IsSatisfy_Closer(Player player) { return false; }

        /// <summary>
        /// Each out check needs the exact out count.
        /// </summary>
        private bool IsSatisfy_0Out() { return (gInfo.outCount == 0 ? true : false); }
        private bool IsSatisfy_1Out() { return (gInfo.outCount == 1 ? true : false); }
        private bool IsSatisfy_2Out() { return (gInfo.outCount == 2 ? true : false); }

        /// <summary>
        /// NoCount needs zero balls and zero strikes. 2Strike and 3Ball hold at any count of the
        /// other kind, while FullCount needs both 2 strikes and 3 balls.
        /// </summary>
        private bool IsSatisfy_NoCount() { return (gInfo.strikeCount + gInfo.ballCount == 0 ? true : false); }
        private bool IsSatisfy_2Strike() { return (gInfo.strikeCount == 2 ? true : false); }
        private bool IsSatisfy_3Ball() { return (gInfo.ballCount == 3 ? true : false); }
        private bool IsSatisfy_FullCount() { return (gInfo.strikeCount == 2 && gInfo.ballCount == 3 ? true : false); }

        /// <summary>
        /// These hold once the relevant count in the player's recorder is above zero. HBB and Hit
        /// read the BSD and HIT fields directly; the others go through GetRecord.
        /// </summary>
        private bool IsSatisfy_PAInStrikeOut(Player player) { return (0 < player.recorder.GetRecord(BatterRecord.Type.StrikeOut) ? true : false); }
        private bool IsSatisfy_PAInHBB(Player player) { return (0 < player.recorder.batterRecord.BSD ? true : false); }
        private bool IsSatisfy_PAInHit(Player player) { return (0 < player.recorder.batterRecord.HIT ? true : false); }
        private bool IsSatisfy_PAIn2BaseHit(Player player) { return (0 < player.recorder.GetRecord(BatterRecord.Type.Hit2) ? true : false); }
        private bool IsSatisfy_PAIn3BaseHit(Player player) { return (0 < player.recorder.GetRecord(BatterRecord.Type.Hit3) ? true : false); }
        private bool IsSatisfy_PAInHomeRun(Player player) { return (0 < player.recorder.GetRecord(BatterRecord.Type.Homerun) ? true : false); }
        /// <summary>
        /// Needs a Bat count above 2 with no HIT and no BSD recorded. For example, 3 at-bats with
        /// one hit fails.
        /// </summary>
        private bool IsSatisfy_Before3PAOut(Player player) { return ((2 < player.recorder.GetRecord(BatterRecord.Type.Bat)) ? ((0 < player.recorder.batterRecord.HIT) ? false : ((0 < player.recorder.batterRecord.BSD) ? false : true)) : false); }
        /// <summary>
        /// Needs a Bat count above 2 with HIT equal to it: 3 at-bats with 3 hits passes, and 4 with
        /// 3 fails.
        /// </summary>
        private bool IsSatisfy_Before3PAHit(Player player) { return ((2 < player.recorder.GetRecord(BatterRecord.Type.Bat)) ? (player.recorder.GetRecord(BatterRecord.Type.Bat) == player.recorder.batterRecord.HIT ? true : false) : false); }
        /// <summary>
        /// Holds only while the Bat count is zero.
        /// </summary>
        private bool IsSatisfy_NoRecord(Player player) { return (0 < player.recorder.GetRecord(BatterRecord.Type.Bat) ? false : true); }

        /// <summary>
        /// Only batters qualify, judged against the defending team's pitcher. That pitcher counts
        /// as right-handed whenever isLeftHand is false.
        /// </summary>
        private bool IsSatisfy_VsRightPitcher(Player player) { return (player.isBatter ? (gMgr.defenseTeam.pitcher.isLeftHand ? false : true) : false); }
        private bool IsSatisfy_VsLeftPitcher(Player player) { return (player.isBatter ? (gMgr.defenseTeam.pitcher.isLeftHand ? true : false) : false); }

        private bool IsSatisfy_BeforePAPSO(Player player) { return false; }
        /// <summary>
        /// The strikeout check is a minimum: with termsValue 5 it holds from the fifth strikeout
        /// on. Non-pitchers fail.
        /// </summary>
        private bool IsSatisfy_SOUpCountCheck(int termsValue, Player player) { return (player.isPitcher ? termsValue <= player.recorder.GetRecord(PitcherRecord.Type.PStrikeOut) ? true : false : false); }

        private bool IsSatisfy_BeforePABB_PHBB(Player player) { return false; }
        /// <summary>
        /// The BSD, hit and home-run checks are maximums. With termsValue 2, a pitcher who has
        /// allowed 0 to 2 passes and one who has allowed 3 fails.
        /// </summary>
        private bool IsSatisfy_BB_HBPDownCountCheck(int termsValue, Player player) { return (player.isPitcher ? player.recorder.pitcherRecord.BSD <= termsValue ? true : false : false); }

        private bool IsSatisfy_BeforePAPHit(Player player) { return false; }
        private bool IsSatisfy_HitDownCountCheck(int termsValue, Player player) { return (player.isPitcher ? player.recorder.GetRecord(PitcherRecord.Type.PHit) <= termsValue ? true : false : false); }

        private bool IsSatisfy_BeforePAPHomeRun(Player player) { return false; }
        private bool IsSatisfy_HomeRunDownCountCheck(int termsValue, Player player) { return (player.isPitcher ? player.recorder.GetRecord(PitcherRecord.Type.PHomerun) <= termsValue ? true : false : false); }

        /// <summary>
        /// Holds once the pitcher's pitchCount reaches termsValue.
        /// </summary>
        private bool IsSatisfy_PitchingUPCountCheck(int termsValue, Player player) { return (player.isPitcher ? termsValue <= player.playerBase.pitchCount ? true : false : false); }

        /// <summary>
        /// Only pitchers qualify, judged against the attacking team's current batter; any batter
        /// who is not left-handed counts as right.
        /// </summary>
        private bool IsSatisfy_VsRightBatter(Player player) { return (player.isPitcher ? (gMgr.attackTeam.curBatter.isLeftHand ? false : true) : false); }
        private bool IsSatisfy_VsLeftBatter(Player player) { return (player.isPitcher ? (gMgr.attackTeam.curBatter.isLeftHand ? true : false) : false); }

        private bool IsSatisfy_VsSubBatter(Player player) { return false; }
        /// <summary>
        /// batterIdx plus one is compared, so termsValue 1 matches batterIdx 0.
        /// </summary>
        private bool IsSatisfy_BattingOrderNumberCheck(int termsValue, Player player) { return (player.batterIdx + 1 == termsValue ? true : false); }
        /// <summary>
        /// The pitcher's version compares the current batter's slot the same way.
        /// </summary>
        private bool IsSatisfy_VsBattingOrderNumberCheck(int termsValue, Player player) { return (player.isPitcher ? (gMgr.attackTeam.curBatter.batterIdx + 1 == termsValue ? true : false) : false); }

        private bool IsSatisfy_BeforePAHit(Player player) { return false; }
        private bool IsSatisfy_BeforePAHomeRun(Player player) { return false; }
        private bool IsSatisfy_BeforeBatterHit(Player player) { return false; }
        private bool IsSatisfy_BeforeBatterHomeRun(Player player) { return false; }

        private bool IsSatisfy_BaseRunner(Player player) { return player.isRunner ? true : false; }
        /// <summary>
        /// Compares mainPosition with pitcherPos for pitchers and with batterPos for everyone else.
        /// </summary>
        private bool IsSatisfy_DefensePosSame(Player player) { return (player.isPitcher ? (player.playerBase.mainPosition == player.pitcherPos ? true : false) : (player.playerBase.mainPosition == player.batterPos ? true : false)); }

        private bool IsSatisfy_InningStartBatter(Player player) { return false; }
        private bool IsSatisfy_InGameSubBatter(Player player) { return false; }
        private bool IsSatisfy_FirstER(Player player) { return false; }

        private bool IsSatisfy_InPennantRace()
        {
            // Both season checks need Season mode and a non-null SeasonModeInfo; without either,
            // both fail. Pennant race means the REGULAR_SEASON series, and post-season means any
            // other series.
            if (dMgr.gameMode == GameMode.Season)
            {
                var info = dMgr.GetGameModeInfo<SeasonModeInfo>();
                if (info != null && info.seasonSeries == SeasonSeriesType.REGULAR_SEASON)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsSatisfy_InPostSeason()
        {
            if (dMgr.gameMode == GameMode.Season)
            {
                var info = dMgr.GetGameModeInfo<SeasonModeInfo>();
                if (info != null && info.seasonSeries != SeasonSeriesType.REGULAR_SEASON)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the opposing team's pitcher year: a home player looks at the away pitcher, and an
        /// away player at the home pitcher.
        /// </summary>
        private bool IsSatisfy_VsPitcherYearCheck(int termsValue, Player player) { return player.isHomeTeam ? (termsValue == gMgr.awayTeam.pitcher.playerBase.year ? true : false) : (termsValue == gMgr.homeTeam.pitcher.playerBase.year ? true : false); }
        /// <summary>
        /// Compares termsValue with the opposing team's teamNo, chosen the same way.
        /// </summary>
        private bool IsSatisfy_VsTeamCheck(int termsValue, Player player) { return player.isHomeTeam ? (termsValue == gMgr.awayTeam.teamInfo.teamNo ? true : false) : (termsValue == gMgr.homeTeam.teamInfo.teamNo ? true : false); }

        private bool IsSatisfy_UseTeamDeckCheck(int termsValue, Player player)
        {
            // Unlike the two opponent checks above, this one uses the player's own team's deck. A
            // deck that FindTeamDeck does not return fails.
            var teamDeckId = player.isHomeTeam ? gMgr.homeTeam.teamInfo.teamDeckIDs.teamID : gMgr.awayTeam.teamInfo.teamDeckIDs.teamID;
            var teamDeckData = TeamDeck.Utility.FindTeamDeck(teamDeckId);

            if (teamDeckData != null && teamDeckData.deckTerms.team == termsValue)
            {
                return true;
            }

            return false;
        }
        private bool IsSatisfy_UseTeamStaffCheck(int termsValue, Player player)
        {
            // Also uses the player's own team: it passes when that team's managerStaff exists and
            // its teamNO equals termsValue.
            var teamStaff = player.isHomeTeam ? gMgr.homeTeam.managerStaff : gMgr.awayTeam.managerStaff;

            if (teamStaff != null && teamStaff.teamNO == termsValue)
            {
                return true;
            }
            return false;
        }
    }
}
