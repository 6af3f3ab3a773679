/*
 * Staff skill command that adds data.effectValue to the staff-skill stats of the targeted players
 * and subtracts it again on Undo. Execute and Undo both rebuild the target list from data
 * (adjustTeam, adjustPosition, adjustHand). They pass each player's staffSkillStatus to AddStat,
 * which picks the stats by data.effectType, and then call RefreshStatus.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillAllStat : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
            // A locked command applies nothing here. Undo has no such check, so a command that is
            // locked after applying can still be reversed.
            if (isLock) return;

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                AddStat(lstTargetPlayers[i].playerBase.staffSkillStatus, false);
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
