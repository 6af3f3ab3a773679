// Stand-in for the game server: equipment combine, exp up, transcend (the client's enchant), tuning,
// deletion and the exp restore after a failed transcend. Each reply follows the client's reader.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class EquipHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX, OnMix);
            server.On(PROTOCOL_TYPE.R_EQUIP_EXPUP, OnExpUp);
            server.On(PROTOCOL_TYPE.R_EQUIP_ENCHANT, OnTranscend);
            server.On(PROTOCOL_TYPE.R_EQUIP_TUNING, OnTuning);
            server.On(PROTOCOL_TYPE.R_EQUIP_DELETE, OnDelete);
            server.On(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE, OnExpRestore);
        }

        const byte NOT_SAME_ITEM = (byte)Result.Code.EQUIP_NOT_SAME_ITEM, NOT_ENOUGH_MONEY = (byte)Result.Code.NOT_ENOUGH_MONEY;

        static List<int> ReadUIDs(PacketRead r)
        {
            int n = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < n; ++i) ids.Add(r.ReadInt32());
            return ids;
        }

        static List<int[]> ReadStacks(PacketRead r)
        {
            int n = r.ReadByte();
            List<int[]> stacks = new List<int[]>();
            for (int i = 0; i < n; ++i) stacks.Add(new[] { r.ReadInt32(), r.ReadInt32() });
            return stacks;
        }

        static Equip Find(Account a, int uid)
        {
            return a == null ? null : a.equipment.Find(e => e.uniqueID == uid);
        }

        /// <summary>The EquipListTBL row of a piece (its ItemTBL value is the equipment id).</summary>
        static string[] EquipRow(int itemID)
        {
            string[] item = Tables.Row("ItemTBL", itemID);
            return item == null ? null : Tables.Row("EquipListTBL", Tables.Int(item, 5));
        }

        /// <summary>The ItemTBL id of an EquipListTBL id (0 when none).</summary>
        static int ItemOf(int equipID)
        {
            string[] item = Tables.Rows("ItemTBL").Find(x => Tables.Int(x, 4) == (int)ITEM_EFFECT_CATEGORY.PlayerEquip && Tables.Int(x, 5) == equipID);
            return item == null ? 0 : Tables.Int(item, 0);
        }

        /// <summary>A new piece of an equipment item (ItemTBL category PlayerEquip) on the account, as a
        /// shop goods taken from the mailbox gives it; null when the item is no equipment.</summary>
        public static Equip AddPiece(Account a, int itemID)
        {
            string[] item = Tables.Row("ItemTBL", itemID);
            string[] equip = item == null || Tables.Int(item, 4) != (int)ITEM_EFFECT_CATEGORY.PlayerEquip ? null : Tables.Row("EquipListTBL", Tables.Int(item, 5));
            if (equip == null) return null;
            Equip e = new Equip { uniqueID = a.NewUniqueID(), itemID = itemID, slot = (byte)Tables.Int(equip, 1) };
            a.equipment.Add(e);
            return e;
        }

        /// <summary>The EquipPartsGradeTBL row of a piece: exp, transcend materials and costs, restore.</summary>
        static string[] Parts(string[] equip)
        {
            return equip == null ? null : Tables.Rows("EquipPartsGradeTBL").Find(x => Tables.Int(x, 0) == Tables.Int(equip, 2) && Tables.Int(x, 1) == Tables.Int(equip, 1));
        }

        /// <summary>Pays a cost of a table money type (1 points, 2 cash, 3 mileage); false when short.</summary>
        static bool Spend(Account a, int costType, long value)
        {
            if (costType == 2) { if (a.cash < value) return false; a.cash -= value; return true; }
            if (costType == 3) { if (a.mileage < value) return false; a.mileage -= value; return true; }
            return a.Pay(value);
        }

        static long Money(Account a, int costType)
        {
            return costType == 2 ? a.cash : costType == 3 ? a.mileage : a.point;
        }

        /// <summary>The stacks of the items a table row asks for ((item id, count) pairs from the
        /// column given), or null when the account holds too few of one.</summary>
        static List<Item> Materials(Account a, string[] row, int column, int pairs)
        {
            List<Item> used = new List<Item>();
            for (int i = 0; i < pairs; ++i)
            {
                int itemID = Tables.Int(row, column + 2 * i), count = Tables.Int(row, column + 2 * i + 1);
                if (itemID <= 0) continue;
                Item it = a.items.Find(x => x.itemID == itemID);
                if (it == null || it.count < count) return null;
                used.Add(new Item { uniqueID = it.uniqueID, itemID = itemID, count = count });
            }
            return used;
        }

        static void Remove(Account a, Equip e)
        {
            a.equipment.Remove(e);
            a.equipTunings.Remove(e.uniqueID);
        }

        /// <summary>Three pieces out of use make a new one: their grades' ItemCostsTBL mix values add up
        /// to the ItemMixTBL row whose grade flags the new piece's grade is drawn from (flag i is grade
        /// i + 1), for the row's gold.</summary>
        static void OnMix(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            Account a = LoggedIn(s) ? s.account : null;
            List<Equip> mats = ids.ConvertAll(id => Find(a, id));
            if (a == null || mats.Count != 3 || mats.Exists(e => e == null || e.cardUID != 0) || new HashSet<int>(ids).Count != ids.Count)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, NOT_SAME_ITEM);
                return;
            }
            int value = 0;
            foreach (Equip e in mats)
            {
                string[] cost = Tables.Row("ItemCostsTBL", Tables.Int(EquipRow(e.itemID), 2));
                value += cost == null ? 0 : Tables.Int(cost, 1);
            }
            string[] mix = Tables.Rows("ItemMixTBL").FindLast(x => Tables.Int(x, 0) <= value && value <= Tables.Int(x, 1));
            List<int> grades = new List<int>();
            for (int i = 0; mix != null && i < 5; ++i)
            {
                if (Tables.Int(mix, 2 + i) > 1) grades.Add(i + 1);
            }
            List<string[]> made = Tables.Rows("EquipListTBL").FindAll(x => grades.Contains(Tables.Int(x, 2)) && ItemOf(Tables.Int(x, 0)) != 0);
            if (made.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, NOT_SAME_ITEM);
                return;
            }
            if (!a.Pay(Tables.Int(mix, 7)) || a.cash < Tables.Int(mix, 8))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, NOT_ENOUGH_MONEY);
                return;
            }
            a.cash -= Tables.Int(mix, 8);
            string[] pick = made[random.Next(made.Count)];
            Equip mixed = new Equip { uniqueID = a.NewUniqueID(), itemID = ItemOf(Tables.Int(pick, 0)), slot = (byte)Tables.Int(pick, 1) };
            a.equipment.Add(mixed);
            mats.ForEach(e => Remove(a, e));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX);
            w.Serialize((byte)0);
            w.Serialize(mixed.uniqueID);
            w.Serialize(mixed.itemID);
            w.Serialize(a.userKey);
            w.Serialize(a.point);
            w.Serialize((int)a.cash);
            w.Serialize(a.cash); // the client applies this one as the cash
            w.Serialize((byte)ids.Count);
            foreach (int id in ids) w.Serialize(id);
            s.Answer(w);
        }

        /// <summary>Exp up: pieces out of use give their EquipPartsGradeTBL exp, exp up items
        /// (EquipExpUpItem) their value each and card packs the PackExpTBL exp of their filter and exp
        /// grade; the exp stops at the piece's top.</summary>
        static void OnExpUp(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            List<int> mats = ReadUIDs(r);
            List<int[]> items = ReadStacks(r);
            List<int[]> packs = ReadStacks(r);
            Account a = LoggedIn(s) ? s.account : null;
            Equip target = Find(a, uid);
            string[] parts = target == null ? null : Parts(EquipRow(target.itemID));
            if (parts == null || mats.Contains(uid) || mats.Exists(m => Find(a, m) == null || Find(a, m).cardUID != 0) || mats.Count + items.Count + packs.Count == 0)
            {
                // nothing given is no exp up at all, not a material of another item
                Fail(s, PROTOCOL_TYPE.A_EQUIP_EXPUP, mats.Count + items.Count + packs.Count == 0 ? (byte)Result.Code.INVALID_EQUIP_EXPUPGRADE : NOT_SAME_ITEM);
                return;
            }
            int max = Tables.Int(parts, 3);
            if (target.enchant >= max)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_EXPUP, (byte)Result.Code.INVALID_EQUIP_LEVEL);
                return;
            }
            long gain = 0;
            foreach (int m in mats) gain += Tables.Int(Parts(EquipRow(Find(a, m).itemID)), 2);
            foreach (int[] x in items)
            {
                Item it = a.FindItem(x[0]);
                string[] row = it == null ? null : Tables.Row("ItemTBL", it.itemID);
                if (row == null || Tables.Int(row, 4) != (int)ITEM_EFFECT_CATEGORY.EquipExpUpItem || x[1] <= 0 || it.count < x[1])
                {
                    Fail(s, PROTOCOL_TYPE.A_EQUIP_EXPUP, NOT_SAME_ITEM);
                    return;
                }
                gain += (long)Tables.Int(row, 5) * x[1];
            }
            foreach (int[] x in packs)
            {
                Item it = a.FindItem(x[0]);
                string[] row = it == null ? null : Tables.Row("ItemTBL", it.itemID);
                string[] exp = row == null ? null : Tables.Rows("PackExpTBL").Find(y => Tables.Int(y, 0) == Tables.Int(row, 2) && Tables.Int(y, 1) == Tables.Int(row, 16));
                if (exp == null || x[1] <= 0 || it.count < x[1])
                {
                    Fail(s, PROTOCOL_TYPE.A_EQUIP_EXPUP, NOT_SAME_ITEM);
                    return;
                }
                gain += (long)Tables.Int(exp, 2) * x[1];
            }
            target.enchant = (int)Math.Min(max, target.enchant + gain);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_EXPUP);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize((byte)mats.Count);
            foreach (int m in mats)
            {
                Remove(a, Find(a, m));
                w.Serialize(m);
            }
            foreach (List<int[]> stacks in new[] { items, packs })
            {
                w.Serialize((byte)stacks.Count);
                foreach (int[] x in stacks)
                {
                    a.UseItem(x[0], x[1]);
                    w.Serialize(x[0]);
                    w.Serialize(a.ItemCount(x[0])); // the stack left
                }
            }
            w.Serialize(target.enchant);
            s.Answer(w);
        }

        /// <summary>The next grade's piece of the same type: the row's transcend id, else the first
        /// piece of the type at the next grade (EquipGradeTBL) with the same first stat.</summary>
        static int NextEquip(string[] equip)
        {
            if (Tables.Int(equip, 4) > 0) return Tables.Int(equip, 4);
            string[] grade = Tables.Row("EquipGradeTBL", Tables.Int(equip, 2));
            int next = grade == null ? 0 : Tables.Int(grade, 3);
            string stat = equip.Length > 6 ? equip[6].Split(':')[0] : "";
            string[] row = next == 0 ? null : Tables.Rows("EquipListTBL").Find(x => Tables.Int(x, 1) == Tables.Int(equip, 1) && Tables.Int(x, 2) == next && x.Length > 6 && x[6].Split(':')[0] == stat);
            return row == null ? 0 : Tables.Int(row, 0);
        }

        /// <summary>Transcend of a piece at full exp: the EquipPartsGradeTBL materials and gold/cash are
        /// paid; at the row's chance (1e8 sure) it becomes the next grade's piece at 0 exp, else it
        /// loses the row's fail exp and counts one failed step.</summary>
        static void OnTranscend(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            ReadUIDs(r); // the client's stacks of the materials; the row says which are used
            Account a = LoggedIn(s) ? s.account : null;
            Equip e = Find(a, uid);
            string[] equip = e == null ? null : EquipRow(e.itemID);
            string[] parts = Parts(equip);
            if (parts == null)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ENCHANT, NOT_SAME_ITEM);
                return;
            }
            int next = ItemOf(NextEquip(equip));
            if (next == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ENCHANT, (byte)Result.Code.INVALID_EQUIP_LEVEL);
                return;
            }
            if (e.enchant < Tables.Int(parts, 3))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ENCHANT, (byte)Result.Code.NOT_EVENT_ENCHANTABLE);
                return;
            }
            List<Item> used = Materials(a, parts, 4, 3);
            if (used == null)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ENCHANT, NOT_SAME_ITEM);
                return;
            }
            long gold = Tables.Int(parts, 10), cash = Tables.Int(parts, 11);
            if (a.point < gold || a.cash < cash)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_ENCHANT, NOT_ENOUGH_MONEY);
                return;
            }
            a.point -= gold;
            a.cash -= cash;
            used.ForEach(it => a.UseItem(it.uniqueID, it.count));
            bool success = random.Next(100000000) < Tables.Int(parts, 12);
            if (success)
            {
                e.itemID = next;
                e.enchant = 0;
                e.transcend = 0;
            }
            else
            {
                e.enchant = Math.Max(0, e.enchant - Tables.Int(parts, 13));
                e.transcend++;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_ENCHANT);
            w.Serialize((byte)0);
            w.Serialize((byte)(success ? 1 : 0));
            w.Serialize(e.transcend);
            w.Serialize(e.uniqueID);
            w.Serialize(e.enchant);
            w.Serialize(e.itemID);
            w.Serialize((byte)used.Count);
            foreach (Item it in used)
            {
                w.Serialize(it.itemID);
                w.Serialize(it.count);
            }
            SendWithMoney(s, a, w);
        }

        /// <summary>Tuning: the EquipTuningTBL row of the number and the piece's type takes its items
        /// and money; the piece gets one stat of its side (pitcher or batter) at a value in the
        /// EquipTuningValueTBL range of the number.</summary>
        static void OnTuning(ClientSession s, PacketRead r)
        {
            byte tuningID = r.ReadByte();
            int uid = r.ReadInt32();
            Account a = LoggedIn(s) ? s.account : null;
            Equip e = Find(a, uid);
            string[] equip = e == null ? null : EquipRow(e.itemID);
            string[] row = equip == null ? null : Tables.Rows("EquipTuningTBL").Find(x => Tables.Int(x, 0) == tuningID && Tables.Int(x, 2) == Tables.Int(equip, 1));
            string[] range = Tables.Row("EquipTuningValueTBL", tuningID);
            List<int> values = new List<int>();
            for (int i = 0; range != null && i < 5; ++i)
            {
                if (Tables.Int(range, 1 + 2 * i) > 0) values.Add(Tables.Int(range, 1 + 2 * i));
            }
            List<Item> used = row == null ? null : Materials(a, row, 3, 3);
            if (row == null || values.Count == 0 || used == null)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_TUNING, (byte)Result.Code.EQUIP_ITEM_IS_NOT_TUNINGITEM);
                return;
            }
            int costType = Tables.Int(row, 9);
            if (!Spend(a, costType, Tables.Int(row, 11) > 0 ? Tables.Int(row, 11) : Tables.Int(row, 10)))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_TUNING, NOT_ENOUGH_MONEY);
                return;
            }
            used.ForEach(it => a.UseItem(it.uniqueID, it.count));
            bool pitcher = Tables.Int(equip, 1) >= (int)EquipType.PitcherGoggles;
            int stat = pitcher ? random.Next((int)PlayerAddStat.P_Stamina, (int)PlayerAddStat.P_Power + 1) : random.Next((int)PlayerAddStat.B_LContact, (int)PlayerAddStat.B_Eye + 1);
            int value = random.Next(values.Min(), values.Max() + 1);
            a.equipTunings[uid] = new[] { stat, value };
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_TUNING);
            w.Serialize((byte)0);
            w.Serialize(tuningID);
            w.Serialize(uid);
            w.Serialize((byte)stat);
            w.Serialize((byte)value);
            w.Serialize((byte)used.Count);
            foreach (Item it in used)
            {
                w.Serialize(it.uniqueID);
                w.Serialize(a.ItemCount(it.uniqueID)); // the stack left
            }
            w.Serialize((byte)costType);
            w.Serialize(Money(a, costType));
            s.Answer(w);
        }

        /// <summary>Throws away pieces no card wears.</summary>
        static void OnDelete(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            Account a = LoggedIn(s) ? s.account : null;
            if (a == null || ids.Count == 0 || ids.Exists(id => Find(a, id) == null || Find(a, id).cardUID != 0))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_DELETE, NOT_SAME_ITEM);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_DELETE);
            w.Serialize((byte)0);
            w.Serialize((byte)ids.Count);
            foreach (int id in ids)
            {
                Remove(a, Find(a, id));
                w.Serialize(id);
            }
            s.Answer(w);
        }

        /// <summary>After failed transcends, buys back the exp lost: the EquipPartsGradeTBL fail exp of
        /// each failed step and the restore exp on top (up to the top), for the restore cost; the
        /// failed steps are cleared.</summary>
        static void OnExpRestore(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            r.ReadByte(); // the failed steps the client shows
            Account a = LoggedIn(s) ? s.account : null;
            Equip e = Find(a, uid);
            string[] parts = e == null ? null : Parts(EquipRow(e.itemID));
            if (parts == null || e.transcend == 0 || Tables.Int(parts, 14) == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE, (byte)Result.Code.INVALID_EQUIP_EXPUPGRADE);
                return;
            }
            if (!Spend(a, Tables.Int(parts, 14), Tables.Int(parts, 15)))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE, NOT_ENOUGH_MONEY);
                return;
            }
            e.enchant = Math.Min(Tables.Int(parts, 3), e.enchant + Tables.Int(parts, 13) * e.transcend + Tables.Int(parts, 16));
            e.transcend = 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize(e.enchant);
            w.Serialize(e.transcend);
            SendWithMoney(s, a, w);
        }
    }
}
