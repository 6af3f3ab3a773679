// Stand-in for the game server: the match room of the network matches (versus, survival). The room
// plays the match: each plate appearance is decided from the batter's and the pitcher's stats with
// the game's own MatchSimulator chances, runs and innings are kept by the game's GameScore, and the
// client is led through each step (batter, count, score, inning change, end, result) as its
// MatchProtocol and GProtocol readers take it, answering the statuses the client reports.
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
            public bool ended;
            public Side attack { get { return score.inningType == InningType.Top ? away : home; } }
            public Side defense { get { return score.inningType == InningType.Top ? home : away; } }
        }

        static readonly Dictionary<ClientSession, Room> rooms = new Dictionary<ClientSession, Room>();

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE_AX.N_PLAYER_STATUS, OnPlayerStatus);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_STATUS, OnMatchStatus);
        }

        /// <summary>Innings of a versus inning type (Versus.eInningType): 1, 4 or 9.</summary>
        public static int Innings(byte inningType)
        {
            return inningType == 0 ? 1 : inningType == 1 ? 4 : 9;
        }

        /// <summary>Lineup members of the user's cards.</summary>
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
        /// group, batting index, player id, skill, position); pitchers count from 0 by position.</summary>
        public static List<Member> SurvivalMembers(List<int[]> survival)
        {
            List<Member> list = new List<Member>();
            Dictionary<int, int> pitchers = new Dictionary<int, int>();
            foreach (int[] e in survival)
            {
                Member m = new Member { uid = list.Count + 1, pid = e[2], skill = e[3] };
                if (e[0] == Reply.POS_P)
                {
                    int n;
                    pitchers.TryGetValue(e[4], out n);
                    pitchers[e[4]] = n + 1;
                    m.pitcherPos = (byte)e[4]; m.pitcherIdx = (byte)n;
                }
                else if (e[1] >= 0) { m.batterPos = (byte)e[4]; m.batterIdx = (byte)e[1]; }
                else m.batterPos = (byte)e[4];
                list.Add(m);
            }
            return list;
        }

        /// <summary>Lineup members of an AI table lineup (player id, pitcher position and index,
        /// batter position and index); the room numbers them from 1.</summary>
        public static List<Member> Members(List<int[]> ai)
        {
            List<Member> list = new List<Member>();
            for (int i = 0; i < ai.Count; ++i)
                list.Add(new Member { uid = i + 1, pid = ai[i][0], pitcherPos = (byte)ai[i][1], pitcherIdx = (byte)ai[i][2], batterPos = (byte)ai[i][3], batterIdx = (byte)ai[i][4] });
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
            Room room = new Room { account = s.account, mode = mode, matchType = matchType, rule = rule };
            room.away.userID = s.account.userKey;
            room.home.userID = aiTeamID;
            Fill(room.away, mine, myStarter);
            Fill(room.home, ai, aiStarter);
            room.score.Reset(firstInning, lastInning);
            rooms[s] = room;
            return room;
        }

        static void SendStatus(ClientSession s, MatchStatus status)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            w.Serialize((byte)status);
            s.Send(w);
        }

        /// <summary>The user's side reports its status: the room answers with both sides' statuses
        /// (the AI side waits on the server); once loaded, the match information follows.</summary>
        static void OnPlayerStatus(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room)) return;
            MatchPlayerStatus before = room.userStatus;
            room.userStatus = (MatchPlayerStatus)r.ReadByte();
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_PLAYER_STATUS);
            w.Serialize((byte)0); // a player, not a watcher
            w.Serialize((byte)0);
            w.Serialize(room.home.userID);
            w.Serialize((byte)MatchPlayerStatus.Wait);
            w.Serialize(room.away.userID);
            w.Serialize((byte)room.userStatus);
            w.Serialize((byte)0); // watchers
            s.Send(w);
            if (room.userStatus == MatchPlayerStatus.Loading && before != MatchPlayerStatus.Loading)
                SendMatchInfo(s, room);
        }

        /// <summary>The match as it stands (E_MATCH_INFO), read by the client once it has loaded.</summary>
        static void SendMatchInfo(ClientSession s, Room room)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // the module the client chose (simulation: both sides AI)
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
            w.Serialize((short)0); // no runs yet
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // records
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // substitutions, staff skills
            for (int i = 0; i < 9; ++i) w.Serialize(0); // game recorder
            w.Serialize(0); // pauses: none in a simulated match
            w.Serialize(0);
            s.Send(w);
        }

        /// <summary>The client reports each step done; the room moves the match on.</summary>
        static void OnMatchStatus(ClientSession s, PacketRead r)
        {
            Room room;
            if (!rooms.TryGetValue(s, out room)) return;
            MatchStatus st = (MatchStatus)r.ReadByte();
            switch (st)
            {
                case MatchStatus.Ready: room.status = MatchStatus.Start; SendStatus(s, MatchStatus.Start); break;
                case MatchStatus.Start: room.status = MatchStatus.Intro; SendStatus(s, MatchStatus.Intro); break;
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
            foreach (Member m in room.bases) w.Serialize(m != null ? m.uid : 0);
            w.Serialize((byte)room.score.inning);
            w.Serialize((byte)room.score.inningType);
            s.Send(w);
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
            bool atBat = true;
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
                        atBat = false;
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
                    atBat = false;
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
            if (atBat) b.bat[(int)BatterRecord.Type.Bat]++;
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
            s.Send(w);
            WriteSituations(s, room, room.situations.Count - 1);
            if (room.outs < 3)
            {
                PacketWriter ri = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);
                foreach (Member m in bs) ri.Serialize(m != null ? m.uid : 0);
                ri.Serialize((byte)room.score.inning);
                ri.Serialize((byte)room.score.inningType);
                s.Send(ri);
            }
            if (runs > 0)
            {
                room.status = MatchStatus.Score;
                PacketWriter sc = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);
                sc.Serialize((byte)room.score.awayScore);
                sc.Serialize((byte)room.score.homeScore);
                s.Send(sc);
                return;
            }
            Next(s, room);
        }

        static void WriteSituations(ClientSession s, Room room, int from)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_SITUATION);
            WriteSituationList(w, room.situations.GetRange(from, room.situations.Count - from));
            s.Send(w);
        }

        static void WriteSituationList(PacketWriter w, List<int[]> list)
        {
            w.Serialize((byte)list.Count);
            foreach (int[] e in list)
            {
                w.Serialize(e[0]);
                w.Serialize(e[1]);
                for (int i = 2; i < e.Length; ++i) w.Serialize((byte)e[i]);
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
                SendStatus(s, MatchStatus.End);
                return;
            }
            if (room.outs < 3)
            {
                BatterAdmission(s, room);
                return;
            }
            room.outs = 0;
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
            s.Send(w);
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

        /// <summary>The match is over and the client left the field: the result, the records of
        /// both sides and the user's updated standing in the mode (E_MATCH_GAME_RESULT).</summary>
        static void SendResult(ClientSession s, Room room)
        {
            Account a = room.account;
            int mine = room.score.awayScore, other = room.score.homeScore;
            MatchHandlers.RecordResult(a, room.mode, mine, other);
            bool survival = room.matchType == ModeHandlers.SURVIVAL;
            if (survival) SurvivalHandlers.Finish(a.progress, mine > other);
            int[] rec = a.Record(room.mode);
            s.Save();
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // a player
            w.Serialize(room.stadium);
            w.Serialize(room.matchType);
            w.Serialize(room.rule);
            w.Serialize((byte)(mine > other ? 1 : mine < other ? 0 : 2));
            w.Serialize((byte)other);
            w.Serialize((byte)mine);
            w.Serialize((byte)room.score.inningType);
            w.Serialize((byte)room.score.inning);
            w.Serialize(0); // rank
            w.Serialize(room.mode == "versus0" ? a.progress.actionRankPoint : room.mode == "versus1" ? a.progress.simulRankPoint : 0);
            w.Serialize(Math.Max(0, rec[3]));
            for (int i = 0; i < 7; ++i) w.Serialize(0); // buff rates, pick item, pick rates: none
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
            WritePlayers(w, room.away);
            WritePlayers(w, room.home);
            w.Serialize((byte)0); // substitutions
            w.Serialize((byte)0);
            WriteRecords(w, room.home, true);
            WriteRecords(w, room.home, false);
            WriteRecords(w, room.away, true);
            WriteRecords(w, room.away, false);
            Side win = mine > other ? room.away : mine < other ? room.home : null;
            Side lose = win == null ? null : win == room.away ? room.home : room.away;
            w.Serialize(win != null ? win.pitcher.pid : 0);
            w.Serialize(lose != null ? lose.pitcher.pid : 0);
            w.Serialize(0); // no save: starters pitch the whole simulated match
            w.Serialize((byte)0); // experience: none in this mode
            WriteSituationList(w, room.situations.Count > 255 ? room.situations.GetRange(room.situations.Count - 255, 255) : room.situations);
            w.Serialize((double)(DateTime.Now - room.start).TotalSeconds);
            w.Serialize((double)(DateTime.Now - room.start).TotalSeconds);
            w.Serialize((byte)room.score.inning);
            w.Serialize((byte)0); // reward items
            w.Serialize((byte)0); // scout token
            w.Serialize(0);
            w.Serialize(0);
            for (int i = 0; i < 4; ++i) w.Serialize(0); // streak rewards
            w.Serialize(survival ? a.progress.survivalWin : rec[0]);
            w.Serialize(survival ? a.progress.survivalLose : rec[1]);
            w.Serialize(survival ? 0 : rec[2]);
            s.Send(w);
        }
    }
}
