// Stand-in for the game server: the club occupy war's week and its matches. A club signed up for a
// stadium (R_CLUB_OCCUPY_REGIST) is at war from the Monday after its sign-up for seven days. Its
// members stand in the stadium's fields in join order (TeamMemberMax a field); the stadium is held
// by its ClubOccupyInfoTBL team, which defends every field. A member plays PlayCount matches a war
// (ClubOccupyDefineTBL) as the away side against that team; a win earns PlayStartPoint occupy
// points, a draw half.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class OccupyHandlers
    {
        const int WIN = 0, DRAW = 1, LOSE = 2, PLAYS = 3, POINT = 4;
        /// <summary>The match each member has started and not ended: the defender's slot.</summary>
        static readonly Dictionary<int, int> playing = new Dictionary<int, int>();

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST, OnPartyList);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL, OnPartyDetail);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO, OnPartyMatchInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START, OnMatchStart);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE, OnInningChange);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, OnPlayerChange);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END, OnMatchEnd);
            server.On(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_TURNEND, (s, r) => { });
            server.On(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION, (s, r) => { });
            server.On(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_PLAYTYPE_CHANGE, (s, r) => { });
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_STAFF_OPERATION, OnStaffOperation);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF, OnBlindOff);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_CLUB, OnRecordClub);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_I, OnRecordI);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_RECORD_STADIUM, OnRecordStadium);
        }


        /// <summary>The war of a sign-up made at the given time starts the Monday after it.</summary>
        public static DateTime WarStart(DateTime signUp)
        {
            int days = ((int)DayOfWeek.Monday - (int)signUp.DayOfWeek + 7) % 7;
            return signUp.Date.AddDays(days == 0 ? 7 : days);
        }

        public static Club.OccupyState State(ClubData c)
        {
            if (c == null || c.occupyStadium == 0) return Club.OccupyState.Receive;
            DateTime start = WarStart(c.occupySince), now = DateTime.Now;
            return now >= start && now < start.AddDays(7) ? Club.OccupyState.Ing : Club.OccupyState.ReceiveOk;
        }

        static ClubData AtWar(ClientSession s)
        {
            ClubData c = LoggedIn(s) ? ClubHandlers.ClubOf(s) : null;
            return State(c) == Club.OccupyState.Ing ? c : null;
        }

        /// <summary>A member's field (1..) and slot (1..) in join order.</summary>
        static int FieldOf(ClubData c, int userKey) { return c.members.IndexOf(userKey) / Math.Max(1, ClubHandlers.Define(ClubOccupyDefine.TeamMemberMax)) + 1; }
        static int SlotOf(ClubData c, int userKey) { return c.members.IndexOf(userKey) % Math.Max(1, ClubHandlers.Define(ClubOccupyDefine.TeamMemberMax)) + 1; }

        static int[] Record(ClubData c, int userKey)
        {
            int[] rec;
            if (!c.occupyRecord.TryGetValue(userKey, out rec)) c.occupyRecord[userKey] = rec = new int[5];
            return rec;
        }

        /// <summary>A member of a field as the party readers take it: slot, key, points and record.</summary>
        static void WriteMember(PacketWriter w, ClubData c, int key)
        {
            int[] rec = Record(c, key);
            w.Serialize((byte)SlotOf(c, key));
            w.Serialize(key);
            w.Serialize((long)rec[POINT]);
            w.Serialize(rec[WIN]);
            w.Serialize(rec[DRAW]);
            w.Serialize(rec[LOSE]);
        }

        static long FieldPoint(ClubData c, int field)
        {
            long sum = 0;
            foreach (int key in c.members) if (FieldOf(c, key) == field) sum += Record(c, key)[POINT];
            return sum;
        }

        /// <summary>The fields of the club's stadium: members, rank (by points), points, clubs at war.</summary>
        static void OnPartyList(ClientSession s, PacketRead r)
        {
            ClubData c = AtWar(s);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_LIST);
            w.Serialize((byte)(c == null ? 1 : 0));
            if (c != null)
            {
                int fields = FieldOf(c, c.members[c.members.Count - 1]);
                w.Serialize((byte)c.occupyStadium);
                w.Serialize((byte)FieldOf(c, s.account.userKey));
                w.Serialize((byte)fields);
                for (int f = 1; f <= fields; ++f)
                {
                    w.Serialize((byte)f);
                    w.Serialize((byte)c.members.FindAll(k => FieldOf(c, k) == f).Count);
                    w.Serialize((byte)0); // changes asked
                    w.Serialize((byte)1); // rank: the only club of the field
                    w.Serialize(FieldPoint(c, f));
                    w.Serialize(s.server.store.clubs.FindAll(o => State(o) == Club.OccupyState.Ing && o.occupyStadium == c.occupyStadium).Count);
                }
            }
            s.Send(w);
        }

        /// <summary>The members standing in one field, each with its record.</summary>
        static void OnPartyDetail(ClientSession s, PacketRead r)
        {
            int field = r.ReadByte();
            ClubData c = AtWar(s);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_DETAIL);
            w.Serialize((byte)(c == null ? 1 : 0));
            if (c != null)
            {
                List<int> party = c.members.FindAll(k => FieldOf(c, k) == field);
                w.Serialize((byte)field);
                w.Serialize((byte)party.Count);
                foreach (int key in party)
                {
                    WriteMember(w, c, key);
                    w.Serialize((byte)(playing.ContainsKey(key) ? 1 : 0));
                    w.Serialize(0);       // no change asked
                    w.Serialize((byte)1); // joined
                    w.Serialize(0);
                }
            }
            s.Send(w);
        }

        /// <summary>The match of the member's field: the club (away) with its members there, and the
        /// stadium's team (home) in each slot.</summary>
        static void OnPartyMatchInfo(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            ClubData c = AtWar(s);
            int field = c != null ? FieldOf(c, s.account.userKey) : 0;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_INFO);
            bool ok = c != null && c.occupyStadium == stadiumID;
            w.Serialize((byte)(ok ? 0 : 1));
            w.Serialize((byte)field);
            w.Serialize(stadiumID);
            if (!ok) { s.Send(w); return; }
            List<int> party = c.members.FindAll(k => FieldOf(c, k) == field);
            int[] sum = new int[5];
            foreach (int key in party) for (int i = 0; i < 5; ++i) sum[i] += Record(c, key)[i];
            w.Serialize((byte)0);   // the club plays away
            w.Serialize((byte)1);   // rank
            w.Serialize(0);         // match number
            w.Serialize((long)sum[POINT]);
            w.Serialize(sum[WIN]);
            w.Serialize(sum[DRAW]);
            w.Serialize(sum[LOSE]);
            w.Serialize(0);         // no new match pending
            w.Serialize((byte)1);   // division
            w.Serialize((byte)party.Count);
            foreach (int key in party)
            {
                int[] rec = Record(c, key);
                WriteMember(w, c, key);
                w.Serialize(0);     // registered seconds
                w.Serialize((byte)(playing.ContainsKey(key) ? 1 : 0));
                w.Serialize((byte)rec[PLAYS]);
            }
            Account o = TurnVersusHandlers.Opponent(s, 0);
            w.Serialize(0);         // the stadium's team holds it: no club key
            w.Serialize((byte)1);
            w.Serialize(o.teamName);
            w.Serialize(0);         // emblem, its stadium and wins
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize(o.nation);
            w.Serialize((byte)1);   // level
            w.Serialize((byte)2);   // rank
            w.Serialize(0L);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)0);   // blind-off matches spent
            int slots = Math.Max(1, party.Count);
            w.Serialize((byte)slots);
            for (int slot = 1; slot <= slots; ++slot)
            {
                w.Serialize((byte)slot);
                w.Serialize(0);     // no user: the stadium's team
                w.Serialize((byte)1);
                w.Serialize(o.teamName);
                w.Serialize((byte)ClubMemberLevel.Athlete);
                w.Serialize(o.teamNo);
                w.Serialize(o.nation);
                w.Serialize((byte)0); // overall
                w.Serialize((byte)1); // its lineup is shown
                int point = ClubHandlers.Define(ClubOccupyDefine.PlayStartPoint);
                w.Serialize(point);   // the occupy points of a win, a draw, a loss
                w.Serialize(point / 2);
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize(0L);
                w.Serialize(0);
                w.Serialize(0);
                w.Serialize(0);
            }
            s.Send(w);
        }

        /// <summary>The member's match against the stadium's team in the slot chosen starts: the two
        /// teams as the match readers take them (away: the member's, home: the stadium's).</summary>
        static void OnMatchStart(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            int slot = r.ReadByte();
            r.ReadByte(); r.ReadByte(); r.ReadByte(); r.ReadByte(); // roster, play type, style, pass inning: the client plays them
            r.ReadInt32(); // quick ticket
            int buffs = r.ReadByte();
            for (int i = 0; i < buffs; ++i) r.ReadInt32();
            ClubData c = AtWar(s);
            Account a = s.account;
            if (c == null || c.occupyStadium != stadiumID || slot < 1 || Record(c, a.userKey)[PLAYS] >= ClubHandlers.Define(ClubOccupyDefine.PlayCount)
                || !a.cards.Exists(x => x.position >= 0))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START);
                return;
            }
            playing[a.userKey] = slot;
            Account o = TurnVersusHandlers.Opponent(s, 0);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START);
            w.Serialize((byte)0);
            w.Serialize((int)a.nextMatchID++);
            TurnVersusHandlers.WriteTeams(w, a, o);
            foreach (Account t in new[] { a, o })
            {
                w.Serialize(t.uniforms[1]);
                w.Serialize(TurnVersusHandlers.Starter(t));
                TurnVersusHandlers.WritePlayers(w, t);
                w.Serialize((byte)0); // synergies
                TurnVersusHandlers.WriteStats(w, t);
                w.Serialize(t == o ? stadiumID : 0); // the stadium's holder gets its buff
                w.Serialize((byte)0); // staff
            }
            s.Answer(w);
        }

        static void OnInningChange(ClientSession s, PacketRead r)
        {
            byte inningType = r.ReadByte(), inning = r.ReadByte();
            if (!LoggedIn(s) || !playing.ContainsKey(s.account.userKey)) { Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_INNING_CHANGE); return; }
            s.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_INNING_CHANGE, (byte)0, inningType, inning);
        }

        /// <summary>A side changes players (out, in): the change is taken as asked.</summary>
        static void OnPlayerChange(ClientSession s, PacketRead r)
        {
            SeasonHandlers.PlayerChange(s, r, LoggedIn(s) && playing.ContainsKey(s.account.userKey), PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
        }

        /// <summary>The member's match ends: its result (the member is away) is recorded and the
        /// occupy points of a win (PlayStartPoint) or a draw (half) go to the member and the field.</summary>
        static void OnMatchEnd(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            int home = r.ReadInt16(), away = r.ReadInt16();
            ClubData c = AtWar(s);
            int slot;
            if (c == null || c.occupyStadium != stadiumID || !playing.TryGetValue(s.account.userKey, out slot))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_END);
                return;
            }
            playing.Remove(s.account.userKey);
            int[] rec = Record(c, s.account.userKey);
            int outcome = away > home ? WIN : away == home ? DRAW : LOSE;
            int point = outcome == WIN ? ClubHandlers.Define(ClubOccupyDefine.PlayStartPoint) : outcome == DRAW ? ClubHandlers.Define(ClubOccupyDefine.PlayStartPoint) / 2 : 0;
            rec[outcome]++;
            rec[PLAYS]++;
            rec[POINT] += point;
            c.occupyMatches.Add(new[] { s.account.userKey, outcome, home, away, point });
            int field = FieldOf(c, s.account.userKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_END);
            w.Serialize((byte)0);
            w.Serialize(stadiumID);
            w.Serialize((byte)field);
            w.Serialize(0);         // no gold reward
            w.Serialize(-1L);       // the team's gold stays
            w.Serialize(point);
            w.Serialize((long)rec[POINT]);
            w.Serialize(FieldPoint(c, field));
            w.Serialize((byte)1);   // rank
            s.Answer(w);
        }

        /// <summary>Staff skills used in the member's occupy match: the member's side (away) uses the
        /// staff of its lineup at their grade, the stadium's team (home) its skills at level 1.</summary>
        static void OnStaffOperation(ClientSession s, PacketRead r)
        {
            int n = r.ReadByte();
            List<int[]> used = new List<int[]>();
            for (int i = 0; i < n; ++i)
            {
                int field = r.ReadByte(), staffID = r.ReadInt32(), skillID = r.ReadInt32();
                Staff staff = LoggedIn(s) ? s.account.staffs.Find(x => x.staffID == staffID && x.position >= 0) : null;
                if (field == (int)FieldType.Home || staff != null) used.Add(new[] { staffID, field, staff != null ? staff.grade : 1, skillID });
            }
            if (!LoggedIn(s) || !playing.ContainsKey(s.account.userKey))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_STAFF_OPERATION);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_STAFF_OPERATION);
            w.Serialize((byte)0);
            w.Serialize((byte)used.Count);
            foreach (int[] u in used)
            {
                w.Serialize(u[0]);
                w.Serialize((byte)u[1]);
                w.Serialize(u[2]);
                w.Serialize(u[3]);
            }
            s.Send(w);
        }

        /// <summary>The week numbers of the war: 1 once the club has signed up (the stand-in keeps one war).</summary>
        static int Turning(ClubData c) { return c.occupyStadium != 0 ? 1 : 0; }

        /// <summary>The club's rank among the clubs signed up for its stadium, by occupy points.</summary>
        static int ClubRank(ClientSession s, ClubData c)
        {
            long mine = ClubPoint(c);
            return 1 + s.server.store.clubs.FindAll(o => o != c && o.occupyStadium == c.occupyStadium && ClubPoint(o) > mine).Count;
        }

        static long ClubPoint(ClubData c)
        {
            long sum = 0;
            foreach (int key in c.members) sum += Record(c, key)[POINT];
            return sum;
        }

        /// <summary>The club's war (this one; a war before is not kept): its rank and points, each member who
        /// played with the field's record, and each field played with its points.</summary>
        static void OnRecordClub(ClientSession s, PacketRead r)
        {
            byte prev = r.ReadByte();
            ClubData c = LoggedIn(s) ? ClubHandlers.ClubOf(s) : null;
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_CLUB);
                return;
            }
            List<int> played = prev != 0 ? new List<int>() : c.members.FindAll(k => Record(c, k)[PLAYS] > 0);
            List<int> fields = new List<int>();
            foreach (int key in played) if (!fields.Contains(FieldOf(c, key))) fields.Add(FieldOf(c, key));
            fields.Sort((x, y) => FieldPoint(c, y).CompareTo(FieldPoint(c, x)));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_CLUB);
            w.Serialize((byte)0);
            w.Serialize(prev);
            w.Serialize(c.occupyStadium);
            w.Serialize(Turning(c));
            w.Serialize((byte)ClubRank(s, c));
            w.Serialize(prev != 0 ? 0L : ClubPoint(c));
            w.Serialize((byte)played.Count);
            foreach (int key in played)
            {
                int[] rec = Record(c, key);
                w.Serialize(key);
                w.Serialize((byte)FieldOf(c, key));
                w.Serialize((long)rec[POINT]);
                w.Serialize(rec[WIN]);
                w.Serialize(rec[DRAW]);
                w.Serialize(rec[LOSE]);
            }
            w.Serialize((byte)fields.Count);
            for (int i = 0; i < fields.Count; ++i)
            {
                w.Serialize((byte)fields[i]);
                w.Serialize((byte)(i + 1));
                w.Serialize(FieldPoint(c, fields[i]));
            }
            s.Send(w);
        }

        /// <summary>The team's own matches of this war (against the stadium's team): each result and its points.</summary>
        static void OnRecordI(ClientSession s, PacketRead r)
        {
            byte prev = r.ReadByte();
            ClubData c = LoggedIn(s) ? ClubHandlers.ClubOf(s) : null;
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_I);
                return;
            }
            Account a = s.account;
            List<int[]> mine = prev != 0 ? new List<int[]>() : c.occupyMatches.FindAll(m => m[0] == a.userKey);
            byte overall;
            c.memberOverall.TryGetValue(a.userKey, out overall);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_I);
            w.Serialize((byte)0);
            w.Serialize(prev);
            w.Serialize(Turning(c));
            w.Serialize(prev != 0 ? 0L : (long)Record(c, a.userKey)[POINT]);
            w.Serialize((byte)mine.Count);
            foreach (int[] m in mine)
            {
                w.Serialize(c.clubKey);
                w.Serialize(c.name);
                w.Serialize(c.emblemKey);
                w.Serialize(a.userKey);
                w.Serialize(a.teamName);
                w.Serialize(a.teamNo);
                w.Serialize(a.nation);
                w.Serialize(overall);
                w.Serialize(c.Level(a.userKey));
                w.Serialize((byte)m[1]);
                w.Serialize((short)m[2]);
                w.Serialize((short)m[3]);
                w.Serialize(m[4]);
            }
            w.Serialize((byte)0); // batting lines are not kept
            w.Serialize((byte)0); // pitching lines
            s.Send(w);
        }

        /// <summary>A stadium's war: no club holds it (its table team does), and each club signed up for it
        /// with its rank and its fields' records.</summary>
        static void OnRecordStadium(ClientSession s, PacketRead r)
        {
            byte prev = r.ReadByte();
            int stadiumID = r.ReadInt32();
            ClubData mine = LoggedIn(s) ? ClubHandlers.ClubOf(s) : null;
            if (mine == null || !Tables.Rows("ClubOccupyInfoTBL").Exists(x => Tables.Int(x, 1) == stadiumID))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_STADIUM);
                return;
            }
            List<ClubData> clubs = prev != 0 ? new List<ClubData>() : s.server.store.clubs.FindAll(o => o.occupyStadium == stadiumID);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_RECORD_STADIUM);
            w.Serialize((byte)0);
            w.Serialize(prev);
            w.Serialize(stadiumID);
            w.Serialize(Turning(mine));
            w.Serialize(0);             // no club holds it
            w.Serialize(string.Empty);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            for (int f = 1; f <= 5; ++f) { w.Serialize(0L); w.Serialize(0); w.Serialize(0); w.Serialize(0); }
            w.Serialize((byte)clubs.Count);
            foreach (ClubData c in clubs)
            {
                w.Serialize(c.clubKey);
                w.Serialize(c.name);
                w.Serialize(ClubRank(s, c));
                w.Serialize(c.emblemKey);
                w.Serialize(c.level);
                w.Serialize(c.overall);
                for (int f = 1; f <= 5; ++f)
                {
                    int[] sum = new int[5];
                    foreach (int key in c.members)
                    {
                        if (FieldOf(c, key) != f) continue;
                        int[] rec = Record(c, key);
                        for (int i = 0; i < sum.Length; ++i) sum[i] += rec[i];
                    }
                    w.Serialize((long)sum[POINT]);
                    w.Serialize(sum[WIN]);
                    w.Serialize(sum[DRAW]);
                    w.Serialize(sum[LOSE]);
                }
            }
            s.Send(w);
        }

        /// <summary>A slot of the stadium's team in the member's field is shown: the club connection is
        /// told (E_CLUB_OCCUPY_BLIND_OFF, match number 0 as A_CLUB_OCCUPY_PARTYMATCH_INFO gives it).
        /// The request has no answer of its own; a slot outside the field's is not shown.</summary>
        static void OnBlindOff(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            int field = r.ReadByte(), slot = r.ReadByte();
            ClubData c = AtWar(s);
            if (c == null || c.occupyStadium != stadiumID || field != FieldOf(c, s.account.userKey)
                || slot < 1 || slot > Math.Max(1, c.members.FindAll(k => FieldOf(c, k) == field).Count)) return;
            foreach (ClientSession cs in ClubHandlers.Online(c))
            {
                if (cs.account != s.account) continue;
                PacketWriter push = new PacketWriter((ushort)PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_BLIND_OFF);
                push.Serialize(c.clubKey);
                push.Serialize(0);
                push.Serialize((byte)field);
                push.Serialize((byte)slot);
                cs.Send(push);
            }
        }
    }
}
