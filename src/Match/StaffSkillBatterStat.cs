/*
 * Staff skill command that applies the AddStat effect chosen by data.effectType to each player
 * picked by the shared team, position and hand rules, and negates it on Undo.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillBatterStat : StaffSkillCommand
    {
        public override void Execute(StaffSkillInfo skill)
        {
         	if(isLock) return;           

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

        /// <summary>
        /// Targets are recomputed from the current game state rather than kept from Execute. With
        /// adjustPosition 4 or 5, a change of pitcher or batter in between makes Undo subtract from
        /// the new player.
        /// </summary>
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
