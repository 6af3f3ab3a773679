/*
 * Two stamina commands. StaffSkillStamina_Per adds effectValue to StaminaRate on each Execute and
 * has no Undo of its own, so its change stays. StaffSkillStamina_Reduce sets StaminaReduce to
 * effectValue, resets it to 1 on Undo, and does nothing in network games.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillStamina_Per : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                // Adds rather than assigns, so repeated Executes stack, and this class does not
                // check isLock.
                lstTargetPlayers[i].StaminaRate += data.effectValue;
            }
        }
    }

    public class StaffSkillStamina_Reduce : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
            // This is checked before isLock and data, so in a network game neither the effect nor
            // the reset runs.
            if(gameMgr.isNetworkGame)
                return;            

         	if(isLock) return;           

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                // Assigned, not added, so repeated Executes leave the same value.
                lstTargetPlayers[i].StaminaReduce = data.effectValue;
            }
        }

        public override void Undo(StaffSkillInfo skill)
        {
            if(gameMgr.isNetworkGame)
                return;
            
            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                lstTargetPlayers[i].StaminaReduce = 1;
            }
        }
    }
}
