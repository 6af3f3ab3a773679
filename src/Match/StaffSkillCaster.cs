/*
 * Default skill-caster hooks plus condition predicates that read game state from the GameManager
 * reached through Instance.gameMgr. The hooks do nothing or return fixed defaults. Most predicates
 * pick a team from skill.fieldType. The debuff, buff, player-skill and _OP checks map Home to
 * homeTeam, while the _MY checks use the opposite mapping, Home to awayTeam. Runner,
 * attack/defense and handedness checks compare that team with gameMgr.attackTeam or defenseTeam.
 * Score checks compare an exact point gap.
 */
using System;
using UnityEngine;

namespace Match
{   
    public class StaffSkillCaster
    {
        /// <summary>
        /// This is read on every access, so each predicate sees whatever GameManager Instance holds
        /// at that moment.
        /// </summary>
        public GameManager gameMgr
        {
            get { return Instance.gameMgr;}
        }

        /// <summary>
        /// Both Update overloads, with and without a skill, do nothing here, as does Finish.
        /// </summary>
        public virtual void Update(StaffSkillInfo skill) { }
        public virtual void Finish(StaffSkillInfo skill) { }
        public virtual void Update() { }
        /// <summary>
        /// By default a skill is never ready and is always active unless a subclass overrides
        /// these.
        /// </summary>
        public virtual bool IsReady(StaffSkillInfo skill) { return false;}
        public virtual bool IsActive(StaffSkillInfo skill) { return true;}

        /// <summary>
        /// True if any skill of the team matching skill.fieldType that is in Action or Active state
        /// holds at least one debuff command. Null entries and skills in other states are ignored.
        /// </summary>
        protected virtual bool IsApply_TeamDebuff(StaffSkillInfo skill)
        {
            Team targetTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;

            for (int i = 0; i < targetTeam.sSkillMgr.lstSkills.Count; i++)
            {
                var activeSekill = targetTeam.sSkillMgr.lstSkills[i];
                if (activeSekill == null) continue;

                if (activeSekill.state != StaffSkillState.Action && activeSekill.state != StaffSkillState.Active) continue;

                for (int j = 0; j < activeSekill.cmds.Count; j++)
                {
                    // This returns on the first debuff found, and a team with no skills gives
                    // false.
                    if (activeSekill.cmds[j].isDebuff == true) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsApply_TeamDebuff, but true on the first non-debuff command. A command
        /// with null data counts here, since isDebuff is false without data.
        /// </summary>
        protected virtual bool IsApply_TeamBuff(StaffSkillInfo skill)
        {
            Team targetTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;

            for (int i = 0; i < targetTeam.sSkillMgr.lstSkills.Count; i++)
            {
                var activeSekill = targetTeam.sSkillMgr.lstSkills[i];
                if (activeSekill == null) continue;

                if (activeSekill.state != StaffSkillState.Action && activeSekill.state != StaffSkillState.Active) continue;

                for (int j = 0; j < activeSekill.cmds.Count; j++)
                {
                    if (activeSekill.cmds[j].isDebuff == false) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when at least one non-null batter or pitcher on the team matching skill.fieldType
        /// has a skillCaster. Batters are checked before pitchers, and empty arrays give false.
        /// </summary>
        protected virtual bool IsApply_PlayerSkill(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
            for (int i = 0; i < team.batters.Length; i++)
            {
                if (team.batters[i] == null) continue;
                if (team.batters[i].skillCaster == null) continue;

                return true;
            }

            for (int i = 0; i < team.pitchers.Length; i++)
            {
                if (team.pitchers[i] == null) continue;
                if (team.pitchers[i].skillCaster == null) continue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// True while the MY side bats with one or more runners on base.
        /// </summary>
        protected virtual bool IsApply_OneRunner_MY(StaffSkillInfo skill)
        {
            // Both conditions are needed: the selected team must be batting and GetRunnerCount
            // must reach the threshold. For example, fieldType Home selects awayTeam here, so with
            // awayTeam batting and 2 runners the result is true.
            var team = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;

            if (gameMgr.attackTeam == team && 1 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True while the opposing side bats with one or more runners on base.
        /// </summary>
        protected virtual bool isApply_OneRunner_OP(StaffSkillInfo skill)
        {
            // The _OP variants select the team matching skill.fieldType (Home selects homeTeam),
            // the reverse of the _MY variants.
            var team = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;

            if (gameMgr.attackTeam == team && 1 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Threshold 2, so this is true for two or three runners while the selected team bats.
        /// </summary>
        protected virtual bool IsApply_TwoRunner_MY(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;

            if (gameMgr.attackTeam == team && 2 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as IsApply_TwoRunner_MY, but with the team matching skill.fieldType.
        /// </summary>
        protected virtual bool isApply_TwoRunner_OP(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;

            if (gameMgr.attackTeam == team && 2 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True while the MY side bats with the bases full.
        /// </summary>
        protected virtual bool IsApply_ThreeRunner_MY(StaffSkillInfo skill)
        {
            // Threshold 3, with the Home-to-awayTeam mapping of the other _MY checks.
            var team = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;

            if (gameMgr.attackTeam == team && 3 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Threshold 3, with the team matching skill.fieldType.
        /// </summary>
        protected virtual bool isApply_ThreeRunner_OP(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;

            if (gameMgr.attackTeam == team && 3 <= gameMgr.playerMgr.GetRunnerCount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only while the team opposite skill.fieldType (Home selects awayTeam) is
        /// gameMgr.attackTeam.
        /// </summary>
        protected virtual bool IsApply_AttackTeam_MY(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;

            return gameMgr.attackTeam == team ? true : false;
        }

        /// <summary>
        /// Mirror of IsApply_AttackTeam_MY, tested against gameMgr.defenseTeam with the same team
        /// mapping.
        /// </summary>
        protected virtual bool IsApply_DefenseTeam_MY(StaffSkillInfo skill)
        {
            var team = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;

            return gameMgr.defenseTeam == team ? true : false;
        }

        /// <summary>
        /// The gap is the skill.fieldType side's score minus the other side's, and only an exact 1
        /// matches. For example, fieldType Home with home 4 and away 3 gives 1 and true, while home
        /// 5 and away 3 gives 2 and false.
        /// </summary>
        protected virtual bool IsApply_ScoreOneGapLose_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }
            else
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }

            return scoreGap == 1 ? true : false;
        }

        /// <summary>
        /// Same gap as IsApply_ScoreOneGapLose_MY with an exact match on 3, so a gap of 4 gives
        /// false.
        /// </summary>
        protected virtual bool IsApply_ScoreThreeGapLose_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }
            else
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }

            return scoreGap == 3 ? true : false;
        }

        /// <summary>
        /// Same gap direction with an exact match on 5, so a gap of 6 gives false.
        /// </summary>
        protected virtual bool IsApply_ScoreFiveGapLose_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }
            else
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }

            return scoreGap == 5 ? true : false;
        }

        /// <summary>
        /// The gap is reversed here: the other side's score minus the skill.fieldType side's. So
        /// fieldType Away with home 4 and away 3 gives 1 and true.
        /// </summary>
        protected virtual bool IsApply_ScoreOneGapWin_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }
            else
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }

            return scoreGap == 1 ? true : false;
        }

        /// <summary>
        /// Reversed gap as in IsApply_ScoreOneGapWin_MY, with an exact match on 3.
        /// </summary>
        protected virtual bool IsApply_ScoreThreeGapWin_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }
            else
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }

            return scoreGap == 3 ? true : false;
        }

        /// <summary>
        /// Reversed gap with an exact match on 5; a tie gives 0 and false.
        /// </summary>
        protected virtual bool IsApply_ScoreFiveGapWin_MY(StaffSkillInfo skill)
        {
            GameScore gameScore = gameMgr.gameInfo.gameScore;
            bool isHome = skill.fieldType == FieldType.Home ? true : false;
            int scoreGap = 0;

            if (isHome)
            {
                scoreGap = gameScore.awayScore - gameScore.homeScore;
            }
            else
            {
                scoreGap = gameScore.homeScore - gameScore.awayScore;
            }

            return scoreGap == 5 ? true : false;
        }

        /// <summary>
        /// True only when the team opposite skill.fieldType is fielding and its current pitcher is
        /// left-handed. While that team bats, the result is false whatever the pitcher.
        /// </summary>
        protected virtual bool IsApply_Pitcher_LeftHand_MY(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;
            bool isDefenseTeam = gameMgr.defenseTeam == myTeam ? true : false;

            if (isDefenseTeam)
            {
                // defenseTeam is the selected team at this point, and it must have a pitcher set.
                return gameMgr.defenseTeam.pitcher.isLeftHand;
            }

            return false;
        }

        /// <summary>
        /// Same as the _MY check, but with the team matching skill.fieldType (Home selects
        /// homeTeam).
        /// </summary>
        protected virtual bool IsApply_Pitcher_LeftHand_OP(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
            bool isDefenseTeam = gameMgr.defenseTeam == myTeam ? true : false;

            if (isDefenseTeam)
            {
                return gameMgr.defenseTeam.pitcher.isLeftHand;
            }

            return false;
        }

        /// <summary>
        /// Right-handed is read as not left-handed, so any pitcher with isLeftHand false counts.
        /// </summary>
        protected virtual bool IsApply_Pitcher_RightHand_MY(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;
            bool isDefenseTeam = gameMgr.defenseTeam == myTeam ? true : false;

            if (isDefenseTeam)
            {
                return gameMgr.defenseTeam.pitcher.isLeftHand == false;
            }

            return false;
        }

        /// <summary>
        /// Right-hand check for the team matching skill.fieldType; it is false whenever that team
        /// is batting.
        /// </summary>
        protected virtual bool IsApply_Pitcher_RightHand_OP(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
            bool isDefenseTeam = gameMgr.defenseTeam == myTeam ? true : false;

            if (isDefenseTeam)
            {
                return gameMgr.defenseTeam.pitcher.isLeftHand == false;
            }

            return false;
        }

        /// <summary>
        /// True only while the team opposite skill.fieldType bats and its curBatter is left-handed.
        /// curBatter must be set while that team attacks.
        /// </summary>
        protected virtual bool IsApply_Batter_LeftHand_MY(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;
            bool isAttackTeam = gameMgr.attackTeam == myTeam ? true : false;

            if (isAttackTeam)
            {
                return gameMgr.attackTeam.curBatter.isLeftHand;
            }

            return false;
        }

        /// <summary>
        /// Left-hand batter check for the team matching skill.fieldType.
        /// </summary>
        protected virtual bool IsApply_Batter_LeftHand_OP(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
            bool isAttackTeam = gameMgr.attackTeam == myTeam ? true : false;

            if (isAttackTeam)
            {
                return gameMgr.attackTeam.curBatter.isLeftHand;
            }

            return false;
        }

        /// <summary>
        /// Right-handed means isLeftHand is false, as in the pitcher checks.
        /// </summary>
        protected virtual bool IsApply_Batter_RightHand_MY(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam;
            bool isAttackTeam = gameMgr.attackTeam == myTeam ? true : false;

            if (isAttackTeam)
            {
                return gameMgr.attackTeam.curBatter.isLeftHand == false;
            }

            return false;
        }

        /// <summary>
        /// Right-hand batter check for the team matching skill.fieldType; it is false while that
        /// team fields.
        /// </summary>
        protected virtual bool IsApply_Batter_RightHand_OP(StaffSkillInfo skill)
        {
            var myTeam = skill.fieldType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam;
            bool isAttackTeam = gameMgr.attackTeam == myTeam ? true : false;

            if (isAttackTeam)
            {
                return gameMgr.attackTeam.curBatter.isLeftHand == false;
            }

            return false;
        }
    }
}
