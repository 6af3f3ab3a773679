/*
 * On the user's own side, locks each unlocked debuff command of any skill whose ticketID does not
 * exceed this skill's, and undoes it if that skill is Active.
 */
using UnityEngine;

namespace Match
{
    public class StaffSkillDebuffShield : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
         	if(data == null) return;

            var sSkillMgr = userType == FieldType.Home ? gameMgr.homeTeam.sSkillMgr : gameMgr.awayTeam.sSkillMgr;

            int iCount = sSkillMgr.lstSkills.Count;

            for (int i = 0; i < iCount; i++)
            {
                var currentSkill = sSkillMgr.lstSkills[i];

                if (currentSkill == null) continue;

                if (skill.ticketID < currentSkill.ticketID) continue;

                for (int j = 0; j < currentSkill.cmds.Count; j++)
                {
                    if (currentSkill.cmds[j].isDebuff == true && currentSkill.cmds[j].isLock == false)
                    {
                        // Locking before Undo keeps the command from applying on later Executes,
                        // and skipping locked ones avoids undoing twice.
                        currentSkill.cmds[j].SetLock(true);
                        if (currentSkill.state == StaffSkillState.Active) currentSkill.cmds[j].Undo(skill);
                    }
                }
            }
        }
    }
}
