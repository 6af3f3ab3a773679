// Stand-in for the game server: the club occupy war's week, its parties and its matches. A club signed
// up for a stadium (R_CLUB_OCCUPY_REGIST) is at war from the Monday after its sign-up for seven days.
// From the sign-up its members register in the stadium's fields (a party of TeamMemberMax slots a
// field) and may swap places; the stadium is held by its ClubOccupyInfoTBL team, which defends every
// field. A member plays PlayCount matches a match round of the field (ClubOccupyDefineTBL; a new round,
// paid in club points past MatchCountMin, gives them again) as the away side against that team; a win
// earns PlayStartPoint occupy points, a draw half. The member's batting and pitching lines of the war
// are its matches' lines as the client reports them at each turn's end.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class OccupyHandlers
    {
        const int WIN = 0, DRAW = 1, LOSE = 2, PLAYS = 3, POINT = 4;
        /// <summary>The account's lines of the war's matches ended, and of the match in play.</summary>
        const string LINES = "occupy", MATCH_LINES = "occupyMatch";
        /// <summary>The match each member has started and not ended: the defender's slot.</summary>
        static readonly Dictionary<int, int> playing = new Dictionary<int, int>();
        /// <summary>The roster each member's match in play was started with.</summary>
        static readonly Dictionary<int, byte> playingRoster = new Dictionary<int, byte>();

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST, OnPartyList);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL, OnPartyDetail);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO, OnPartyMatchInfo);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST, OnPartyRegist);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE, OnPartyRegistCancel);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND, OnChangeSend);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE, OnChangeCancel);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM, OnChangeConfirm);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY, OnChangeDeny);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, OnNewMatch);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD, OnMatchLoad);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START, OnMatchStart);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE, OnInningChange);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, OnPlayerChange);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END, OnMatchEnd);
            server.On(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_TURNEND, OnTurnEnd);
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

        /// <summary>The week of the year of the club's war (of the next war when it has not signed up).</summary>
        public static int Week(ClubData c)
        {
            return System.Globalization.ISOWeek.GetWeekOfYear(WarStart(c.occupyStadium != 0 ? c.occupySince : DateTime.Now));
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

        /// <summary>The team's club once it has signed up for this week's war (the parties form from then).</summary>
        static ClubData SignedUp(ClientSession s)
        {
            ClubData c = LoggedIn(s) ? ClubHandlers.ClubOf(s) : null;
            return State(c) != Club.OccupyState.Receive ? c : null;
        }

        /// <summary>A member's field (1..) and slot (1..) in its party; 0 when it has not registered.</summary>
        static int FieldOf(ClubData c, int userKey) { int[] p; return c.members.Contains(userKey) && c.occupyParty.TryGetValue(userKey, out p) ? p[0] : 0; }
        static int SlotOf(ClubData c, int userKey) { int[] p; return c.members.Contains(userKey) && c.occupyParty.TryGetValue(userKey, out p) ? p[1] : 0; }

        /// <summary>The member in a field's slot (0: none).</summary>
        static int At(ClubData c, int field, int slot)
        {
            return c.members.Find(k => FieldOf(c, k) == field && SlotOf(c, k) == slot);
        }

        /// <summary>The stadium's fields: its ClubOccupyInfoTBL row names one a field.</summary>
        static int FieldCount(int stadiumID)
        {
            string[] row = Tables.Rows("ClubOccupyInfoTBL").Find(x => Tables.Int(x, 1) == stadiumID);
            return row == null ? 0 : row.Length - 7;
        }

        static int MatchNo(ClubData c, int field) { int n; return c.occupyMatchNo.TryGetValue(field, out n) ? n : 0; }

        /// <summary>The change asked of a member (the asking member's key, 0: none), and the member asked by one.</summary>
        static int AskerOf(ClubData c, int userKey) { int k; return c.occupyAsked.TryGetValue(userKey, out k) ? k : 0; }
        static int AskedBy(ClubData c, int userKey) { foreach (KeyValuePair<int, int> kv in c.occupyAsked) if (kv.Value == userKey) return kv.Key; return 0; }

        /// <summary>A member who leaves its place drops the changes asked of it and by it.</summary>
        static void DropChanges(ClubData c, int userKey)
        {
            c.occupyAsked.Remove(userKey);
            int asked = AskedBy(c, userKey);
            if (asked != 0) c.occupyAsked.Remove(asked);
        }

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

        /// <summary>The fields of the club's stadium: the team's own field, then each field's members,
        /// changes asked, rank (by points), points and clubs at war; 1 before the club signs up.</summary>
        static void OnPartyList(ClientSession s, PacketRead r)
        {
            ClubData c = SignedUp(s);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_LIST);
            w.Serialize((byte)(c == null ? 1 : 0));
            if (c != null)
            {
                int fields = FieldCount(c.occupyStadium);
                w.Serialize((byte)c.occupyStadium);
                w.Serialize((byte)FieldOf(c, s.account.userKey));
                w.Serialize((byte)fields);
                for (int f = 1; f <= fields; ++f)
                {
                    w.Serialize((byte)f);
                    w.Serialize((byte)c.members.FindAll(k => FieldOf(c, k) == f).Count);
                    w.Serialize((byte)c.members.FindAll(k => FieldOf(c, k) == f && AskerOf(c, k) != 0).Count);
                    w.Serialize((byte)1); // rank: the only club of the field
                    w.Serialize(FieldPoint(c, f));
                    w.Serialize(s.server.store.clubs.FindAll(o => State(o) == Club.OccupyState.Ing && o.occupyStadium == c.occupyStadium).Count);
                }
            }
            s.Send(w);
        }

        /// <summary>The members registered in one field, each with its record, whether it plays a match now
        /// and the member who asked to change places with it.</summary>
        static void OnPartyDetail(ClientSession s, PacketRead r)
        {
            int field = r.ReadByte();
            ClubData c = SignedUp(s);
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
                    w.Serialize(0);       // the change's cancel time
                    w.Serialize((byte)1); // joined
                    w.Serialize(AskerOf(c, key));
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
            bool ok = c != null && c.occupyStadium == stadiumID && field > 0;
            w.Serialize((byte)(ok ? 0 : 1));
            w.Serialize((byte)field);
            w.Serialize(stadiumID);
            if (!ok) { s.Send(w); return; }
            List<int> party = c.members.FindAll(k => FieldOf(c, k) == field);
            int[] sum = new int[5];
            foreach (int key in party) for (int i = 0; i < 5; ++i) sum[i] += Record(c, key)[i];
            w.Serialize((byte)0);   // the club plays away
            w.Serialize((byte)1);   // rank
            w.Serialize(MatchNo(c, field));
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
            string name = TeamName(o);
            byte overall = Overall(o);
            List<int> shown = Shown(c, s.account.userKey);
            w.Serialize(0);         // the stadium's team holds it: no club key
            w.Serialize((byte)1);
            w.Serialize(name);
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
            w.Serialize((byte)shown.Count); // blind-off matches spent
            int slots = Math.Max(1, party.Count);
            w.Serialize((byte)slots);
            for (int slot = 1; slot <= slots; ++slot)
            {
                w.Serialize((byte)slot);
                w.Serialize(0);     // no user: the stadium's team
                w.Serialize((byte)1);
                w.Serialize(name);
                w.Serialize((byte)ClubMemberLevel.Athlete);
                w.Serialize(o.teamNo);
                w.Serialize(o.nation);
                w.Serialize(overall);
                w.Serialize((byte)(shown.Contains(slot) ? 0 : 1)); // 1: blind until the member has it shown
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

        /// <summary>The stadium's team's name (TeamListTBL, by its team number).</summary>
        static string TeamName(Account o)
        {
            string[] row = Tables.Rows("TeamListTBL").Find(x => Tables.Int(x, 1) == o.teamNo);
            return row == null ? o.teamName : row[2];
        }

        /// <summary>A team's overall: the mean over its lineup of each player's mean PlayerTBL stat.</summary>
        static byte Overall(Account o)
        {
            int sum = 0, n = 0;
            foreach (Card card in o.cards)
            {
                string[] row = card.position >= 0 ? Tables.Row("PlayerTBL", card.playerID) : null;
                if (row == null) continue;
                List<int> stats = new List<int>(Array.ConvertAll(row[26].Split(','), x => int.TryParse(x, out int v) ? v : 0)).FindAll(v => v > 0);
                if (stats.Count == 0) continue;
                int total = 0;
                foreach (int v in stats) total += v;
                sum += total / stats.Count;
                ++n;
            }
            return (byte)(n == 0 ? 0 : sum / n);
        }

        static List<int> Shown(ClubData c, int userKey)
        {
            List<int> shown;
            if (!c.occupyShown.TryGetValue(userKey, out shown)) c.occupyShown[userKey] = shown = new List<int>();
            return shown;
        }

        /// <summary>The member's match against the stadium's team in the slot chosen starts: the two
        /// teams as the match readers take them (away: the member's, home: the stadium's).</summary>
        static void OnMatchStart(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            int slot = r.ReadByte();
            byte roster = r.ReadByte();
            r.ReadByte(); r.ReadByte(); r.ReadByte(); // play type, style, pass inning: the client plays them
            int ticket = r.ReadInt32(); // the quick ticket of a quick play: one is used
            int buffs = r.ReadByte();
            for (int i = 0; i < buffs; ++i) r.ReadInt32();
            ClubData c = AtWar(s);
            Account a = s.account;
            if (c == null || c.occupyStadium != stadiumID || slot < 1 || FieldOf(c, a.userKey) == 0 || Record(c, a.userKey)[PLAYS] >= ClubHandlers.Define(ClubOccupyDefine.PlayCount)
                || !a.cards.Exists(x => x.position >= 0) || (ticket > 0 && !a.UseItem(ticket, 1)))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START);
                return;
            }
            playing[a.userKey] = slot;
            playingRoster[a.userKey] = roster;
            a.Lines(false, MATCH_LINES).Clear();
            a.Lines(true, MATCH_LINES).Clear();
            using IDisposable view = a.View(roster);
            WriteMatch(s, a, stadiumID, Math.Max(ticket, 0));
        }

        /// <summary>The member's match as A_CLUB_OCCUPY_MATCH_START gives it: the quick ticket used (0 for
        /// none), the two teams (away: the member's, home: the stadium's).</summary>
        static void WriteMatch(ClientSession s, Account a, int stadiumID, int ticket = 0)
        {
            Account o = TurnVersusHandlers.Opponent(s, 0);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START);
            w.Serialize((byte)0);
            w.Serialize((int)a.nextMatchID++);
            w.Serialize(ticket);
            TurnVersusHandlers.WriteTeams(w, a, o);
            foreach (Account t in new[] { a, o })
            {
                w.Serialize(t.uniforms[1]);
                w.Serialize(TurnVersusHandlers.Starter(t));
                TurnVersusHandlers.WritePlayers(w, t);
                w.Serialize((byte)0); // synergies
                TurnVersusHandlers.WriteStats(w, t);
                w.Serialize(t == o ? stadiumID : 0); // the stadium's holder gets its buff
                SeasonHandlers.WriteStaffs(w, t);
            }
            s.Answer(w);
        }

        /// <summary>A turn of the member's match ended: the match's lines so far of the member's side (away),
        /// after the play type, the turn's runs, the count and the home side's lines.</summary>
        static void OnTurnEnd(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s) || !playing.ContainsKey(s.account.userKey)) return;
            for (int i = 0; i < 8; ++i) r.ReadByte(); // play type, runs, stamina, pitch count, batter, outs, strikes, balls
            Dictionary<int, int[]> home = new Dictionary<int, int[]>();
            TurnVersusHandlers.ReadLines(r, s.account, home);
            TurnVersusHandlers.ReadLines(r, s.account, home);
            TurnVersusHandlers.ReadLines(r, s.account, s.account.Lines(true, MATCH_LINES));
            TurnVersusHandlers.ReadLines(r, s.account, s.account.Lines(false, MATCH_LINES));
            s.Save();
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

        /// <summary>The member's match ends: its result (the member is away) and its lines are recorded, the
        /// game counts for the missions (a game played, a win) as any match's does, and the occupy points of a
        /// win (PlayStartPoint) or a draw (half) go to the member and the field.</summary>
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
            if (outcome == WIN) MissionHandlers.Count(s.account, MissionHandlers.WIN, 1);
            MissionHandlers.Count(s.account, MissionHandlers.PLAY, 1);
            foreach (bool pitcher in new[] { false, true })
            {
                foreach (KeyValuePair<int, int[]> e in s.account.Lines(pitcher, MATCH_LINES)) s.account.AddLine(pitcher, LINES, e.Key, e.Value);
                s.account.Lines(pitcher, MATCH_LINES).Clear();
            }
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
            // the club's members on line count the match on their field screens (E_CLUB_OCCUPY_MATCH_END)
            int round = MatchNo(c, field), place = SlotOf(c, s.account.userKey), key = s.account.userKey;
            ClubHandlers.Tell(c, PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_MATCH_END, push => { push.Serialize(key); push.Serialize(round); push.Serialize((byte)field); push.Serialize((byte)place); });
        }

        /// <summary>The club's occupy war for the club main screen (E_CLUB_MYCLUB_INFO_OCCUPY, pushed with
        /// A_CLUB_MYCLUB_INFO): the clubs signed up this week, no war before (the stand-in keeps one), then
        /// this week's war of the club (its week number, stadium, seconds to its start and end, the stadiums
        /// signed up for), the team's field with the members registered there and its points, and no club
        /// holding the stadium (its table team does).</summary>
        public static PacketWriter MyClubOccupy(ClientSession s, ClubData c)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_CLUB_MYCLUB_INFO_OCCUPY);
            List<ClubData> signed = s.server.store.clubs.FindAll(o => State(o) != Club.OccupyState.Receive);
            w.Serialize(signed.Count);
            w.Serialize(0);             // the war before: week, stadium, holding club and the club's record
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(string.Empty);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0L);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize(0L);
            w.Serialize(0);
            bool war = State(c) != Club.OccupyState.Receive;
            DateTime start = WarStart(c.occupySince), now = DateTime.Now;
            int field = FieldOf(c, s.account.userKey);
            List<int> stadiums = new List<int>();
            foreach (ClubData o in signed) if (!stadiums.Contains(o.occupyStadium)) stadiums.Add(o.occupyStadium);
            w.Serialize(war ? System.Globalization.ISOWeek.GetWeekOfYear(start) : 0);
            w.Serialize(war ? c.occupyStadium : 0);
            w.Serialize(war ? Clamp((start - now).TotalSeconds) : 0);
            w.Serialize(war ? Clamp((start.AddDays(7) - now).TotalSeconds) : 0);
            w.Serialize(stadiums.Count);
            w.Serialize((byte)field);
            w.Serialize(field > 0 ? c.members.FindAll(k => FieldOf(c, k) == field).Count : 0);
            w.Serialize(field > 0 ? Record(c, s.account.userKey)[POINT] : 0L);
            w.Serialize((byte)(field > 0 ? 1 : 0)); // the field's rank: the only club of the field
            w.Serialize(0);             // no club holds the stadium
            w.Serialize(string.Empty);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize(0);
            w.Serialize(0L);
            return w;
        }

        static PacketWriter Cx(PROTOCOL_TYPE_CX id, byte result)
        {
            PacketWriter w = new PacketWriter((ushort)id);
            w.Serialize(result);
            return w;
        }

        /// <summary>The member registers in an empty slot of a field of the signed-up club (leaving the slot
        /// it held): the field, the slot and the field left (0: none). 1 the club has not signed up or the
        /// slot is no slot of the stadium, 2 the slot is taken, 3 the member plays a match now.</summary>
        static void OnPartyRegist(ClientSession s, PacketRead r)
        {
            int field = r.ReadByte(), slot = r.ReadByte();
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            byte result = c == null || field < 1 || field > FieldCount(c.occupyStadium) || slot < 1 || slot > ClubHandlers.Define(ClubOccupyDefine.TeamMemberMax) ? (byte)1
                : At(c, field, slot) != 0 ? (byte)2 : playing.ContainsKey(me) ? (byte)3 : (byte)0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST, result);
            if (result == 0)
            {
                int left = FieldOf(c, me);
                DropChanges(c, me);
                c.occupyParty[me] = new[] { field, slot };
                w.Serialize((byte)field);
                w.Serialize((byte)slot);
                w.Serialize((byte)left);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>The member leaves its party: the field and slot it held (0 and 0 with result 1 when it held
        /// none, 3 while it plays a match).</summary>
        static void OnPartyRegistCancel(ClientSession s, PacketRead r)
        {
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            int field = c != null ? FieldOf(c, me) : 0, slot = c != null ? SlotOf(c, me) : 0;
            byte result = field == 0 ? (byte)1 : playing.ContainsKey(me) ? (byte)3 : (byte)0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_REGIST_CANCLE, result);
            w.Serialize((byte)field);
            w.Serialize((byte)slot);
            if (result == 0)
            {
                DropChanges(c, me);
                c.occupyParty.Remove(me);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>The member asks the member in a slot to change places with it: the slot and the member
        /// asked. 1 no other member is there, 2 that member is asked already or the asker asked another.</summary>
        static void OnChangeSend(ClientSession s, PacketRead r)
        {
            int field = r.ReadByte(), slot = r.ReadByte();
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            int other = c != null ? At(c, field, slot) : 0;
            byte result = other == 0 || other == me ? (byte)1 : AskerOf(c, other) != 0 || AskedBy(c, me) != 0 ? (byte)2 : (byte)0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_SEND, result);
            if (result == 0)
            {
                c.occupyAsked[other] = me;
                w.Serialize((byte)field);
                w.Serialize((byte)slot);
                w.Serialize(other);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>The member takes back the change it asked: the slot and the member asked; 1 when it asked none.</summary>
        static void OnChangeCancel(ClientSession s, PacketRead r)
        {
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            int other = c != null ? AskedBy(c, me) : 0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CANCLE, (byte)(other == 0 ? 1 : 0));
            if (other != 0)
            {
                c.occupyAsked.Remove(other);
                w.Serialize((byte)FieldOf(c, other));
                w.Serialize((byte)SlotOf(c, other));
                w.Serialize(other);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>The member asked agrees: the asker takes its slot and it takes the asker's place (none
        /// when the asker held none). Its former field and slot, the asker, and the field it went to;
        /// 1 nothing was asked of it, 3 either of them plays a match now.</summary>
        static void OnChangeConfirm(ClientSession s, PacketRead r)
        {
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            int asker = c != null ? AskerOf(c, me) : 0;
            int field = c != null ? FieldOf(c, me) : 0, slot = c != null ? SlotOf(c, me) : 0;
            byte result = asker == 0 || field == 0 ? (byte)1 : playing.ContainsKey(me) || playing.ContainsKey(asker) ? (byte)3 : (byte)0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM, result);
            w.Serialize((byte)field);
            w.Serialize((byte)slot);
            if (result == 0)
            {
                int[] place;
                c.occupyAsked.Remove(me);
                bool held = c.occupyParty.TryGetValue(asker, out place);
                c.occupyParty[asker] = new[] { field, slot };
                if (held) c.occupyParty[me] = place;
                else c.occupyParty.Remove(me);
                w.Serialize(asker);
                w.Serialize((byte)FieldOf(c, me));
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>The member asked refuses: its field and slot and the asker; 1 nothing was asked of it.</summary>
        static void OnChangeDeny(ClientSession s, PacketRead r)
        {
            ClubData c = SignedUp(s);
            int me = LoggedIn(s) ? s.account.userKey : 0;
            int asker = c != null ? AskerOf(c, me) : 0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTY_CHANGE_DENY, (byte)(asker == 0 ? 1 : 0));
            w.Serialize((byte)(c != null ? FieldOf(c, me) : 0));
            w.Serialize((byte)(c != null ? SlotOf(c, me) : 0));
            if (asker != 0)
            {
                c.occupyAsked.Remove(me);
                w.Serialize(asker);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>A new match round of the member's field: its members play PlayCount matches again. Free
        /// below MatchCountMin rounds, then the ClubOccupyBuyMatchingCountTBL row's club points, paid by a
        /// level allowed to (ClubAuthorityTBL). The club's points (-1 when unpaid), the round, and the
        /// holding club (0: the stadium's team). 1 not the member's field at war, 2 the club lacks the
        /// points, 3 MatchCountMax rounds played, 4 a level not allowed to pay.</summary>
        static void OnNewMatch(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32(), field = r.ReadByte();
            r.ReadByte(); // the member's level as the client has it: the server's own decides
            r.ReadInt32(); // the round as the client has it
            ClubData c = AtWar(s);
            int round = c != null ? MatchNo(c, field) : 0;
            string[] row = Tables.Rows("ClubOccupyBuyMatchingCountTBL").Find(x => Tables.Int(x, 0) == round + 1);
            int cost = round >= ClubHandlers.Define(ClubOccupyDefine.MatchCountMin) && row != null ? Tables.Int(row, 1) : 0;
            byte result = c == null || c.occupyStadium != stadiumID || field < 1 || FieldOf(c, s.account.userKey) != field ? (byte)1
                : round >= ClubHandlers.Define(ClubOccupyDefine.MatchCountMax) ? (byte)3
                : cost > 0 && !ClubHandlers.Can(s, c, ClubAuthority.isBuyOccupyMatch) ? (byte)4
                : c.clubPoint < cost ? (byte)2 : (byte)0;
            PacketWriter w = Cx(PROTOCOL_TYPE_CX.A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, result);
            if (result == 0)
            {
                c.clubPoint -= cost;
                c.occupyMatchNo[field] = round + 1;
                foreach (int key in c.members)
                {
                    if (FieldOf(c, key) != field) continue;
                    Record(c, key)[PLAYS] = 0;
                    c.occupyShown.Remove(key);
                }
                w.Serialize(cost > 0 ? c.clubPoint : -1L);
                w.Serialize(round + 1);
                w.Serialize(0);
                s.Save();
            }
            s.Send(w);
            if (result == 0 && cost > 0) ClubHandlers.PointsChanged(c);
            // the field's members on line take the next match (E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH)
            if (result == 0) ClubHandlers.Tell(c, PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH, push => { push.Serialize(stadiumID); push.Serialize((byte)field); });
        }

        /// <summary>The match the member started and has not ended, again (A_CLUB_OCCUPY_MATCH_START); 1 when
        /// it plays none.</summary>
        static void OnMatchLoad(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            ClubData c = AtWar(s);
            if (c == null || c.occupyStadium != stadiumID || !playing.ContainsKey(s.account.userKey))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_MATCH_START);
                return;
            }
            using IDisposable view = s.account.View(playingRoster[s.account.userKey]);
            WriteMatch(s, s.account, stadiumID);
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

        /// <summary>Ends each war whose week is over: the stadium goes to the club signed up for it with the most
        /// occupy points (none with no points: the holder before keeps it), a club holding it again counting one
        /// week more; each club signed up takes its rank's reward (ClubOccupyRankRewardTBL) and each member who
        /// played the reward of its points (ClubOccupyPointRewardTBL): club gold to the club's points, other
        /// items to the member's mailbox (as the reward box says). Each member is to be told the result at its next club visit
        /// (Tell), and the club's war ends (its sign-up, parties and records).</summary>
        public static void Settle(Server server)
        {
            DateTime now = DateTime.Now;
            List<ClubData> ended = server.store.clubs.FindAll(c => c.occupyStadium != 0 && now >= WarStart(c.occupySince).AddDays(7));
            foreach (int stadiumID in ended.ConvertAll(c => c.occupyStadium).Distinct().ToList())
            {
                List<ClubData> war = ended.FindAll(c => c.occupyStadium == stadiumID);
                Dictionary<ClubData, long> points = war.ToDictionary(c => c, c => ClubPoint(c));   // before the records end
                war.Sort((x, y) => points[y].CompareTo(points[x]));
                ClubData was = server.store.clubs.Find(c => c.heldStadium == stadiumID), winner = points[war[0]] > 0 ? war[0] : was;
                if (winner != was)
                {
                    if (was != null) { was.heldStadium = 0; was.heldWeeks = 0; }
                    winner.heldStadium = stadiumID;
                    winner.heldWeeks = 1;
                }
                else if (winner != null && war.Contains(winner)) winner.heldWeeks++;
                foreach (ClubData c in war)
                {
                    int rank = 1 + war.FindAll(o => points[o] > points[c]).Count;
                    List<int[]> rankReward = Rewards("ClubOccupyRankRewardTBL", rank);
                    foreach (int[] item in rankReward) if (item[0] == ClubHandlers.ITEM_CLUB_GOLD) c.clubPoint += item[1];
                    foreach (int key in c.members)
                    {
                        int[] rec = Record(c, key);
                        List<int[]> userReward = rec[WIN] + rec[DRAW] + rec[LOSE] > 0 ? Rewards("ClubOccupyPointRewardTBL", rec[POINT]) : new List<int[]>();
                        Account a = server.store.FindByUserKey(key);
                        foreach (int[] item in rankReward.Concat(userReward))
                        {
                            if (item[0] == ClubHandlers.ITEM_CLUB_GOLD) { if (userReward.Contains(item)) c.clubPoint += item[1]; }
                            else if (a != null) MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, item[0], item[1], "");
                        }
                        c.occupyResults[key] = new ClubData.OccupyResult
                        {
                            holder = winner != null ? winner.clubKey : 0, weeks = winner != null ? winner.heldWeeks : 0, stadiumID = stadiumID,
                            week = System.Globalization.ISOWeek.GetWeekOfYear(WarStart(c.occupySince)), rank = rank, clubPoint = points[c],
                            userPoint = rec[POINT], rankReward = rankReward, userReward = userReward,
                        };
                    }
                    c.occupyStadium = 0;
                    c.occupySince = default(DateTime);
                    c.occupyRecord.Clear();
                    c.occupyParty.Clear();
                    c.occupyAsked.Clear();
                    c.occupyMatchNo.Clear();
                    c.occupyShown.Clear();
                    c.occupyMatches.Clear();
                    ClubHandlers.PointsChanged(c);
                }
            }
            if (ended.Count > 0) server.store.Save();
        }

        /// <summary>The items of a reward table's row whose range (its first two cells) holds the value.</summary>
        static List<int[]> Rewards(string table, long value)
        {
            List<int[]> items = new List<int[]>();
            string[] row = Tables.Rows(table).Find(x => Tables.Int(x, 0) <= value && value <= Tables.Int(x, 1));
            for (int i = 2; row != null && i + 1 < row.Length; i += 2)
                if (Tables.Int(row, i) > 0) items.Add(new[] { Tables.Int(row, i), Tables.Int(row, i + 1) });
            return items;
        }

        /// <summary>Tells the member of the ended war's result it has not been told (E_CLUB_OCCUPY_REWARD_RECV).</summary>
        public static void Tell(ClientSession s, ClubData c)
        {
            ClubData.OccupyResult o;
            if (!c.occupyResults.TryGetValue(s.account.userKey, out o)) return;
            c.occupyResults.Remove(s.account.userKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_CLUB_OCCUPY_REWARD_RECV);
            w.Serialize(o.holder);
            w.Serialize(o.weeks);
            w.Serialize(o.stadiumID);
            w.Serialize(o.week);
            w.Serialize(o.rank);
            w.Serialize(o.clubPoint);
            w.Serialize(o.userPoint);
            foreach (List<int[]> items in new[] { o.stadiumReward, o.rankReward, o.userReward })
            {
                w.Serialize((byte)items.Count);
                foreach (int[] item in items) { w.Serialize(item[0]); w.Serialize(item[1]); }
            }
            s.Send(w);
            s.Save();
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

        /// <summary>The team's own matches of this war (against the stadium's team): each result (as the client's
        /// BallGame.ResultType numbers it) and its points, then its cards' batting and pitching lines in them.</summary>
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
            w.Serialize(prev != 0 ? 0L : Record(c, a.userKey)[POINT]);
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
                w.Serialize((byte)(m[1] == WIN ? BallGame.ResultType.Win : m[1] == DRAW ? BallGame.ResultType.Draw : BallGame.ResultType.Lose));
                w.Serialize((short)m[2]);
                w.Serialize((short)m[3]);
                w.Serialize(m[4]);
            }
            foreach (bool pitcher in new[] { false, true })
            {
                List<int> cards = prev != 0 ? new List<int>() : new List<int>(a.Lines(pitcher, LINES).Keys).FindAll(uid => a.FindCard(uid) != null);
                w.Serialize((byte)cards.Count);
                foreach (int uid in cards)
                {
                    w.Serialize(uid);
                    foreach (int v in a.Lines(pitcher, LINES)[uid]) w.Serialize((short)v);
                }
            }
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

        /// <summary>A slot of the stadium's team in the member's field is shown, for the rest of the match
        /// round: the club connection is told (E_CLUB_OCCUPY_BLIND_OFF with the field's match number as
        /// A_CLUB_OCCUPY_PARTYMATCH_INFO gives it). The request has no answer of its own; a slot outside
        /// the field's is not shown.</summary>
        static void OnBlindOff(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            int field = r.ReadByte(), slot = r.ReadByte();
            ClubData c = AtWar(s);
            if (c == null || c.occupyStadium != stadiumID || field != FieldOf(c, s.account.userKey)
                || slot < 1 || slot > Math.Max(1, c.members.FindAll(k => FieldOf(c, k) == field).Count)) return;
            List<int> shown = Shown(c, s.account.userKey);
            if (!shown.Contains(slot)) shown.Add(slot);
            s.Save();
            foreach (ClientSession cs in ClubHandlers.Online(c))
            {
                if (cs.account != s.account) continue;
                PacketWriter push = new PacketWriter((ushort)PROTOCOL_TYPE_CX.E_CLUB_OCCUPY_BLIND_OFF);
                push.Serialize(c.clubKey);
                push.Serialize(MatchNo(c, field));
                push.Serialize((byte)field);
                push.Serialize((byte)slot);
                cs.Send(push);
            }
        }
    }
}
