/*
 * Staff skill command that sets isSkillLock on the targeted players on Execute and clears it on
 * Undo, using the shared target and hand rules.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillPlayerSkillLock : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
          	// While this command is locked, Execute sets no flag, but Undo still clears it.
          	if(isLock) return;          

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                // A plain flag rather than a count, so any Undo clears it even if another lock
                // command still targets the player.
                lstTargetPlayers[i].isSkillLock = true;
            }
        }

        public override void Undo(StaffSkillInfo skill)
        {
            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers,Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                lstTargetPlayers[i].isSkillLock = false;
            }
        }
    }
}
