// Stand-in for the game server: staff cards (exp up with material staff and exp packs, training
// slots, switch, transcend, lineup optimize). Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class StaffHandlers
    {
        const int MATERIAL_EXP = 100;
        const int PACK_EXP = 50;
        const int TRAINING_MINUTES = 60;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_INFO, OnTrainingInfo);
            server.On(PROTOCOL_TYPE.R_STAFF_EXPUP, OnExpUp);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_START, OnTrainingStart);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_END, OnTrainingEnd);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_CANCEL, OnTrainingCancel);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_QUICK_FINISH, OnTrainingQuickFinish);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_SLOT_ADD, OnTrainingSlotAdd);
            server.On(PROTOCOL_TYPE.R_STAFF_CARD_SWITCH, OnSwitch);
            server.On(PROTOCOL_TYPE.R_STAFF_CARD_TRANSCENT, OnTranscent);
            server.On(PROTOCOL_TYPE.R_STAFF_LINEUP_OPTIMIZE, OnLineupOptimize);
        }

        static void OnTrainingInfo(ClientSession s, PacketRead r)
        {
            // every open slot (numbered from 1); a free one goes as card 0
            List<TrainingSlot> list = new List<TrainingSlot>();
            for (byte no = 1; LoggedIn(s) && no <= s.account.staffTrainingSlots; ++no)
            {
                list.Add(s.account.trainings.Find(t => t.staff && t.slotNo == no) ?? new TrainingSlot { slotNo = no, staff = true, end = DateTime.Now });
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_INFO);
            w.Serialize((byte)list.Count);
            foreach (TrainingSlot t in list)
            {
                w.Serialize(t.slotNo);
                w.Serialize(t.cardUID);
                w.Serialize(Clamp((t.end - DateTime.Now).TotalSeconds));
                w.Serialize((byte)0);
                w.Serialize((byte)0);
            }
            int rows = 0;
            foreach (TrainingSlot t in list) rows += t.stats.Count;
            w.Serialize((byte)rows); // stats each training raises
            foreach (TrainingSlot t in list)
            {
                foreach (byte b in t.stats)
                {
                    w.Serialize(t.slotNo);
                    w.Serialize(b);
                }
            }
            s.Send(w);
        }

        /// <summary>Material staff (unlocked, in no training slot; a lineup staff leaves its place) are used up and exp packs spent for exp.</summary>
        static void OnExpUp(ClientSession s, PacketRead r)
        {
            int dst = r.ReadInt32();
            int n = r.ReadByte();
            List<int> materials = new List<int>();
            for (int i = 0; i < n; ++i) materials.Add(r.ReadInt32());
            n = r.ReadByte();
            List<int[]> packs = new List<int[]>();
            for (int i = 0; i < n; ++i) packs.Add(new[] { r.ReadInt32(), r.ReadInt32() });
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(dst) : null;
            if (st == null || materials.Contains(dst) || materials.Exists(m => a.FindStaff(m) == null || a.FindStaff(m).locked || a.trainings.Exists(t => t.staff && t.cardUID == m))
                || packs.Exists(p => p[1] <= 0 || a.ItemCount(p[0]) < p[1]) || materials.Count + packs.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_EXPUP);
                return;
            }
            foreach (int m in materials)
            {
                a.staffs.Remove(a.FindStaff(m));
                st.exp += MATERIAL_EXP;
            }
            foreach (int[] p in packs)
            {
                a.UseItem(p[0], p[1]);
                st.exp += PACK_EXP * p[1];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_EXPUP);
            w.Serialize((byte)0);
            w.Serialize(dst);
            w.Serialize(st.exp);
            w.Serialize((byte)materials.Count);
            foreach (int m in materials) w.Serialize(m);
            w.Serialize((byte)packs.Count);
            foreach (int[] p in packs)
            {
                w.Serialize(p[0]);
                w.Serialize(p[1]);
            }
            s.Answer(w);
        }

        /// <summary>Puts a staff card in a training slot to raise the stats chosen; pays points.</summary>
        static void OnTrainingStart(ClientSession s, PacketRead r)
        {
            byte slot = r.ReadByte();
            int uid = r.ReadInt32();
            byte skill = r.ReadByte();
            byte deck = r.ReadByte();
            int n = r.ReadByte();
            List<byte> stats = new List<byte>();
            for (int i = 0; i < n; ++i) stats.Add(r.ReadByte());
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(uid) : null;
            // the cost the client shows (Staff.Utility.CalcTrainingCost): the StaffTrainingTBL row of
            // the staff's kind and position, and the protect costs of the stats, deck and skill kept
            string[] row = StaffRow(st);
            string[] train = row == null ? null : Tables.Rows("StaffTrainingTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 3) && Tables.Int(x, 1) == Tables.Int(row, 2));
            long[] cost = new long[3];
            if (train != null) cost[Tables.Int(train, 3)] += Tables.Int(train, 4);
            foreach (var (type, count) in new[] { (StaffTrainingType.Stat, stats.Count), (StaffTrainingType.Deck, deck), (StaffTrainingType.Skill, skill) })
            {
                string[] protect = count == 0 || row == null ? null : Tables.Rows("StaffTrainingProtectCostTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 2) && Tables.Int(x, 1) == (int)type && Tables.Int(x, 2) == count);
                if (protect != null) cost[Tables.Int(protect, 3)] += Tables.Int(protect, 4);
            }
            int minutes = train == null ? TRAINING_MINUTES : Tables.Int(train, 2);
            Result.Code refused = st == null ? Result.Code.STAFF_TRAINING_SLOT_EMPTY
                : slot < 1 || slot > a.staffTrainingSlots ? Result.Code.STAFF_TRAINING_SLOT_CLOSED
                : a.trainings.Exists(t => t.staff && (t.slotNo == slot || t.cardUID == uid)) ? Result.Code.STAFF_IN_TRAINING
                : a.cash < cost[1] || !a.Pay(cost[0]) ? Result.Code.STAFF_NOT_ENOUGH_MONEY : Result.Code.OK;
            if (refused != Result.Code.OK)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_START, (byte)refused);
                return;
            }
            a.cash -= cost[1];
            TrainingSlot ts = new TrainingSlot { slotNo = slot, cardUID = uid, staff = true, end = DateTime.Now.AddMinutes(minutes), stats = stats };
            a.trainings.Add(ts);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_START);
            w.Serialize((byte)0);
            w.Serialize(slot);
            w.Serialize(uid);
            w.Serialize(skill);
            w.Serialize(deck);
            w.Serialize((byte)stats.Count);
            foreach (byte b in stats) w.Serialize(b);
            w.Serialize(minutes * 60);
            w.Serialize((int)cost[0]);
            w.Serialize((int)cost[1]);
            SendWithMoney(s, a, w);
        }

        /// <summary>Ends a training whose time is up: each chosen stat goes up by one.</summary>
        static void OnTrainingEnd(ClientSession s, PacketRead r)
        {
            byte slot = r.ReadByte();
            Account a = s.account;
            TrainingSlot t = LoggedIn(s) ? a.trainings.Find(x => x.staff && x.slotNo == slot) : null;
            Staff st = t != null ? a.FindStaff(t.cardUID) : null;
            if (t == null || st == null || t.end > DateTime.Now)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_END);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_END);
            EndTraining(a, t, st, w);
            s.Answer(w);
        }

        /// <summary>Ends a training: each chosen stat goes up by one; the reply gives all the staff's
        /// stats as they are after (the client resets them and sets those sent).</summary>
        static void EndTraining(Account a, TrainingSlot t, Staff st, PacketWriter w)
        {
            a.trainings.Remove(t);
            st.trainingCount++;
            foreach (byte b in t.stats)
            {
                byte v;
                st.stats.TryGetValue(b, out v);
                st.stats[b] = (byte)Math.Min(255, v + 1);
            }
            w.Serialize((byte)0);
            w.Serialize(t.slotNo);
            w.Serialize(st.uniqueID);
            w.Serialize(0);       // enchant item
            GrantSkills(st);
            WriteSkills(w, st);
            w.Serialize((byte)st.stats.Count);
            foreach (KeyValuePair<byte, byte> kv in st.stats)
            {
                w.Serialize(kv.Key);
                w.Serialize(kv.Value);
            }
        }

        /// <summary>Gives a staff of skills (StaffTBL's isSkill) the skills of its grade: StaffSkillTBL's
        /// slot count for its position, kind and grade (at most StaffDefineTBL's Staff_Skill_Max_Count),
        /// each slot not yet held drawn among the StaffSkillListTBL skills of its grade or lower that it
        /// does not hold.</summary>
        public static void GrantSkills(Staff st)
        {
            string[] row = StaffRow(st);
            string[] tbl = row == null || Tables.Int(row, 11) == 0 ? null : Tables.Rows("StaffSkillTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 2) && Tables.Int(x, 1) == Tables.Int(row, 3) && Tables.Int(x, 2) == st.grade);
            int slots = tbl == null ? 0 : Math.Min(Tables.Int(tbl, 4), Tables.Int(Tables.Row("StaffDefineTBL", (int)StaffDefine.Staff_Skill_Max_Count), 1));
            while (st.skills.Count < slots)
            {
                List<string[]> can = Tables.Rows("StaffSkillListTBL").FindAll(x => Tables.Int(x, 2) <= st.grade && !st.skills.Contains(Tables.Int(x, 0)));
                if (can.Count == 0) break;
                st.skills.Add(Tables.Int(can[random.Next(can.Count)], 0));
            }
        }

        /// <summary>A staff's skills as the staff answers carry them: the count, then each slot and skill.</summary>
        public static void WriteSkills(PacketWriter w, Staff st)
        {
            w.Serialize((byte)st.skills.Count);
            for (int i = 0; i < st.skills.Count; ++i)
            {
                w.Serialize((byte)i);
                w.Serialize(st.skills[i]);
            }
        }

        /// <summary>The StaffTBL row of a staff: position (column 2) and kind (column 3).</summary>
        static string[] StaffRow(Staff st)
        {
            return st == null ? null : Tables.Row("StaffTBL", st.staffID);
        }

        /// <summary>Pays a cost of E_GAME_MONEY type (0 points, 1 cash, 2 mileage); false when short.</summary>
        static bool Spend(Account a, int moneyType, long value)
        {
            if (moneyType == (int)E_GAME_MONEY.eGM_CASH) { if (a.cash < value) return false; a.cash -= value; return true; }
            if (moneyType == (int)E_GAME_MONEY.eGM_MILEAGE) { if (a.mileage < value) return false; a.mileage -= value; return true; }
            return a.Pay(value);
        }

        /// <summary>Ends a running training at once for the StaffTrainingTBL quick cost of the staff's
        /// kind and position.</summary>
        static void OnTrainingQuickFinish(ClientSession s, PacketRead r)
        {
            byte slot = r.ReadByte();
            Account a = s.account;
            TrainingSlot t = LoggedIn(s) ? a.trainings.Find(x => x.staff && x.slotNo == slot) : null;
            Staff st = t != null ? a.FindStaff(t.cardUID) : null;
            string[] row = StaffRow(st);
            string[] cost = row == null ? null : Tables.Rows("StaffTrainingTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 3) && Tables.Int(x, 1) == Tables.Int(row, 2));
            if (cost == null)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_QUICK_FINISH, (byte)Result.Code.STAFF_TRAINING_SLOT_EMPTY);
                return;
            }
            int moneyType = Tables.Int(cost, 5), price = Tables.Int(cost, 6);
            if (!Spend(a, moneyType, price))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_QUICK_FINISH, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_QUICK_FINISH);
            EndTraining(a, t, st, w);
            w.Serialize(moneyType == (int)E_GAME_MONEY.eGM_POINT ? price : 0);
            w.Serialize(moneyType == (int)E_GAME_MONEY.eGM_CASH ? price : 0);
            SendWithMoney(s, a, w);
        }

        /// <summary>Opens the next staff training slot for its StaffTrainingOpenCostTBL cost.</summary>
        static void OnTrainingSlotAdd(ClientSession s, PacketRead r)
        {
            byte slot = r.ReadByte();
            Account a = s.account;
            string[] cost = Tables.Row("StaffTrainingOpenCostTBL", slot);
            if (!LoggedIn(s) || slot <= a.staffTrainingSlots)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_SLOT_ADD, (byte)Result.Code.STAFF_TRAINING_SLOT_OPENED);
                return;
            }
            if (cost == null || slot != a.staffTrainingSlots + 1)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_SLOT_ADD, (byte)Result.Code.STAFF_TRAINING_SLOT_CLOSED);
                return;
            }
            int moneyType = Tables.Int(cost, 1), price = Tables.Int(cost, 2);
            if (!Spend(a, moneyType, price))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_SLOT_ADD, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            a.staffTrainingSlots = slot;
            s.Answer(PROTOCOL_TYPE.A_STAFF_TRAINING_SLOT_ADD, (byte)0, slot, moneyType == (int)E_GAME_MONEY.eGM_CASH ? price : 0, moneyType == (int)E_GAME_MONEY.eGM_POINT ? price : 0, a.cash, a.point);
        }

        /// <summary>Switch: the staff becomes another staff of StaffTBL at its position, of the kind
        /// StaffSwitchTBL changes its kind to, for the row's cost.</summary>
        static void OnSwitch(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(uid) : null;
            string[] row = StaffRow(st);
            string[] sw = row == null ? null : Tables.Rows("StaffSwitchTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 2) && Tables.Int(x, 1) == Tables.Int(row, 3));
            List<string[]> others = sw == null ? new List<string[]>() : Tables.Rows("StaffTBL").FindAll(x => Tables.Int(x, 2) == Tables.Int(row, 2) && Tables.Int(x, 3) == Tables.Int(sw, 2) && Tables.Int(x, 0) != st.staffID);
            if (st == null || others.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_CARD_SWITCH, (byte)Result.Code.STAFF_SWITCH_FAIL_OWNER);
                return;
            }
            if (st.locked || a.trainings.Exists(t => t.staff && t.cardUID == uid))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_CARD_SWITCH, (byte)Result.Code.STAFF_SWITCH_FAIL_LOCK);
                return;
            }
            if (!Spend(a, Tables.Int(sw, 5), long.Parse(sw[6])))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_CARD_SWITCH, (byte)Result.Code.STAFF_NOT_ENOUGH_MONEY);
                return;
            }
            st.staffID = Tables.Int(others[random.Next(others.Count)], 0);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_CARD_SWITCH);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize(st.staffID);
            w.Serialize(0); // skill
            w.Serialize(0); // point
            SendWithMoney(s, a, w);
        }

        /// <summary>Transcend: the StaffTranscentTBL row of the staff's position and kind for the
        /// count of materials (staff of the same position, at the row's grade and exp; a lineup staff
        /// leaves its place) says the target's grade and exp, the chance (1e6 sure) and the cost. The
        /// materials are used up; on success the target goes a grade up at 0 exp as the staff of the
        /// next kind (StaffTranscentKindTBL) at its position.</summary>
        static void OnTranscent(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            byte nextKind = r.ReadByte();
            int n = r.ReadByte();
            List<int> ids = new List<int>();
            for (int i = 0; i < n; ++i) ids.Add(r.ReadInt32());
            Account a = s.account;
            Staff st = LoggedIn(s) ? a.FindStaff(uid) : null;
            string[] row = StaffRow(st);
            List<Staff> mats = ids.ConvertAll(id => a == null ? null : a.FindStaff(id));
            string[] per = row == null ? null : Tables.Rows("StaffTranscentTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 2) && Tables.Int(x, 1) == Tables.Int(row, 3) && Tables.Int(x, 4) == ids.Count);
            string[] kind = row == null ? null : Tables.Rows("StaffTranscentKindTBL").Find(x => Tables.Int(x, 0) == Tables.Int(row, 2) && Tables.Int(x, 1) == Tables.Int(row, 3));
            Result.Code code = Result.Code.OK;
            if (st == null || per == null || kind == null || Tables.Int(kind, 3) != nextKind) code = Result.Code.STAFF_TRANSCENT_OVER_MATERIAL;
            else if (st.grade < Tables.Int(per, 2) || st.exp < Tables.Int(per, 3)) code = Result.Code.STAFF_TRANSCENT_NOT_ETERNAL;
            else if (ids.Contains(uid) || mats.Exists(m => m == null || Tables.Int(StaffRow(m), 2) != Tables.Int(row, 2))) code = Result.Code.STAFF_TRANSCENT_NOT_SAME_TYPE;
            else if (mats.Exists(m => m.locked)) code = Result.Code.STAFF_TRANSCENT_USE_LOCK;
            else if (mats.Exists(m => m.grade < Tables.Int(per, 5) || m.exp < Tables.Int(per, 6))) code = Result.Code.STAFF_TRANSCENT_NOT_MATERIAL;
            else if (a.cash < Tables.Int(per, 8) || a.point < Tables.Int(per, 9) || a.mileage < Tables.Int(per, 10)) code = Result.Code.STAFF_TRANSCENT_NOT_ENOUGH_MONEY;
            if (code != Result.Code.OK)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_CARD_TRANSCENT, (byte)code);
                return;
            }
            a.cash -= Tables.Int(per, 8);
            a.point -= Tables.Int(per, 9);
            a.mileage -= Tables.Int(per, 10);
            mats.ForEach(m => a.staffs.Remove(m));
            bool success = random.Next(1000000) < Tables.Int(per, 7);
            if (success)
            {
                string[] next = Tables.Rows("StaffTBL").Find(x => Tables.Int(x, 0) == st.staffID && Tables.Int(x, 3) == nextKind)
                    ?? Tables.Rows("StaffTBL").Find(x => Tables.Int(x, 2) == Tables.Int(row, 2) && Tables.Int(x, 3) == nextKind);
                st.staffID = next == null ? st.staffID : Tables.Int(next, 0);
                st.grade++;
                st.exp = 0;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_CARD_TRANSCENT);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize((byte)ids.Count);
            foreach (int id in ids) w.Serialize(id);
            w.Serialize(st.staffID);
            w.Serialize(0); // skill
            w.Serialize(0); // point
            w.Serialize(a.cash);
            w.Serialize(a.point);
            w.Serialize(a.mileage);
            w.Serialize((byte)(success ? 1 : 0));
            w.Serialize(st.grade);
            w.Serialize(st.staffID);
            w.Serialize(st.exp);
            w.Serialize(0);       // enchant deck
            GrantSkills(st);
            WriteSkills(w, st);
            w.Serialize((byte)0); // stats added
            s.Answer(w);
        }

        /// <summary>Stores the staff lineup the client optimized (of the roster it names): each staff at its position.</summary>
        static void OnLineupOptimize(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            int n = r.ReadByte();
            List<int[]> rows = new List<int[]>();
            for (int i = 0; i < n; ++i) rows.Add(new[] { r.ReadInt32(), r.ReadByte() });
            Account a = s.account;
            Result.Code code = Result.Code.OK;
            using IDisposable view = LoggedIn(s) ? a.View(rosterNo) : null;
            if (!LoggedIn(s) || rosterNo < 1 || rosterNo > a.rosterCount) code = Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_ROSTER_NO;
            else if (rows.Count == 0) code = Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_LINEUP_COUNT;
            else if (rows.Exists(x => a.FindStaff(x[0]) == null || rows.FindAll(y => y[0] == x[0] || y[1] == x[1]).Count > 1)) code = Result.Code.STAFF_LINEUP_OPTIMIZE_FAIL_UNIQUE_CARD;
            if (code != Result.Code.OK)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_LINEUP_OPTIMIZE, (byte)code);
                return;
            }
            foreach (Staff st in a.staffs)
            {
                int[] x = rows.Find(y => y[0] == st.uniqueID);
                st.position = x == null ? -1 : x[1];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_LINEUP_OPTIMIZE);
            w.Serialize((byte)0);
            w.Serialize(rosterNo);
            w.Serialize((byte)rows.Count);
            foreach (int[] x in rows)
            {
                w.Serialize(x[0]);
                w.Serialize((byte)x[1]);
            }
            s.Answer(w);
        }

        static void OnTrainingCancel(ClientSession s, PacketRead r)
        {
            byte slot = r.ReadByte();
            int removed = LoggedIn(s) ? s.account.trainings.RemoveAll(x => x.staff && x.slotNo == slot) : 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_CANCEL);
            w.Serialize((byte)(removed > 0 ? 0 : 1));
            if (removed > 0)
            {
                w.Serialize(slot);
                s.Save();
            }
            s.Send(w);
        }
    }
}
