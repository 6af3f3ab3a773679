// Stand-in for the game server: equipment, uniforms, inventory items and the staff lineup.
// Each reply follows the client's reader field by field.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class InventoryHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM, OnEquip);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM, OnUnequip);
            server.On(PROTOCOL_TYPE.R_EQUIP_UNIFORM, OnEquipUniform);
            server.On(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM, OnUnequipUniform);
            server.On(PROTOCOL_TYPE.R_ITEM_USE, OnItemUse);
            server.On(PROTOCOL_TYPE.R_ITEM_DELETE, OnItemDelete);
            server.On(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST, OnStaffRegist);
            server.On(PROTOCOL_TYPE.R_STAFF_LINEUP_REGIST_CANCLE, OnStaffRegistCancel);
        }

        /// <summary>Puts a piece of equipment on a card, in the slot it had or the first free one.</summary>
        static void OnEquip(ClientSession s, PacketRead r)
        {
            int cardUID = r.ReadInt32();
            int equipUID = r.ReadInt32();
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(cardUID) : null;
            Equip e = LoggedIn(s) ? a.equipment.Find(x => x.uniqueID == equipUID) : null;
            if (c == null || e == null || PlayerEquipData.GetEquipSlot((EquipType)e.slot) < 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM);
                return;
            }
            List<Equip> worn = a.equipment.FindAll(x => x.cardUID == cardUID && x != e);
            byte slot = e.slot; // the piece's EquipType; pieces of one card slot replace each other
            int cardSlot = PlayerEquipData.GetEquipSlot((EquipType)slot);
            if (worn.Exists(x => PlayerEquipData.GetEquipSlot((EquipType)x.slot) == cardSlot))
            {
                worn.Find(x => PlayerEquipData.GetEquipSlot((EquipType)x.slot) == cardSlot).cardUID = 0; // the piece in that slot comes off
            }
            Card before = a.FindCard(e.cardUID);
            if (before != null && before != c) before.equips[cardSlot] = 0; // it comes off the card that wore it
            e.cardUID = cardUID;
            c.equips[cardSlot] = equipUID;
            s.Answer(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM, (byte)0, cardUID, equipUID, slot, e.transcend, (byte)0);
        }

        static void OnUnequip(ClientSession s, PacketRead r)
        {
            int cardUID = r.ReadInt32();
            int count = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                ids.Add(r.ReadInt32());
            }
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(cardUID) : null;
            List<Equip> off = c == null ? new List<Equip>() : a.equipment.FindAll(x => x.cardUID == cardUID && ids.Contains(x.uniqueID));
            if (c == null || off.Count != ids.Count)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM);
                return;
            }
            // taking a piece off costs its grade's EquipGradeRelieveTBL points (cost type 1) or cash
            long[] cost = new long[2];
            foreach (Equip e in off)
            {
                string[] grade = Tables.Row("EquipGradeRelieveTBL", Tables.Int(Tables.Row("EquipListTBL", Tables.Int(Tables.Row("ItemTBL", e.itemID), 5)), 2));
                if (grade != null) cost[Tables.Int(grade, 1) == 1 ? 0 : 1] += Tables.Int(grade, 2);
            }
            if (a.cash < cost[1] || !a.Pay(cost[0]))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            a.cash -= cost[1];
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM);
            w.Serialize((byte)0);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(cardUID);
            w.Serialize((byte)off.Count);
            foreach (Equip e in off)
            {
                e.cardUID = 0;
                c.equips[PlayerEquipData.GetEquipSlot((EquipType)e.slot)] = 0;
                w.Serialize(e.uniqueID);
            }
            s.Answer(w);
        }

        static void OnEquipUniform(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int[]> rows = new List<int[]>();
            for (int i = 0; i < count; ++i)
            {
                rows.Add(new int[] { r.ReadInt32(), r.ReadByte() });
            }
            Account a = s.account;
            if (!LoggedIn(s) || rows.Exists(x => a.FindItem(x[0]) == null || x[1] >= a.uniforms.Length))
            {
                Fail(s, PROTOCOL_TYPE.A_EQUIP_UNIFORM);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_EQUIP_UNIFORM);
            w.Serialize((byte)0);
            w.Serialize((byte)rows.Count);
            foreach (int[] x in rows)
            {
                // the item's rosters (its equip slot bits, sent at login) follow the roster's uniform
                Item worn = a.FindItem(a.uniforms[x[1]]);
                if (worn != null) worn.inUse = 0 != (worn.registered = (int)Bit32Flag.Detach((uint)worn.registered, x[1]));
                a.FindItem(x[0]).registered = (int)Bit32Flag.Attach((uint)a.FindItem(x[0]).registered, x[1]);
                a.FindItem(x[0]).inUse = true;
                a.uniforms[x[1]] = x[0];
                w.Serialize(x[0]);
                w.Serialize(a.FindItem(x[0]).itemID); // skin
                w.Serialize((byte)x[1]);
            }
            s.Answer(w);
        }

        static void OnUnequipUniform(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int[]> rows = new List<int[]>();
            for (int i = 0; i < count; ++i)
            {
                rows.Add(new int[] { r.ReadInt32(), r.ReadByte() });
            }
            Account a = s.account;
            if (!LoggedIn(s) || rows.Exists(x => x[1] >= a.uniforms.Length || a.uniforms[x[1]] != x[0]))
            {
                Fail(s, PROTOCOL_TYPE.A_UNEQUIP_UNIFORM);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_UNEQUIP_UNIFORM);
            w.Serialize((byte)0);
            w.Serialize((byte)rows.Count);
            foreach (int[] x in rows)
            {
                if (a.FindItem(x[0]) != null) a.FindItem(x[0]).inUse = 0 != (a.FindItem(x[0]).registered = (int)Bit32Flag.Detach((uint)a.FindItem(x[0]).registered, x[1]));
                a.uniforms[x[1]] = 0;
                w.Serialize(x[0]);
                w.Serialize((byte)x[1]);
            }
            s.Answer(w);
        }

        /// <summary>Uses count of an item stack (no alert); 1 when the stack holds too few.</summary>
        static void OnItemUse(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int count = r.ReadInt32();
            r.ReadInt32();
            r.ReadInt32();
            Account a = s.account;
            bool ok = LoggedIn(s) && count > 0 && a.ItemCount(uid) >= count;
            Item it = ok ? a.FindItem(uid) : null;
            if (ok)
            {
                it.count -= count; // a used-up stack stays listed with 0 until the next load
                it.inUse = true;
            }
            s.Send(PROTOCOL_TYPE.A_ITEM_USE, (byte)(ok ? 0 : 1), uid, ok ? it.count : a == null ? 0 : a.ItemCount(uid), (byte)0);
            if (ok)
            {
                PieceHandlers.OnUsed(s, it.itemID, count);
                if (it.count == 0)
                {
                    a.items.Remove(it);
                }
                s.Save();
            }
        }

        static void OnItemDelete(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int count = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s) || !a.UseItem(uid, count))
            {
                Fail(s, PROTOCOL_TYPE.A_ITEM_DELETE);
                return;
            }
            s.Answer(PROTOCOL_TYPE.A_ITEM_DELETE, (byte)0, uid, count, a.ItemCount(uid));
        }

        static void OnStaffRegist(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            byte rosterNo = r.ReadByte();
            byte position = r.ReadByte();
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(uid) : null;
            using IDisposable view = st != null ? a.View(rosterNo) : null; // the roster's own staff lineup
            if (st == null)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST);
                return;
            }
            foreach (Staff other in a.staffs)
            {
                if (other.position == position)
                {
                    other.position = -1;
                }
            }
            st.position = position;
            s.Answer(PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST, (byte)0, uid, rosterNo, position);
        }

        static void OnStaffRegistCancel(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            byte position = r.ReadByte();
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            Staff st = LoggedIn(s) ? s.account.staffs.Find(x => x.position == position) : null;
            if (st == null)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST_CANCLE);
                return;
            }
            st.position = -1;
            s.Answer(PROTOCOL_TYPE.A_STAFF_LINEUP_REGIST_CANCLE, (byte)0, rosterNo, position);
        }
    }
}
