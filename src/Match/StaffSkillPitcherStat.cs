/*
 * Staff skill command that adds data.effectValue to the staff-skill stats of each targeted player,
 * or subtracts it on Undo; AddStat decides which stats from data.effectType.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillPitcherStat : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
          	if(isLock) return;            

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers,Filter);

            // Nothing runs when the filter returns null, and an empty list simply skips the loop.
            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                AddStat(lstTargetPlayers[i].playerBase.staffSkillStatus,false);
                // RefreshStatus follows each change so the player's status reflects the new
                // staffSkillStatus.
                lstTargetPlayers[i].playerStatus.RefreshStatus();
            }
        }

        public override void Undo(StaffSkillInfo skill)
        {
            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                AddStat(lstTargetPlayers[i].playerBase.staffSkillStatus, true);
                lstTargetPlayers[i].playerStatus.RefreshStatus();
            }
        }
    }
}
