// Stand-in for the game server: the match room of the network matches (versus, survival). The room
// plays the match: each plate appearance is decided from the batter's and the pitcher's stats with
// the game's own MatchSimulator chances, runs and innings are kept by the game's GameScore, and the
// client is led through each step (batter, count, score, inning change, end, result) as its
// MatchProtocol and GProtocol readers take it, answering the statuses the client reports.
// An action match (versus action, friendly match) is played on the clients instead: the room
// relays each side's play (pitch, swing, hit, runs and throws on the bases) to the other side,
// keeps the count, outs, runners and runs from what the plays report, and leads both clients
// through the same steps; a side with no client (the AI team) is played by the user's client.
using System;
using System.Collections.Generic;
using Match;
using Net;

namespace GameServer
{
    public static class MatchRoomHandlers
    {
        /// <summary>A player of a room's lineup: card, lineup place, and his records of this match.</summary>
        public class Member
        {
            public int uid, pid, skill;
            public byte enchant, breakValue, pitcherPos = 255, pitcherIdx = 255, batterPos = 255, batterIdx = 255;
            public Player player;
            public readonly int[] bat = new int[(int)BatterRecord.Type.RecordMax];
            public readonly int[] pit = new int[(int)PitcherRecord.Type.RecordMax];
        }

        public class Side
        {
            public int userID;
            public List<Member> members = new List<Member>();
            public List<Member> order = new List<Member>();
            public Member pitcher;
            public int next, hits, balls;
        }

        /// <summary>A match in play: the user's team (away) against an AI team (home).</summary>
        public class Room
        {
            public Account account;
            public string mode;
            public byte matchType, rule, stadium;
            public Side away = new Side(), home = new Side();
            public GameScore score = new GameScore();
            public int outs;
            public readonly Member[] bases = new Member[3];
            public MatchPlayerStatus userStatus = MatchPlayerStatus.Init;
            public MatchStatus status = MatchStatus.Ready;
            public List<int[]> situations = new List<int[]>();
            public DateTime start = DateTime.Now;
            /// <summary>The innings the match is played over (VersusGameResultItemTBL's inning).</summary>
            public int innings;
            public bool ended;
            /// <summary>The staff skill tickets given so far.</summary>
            public int tickets;
            /// <summary>The id the room is watched by (R_VERSUS_DETAIL_VIEW_EX).</summary>
            public uint matchID = ++nextRoom;
            /// <summary>Action match: the clients of the away and home sides (null: the AI side) and
            /// their statuses; the pitch in play (who pitched, its data, the result and what the
            /// plays reported of each runner: 10 the batter, 11-13 the runners from first to third).</summary>
            public bool relay, sameBatter;
            public int players = 1;
            public ClientSession awaySession, homeSession;
            public MatchPlayerStatus homeStatus = MatchPlayerStatus.Wait;
            public int strikes, balls;
            public ClientSession pitcherSession;
            public byte[] pitch, steal;
            public bool inPlayEnd, calledEnd;
            public HitResult result;
            public readonly Dictionary<int, int> reached = new Dictionary<int, int>();
            public readonly HashSet<int> outRoles = new HashSet<int>();
            public readonly HashSet<ClientSession> ready = new HashSet<ClientSession>();
            /// <summary>Action match: the calls of time each side has left (GameCommonTBL
            /// PVPSubstitueLimitCount), whether it holds the match paused and whether it changed
            /// players in the pause (away, home).</summary>
            public readonly int[] pauses = { PauseLimit(), PauseLimit() };
            public readonly bool[] paused = new bool[2], changed = new bool[2];
            /// <summary>The clients watching the match, each with how it came (IsTeamWatch of its join).</summary>
            public readonly Dictionary<ClientSession, byte> watchers = new Dictionary<ClientSession, byte>();
            public IEnumerable<ClientSession> sessions { get { foreach (ClientSession cs in new[] { awaySession, homeSession }) if (cs != null) yield return cs; } }
            public Side attack { get { return score.inningType == InningType.Top ? away : home; } }
            public Side defense { get { return score.inningType == InningType.Top ? home : away; } }
        }

        static readonly Dictionary<ClientSession, Room> rooms = new Dictionary<ClientSession, Room>();
        /// <summary>The match each watcher watches, until it has its result.</summary>
        static readonly Dictionary<ClientSession, Room> watching = new Dictionary<ClientSession, Room>();
        static uint nextRoom;

        /// <summary>The rooms of a mode in play.</summary>
        public static List<Room> Rooms(string mode)
        {
            List<Room> list = new List<Room>();
            foreach (Room room in rooms.Values) if (room.mode == mode && !room.ended && !list.Contains(room)) list.Add(room);
            return list;
        }

        /// <summary>The room in play of a team (by user key) or by its id.</summary>
        public static Room Playing(int userKey, uint matchID)
        {
            foreach (Room room in rooms.Values)
            {
                if (!room.ended && (room.matchID == matchID || room.account.userKey == userKey
                    || SideAccount(room, true)?.userKey == userKey)) return room;
            }
            return null;
        }

        /// <summary>A team's versus play as its friend or club member row reads it: whether it has a
        /// match in play (the one the row's detail view finds) and the match's kind (FriendVersusType).</summary>
        public static void WriteVersusPlay(PacketWriter w, int userKey)
        {
            Room room = Playing(userKey, 0);
            w.Serialize((byte)(room != null ? 1 : 0));
            w.Serialize((byte)(room != null && Versus.Utility.GetPlayType(room.matchType) == PlayType.Play ? FriendVersusType.Action : FriendVersusType.Simul));
        }

        /// <summary>The account playing a side of a room (null: the AI team).</summary>
        public static Account SideAccount(Room room, bool home)
        {
            if (home) return room.homeSession?.account;
            return room.awaySession?.account ?? room.account;
        }

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE_AX.N_PLAYER_STATUS, OnPlayerStatus);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_STATUS, OnMatchStatus);
            server.On(PROTOCOL_TYPE_AX.N_WATCHER_CAHT, OnWatcherChat);
            // relayed to the other side as they are
            foreach (PROTOCOL_TYPE_AX id in new[] { PROTOCOL_TYPE_AX.N_MATCH_SWING, PROTOCOL_TYPE_AX.N_MATCH_BUNT, PROTOCOL_TYPE_AX.N_MATCH_LEAD,
                PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW,
                PROTOCOL_TYPE_AX.N_MATCH_TAG, PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM, PROTOCOL_TYPE_AX.N_MATCH_EMOTICON })
                server.On(id, (s, r) => Relay(s, r, (PROTOCOL_TYPE_AX)(r.id + 1), null));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE, OnPitcherComplete);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE, OnBatterComplete);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_THROWEND, (s, r) => Relay(s, r, PROTOCOL_TYPE_AX.E_MATCH_THROWEND, (room, body) => { room.result = (HitResult)body[0]; TryResolve(room); }));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_HIT, (s, r) => Relay(s, r, PROTOCOL_TYPE_AX.E_MATCH_HIT, (room, body) => { room.result = (HitResult)body[0]; TryResolve(room); }));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, (s, r) => Relay(s, r, PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH, OnBaseReach));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH, (s, r) => Relay(s, r, PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH, OnRunnerJudged));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG, (s, r) => Relay(s, r, PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG, OnRunnerJudged));
            server.On(PROTOCOL_TYPE_AX.N_MATCH_SITUATION, OnSituation);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_PAUSE, OnPause);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE, OnPlayerChange);
            server.On(PROTOCOL_TYPE_AX.N_STAFF_OPERATION, OnStaffOperation);
        }

        /// <summary>Staff skills a side uses (N_STAFF_OPERATION: side, staff, skill each): each takes the
        /// room's next ticket and both sides are told (E_STAFF_OPERATION).</summary>
        static void OnStaffOperation(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || room.ended) return;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_STAFF_OPERATION);
            int n = r.ReadByte();
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(++room.tickets);
                w.Serialize(r.ReadByte());
                w.Serialize(r.ReadInt32());
                w.Serialize(r.ReadInt32());
            }
            Send(room, w);
        }

        /// <summary>The calls of time a side has in an action match (GameCommonTBL PVPSubstitueLimitCount).</summary>
        static int PauseLimit()
        {
            return Tables.Int(Tables.Row("GameCommonTBL", (int)GameCommonData.PVPSubstitueLimitCount), 1);
        }

        /// <summary>A side calls time (decrease: one of its calls is used), joins the other's pause
        /// or is done with its own, or with a pause it took on its own device (N_MATCH_PAUSE:
        /// decrease, pause). Both sides are told who holds the match paused and the calls left,
        /// home before away (E_MATCH_PAUSE); once neither does, the players a side changed take
        /// the field (E_MATCH_PLAYER_CHANGE, 1) and a pitch the pause held up is prepared again.</summary>
        static void OnPause(ClientSession s, PacketRead r)
        {
            bool decrease = r.ReadBoolean(), pause = r.ReadBoolean();
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay || room.ended) return;
            int side = s == room.homeSession ? 1 : 0;
            if (pause && decrease && room.pauses[side] <= 0) return;
            if (pause && decrease) room.pauses[side]--;
            room.paused[side] = pause;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_PAUSE);
            w.Serialize(room.paused[1]);
            w.Serialize(room.paused[0]);
            w.Serialize(room.pauses[1]);
            w.Serialize(room.pauses[0]);
            Send(room, w);
            if (pause || room.paused[0] || room.paused[1]) return;
            for (int i = 0; i < 2; ++i)
            {
                if (!room.changed[i]) continue;
                room.changed[i] = false;
                PacketWriter c = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);
                c.Serialize((byte)1);
                c.Serialize(i == 0);
                Send(room, c);
            }
            if (room.status == MatchStatus.Throw) Prepare(room);
        }

        /// <summary>A side changed players in its pause (N_MATCH_PLAYER_CHANGE: away or not, then the
        /// pairs out, in): both sides are told to make the change (E_MATCH_PLAYER_CHANGE, 0), the
        /// side's pause is over (the client that plays the side says so, N_MATCH_PAUSE), and the
        /// room counts the players who came in from then on.</summary>
        static void OnPlayerChange(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay || room.ended) return;
            bool away = r.ReadBoolean();
            Side side = away ? room.away : room.home;
            room.paused[away ? 0 : 1] = false;
            room.changed[away ? 0 : 1] = true;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);
            w.Serialize((byte)0);
            w.Serialize(away);
            int n = r.ReadByte();
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                int outID = r.ReadInt32(), inID = r.ReadInt32();
                w.Serialize(outID);
                w.Serialize(inID);
                Member gone = side.members.Find(m => m.uid == outID), came = side.members.Find(m => m.uid == inID);
                if (gone == null || came == null) continue;
                if (side.order.Contains(gone)) side.order[side.order.IndexOf(gone)] = came;
                if (side.pitcher == gone) side.pitcher = came;
            }
            Send(room, w);
        }

        /// <summary>Innings of a versus inning type (Versus.eInningType): 1, 4 or 9.</summary>
        public static int Innings(byte inningType)
        {
            return inningType == 0 ? 1 : inningType == 1 ? 4 : 9;
        }

        /// <summary>Lineup members of the user's cards; a bench batter keeps his no-field position
        /// (Max) and his slot after the nine, as the season's match sends him.</summary>
        public static List<Member> Members(Account a)
        {
            List<Member> list = new List<Member>();
            foreach (Card c in a.cards.FindAll(x => x.position >= 0))
            {
                Member m = new Member { uid = c.uniqueID, pid = c.playerID, enchant = c.enchant, breakValue = c.breakValue };
                if (Reply.IsPitcherPosition(c.position)) { m.pitcherPos = (byte)c.position; m.pitcherIdx = (byte)Math.Max(0, c.slot); }
                else { m.batterPos = (byte)c.position; m.batterIdx = (byte)Math.Max(0, c.slot); }
                list.Add(m);
            }
            return list;
        }

        /// <summary>Lineup members of a survival lineup (SurvivalHandlers.Lineup entries: position
        /// group, batting index or a pitcher's place, player id, skill, position).</summary>
        public static List<Member> SurvivalMembers(List<int[]> survival)
        {
            List<Member> list = new List<Member>();
            foreach (int[] e in survival)
            {
                Member m = new Member { uid = list.Count + 1, pid = e[2], skill = e[3] };
                if (e[0] == Reply.POS_P) { m.pitcherPos = (byte)e[4]; m.pitcherIdx = (byte)e[1]; }
                else if (e[1] >= 0) { m.batterPos = (byte)e[4]; m.batterIdx = (byte)e[1]; }
                else m.batterPos = (byte)e[4];
                list.Add(m);
            }
            return list;
        }

        /// <summary>Lineup members of an AI table lineup (player id, pitcher position and index,
        /// batter position and index); the room numbers them from 1. A bench batter has no place.</summary>
        public static List<Member> Members(List<int[]> ai)
        {
            List<Member> list = new List<Member>();
            for (int i = 0; i < ai.Count; ++i)
            {
                bool bench = ai[i][3] == (int)PlayerPosition.Reserve;
                list.Add(new Member { uid = i + 1, pid = ai[i][0], pitcherPos = (byte)ai[i][1], pitcherIdx = (byte)ai[i][2], batterPos = bench ? (byte)255 : (byte)ai[i][3], batterIdx = bench ? (byte)255 : (byte)ai[i][4] });
            }
            return list;
        }

        static void Fill(Side side, List<Member> members, byte starter)
        {
            side.members = members;
            foreach (Member m in members)
            {
                m.player = new Player(new PlayerBase(m.uid, m.pid), false);
                PlayerBase b = m.player.playerBase;
                PlayerStatus st = m.player.playerStatus;
                st.SetStatus(PlayerStatusType.B_ContactL, b.GetStat(PlayerAddStat.B_LContact));
                st.SetStatus(PlayerStatusType.B_ContactR, b.GetStat(PlayerAddStat.B_RContact));
                st.SetStatus(PlayerStatusType.B_Power, b.GetStat(PlayerAddStat.B_Power));
                st.SetStatus(PlayerStatusType.B_BattingEye, b.GetStat(PlayerAddStat.B_Eye));
                st.SetStatus(PlayerStatusType.P_Spirit, b.GetStat(PlayerAddStat.P_Spirits));
            }
            side.order = members.FindAll(m => m.batterIdx < 9 && m.batterPos != 255);
            side.order.Sort((x, y) => x.batterIdx.CompareTo(y.batterIdx));
            side.pitcher = members.Find(m => m.pitcherPos == Reply.POS_SP && m.pitcherIdx == starter)
                ?? members.Find(m => m.pitcherPos != 255);
        }

        /// <summary>Opens the room of a joined match on the session of the match connection.</summary>
        public static Room Open(ClientSession s, string mode, byte matchType, byte rule, int firstInning, int lastInning,
            List<Member> mine, byte myStarter, int aiTeamID, List<Member> ai, byte aiStarter)
        {
            // an action match is played on the client, the AI side too
            Room room = new Room { account = s.account, mode = mode, matchType = matchType, rule = rule, relay = matchType == 1 };
            if (room.relay) room.awaySession = s;
            room.away.userID = s.account.userKey;
            room.home.userID = aiTeamID;
            Fill(room.away, mine, myStarter);
            Fill(room.home, ai, aiStarter);
            room.score.Reset(firstInning, lastInning);
            room.innings = lastInning - firstInning + 1;
            rooms[s] = room;
            return room;
        }

        static void SendStatus(Room room, MatchStatus status)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            w.Serialize((byte)status);
            Send(room, w);
        }

        /// <summary>To every client of the room (the one client of a simulated match), and to its
        /// watchers (what they are told instead, if given).</summary>
        static void Send(Room room, PacketWriter w, ClientSession except = null, PacketWriter watched = null)
        {
            foreach (ClientSession cs in room.watchers.Keys) cs.Send(watched ?? w);
            if (!room.relay) { foreach (KeyValuePair<ClientSession, Room> e in rooms) if (e.Value == room) e.Key.Send(w); return; }
            foreach (ClientSession cs in room.sessions) if (cs != except) cs.Send(w);
        }

        /// <summary>The user's side reports its status: the room answers with both sides' statuses
        /// (the AI side waits on the server); once loaded, the match information follows.</summary>
        static void OnPlayerStatus(ClientSession s, PacketRead r)
        {
            Room room;
            if (watching.TryGetValue(s, out room))
            {
                // a watcher has loaded: the players learn of it, and it gets the match as it stands
                if ((MatchPlayerStatus)r.ReadByte() != MatchPlayerStatus.Loading) return;
                Send(room, PlayerStatus(room, false), null, PlayerStatus(room, true));
                SendMatchInfo(s, room);
                return;
            }
            if (!rooms.TryGetValue(s, out room)) return;
            bool home = s == room.homeSession;
            MatchPlayerStatus before = home ? room.homeStatus : room.userStatus;
            if (home) room.homeStatus = (MatchPlayerStatus)r.ReadByte(); else room.userStatus = (MatchPlayerStatus)r.ReadByte();
            Send(room, PlayerStatus(room, false), null, PlayerStatus(room, true));
            if ((home ? room.homeStatus : room.userStatus) == MatchPlayerStatus.Loading && before != MatchPlayerStatus.Loading)
                SendMatchInfo(s, room);
        }

        /// <summary>A watcher's chat (a WatchChatTBL id): every watcher of its match is shown it with the
        /// sender's team name (E_WATCHER_CAHT), the sender too, whose chat button waits for its own line.</summary>
        static void OnWatcherChat(ClientSession s, PacketRead r)
        {
            Room room;
            int chatID = r.ReadInt32();
            if (!watching.TryGetValue(s, out room)) return;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_WATCHER_CAHT);
            w.Serialize(s.account.teamName);
            w.Serialize(chatID);
            foreach (ClientSession cs in room.watchers.Keys) cs.Send(w);
        }

        /// <summary>E_PLAYER_STATUS: to a player or a watcher, both sides' statuses and the watchers
        /// on line (each team's key and how it came).</summary>
        static PacketWriter PlayerStatus(Room room, bool watcher)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_PLAYER_STATUS);
            w.Serialize((byte)(watcher ? 1 : 0));
            w.Serialize((byte)0);
            w.Serialize(room.home.userID);
            w.Serialize((byte)room.homeStatus);
            w.Serialize(room.away.userID);
            w.Serialize((byte)room.userStatus);
            List<ClientSession> on = new List<ClientSession>(room.watchers.Keys).FindAll(cs => cs.connected);
            w.Serialize((byte)on.Count);
            foreach (ClientSession cs in on)
            {
                w.Serialize(cs.account.userKey);
                w.Serialize(room.watchers[cs]);
            }
            return w;
        }

        /// <summary>The match as it stands (E_MATCH_INFO), read by the client once it has loaded.</summary>
        static void SendMatchInfo(ClientSession s, Room room)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_INFO);
            bool watcher = watching.ContainsKey(s);
            w.Serialize((byte)(watcher ? 1 : 0));
            // the module: an action match's watcher the view; a player, or a simulation's watcher, the one its client chose (simulation: both sides AI)
            w.Serialize((byte)(watcher && Versus.Utility.GetPlayType(room.matchType) == PlayType.Play ? 1 : 0));
            w.Serialize((byte)room.status);
            w.Serialize(room.home.pitcher.player.pitchCount);
            w.Serialize(room.away.pitcher.player.pitchCount);
            w.Serialize((byte)room.away.next);
            w.Serialize((byte)room.home.next);
            w.Serialize((byte)room.score.inningType);
            w.Serialize((byte)room.score.inning);
            w.Serialize((byte)room.outs);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            WriteRuns(w, room); // the runs so far (a watcher may come in late)
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // records
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // substitutions, staff skills
            for (int i = 0; i < 9; ++i) w.Serialize(0); // game recorder
            w.Serialize(room.relay ? room.pauses[1] : 0); // the calls of time left (none in a simulated match), home first
            w.Serialize(room.relay ? room.pauses[0] : 0);
            s.Send(w);
        }

        /// <summary>The client reports each step done; the room moves the match on.</summary>
        static void OnMatchStatus(ClientSession s, PacketRead r)
        {
            Room room;
            MatchStatus st = (MatchStatus)r.ReadByte();
            if (!rooms.TryGetValue(s, out room))
            {
                // a watcher moves nothing on: once the match is over and it left the field, its result
                if (st == MatchStatus.Exit && watching.TryGetValue(s, out room) && room.ended)
                {
                    watching.Remove(s);
                    room.watchers.Remove(s);
                    SendResult(s, room, true);
                }
                return;
            }
            if (room.relay) { OnRelayStatus(s, room, st); return; }
            switch (st)
            {
                case MatchStatus.Ready: room.status = MatchStatus.Start; SendStatus(room, MatchStatus.Start); break;
                case MatchStatus.Start: room.status = MatchStatus.Intro; SendStatus(room, MatchStatus.Intro); break;
                case MatchStatus.IntroComplete:
                case MatchStatus.ChangeInningComplete:
                    if (room.status == MatchStatus.Intro || room.status == MatchStatus.ChangeInning) BatterAdmission(s, room);
                    break;
                case MatchStatus.BatterAdmissionComplete:
                    if (room.status == MatchStatus.BatterAdmission) PlateAppearance(s, room);
                    break;
                case MatchStatus.ScoreComplete:
                    if (room.status == MatchStatus.Score) Next(s, room);
                    break;
                case MatchStatus.Exit:
                    if (room.ended) { rooms.Remove(s); SendResult(s, room); }
                    break;
            }
        }

        static void BatterAdmission(ClientSession s, Room room)
        {
            room.status = MatchStatus.BatterAdmission;
            Side a = room.attack;
            Member b = a.order[a.next];
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
            w.Serialize((byte)a.next);
            w.Serialize((ushort)b.bat[(int)BatterRecord.Type.Bat]);
            w.Serialize((ushort)b.bat[(int)BatterRecord.Type.Hit1]);
            w.Serialize((ushort)b.bat[(int)BatterRecord.Type.Hit2]);
            w.Serialize((ushort)b.bat[(int)BatterRecord.Type.Hit3]);
            w.Serialize((ushort)b.bat[(int)BatterRecord.Type.Homerun]);
            WriteBases(w, room);
            Send(room, w);
        }

        static void Situation(Room room, Member m, GameSituationType type, int extra = 0)
        {
            room.situations.Add(new[] { room.situations.Count + 1, m.uid, room.score.inning, (int)room.score.inningType, (int)type,
                m.enchant, m.breakValue, m.pitcherPos != 255 ? m.pitcherPos : m.batterPos, m.pitcherPos != 255 ? m.pitcherIdx : m.batterIdx,
                m.player.realOverall, extra });
        }

        static void Score(Room room, Member runner, ref int runs)
        {
            runner.bat[(int)BatterRecord.Type.Runs]++;
            room.score.AddScore(1);
            ++runs;
        }

        static void Out(Room room, Member pitcher)
        {
            room.outs++;
            pitcher.pit[(int)PitcherRecord.Type.Outs]++;
        }

        /// <summary>One plate appearance: the result is drawn from MatchSimulator's chances for this
        /// batter against this pitcher; the runners move, outs and runs are counted.</summary>
        static void PlateAppearance(ClientSession s, Room room)
        {
            Side a = room.attack, d = room.defense;
            Member b = a.order[a.next], p = d.pitcher;
            MatchSimulator.Result res = MatchSimulator.Pick(MatchSimulator.Chances(b.player, p.player), (float)Reply.random.NextDouble());
            int pitches = res == MatchSimulator.Result.Walk ? 6 : res == MatchSimulator.Result.StrikeOut ? 5 : 4;
            p.player.IncPitchCount(pitches);
            p.player.StaminaValue = Math.Max(0f, p.player.StaminaValue - pitches * 0.9f);
            p.pit[(int)PitcherRecord.Type.OpponentBat]++;
            Member[] bs = room.bases;
            int runs = 0;
            switch (res)
            {
                case MatchSimulator.Result.StrikeOut:
                    b.bat[(int)BatterRecord.Type.StrikeOut]++;
                    p.pit[(int)PitcherRecord.Type.PStrikeOut]++;
                    Situation(room, b, GameSituationType.SO);
                    Out(room, p);
                    break;
                case MatchSimulator.Result.GroundOut:
                    if (bs[0] != null && room.outs < 2 && Reply.random.Next(2) == 0)
                    {
                        bs[0] = null;
                        Out(room, p); Out(room, p);
                        Situation(room, b, GameSituationType.GDP);
                        if (room.outs < 3 && bs[2] != null) { Score(room, bs[2], ref runs); bs[2] = null; }
                        break;
                    }
                    Situation(room, b, GameSituationType.GO);
                    Out(room, p);
                    if (room.outs < 3)
                    {
                        if (bs[2] != null) Score(room, bs[2], ref runs);
                        bs[2] = bs[1]; bs[1] = bs[0]; bs[0] = null;
                    }
                    break;
                case MatchSimulator.Result.Out:
                case MatchSimulator.Result.FlyOut:
                    if (bs[2] != null && room.outs < 2 && Reply.random.Next(2) == 0)
                    {
                        b.bat[(int)BatterRecord.Type.SacrificeHit]++;
                        Situation(room, b, GameSituationType.SF);
                        Out(room, p);
                        Score(room, bs[2], ref runs);
                        bs[2] = null;
                        break;
                    }
                    Situation(room, b, GameSituationType.AO);
                    Out(room, p);
                    break;
                case MatchSimulator.Result.Walk:
                case MatchSimulator.Result.HitByPitch:
                    bool walk = res == MatchSimulator.Result.Walk;
                    b.bat[(int)(walk ? BatterRecord.Type.Balls : BatterRecord.Type.BallD)]++;
                    p.pit[(int)(walk ? PitcherRecord.Type.Balls : PitcherRecord.Type.BallD)]++;
                    a.balls++;
                    Situation(room, b, walk ? GameSituationType.BB : GameSituationType.HBP);
                    if (bs[0] != null)
                    {
                        if (bs[1] != null)
                        {
                            if (bs[2] != null) Score(room, bs[2], ref runs);
                            bs[2] = bs[1];
                        }
                        bs[1] = bs[0];
                    }
                    bs[0] = b;
                    break;
                default:
                    int n = res == MatchSimulator.Result.Single ? 1 : res == MatchSimulator.Result.Double ? 2 : res == MatchSimulator.Result.Triple ? 3 : 4;
                    b.bat[(int)(n == 1 ? BatterRecord.Type.Hit1 : n == 2 ? BatterRecord.Type.Hit2 : n == 3 ? BatterRecord.Type.Hit3 : BatterRecord.Type.Homerun)]++;
                    p.pit[(int)(n == 4 ? PitcherRecord.Type.PHomerun : PitcherRecord.Type.PHit)]++;
                    if (n == 4) p.pit[(int)PitcherRecord.Type.PHit]++;
                    a.hits++;
                    Situation(room, b, n == 1 ? GameSituationType.HIT : n == 2 ? GameSituationType.HIT_2B : n == 3 ? GameSituationType.HIT_3B : GameSituationType.HR);
                    for (int i = 2; i >= 0; --i)
                    {
                        if (bs[i] == null) continue;
                        int to = i + n + ((n == 1 && i == 1 && Reply.random.Next(10) < 6) || (n == 2 && i == 0 && Reply.random.Next(10) < 4) ? 1 : 0);
                        if (to >= 3) Score(room, bs[i], ref runs); else bs[to] = bs[i];
                        bs[i] = null;
                    }
                    if (n == 4) Score(room, b, ref runs); else bs[n - 1] = b;
                    break;
            }
            b.bat[(int)BatterRecord.Type.Bat]++;
            b.bat[(int)BatterRecord.Type.RBI] += runs;
            p.pit[(int)PitcherRecord.Type.PRuns] += runs;
            a.next = (a.next + 1) % a.order.Count;

            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
            w.Serialize((byte)Math.Min(3, room.outs));
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            w.Serialize((byte)p.player.StaminaValue);
            w.Serialize((ushort)p.player.pitchCount);
            foreach (PitcherRecord.Type t in new[] { PitcherRecord.Type.Outs, PitcherRecord.Type.PRuns, PitcherRecord.Type.PHit, PitcherRecord.Type.PHomerun, PitcherRecord.Type.Balls, PitcherRecord.Type.BallD })
                w.Serialize((byte)p.pit[(int)t]);
            Send(room, w);
            WriteSituations(room, room.situations.Count - 1);
            if (room.outs < 3)
            {
                PacketWriter ri = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
                WriteBases(ri, room);
                Send(room, ri);
            }
            if (runs > 0)
            {
                room.status = MatchStatus.Score;
                PacketWriter sc = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
                sc.Serialize((byte)room.score.awayScore);
                sc.Serialize((byte)room.score.homeScore);
                Send(room, sc);
                return;
            }
            Next(s, room);
        }

        static void WriteSituations(Room room, int from)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_SITUATION);
            WriteSituationList(w, room.situations.GetRange(from, room.situations.Count - from));
            Send(room, w);
        }

        /// <summary>Situations as the clients read them: a count, then each one's number, player and
        /// bytes (the last 255 of a longer list).</summary>
        internal static void WriteSituationList(PacketWriter w, List<int[]> list)
        {
            if (list.Count > 255) list = list.GetRange(list.Count - 255, 255);
            w.Serialize((byte)list.Count);
            foreach (int[] e in list)
            {
                w.Serialize(e[0]);
                w.Serialize(e[1]);
                for (int i = 2; i < e.Length; ++i) w.Serialize((byte)e[i]);
            }
        }

        /// <summary>Situations as a client sends them (N_MATCH_SITUATION, the turn versus turn's end):
        /// a count, then each one's player and bytes; numbered on from the list's end.</summary>
        internal static void ReadSituations(PacketRead r, List<int[]> into)
        {
            for (int n = r.ReadByte(); n > 0; --n)
            {
                int[] e = new int[11];
                e[0] = into.Count + 1;
                e[1] = r.ReadInt32();
                for (int i = 2; i < e.Length; ++i) e[i] = r.ReadByte();
                into.Add(e);
            }
        }

        /// <summary>After a play: the match ends, the half inning changes after three outs, or the
        /// next batter comes up.</summary>
        static void Next(ClientSession s, Room room)
        {
            if (room.score.IsGameEnd(room.outs))
            {
                room.ended = true;
                room.status = MatchStatus.End;
                SendStatus(room, MatchStatus.End);
                return;
            }
            if (room.outs < 3)
            {
                if (room.sameBatter) { RunnerInfo(room); Prepare(room); }
                else BatterAdmission(s, room);
                return;
            }
            room.outs = room.strikes = room.balls = 0;
            for (int i = 0; i < 3; ++i) room.bases[i] = null;
            room.score.ChangeInning();
            room.status = MatchStatus.ChangeInning;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);
            w.Serialize((byte)room.attack.next);
            w.Serialize((byte)room.score.inningType);
            w.Serialize((byte)room.score.inning);
            foreach (Side side in new[] { room.away, room.home })
            {
                w.Serialize((ushort)side.hits);
                w.Serialize((ushort)0); // errors: none in the simulated plays
                w.Serialize((ushort)side.balls);
            }
            w.Serialize((byte)room.score.awayScore);
            w.Serialize((byte)room.score.homeScore);
            Send(room, w);
        }

        public const string FRIENDLY = "versus2";

        /// <summary>A friendly match arranged in the lobby, waiting for both clients to join its room.</summary>
        class Pending
        {
            public Account away, home;
            public byte versusType, rule, inning, awayStarter, homeStarter;
            public int stadium;
            public Room room;
        }

        static readonly Dictionary<uint, Pending> pending = new Dictionary<uint, Pending>();
        // counted apart from the versus queue's matches (ModeHandlers), whose ids start at 1
        static uint nextPending = 0x10000;

        /// <summary>The starting pitcher slot a team chose, or its lineup's first starter.</summary>
        static byte Starter(Account a, int chosen)
        {
            Card sp = a.cards.Find(c => c.position == Reply.POS_SP && c.slot >= 0);
            return (byte)(chosen >= 0 ? chosen : sp != null ? sp.slot : 0);
        }

        /// <summary>Arranges the room of a friendly match (the guest away, the host at home): the
        /// id both clients join it with.</summary>
        public static uint Arrange(Account away, Account home, byte versusType, byte rule, byte inning, int stadium, int awayStarter, int homeStarter)
        {
            uint id = nextPending++;
            pending[id] = new Pending { away = away, home = home, versusType = versusType, rule = rule, inning = inning, stadium = stadium,
                awayStarter = Starter(away, awayStarter), homeStarter = Starter(home, homeStarter) };
            return id;
        }

        /// <summary>A client joins an arranged friendly match (R_USER_JOIN); false when the id is not
        /// one. Each side is told the match and both teams (A_USER_JOIN), then that the buffs are
        /// chosen next.</summary>
        public static bool Join(ClientSession s, uint id, string pid)
        {
            Pending p;
            if (!pending.TryGetValue(id, out p)) return false;
            bool home = p.home.pid == pid;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN);
            if (!home && p.away.pid != pid) { w.Serialize((byte)1); s.Send(w); return true; }
            s.account = home ? p.home : p.away;
            Room room = p.room;
            if (room == null)
            {
                p.room = room = new Room { account = p.away, mode = FRIENDLY, matchType = p.versusType, rule = p.rule, relay = true, players = 2,
                    userStatus = MatchPlayerStatus.Init, homeStatus = MatchPlayerStatus.Init };
                room.away.userID = p.away.userKey;
                room.home.userID = p.home.userKey;
                Fill(room.away, Members(p.away), p.awayStarter);
                Fill(room.home, Members(p.home), p.homeStarter);
                room.score.Reset(10 - Innings(p.inning), 9);
            }
            if (home) room.homeSession = s; else room.awaySession = s;
            rooms[s] = room;
            if (room.awaySession != null && room.homeSession != null) pending.Remove(id);
            w.Serialize((byte)0);
            w.Serialize((byte)(home ? 1 : 0));
            w.Serialize((byte)MatchStatus.Init);
            w.Serialize(p.versusType);
            w.Serialize(p.versusType); // AI level
            w.Serialize(p.rule);
            w.Serialize((byte)1); // a stadium the friends chose
            w.Serialize(p.stadium);
            w.Serialize((byte)0); // the enemy is a user
            ModeHandlers.WriteJoinTeam(w, p.away.userKey, p.away.teamName, SeasonHandlers.TeamID(p.away.teamNo), p.away.nation, p.awayStarter, (byte)room.userStatus, ModeHandlers.Price(p.away, room.away.members), s, p.away, FRIENDLY);
            ModeHandlers.WriteJoinTeam(w, p.home.userKey, p.home.teamName, SeasonHandlers.TeamID(p.home.teamNo), p.home.nation, p.homeStarter, (byte)room.homeStatus, ModeHandlers.Price(p.home, room.home.members), s, p.home, FRIENDLY);
            SeasonHandlers.WriteStaffs(w, p.away, 0);
            SeasonHandlers.WriteStaffs(w, p.home, 0);
            for (int i = 0; i < 2; ++i) w.Serialize((byte)0); // staff operations
            ModeHandlers.WriteJoinPlayers(w, p.away, room.away.members);
            ModeHandlers.WriteJoinPlayers(w, p.home, room.home.members);
            for (int i = 0; i < 8; ++i) w.Serialize((byte)0); // substitutions, synergies, season records
            for (int i = 0; i < 6; ++i) w.Serialize(0); // occupied stadiums, survival wins and losses
            s.Send(w);
            PacketWriter status = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            status.Serialize((byte)MatchStatus.Buff);
            s.Send(status);
            return true;
        }

        /// <summary>A team watches a match in play (R_USER_JOIN with the id the detail view gave, from
        /// the watch list or a friend's or club member's row); false when no match of that id is in
        /// play. It is told the match as it stands and both teams as a watcher (A_USER_JOIN), and
        /// from then on gets what the players get.</summary>
        public static bool Watch(ClientSession s, uint id, string pid, byte teamWatch)
        {
            Room room = null;
            foreach (Room r in rooms.Values) if (r.matchID == id && !r.ended) room = r;
            Account a = s.server.store.FindByPid(pid);
            if (room == null || a == null) return false;
            s.account = a;
            room.watchers[s] = teamWatch;
            watching[s] = room;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN);
            w.Serialize((byte)0);
            w.Serialize((byte)(1 + room.watchers.Count)); // the watchers count from 2
            w.Serialize((byte)room.status);
            w.Serialize(room.matchType);
            w.Serialize(room.matchType); // AI level
            w.Serialize(room.rule);
            w.Serialize((byte)(room.mode == FRIENDLY ? 1 : 0)); // a stadium the friends chose
            w.Serialize(0);
            w.Serialize((byte)(SideAccount(room, true) == null ? 1 : 0)); // the enemy is AI
            foreach (bool home in new[] { false, true })
            {
                Account t = SideAccount(room, home);
                Side side = home ? room.home : room.away;
                string[] row = t == null ? Tables.Row("SeasonTeamLineupTBL", side.userID) : null;
                ModeHandlers.WriteJoinTeam(w, side.userID, t != null ? t.teamName : row[2], t != null ? SeasonHandlers.TeamID(t.teamNo) : side.userID, t != null ? t.nation : (byte)0,
                    side.pitcher.pitcherIdx, (byte)(home ? room.homeStatus : room.userStatus), ModeHandlers.Price(!home && room.matchType == ModeHandlers.SURVIVAL ? null : t, side.members), s, t, room.mode);
            }
            SeasonHandlers.WriteStaffs(w, room.matchType == ModeHandlers.SURVIVAL ? null : SideAccount(room, false), 0);
            SeasonHandlers.WriteStaffs(w, SideAccount(room, true), 0);
            for (int i = 0; i < 2; ++i) w.Serialize((byte)0); // staff operations
            ModeHandlers.WriteJoinPlayers(w, room.matchType == ModeHandlers.SURVIVAL ? null : SideAccount(room, false), room.away.members);
            ModeHandlers.WriteJoinPlayers(w, SideAccount(room, true), room.home.members);
            for (int i = 0; i < 8; ++i) w.Serialize((byte)0); // substitutions, synergies, season records
            for (int i = 0; i < 6; ++i) w.Serialize(0); // occupied stadiums, survival wins and losses
            s.Send(w);
            return true;
        }

        /// <summary>A side's overall as the matching screen counts it (Match.TeamInfo.GetLineupTotalOverall):
        /// the average of all the players the side was sent with, each built as the client builds a sent player's card
        /// (at its PlayerTBL overall, RecruitHandlers.Overall, where the client's tables are not loaded: a server on its own).</summary>
        public static int Overall(Side side)
        {
            int sum = 0;
            foreach (Member m in side.members) sum += PlayerFactory.BuildNewCard(m.pid, m.enchant, m.breakValue)?.overall ?? RecruitHandlers.Overall(m.pid);
            return side.members.Count > 0 ? sum / side.members.Count : 0;
        }

        /// <summary>A side chose its buffs (N_MATCH_BUFFITEM); false outside an action match. Once
        /// every side has, the match is ready to be played.</summary>
        public static bool BuffChosen(ClientSession s)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay) return false;
            room.ready.Add(s);
            if (room.ready.Count < room.players) return true;
            room.ready.Clear();
            SendStatus(room, MatchStatus.Ready);
            return true;
        }

        /// <summary>The steps of an action match, moved on by the statuses the clients report.</summary>
        static void OnRelayStatus(ClientSession s, Room room, MatchStatus st)
        {
            switch (st)
            {
                case MatchStatus.Ready:
                    room.ready.Add(s);
                    if (room.ready.Count < room.players || room.status != MatchStatus.Ready) break;
                    room.ready.Clear();
                    room.status = MatchStatus.Start;
                    SendStatus(room, MatchStatus.Start);
                    break;
                case MatchStatus.Start:
                    if (room.status == MatchStatus.Start) { room.status = MatchStatus.Intro; SendStatus(room, MatchStatus.Intro); }
                    break;
                case MatchStatus.IntroComplete:
                case MatchStatus.ChangeInningComplete:
                    if (room.status == MatchStatus.Intro || room.status == MatchStatus.ChangeInning) BatterAdmission(s, room);
                    break;
                case MatchStatus.BatterAdmissionComplete:
                    if (room.status == MatchStatus.BatterAdmission) Prepare(room);
                    break;
                case MatchStatus.InPlayEnd:
                    // the play is over once the client that played the defense says so; a pitch not
                    // put in play, with no runner going, has no play, and either client's word ends
                    // it (the side's play may have gone over to the other client's AI since it pitched)
                    if (room.status != MatchStatus.Throw) break;
                    if (room.pitcherSession == null || room.pitcherSession == s) room.inPlayEnd = true; else room.calledEnd = true;
                    TryResolve(room);
                    break;
                case MatchStatus.ScoreComplete:
                    // the turn ends first, a game-ending score too: the client that plays the
                    // defense sends the turn's situations as it ends, and its end ends the game
                    if (room.status != MatchStatus.Score) break;
                    room.status = MatchStatus.TurnEnd;
                    SendStatus(room, room.status);
                    break;
                case MatchStatus.TurnEndComplete:
                    // a foul or a pickoff throw ends the turn on the clients without a play to end
                    if (room.status == MatchStatus.Throw) Resolve(room, false);
                    if (room.status == MatchStatus.Throw || room.status == MatchStatus.TurnEnd) Next(s, room);
                    break;
                case MatchStatus.Exit:
                    if (room.ended) { rooms.Remove(s); SendResult(s, room); }
                    break;
            }
        }

        /// <summary>The next pitch: the pitch and what the plays report start afresh.</summary>
        static void Prepare(Room room)
        {
            room.status = MatchStatus.Throw;
            room.pitcherSession = null;
            room.pitch = room.steal = null;
            room.inPlayEnd = room.calledEnd = false;
            room.result = HitResult.None;
            room.reached.Clear();
            room.outRoles.Clear();
            Send(room, new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW));
        }

        /// <summary>The runners on base by player id (the id the client's CreateRunner finds its
        /// batters by), then the inning.</summary>
        static void WriteBases(PacketWriter w, Room room)
        {
            foreach (Member m in room.bases) w.Serialize(m != null ? m.pid : 0);
            w.Serialize((byte)room.score.inning);
            w.Serialize((byte)room.score.inningType);
        }

        static void RunnerInfo(Room room)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
            WriteBases(w, room);
            Send(room, w);
        }

        /// <summary>Sends a side's play to the other side as it came; act reads it for the room.</summary>
        static void Relay(ClientSession s, PacketRead r, PROTOCOL_TYPE_AX id, Action<Room, byte[]> act)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay) return;
            byte[] body = r.ReadBytes(r.remain);
            PacketWriter w = new PacketWriter((ushort)id);
            w.Serialize(body);
            Send(room, w, s);
            if (act != null && room.status == MatchStatus.Throw && body.Length > 0) act(room, body);
        }

        /// <summary>The pitch chosen (the client that plays the defense): the batting side is told;
        /// the pitch is thrown once the batting side is ready too.</summary>
        static void OnPitcherComplete(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay || room.status != MatchStatus.Throw || room.pitch != null) return;
            room.pitcherSession = s;
            room.pitch = r.ReadBytes(r.remain);
            Send(room, new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE), s);
            Throw(room);
        }

        /// <summary>The batting side is ready, with the runners that steal on the pitch.</summary>
        static void OnBatterComplete(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay || room.status != MatchStatus.Throw || room.steal != null) return;
            room.steal = r.ReadBytes(r.remain);
            Throw(room);
        }

        /// <summary>E_MATCH_THROW: the pitch (id and figures, then the steals, then its release,
        /// the base held and whether it is an intentional walk).</summary>
        static void Throw(Room room)
        {
            if (room.pitch == null || room.steal == null || room.paused[0] || room.paused[1]) return;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_THROW);
            w.Serialize(room.pitch.AsSpan(0, 28).ToArray());
            w.Serialize(room.steal);
            w.Serialize(room.pitch[28]);
            // no base held (BaseType.Max on the pitching side) is a pitch to the plate
            w.Serialize(Math.Min(room.pitch[29], (byte)BaseType.Base_H));
            w.Serialize(room.pitch[30]);
            Send(room, w);
        }

        /// <summary>A runner (10 the batter, 11-13 from first to third) reached a base.</summary>
        static void OnBaseReach(Room room, byte[] body)
        {
            E_RUN_STATE run = (E_RUN_STATE)body[1];
            int b = run >= E_RUN_STATE.RunTo1B && run <= E_RUN_STATE.RunToH ? (int)run
                : run >= E_RUN_STATE.Return1B && run <= E_RUN_STATE.OnBase3B ? ((int)run - (int)E_RUN_STATE.Return1B) % 3 + 1 : body.Length > 2 ? body[2] : 0;
            if (b > 0) room.reached[10 + body[0]] = b;
        }

        /// <summary>The defense judged a runner at a base or in a tag: out or safe.</summary>
        static void OnRunnerJudged(Room room, byte[] body)
        {
            if (body[0] <= 3 && body.Length > 2 && body[2] != 0) room.outRoles.Add(10 + body[0]);
        }

        /// <summary>The situations of a turn (the client that plays the defense): numbered, kept for
        /// the result and told to the other side.</summary>
        static void OnSituation(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room) || !room.relay) return;
            int from = room.situations.Count;
            ReadSituations(r, room.situations);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_SITUATION);
            WriteSituationList(w, room.situations.GetRange(from, room.situations.Count - from));
            Send(room, w, s);
        }

        /// <summary>The play is over once the pitching client's word and its pitch's result are in, or
        /// at once on that word after a pickoff (a throw to a held base), which has none; a called
        /// pitch (Called) is over on the other client's word too.</summary>
        static void TryResolve(Room room)
        {
            if (room.status != MatchStatus.Throw) return;
            bool pickoff = room.pitch != null && room.pitch[29] < (byte)BaseType.Base_H;
            if (room.inPlayEnd && (room.result != HitResult.None || pickoff) || room.calledEnd && !pickoff && Called(room)) Resolve(room, true);
        }

        /// <summary>The pitch was called (a strike, a ball, a walk, a hit batter): not put in play,
        /// and with no runner sent to steal (the steal flags end the steal data).</summary>
        static bool Called(Room room)
        {
            HitResult r = room.result;
            bool called = r == HitResult.Strike || r == HitResult.Ball || r == HitResult.StrikeOut || r == HitResult.Balls || r == HitResult.HitByPitch;
            return called && room.pitch != null && room.steal != null && Array.TrueForAll(room.steal[^3..], b => b == 0);
        }

        /// <summary>The pitch is over: the count, outs, runners and runs follow from its result and
        /// from what the plays reported (a batter put in play who reached no base was caught or put
        /// out; a runner not reported stays). Both sides get the count, then the runs or the end
        /// of the turn.</summary>
        static void Resolve(Room room, bool announce)
        {
            Side a = room.attack, d = room.defense;
            Member b = a.order[a.next], p = d.pitcher;
            HitResult res = room.result;
            p.player.IncPitchCount(1);
            p.player.StaminaValue = Math.Max(0f, p.player.StaminaValue - 0.9f);
            bool done = res != HitResult.None && res != HitResult.Strike && res != HitResult.Ball && res != HitResult.Foul;
            bool walk = res == HitResult.Balls || res == HitResult.HitByPitch;
            Member[] start = (Member[])room.bases.Clone();
            List<Member> scored = new List<Member>();
            for (int i = 0; i < 3; ++i) room.bases[i] = null;
            bool forced = true, forceOut = false;
            for (int i = 0; i < 3; ++i)
            {
                Member m = start[i];
                forced &= m != null;
                if (m == null) continue;
                int to;
                if (room.outRoles.Contains(11 + i)) { Out(room, p); forceOut |= forced; continue; }
                if (res == HitResult.Homerun) to = 4;
                else if (res == HitResult.GroundDouble) to = i + 3;
                else if (walk) to = forced ? i + 2 : i + 1;
                else if (!room.reached.TryGetValue(11 + i, out to)) to = i + 1;
                if (to >= 4) scored.Add(m); else room.bases[to - 1] = m;
            }
            int runs = 0, batterTo = 0;
            if (done)
            {
                p.pit[(int)PitcherRecord.Type.OpponentBat]++;
                if (res == HitResult.StrikeOut || room.outRoles.Contains(10)) batterTo = 0;
                else if (res == HitResult.Homerun) batterTo = 4;
                else if (res == HitResult.GroundDouble) batterTo = 2;
                else if (walk) batterTo = 1;
                else if (!room.reached.TryGetValue(10, out batterTo)) batterTo = 0;
                b.bat[(int)BatterRecord.Type.Bat]++;
                if (batterTo == 0)
                {
                    Out(room, p);
                    if (res == HitResult.StrikeOut) { b.bat[(int)BatterRecord.Type.StrikeOut]++; p.pit[(int)PitcherRecord.Type.PStrikeOut]++; }
                }
                else if (walk)
                {
                    bool ball = res == HitResult.Balls;
                    b.bat[(int)(ball ? BatterRecord.Type.Balls : BatterRecord.Type.BallD)]++;
                    p.pit[(int)(ball ? PitcherRecord.Type.Balls : PitcherRecord.Type.BallD)]++;
                    a.balls++;
                }
                else if (!forceOut)   // safe while a forced runner is out: a fielder's choice, no hit
                {
                    b.bat[(int)(batterTo == 1 ? BatterRecord.Type.Hit1 : batterTo == 2 ? BatterRecord.Type.Hit2 : batterTo == 3 ? BatterRecord.Type.Hit3 : BatterRecord.Type.Homerun)]++;
                    p.pit[(int)PitcherRecord.Type.PHit]++;
                    if (batterTo == 4) p.pit[(int)PitcherRecord.Type.PHomerun]++;
                    a.hits++;
                }
                if (batterTo >= 4) scored.Add(b); else if (batterTo > 0) room.bases[batterTo - 1] = b;
                a.next = (a.next + 1) % a.order.Count;
                room.strikes = room.balls = 0;
            }
            else if (res == HitResult.Strike || (res == HitResult.Foul && room.strikes < 2)) room.strikes++;
            else if (res == HitResult.Ball) room.balls++;
            room.sameBatter = !done;
            room.outs = Math.Min(3, room.outs);
            // runs count while the side is not out
            if (room.outs < 3) foreach (Member m in scored) Score(room, m, ref runs);
            b.bat[(int)BatterRecord.Type.RBI] += runs;
            p.pit[(int)PitcherRecord.Type.PRuns] += runs;

            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
            w.Serialize((byte)room.outs);
            w.Serialize((byte)room.strikes);
            w.Serialize((byte)room.balls);
            w.Serialize((byte)p.player.StaminaValue);
            w.Serialize((ushort)p.player.pitchCount);
            foreach (PitcherRecord.Type t in new[] { PitcherRecord.Type.Outs, PitcherRecord.Type.PRuns, PitcherRecord.Type.PHit, PitcherRecord.Type.PHomerun, PitcherRecord.Type.Balls, PitcherRecord.Type.BallD })
                w.Serialize((byte)p.pit[(int)t]);
            Send(room, w);
            if (runs > 0)
            {
                room.ended = room.score.IsGameEnd(room.outs);
                room.status = MatchStatus.Score;
                PacketWriter sc = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
                sc.Serialize((byte)room.score.awayScore);
                sc.Serialize((byte)room.score.homeScore);
                Send(room, sc);
            }
            else if (announce)
            {
                room.status = MatchStatus.TurnEnd;
                SendStatus(room, MatchStatus.TurnEnd);
            }
        }

        /// <summary>The runs of each half inning that has some: inning, half, runs.</summary>
        static void WriteRuns(PacketWriter w, Room room)
        {
            List<int[]> runs = new List<int[]>();
            for (int i = 1; i <= room.score.inningLimit; ++i)
            {
                if (room.score.GetInningScore(i, InningType.Top) > 0) runs.Add(new[] { i, (int)InningType.Top, room.score.GetInningScore(i, InningType.Top) });
                if (room.score.GetInningScore(i, InningType.Bottom) > 0) runs.Add(new[] { i, (int)InningType.Bottom, room.score.GetInningScore(i, InningType.Bottom) });
            }
            w.Serialize((short)runs.Count);
            foreach (int[] e in runs)
            {
                w.Serialize((byte)e[0]);
                w.Serialize((byte)e[1]);
                w.Serialize((short)e[2]);
            }
        }

        static void WritePlayers(PacketWriter w, Side side)
        {
            w.Serialize((byte)side.members.Count);
            foreach (Member m in side.members)
            {
                w.Serialize(m.pid);
                w.Serialize(m.enchant);
                w.Serialize(m.breakValue);
                w.Serialize(0);
                w.Serialize(m.pitcherPos);
                w.Serialize(m.pitcherIdx);
                w.Serialize(m.batterPos);
                w.Serialize(m.batterIdx);
            }
        }

        /// <summary>The records of a side's players that are not zero: player, record type, value.</summary>
        static void WriteRecords(PacketWriter w, Side side, bool pitchers)
        {
            List<int[]> list = new List<int[]>();
            foreach (Member m in side.members)
            {
                int[] rec = pitchers ? m.pit : m.bat;
                bool played = pitchers ? m == side.pitcher : side.order.Contains(m);
                if (played) list.Add(new[] { m.pid, 0, 1 }); // Game
                for (int t = 1; t < rec.Length; ++t) if (rec[t] > 0) list.Add(new[] { m.pid, t, rec[t] });
            }
            w.Serialize((byte)list.Count);
            foreach (int[] e in list)
            {
                w.Serialize(e[0]);
                w.Serialize((byte)e[1]);
                w.Serialize((byte)Math.Min(255, e[2]));
            }
        }

        /// <summary>The training exp a match gives each player of the team who played.</summary>
        const int MATCH_EXP = 100;

        /// <summary>Keeps what the match leaves on the team's account: the lines of its players who
        /// played (a survival player on the card of the same player, if the team has one) and their
        /// MATCH_EXP (the cards grown), and, in versus, the game for the history.</summary>
        static void Keep(Account a, Room room, bool home, int mine, int other, List<Card> grown)
        {
            Side side = home ? room.home : room.away, opp = home ? room.away : room.home;
            foreach (Member m in side.members)
            {
                Card card = room.matchType == ModeHandlers.SURVIVAL ? a.cards.Find(c => c.playerID == m.pid) : a.FindCard(m.uid);
                if (card == null) continue;
                if ((side.order.Contains(m) || m == side.pitcher) && TeamManageHandlers.AddExp(card, MATCH_EXP)) grown.Add(card);
                if (side.order.Contains(m))
                {
                    int[] bat = (int[])m.bat.Clone();
                    bat[(int)BatterRecord.Type.Game] = 1;
                    a.AddLine(false, room.mode, card.uniqueID, bat);
                }
                if (m == side.pitcher)
                {
                    int[] pit = (int[])m.pit.Clone();
                    pit[(int)PitcherRecord.Type.Game] = 1;
                    pit[(int)PitcherRecord.Type.Win] = mine > other ? 1 : 0;
                    pit[(int)PitcherRecord.Type.Lose] = mine < other ? 1 : 0;
                    pit[(int)PitcherRecord.Type.CG] = 1;
                    pit[(int)PitcherRecord.Type.SHO] = other == 0 ? 1 : 0;
                    a.AddLine(true, room.mode, card.uniqueID, pit);
                }
            }
            if (!MatchHandlers.Ranked(room.mode)) return;
            Account rival = (home ? room.awaySession : room.homeSession)?.account;
            string[] row = rival == null ? Tables.Row("SeasonTeamLineupTBL", opp.userID) : null;
            a.versusGames.Add(new VersusGame
            {
                mode = (byte)(room.mode == "versus0" ? 0 : 1),
                teamID = rival != null ? SeasonHandlers.TeamID(rival.teamNo) : opp.userID,
                teamName = rival != null ? rival.teamName : row != null ? row[2] : "",
                nation = rival != null ? rival.nation : (byte)0,
                homeScore = room.score.homeScore,
                awayScore = room.score.awayScore,
                result = (byte)(mine > other ? 1 : mine < other ? 0 : 2),
                rankPoint = MatchHandlers.RankPoint(a, room.mode),
                matchType = room.rule,
                day = int.Parse(DateTime.Now.ToString("yyyyMMdd")),
            });
        }

        /// <summary>The cards of the pick page (MatchRewardPickUI's slots): the pick and the others.</summary>
        const int PICK_SLOTS = 4;

        /// <summary>What a versus or survival match pays the team (a friendly match pays nothing):
        /// the gold of its result (VersusGameResultItemTBL: mode 1 action, 2 simulation, 5 survival,
        /// the innings, the result 0 loss 1 win 2 draw, item, value), VersusDefineTBL's gold for a
        /// match against an AI team and, on a win streak, its percent of the result's gold for each
        /// win in a row before this one; a card picked from the rows of the mode and innings (the
        /// other rows fill the other cards); a win streak's bounty (VersusBountyRewardTBL). The result,
        /// match and bonus gold, the pick and the streak reward's item and count.</summary>
        static int[] Pay(Account a, Room room, bool home, int mine, int other, List<int[]> others)
        {
            int[] paid = new int[7];
            if (room.mode == FRIENDLY) return paid;
            int mode = room.mode == "versus0" ? 1 : room.mode == "versus1" ? 2 : 5, streak = Math.Max(0, a.Record(room.mode)[3]);
            string[] define = Tables.Rows("VersusDefineTBL")[0];
            List<string[]> rows = Tables.Rows("VersusGameResultItemTBL").FindAll(r => Tables.Int(r, 0) == mode && Tables.Int(r, 1) == room.innings);
            string[] own = rows.Find(r => Tables.Int(r, 3) == (mine > other ? 1 : mine < other ? 0 : 2));
            if (own != null && Tables.Int(own, 4) == ShopHandlers.ITEM_GOLD) paid[0] = Tables.Int(own, 7);
            if ((home ? room.awaySession : room.homeSession) == null) paid[1] = Tables.Int(define, 22);
            if (mine > other && streak > 1) paid[2] = paid[0] * Tables.Int(define, 20) * (streak - 1) / 100;
            if (rows.Count > 0)
            {
                string[] pick = rows[Reply.random.Next(rows.Count)];
                paid[3] = Tables.Int(pick, 4);
                paid[4] = Tables.Int(pick, 7);
                List<string[]> rest = rows.FindAll(r => r != pick);
                for (int i = 0; i < PICK_SLOTS - 1 && rest.Count > 0; ++i) others.Add(new[] { Tables.Int(rest[i % rest.Count], 4), Tables.Int(rest[i % rest.Count], 7) });
            }
            string[] bounty = mine > other ? Tables.Rows("VersusBountyRewardTBL").Find(r => Tables.Int(r, 0) == mode && Tables.Int(r, 1) == (int)WinningType.Win
                && Tables.Int(r, 2) <= streak && streak <= Tables.Int(r, 3)) : null;
            if (bounty != null)
            {
                paid[5] = Tables.Int(bounty, 4);
                paid[6] = Math.Min(Tables.Int(bounty, 6), Tables.Int(bounty, 5) + (streak - Tables.Int(bounty, 2)) * Tables.Int(bounty, 9)) * Tables.Int(bounty, 8);
            }
            MissionHandlers.Pay(a, ShopHandlers.ITEM_GOLD, paid[0] + paid[1] + paid[2]);
            if (paid[3] > 0) MissionHandlers.Pay(a, paid[3], paid[4]);
            if (paid[5] > 0) MissionHandlers.Pay(a, paid[5], paid[6]);
            return paid;
        }

        /// <summary>The match is over and the client left the field: the result, the records of
        /// both sides, the user's updated standing in the mode and what the match paid
        /// (E_MATCH_GAME_RESULT), then on the game server the gold held (E_VERSUS_WEEKLY_REWARD_EX).
        /// A watcher gets the result as the away side has it, with nothing kept or paid.</summary>
        static void SendResult(ClientSession s, Room room, bool watcher = false)
        {
            bool home = s == room.homeSession;
            Account a = home ? s.account : room.account;
            int mine = home ? room.score.homeScore : room.score.awayScore, other = home ? room.score.awayScore : room.score.homeScore;
            bool survival = room.matchType == ModeHandlers.SURVIVAL;
            List<int[]> others = new List<int[]>();
            int[] paid = new int[7];
            List<Card> grown = new List<Card>();
            if (!watcher)
            {
                MatchHandlers.RecordResult(a, room.mode, mine, other);
                Keep(a, room, home, mine, other, grown);
                if (survival) SurvivalHandlers.Finish(a.progress, mine, other);
                paid = Pay(a, room, home, mine, other, others);
                s.Save();
            }
            int[] rec = a.Record(room.mode);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            w.Serialize((byte)0);
            w.Serialize((byte)(watcher ? 1 : 0)); // a player or a watcher
            w.Serialize((byte)(room.mode == FRIENDLY ? 1 : 0)); // the stadium the friends chose
            w.Serialize(room.matchType);
            w.Serialize(room.rule);
            w.Serialize((byte)(mine > other ? 1 : mine < other ? 0 : 2));
            w.Serialize((byte)room.score.homeScore);
            w.Serialize((byte)room.score.awayScore);
            w.Serialize((byte)room.score.inningType);
            w.Serialize((byte)room.score.inning);
            w.Serialize(MatchHandlers.Rank(s, room.mode));
            w.Serialize(MatchHandlers.RankPoint(a, room.mode));
            w.Serialize(Math.Max(0, rec[3]));
            for (int i = 0; i < 5; ++i) w.Serialize(paid[i]); // the result, match and bonus gold, the pick
            w.Serialize(0); // event rates: no event
            w.Serialize(0);
            WriteRuns(w, room);
            WritePlayers(w, room.away);
            WritePlayers(w, room.home);
            w.Serialize((byte)0); // substitutions
            w.Serialize((byte)0);
            WriteRecords(w, room.home, true);
            WriteRecords(w, room.home, false);
            WriteRecords(w, room.away, true);
            WriteRecords(w, room.away, false);
            Side win = room.score.awayScore > room.score.homeScore ? room.away : room.score.awayScore < room.score.homeScore ? room.home : null;
            Side lose = win == null ? null : win == room.away ? room.home : room.away;
            w.Serialize(win != null ? win.pitcher.pid : 0);
            w.Serialize(lose != null ? lose.pitcher.pid : 0);
            w.Serialize(0); // no save: starters pitch the whole simulated match
            w.Serialize((byte)grown.Count); // the cards' exp now (the client shows the gain)
            foreach (Card c in grown)
            {
                w.Serialize(c.uniqueID);
                w.Serialize(c.enchant);
                w.Serialize(c.trainingExp);
                w.Serialize(c.trainingPoint);
            }
            // the plays name their batter by the id of the result's players (his player id)
            List<int[]> plays = room.situations.ConvertAll(e => (int[])e.Clone());
            foreach (int[] e in plays)
            {
                Member m = (e[3] == (int)InningType.Top ? room.away : room.home).members.Find(x => x.uid == e[1]);
                if (m != null) e[1] = m.pid;
            }
            WriteSituationList(w, plays);
            w.Serialize((double)(DateTime.Now - room.start).TotalSeconds);
            w.Serialize((double)(DateTime.Now - room.start).TotalSeconds);
            w.Serialize((byte)room.score.inning);
            w.Serialize((byte)others.Count); // the cards not picked
            foreach (int[] e in others)
            {
                w.Serialize(e[0]);
                w.Serialize(e[1]);
            }
            w.Serialize((byte)0); // scout token
            w.Serialize(0);
            w.Serialize(watcher || RecruitHandlers.DraftNo(a) == 0 ? 0 : RecruitHandlers.DraftTokens(a));
            w.Serialize(paid[5]); // the win streak's reward
            w.Serialize(paid[6]);
            w.Serialize(0); // no bounty: the AI teams keep no streak
            w.Serialize(0);
            w.Serialize(survival ? a.progress.survivalWin : rec[0]);
            w.Serialize(survival ? a.progress.survivalLose : rec[1]);
            w.Serialize(rec[2]);
            s.Send(w);
            // the result only shows what was paid: the game server tells the gold the team now holds
            // (VersusSceneProtocol sets it and redraws the top bar); a friendly match pays nothing
            if (room.mode != FRIENDLY && !watcher) s.server.GameSession(a.userKey)?.Send(PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD_EX, a.point);
        }
    }
}
