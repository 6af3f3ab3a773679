// Stand-in for the game server: staff cards (exp up with material staff and exp packs, training
// slots). Replies follow the client's readers.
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
        const int TRAINING_POINT = 3000;
        const int STAFF_SLOTS = 2;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_INFO, OnTrainingInfo);
            server.On(PROTOCOL_TYPE.R_STAFF_EXPUP, OnExpUp);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_START, OnTrainingStart);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_END, OnTrainingEnd);
            server.On(PROTOCOL_TYPE.R_STAFF_TRAINING_CANCEL, OnTrainingCancel);
        }

        static void OnTrainingInfo(ClientSession s, PacketRead r)
        {
            List<TrainingSlot> list = LoggedIn(s) ? s.account.trainings.FindAll(t => t.staff) : new List<TrainingSlot>();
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

        /// <summary>Material staff (unlocked, out of the lineup) are used up and exp packs spent for exp.</summary>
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
            if (st == null || materials.Contains(dst) || materials.Exists(m => a.FindStaff(m) == null || a.FindStaff(m).locked || a.FindStaff(m).position >= 0)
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
            s.Send(w);
            s.Save();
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
            if (st == null || slot >= STAFF_SLOTS || a.trainings.Exists(t => t.staff && (t.slotNo == slot || t.cardUID == uid)) || !a.Pay(TRAINING_POINT))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_TRAINING_START);
                return;
            }
            TrainingSlot ts = new TrainingSlot { slotNo = slot, cardUID = uid, staff = true, end = DateTime.Now.AddMinutes(TRAINING_MINUTES), stats = stats };
            a.trainings.Add(ts);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_START);
            w.Serialize((byte)0);
            w.Serialize(slot);
            w.Serialize(uid);
            w.Serialize(skill);
            w.Serialize(deck);
            w.Serialize((byte)stats.Count);
            foreach (byte b in stats) w.Serialize(b);
            w.Serialize(TRAINING_MINUTES * 60);
            w.Serialize(TRAINING_POINT);
            w.Serialize(0);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            s.Send(w);
            s.Save();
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
            a.trainings.Remove(t);
            st.trainingCount++;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_TRAINING_END);
            w.Serialize((byte)0);
            w.Serialize(slot);
            w.Serialize(st.uniqueID);
            w.Serialize(0);       // enchant item
            w.Serialize((byte)0); // skills
            w.Serialize((byte)t.stats.Count);
            foreach (byte b in t.stats)
            {
                byte v;
                st.stats.TryGetValue(b, out v);
                st.stats[b] = (byte)Math.Min(255, v + 1);
                w.Serialize(b);
                w.Serialize(st.stats[b]);
            }
            s.Send(w);
            s.Save();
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
