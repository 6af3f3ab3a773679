// Stand-in for the game server: what a new team gets besides its players (the team's default staff,
// the lowest grade piece of each kind of equipment, the team's uniform).
using System.Collections.Generic;

namespace GameServer
{
    public static class GrowthHandlers
    {
        /// <summary>The staff of TeamCreateDefaultStaffTBL for the team, placed at their positions;
        /// the lowest grade piece of each equipment type of EquipListTBL; the uniform whose
        /// ManageUniformSpecTBL spec id is the team number.</summary>
        public static void NewTeam(Account a, int teamNo)
        {
            foreach (string[] row in Tables.Rows("TeamCreateDefaultStaffTBL"))
            {
                if (Tables.Int(row, 0) == teamNo)
                {
                    a.staffs.Add(new Staff { uniqueID = a.NewUniqueID(), staffID = Tables.Int(row, 1), position = Tables.Int(row, 2), grade = (byte)Tables.Int(row, 3) });
                }
            }
            Dictionary<int, string[]> lowest = new Dictionary<int, string[]>();
            foreach (string[] row in Tables.Rows("EquipListTBL"))
            {
                int type = Tables.Int(row, 1);
                if (!lowest.ContainsKey(type) || Tables.Int(row, 2) < Tables.Int(lowest[type], 2))
                {
                    lowest[type] = row;
                }
            }
            foreach (KeyValuePair<int, string[]> kv in lowest)
            {
                // An equipment item is the ItemTBL row of category PlayerEquip whose value is the EquipListTBL id.
                string[] item = Tables.Rows("ItemTBL").Find(row => Tables.Int(row, 4) == (int)ITEM_EFFECT_CATEGORY.PlayerEquip && Tables.Int(row, 5) == Tables.Int(kv.Value, 0));
                if (item != null)
                {
                    a.equipment.Add(new Equip { uniqueID = a.NewUniqueID(), itemID = Tables.Int(item, 0), slot = (byte)kv.Key });
                }
            }
            string[] spec = Tables.Row("ManageUniformSpecTBL", teamNo);
            if (spec != null)
            {
                a.AddItem(Tables.Int(spec, 1), 1);
            }
        }
    }
}
