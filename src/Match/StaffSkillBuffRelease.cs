/*
 * Strips buffs on the user's own side. Every unlocked non-debuff command of a skill whose ticketID
 * does not exceed this skill's is locked, and it is undone if its skill is Active.
 */
using UnityEngine;

namespace Match
{
    public class StaffSkillBuffRelease : StaffSkillCommand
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

                // For example, a release with ticket 5 handles a skill with ticket 3 and skips one
                // with ticket 7.
                if (skill.ticketID < currentSkill.ticketID) continue;

                for (int j = 0; j < currentSkill.cmds.Count; j++)
                {
                    // Already-locked commands are skipped, so none is undone twice.
                    if (currentSkill.cmds[j].isDebuff == false && currentSkill.cmds[j].isLock == false)
                    {
                        currentSkill.cmds[j].SetLock(true);
                        if (currentSkill.state == StaffSkillState.Active) currentSkill.cmds[j].Undo(skill);
                    }
                }
            }
        }
    }
}
