/*
 * Staff skill command that changes the condition value of the targeted players instead of a stat.
 * Execute adds effectValue and counts the push. Undo subtracts it while other pushes remain and
 * calls conditionData.RollBack when the last one is removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillCondition : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
         	if(isLock) return;            

            if (data == null) return;

            List<Player> lstTargetPlayers = new List<Player>();
            GetAdjustObjects(ref lstTargetPlayers);

            lstTargetPlayers = Manage.Utility.Filter(lstTargetPlayers, Filter);

            if (lstTargetPlayers == null) return;
            
            // Incremented before the loop, even when no player matched.
            pushCount++;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                var playerBase = lstTargetPlayers[i].playerBase;
                playerBase.condition += data.effectValue;
                lstTargetPlayers[i].playerBase.SetConditionStatus();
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

            // Decremented first, so the check below sees the count after this Undo. For example,
            // after two Executes the first Undo leaves 1 and subtracts, and the second leaves 0
            // and rolls back.
            pushCount--;

            for (int i = 0; i < lstTargetPlayers.Count; i++)
            {
                
                if(0 < pushCount)
                {
                    var playerBase = lstTargetPlayers[i].playerBase;
                    playerBase.condition -= data.effectValue;
                }
                else
                {                    
                    lstTargetPlayers[i].playerBase.conditionData.RollBack();
                }

                lstTargetPlayers[i].playerBase.SetConditionStatus();
                lstTargetPlayers[i].playerStatus.RefreshStatus();
            }
        }
    }
}
