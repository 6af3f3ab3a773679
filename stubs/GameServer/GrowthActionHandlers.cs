// Stand-in for the game server: growth actions beside the team management handlers (training time
// cut with help items, staff upgrade, a roster bought, a card's skill drawn again). Replies follow the
// client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class GrowthActionHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TRAINING_USE_ITEM, OnTrainingUseItem);
            server.On(PROTOCOL_TYPE.R_STAFF_ENCHANT, OnStaffEnchant);
            server.On(PROTOCOL_TYPE.R_ROSTER_PURCHASE, OnRosterPurchase);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT, OnSkillRegrant);
        }

        /// <summary>Buys the next roster for its ManageRosterAddTBL points and cash; it starts as a
        /// copy of roster 1 (its lineup and deck), kept apart from then on.</summary>
        static void OnRosterPurchase(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            Account a = s.account;
            string[] row = LoggedIn(s) && rosterNo == a.rosterCount + 1 ? Tables.Row("ManageRosterAddTBL", rosterNo) : null;
            if (row == null)
            {
                Fail(s, PROTOCOL_TYPE.A_ROSTER_PURCHASE, (byte)Result.Code.NOT_EXIST);
                return;
            }
            if (a.cash < Tables.Int(row, 2) || !a.Pay(Tables.Int(row, 1)))
            {
                Fail(s, PROTOCOL_TYPE.A_ROSTER_PURCHASE, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            a.cash -= Tables.Int(row, 2);
            a.rosterCount = rosterNo;
            using IDisposable view = a.View(rosterNo);
            List<Card> lineup = a.cards.FindAll(c => c.position >= 0);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_ROSTER_PURCHASE);
            w.Serialize((byte)0);
            w.Serialize(rosterNo);
            w.Serialize(a.cash); // the client applies it as the cash
            w.Serialize((byte)lineup.Count);
            int batting = 0, pitching = 0;
            foreach (Card c in lineup)
            {
                w.Serialize(rosterNo);
                w.Serialize((byte)c.position);
                w.Serialize((byte)(c.slot >= 0 ? c.slot : IsPitcherPosition(c.position) ? pitching++ : batting++));
                w.Serialize(c.uniqueID);
                w.Serialize((byte)1); // default position
            }
            s.Answer(w);
        }

        /// <summary>Draws the card's skill again among SkillListTBL's others, for the SkillChangeCostTBL
        /// points and cash of its kind and enchant.</summary>
        static void OnSkillRegrant(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(uid) : null;
            string[] player = c == null ? null : Tables.Row("PlayerTBL", c.playerID);
            string[] cost = player == null ? null : Tables.Rows("SkillChangeCostTBL").Find(x => Tables.Int(x, 0) == Tables.Int(player, 5) && Tables.Int(x, 1) == c.enchant);
            List<string[]> skills = Tables.Rows("SkillListTBL").FindAll(x => c != null && Tables.Int(x, 0) != c.skillUID);
            if (cost == null || skills.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, (byte)Result.Code.NOT_EXIST);
                return;
            }
            if (a.cash < long.Parse(cost[3]) || !a.Pay(long.Parse(cost[2])))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            a.cash -= long.Parse(cost[3]);
            c.skillUID = Tables.Int(skills[random.Next(skills.Count)], 0);
            s.Answer(PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, (byte)0, uid, c.skillUID, a.cash);
        }

        /// <summary>Training help items (ItemTBL category TraiingHelpItem, value minutes each) cut the
        /// time left of a slot's running step; a step whose time is gone goes as -1 (done, to be ended).</summary>
        static void OnTrainingUseItem(ClientSession s, PacketRead r)
        {
            byte slotNo = r.ReadByte();
            int n = r.ReadByte();
            List<int[]> used = new List<int[]>();
            for (int i = 0; i < n; ++i) used.Add(new[] { r.ReadInt32(), r.ReadInt32() });
            Account a = s.account;
            TrainingSlot t = LoggedIn(s) ? a.trainings.Find(x => !x.staff && x.slotNo == slotNo) : null;
            int minutes = 0;
            foreach (int[] u in used)
            {
                Item it = a == null ? null : a.FindItem(u[0]);
                string[] row = it == null ? null : Tables.Row("ItemTBL", it.itemID);
                if (row == null || Tables.Int(row, 4) != (int)ITEM_EFFECT_CATEGORY.TraiingHelpItem || u[1] <= 0 || it.count < u[1])
                {
                    minutes = -1;
                    break;
                }
                minutes += Tables.Int(row, 5) * u[1];
            }
            if (t == null || t.end == DateTime.MinValue || t.end <= DateTime.Now || minutes <= 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TRAINING_USE_ITEM);
                return;
            }
            foreach (int[] u in used) a.UseItem(u[0], u[1]);
            t.end = t.end.AddMinutes(-minutes);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TRAINING_USE_ITEM);
            w.Serialize((byte)0);
            w.Serialize(slotNo);
            w.Serialize((byte)used.Count);
            foreach (int[] u in used)
            {
                w.Serialize(u[0]);
                w.Serialize(a.ItemCount(u[0]));
            }
            w.Serialize(Math.Max(-1, (int)Math.Ceiling((t.end - DateTime.Now).TotalSeconds)));
            s.Answer(w);
        }

        /// <summary>The stats a staff's card shows (PlayerAddStat): a pitching coach's, a batting coach's, both.</summary>
        static readonly PlayerAddStat[] PitchingStats = { PlayerAddStat.P_Control, PlayerAddStat.P_Movement, PlayerAddStat.P_Power, PlayerAddStat.P_Speed, PlayerAddStat.P_Spirits, PlayerAddStat.P_Recovery },
            BattingStats = { PlayerAddStat.B_LContact, PlayerAddStat.B_Power, PlayerAddStat.B_Eye, PlayerAddStat.B_Speed, PlayerAddStat.B_Defense, PlayerAddStat.B_Throw },
            AllStats = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(PitchingStats, BattingStats));

        /// <summary>Staff upgrade: a staff whose exp has reached the StaffUpgradeTBL exp of its
        /// position, kind and grade (StaffTBL) goes a grade up with its exp reset, for the row's
        /// points (money type 0) or cash, and the stats its new grade adds.</summary>
        static void OnStaffEnchant(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(uid) : null;
            string[] staff = st == null ? null : Tables.Row("StaffTBL", st.staffID);
            string[] up = staff == null ? null : Tables.Rows("StaffUpgradeTBL").Find(x => Tables.Int(x, 0) == Tables.Int(staff, 2) && Tables.Int(x, 1) == Tables.Int(staff, 3) && Tables.Int(x, 2) == st.grade);
            long price = up == null ? 0 : Tables.Int(up, 5);
            bool cash = up != null && Tables.Int(up, 4) != 0;
            if (up == null || st.exp < Tables.Int(up, 3) || (cash ? a.cash < price : a.point < price))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_ENCHANT, (byte)(up == null || st.exp < Tables.Int(up, 3) ? 1 : (int)Result.Code.STAFF_NOT_ENOUGH_MONEY));
                return;
            }
            if (cash) a.cash -= price;
            else a.point -= price;
            // the stats the grade adds (StaffStatTBL's lastStat of the next grade less this one's), a
            // point each to a stat of the position drawn at random (a coach's six, a manager's or head's
            // twelve); a contact point raises the left and the right contact, as a staff's contact is
            // their average (StaffStat.GetContact)
            Func<int, string[]> stat = g => Tables.Rows("StaffStatTBL").Find(x => Tables.Int(x, 0) == Tables.Int(staff, 2) && Tables.Int(x, 1) == Tables.Int(staff, 3) && Tables.Int(x, 2) == g);
            string[] cur = stat(st.grade), next = stat(st.grade + 1);
            int gain = cur != null && next != null ? Tables.Int(next, 3) - Tables.Int(cur, 3) : 0;
            PlayerAddStat[] kinds = Tables.Int(staff, 2) == 2 ? PitchingStats : Tables.Int(staff, 2) == 3 ? BattingStats : AllStats;
            SortedDictionary<byte, byte> added = new SortedDictionary<byte, byte>();
            for (int i = 0; i < gain; ++i)
            {
                byte k = (byte)kinds[random.Next(kinds.Length)];
                foreach (byte raised in k == (byte)PlayerAddStat.B_LContact ? new[] { k, (byte)PlayerAddStat.B_RContact } : new[] { k })
                {
                    added.TryGetValue(raised, out byte v);
                    added[raised] = (byte)(v + 1);
                }
            }
            foreach (KeyValuePair<byte, byte> kv in added)
            {
                st.stats.TryGetValue(kv.Key, out byte v);
                st.stats[kv.Key] = (byte)Math.Min(255, v + kv.Value);
            }
            st.grade++;
            st.exp = 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_ENCHANT);
            w.Serialize((byte)0);
            w.Serialize(st.uniqueID);
            w.Serialize(st.grade);
            StaffHandlers.GrantSkills(st);
            StaffHandlers.WriteSkills(w, st);
            w.Serialize((byte)added.Count);
            foreach (KeyValuePair<byte, byte> kv in added)
            {
                w.Serialize(kv.Key);
                w.Serialize(kv.Value);
            }
            w.Serialize(0);       // enchant deck item
            w.Serialize(a.staffs.Count);
            w.Serialize((int)a.staffInvenCount);
            w.Serialize(a.cash);
            w.Serialize(a.point);
            s.Answer(w);
        }
    }
}
