/*
 * Decides when an automatically triggered staff skill fires, then applies it. IsActive maps the
 * skill's configured situation to one of the inherited IsApply checks. It treats None as met and
 * any situation not listed as unmet. Update advances the skill by its state. In Ready it sends a
 * UseStaffSkill request through the game interface once the situation holds and a random roll
 * passes. In Action it marks the skill Active and executes it; Update never moves a skill from
 * Ready to Action itself, it only sends the request.
 */
using System;
using UnityEngine;

namespace Match
{
    //==============================================
    // AutoSkill을 처리하는 부분
    //----------------------------------------------
    public class AutoSkillCaster : StaffSkillCaster
    {
        public override bool IsActive(StaffSkillInfo skill)
        {
            // The same table appears in ManualSkillCaster. A situation added to one caster must
            // also be added to the other, or it counts as unmet in the one that lacks it.
            switch (skill.data.situation)
            {
                case StaffSkillSituation.None: return true;

                case StaffSkillSituation.TeamDebuff: return IsApply_TeamDebuff(skill);
                case StaffSkillSituation.PlayerSkill: return IsApply_PlayerSkill(skill);

                case StaffSkillSituation.MYThreeRunner: return IsApply_ThreeRunner_MY(skill);
                case StaffSkillSituation.MYTwoRunner: return IsApply_TwoRunner_MY(skill);
                case StaffSkillSituation.MYOneRunner: return IsApply_OneRunner_MY(skill);
                case StaffSkillSituation.Attack: return IsApply_AttackTeam_MY(skill);
                case StaffSkillSituation.Defense: return IsApply_DefenseTeam_MY(skill);

                case StaffSkillSituation.LoseGapOne: return IsApply_ScoreOneGapLose_MY(skill);
                case StaffSkillSituation.LoseGapThree: return IsApply_ScoreThreeGapLose_MY(skill);
                case StaffSkillSituation.LoseGapFive: return IsApply_ScoreFiveGapLose_MY(skill);
                case StaffSkillSituation.WinGapOne: return IsApply_ScoreOneGapWin_MY(skill);
                case StaffSkillSituation.WinGapThree: return IsApply_ScoreThreeGapWin_MY(skill);
                case StaffSkillSituation.WinGapFive: return IsApply_ScoreFiveGapWin_MY(skill);

                case StaffSkillSituation.MyPitcher_LHand: return IsApply_Pitcher_LeftHand_MY(skill);
                case StaffSkillSituation.MyPitcher_RHand: return IsApply_Pitcher_RightHand_MY(skill);
                case StaffSkillSituation.MyBatter_LHand: return IsApply_Batter_LeftHand_MY(skill);
                case StaffSkillSituation.MyBatter_RHand: return IsApply_Batter_RightHand_MY(skill);

                case StaffSkillSituation.OPPitcher_LHand: return IsApply_Pitcher_LeftHand_OP(skill);
                case StaffSkillSituation.OPPitcher_RHand: return IsApply_Pitcher_RightHand_OP(skill);
                case StaffSkillSituation.OPBatter_LHand: return IsApply_Batter_LeftHand_OP(skill);
                case StaffSkillSituation.OPBatter_RHand: return IsApply_Batter_RightHand_OP(skill);

                case StaffSkillSituation.OPThreeRunner: return isApply_ThreeRunner_OP(skill);
                case StaffSkillSituation.OPTwoRunner: return isApply_TwoRunner_OP(skill);
                case StaffSkillSituation.OPOneRunner: return isApply_OneRunner_OP(skill);

                case StaffSkillSituation.TeamBuff: return IsApply_TeamBuff(skill);
            }
            // Any situation value not handled by the switch reaches here and blocks the skill.
            return false;
        }

        //==============================================
        // 스킬을 발동시키는 함수
        //----------------------------------------------
        public override void Update(StaffSkillInfo skill)
        {
            switch (skill.state)
            {
                // 발동 조건을 확인하고 발동시켜줌
                case StaffSkillState.Ready:
                    {
                        // The && short-circuits, so the random roll and its log only happen after
                        // the situation check passes. A skill whose situation is unmet uses no
                        // roll and is not counted against activeCount here.
                        if (IsActive(skill) && IsProbability(skill))
                        {
                            gameMgr.gameInterface.UseStaffSkill(skill.fieldType, skill.staffID, skill.skillID);
                        }
                    }
                    break;

                // 발동된 스킬을 선수에게 적용
                case StaffSkillState.Action:
                    {
                        // isForce skips the situation check, so a forced skill executes even when
                        // its situation no longer holds.
                        if (skill.isForce || IsActive(skill))
                        {
                            // The state moves to Active before Execute. Active matches no case in
                            // this switch, so later Update calls leave the skill alone instead of
                            // executing it again.
                            skill.SetState(StaffSkillState.Active);
                            skill.Execute();
                        }
                    }
                    break;
            }
        }

        //==============================================
        // 발동시킬 확률을 확인하는 함수
        //----------------------------------------------
        private bool IsProbability(StaffSkillInfo skill)
        {
            // Once actionCount reaches activeCount the skill can no longer trigger. With
            // activeCount 2 it stops after two actions; with activeCount 0 it never fires.
            if (skill.data.activeCount <= skill.actionCount)
            {
                return false;
            }

            // Range with int bounds excludes the maximum, giving 0 to 99,999,999, so activeRate is
            // a chance out of 100,000,000. For example, activeRate 5,000,000 passes for results 0
            // to 4,999,999, a 5% chance per roll.
            int result = UnityEngine.Random.Range(0, 100000000);
            bool isRateApply = result < skill.data.activeRate;
            if (isRateApply == true)
            {
                Debug.LogFormat("[ INGAME :: OPERATION ] USED SKILL AUTO !!! ");
            }
            return isRateApply;
        }
    }
}
