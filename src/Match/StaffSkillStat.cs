/*
 * Staff skill command that applies the AddStat effect chosen by data.effectType to each player
 * picked by adjustTeam, adjustPosition and adjustHand. Undo reverses it with the negated value,
 * and each changed player gets RefreshStatus.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillStat : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
            // Locked commands skip Execute, but Undo below has no lock check, so BuffRelease or
            // DebuffShield can still reverse an effect already applied.
            if (isLock) return;

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers,Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                AddStat(lstTargetPlayers[i].playerBase.staffSkillStatus,false);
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
