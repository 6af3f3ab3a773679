// Stand-in for the game server: the friendly match (exercise) between two friends on line. The
// inviter's R_EXERCISE_INVITE_SEND pushes E_EXERCISE_INVITE to the friend's game connection; the
// friend joins (R_EXERCISE_INVITE_JOIN, then E_EXERCISE_INFO to both: the inviter is the home team)
// or refuses (N_EXERCISE_INVITE_DENY, told to the inviter as E_EXERCISE_INVITE_DENY). Once the
// friend is ready the host starts the match: both go to its match room (MatchRoomHandlers).
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class ExerciseHandlers
    {
        class Exercise
        {
            public uint id;
            public int hostKey, guestKey;
            public bool started, ready;
            /// <summary>The settings the host chose (stadium, play type, rule, innings) and each side's
            /// roster (the first, Roster.defRosterNo, until one is picked) and starting pitcher slot.</summary>
            public int stadium;
            public byte versusType, rule, inning, hostRoster = Roster.defRosterNo, guestRoster = Roster.defRosterNo;
            public int hostStarter = -1, guestStarter = -1;
        }

        static readonly List<Exercise> exercises = new List<Exercise>();
        static uint nextID = 1;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, OnInviteSend);
            server.On(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL, OnInviteCancel);
            server.On(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN, OnInviteJoin);
            server.On(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, OnInviteDeny);
            server.On(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT, OnPlayerExit);
            server.On(PROTOCOL_TYPE.N_EXERCISE_PLAYER_INFO, OnPlayerInfo);
            server.On(PROTOCOL_TYPE.N_EXERCISE_MATCH_INFO, OnMatchInfo);
            server.On(PROTOCOL_TYPE.N_EXERCISE_READY, OnReady);
            server.On(PROTOCOL_TYPE.N_EXERCISE_START, OnStart);
        }

        /// <summary>Whether a team is in a friendly match or an invitation; those a side left (went
        /// off line) are dropped first.</summary>
        static bool Busy(Server server, int userKey)
        {
            exercises.RemoveAll(e => server.GameSession(e.hostKey) == null || server.GameSession(e.guestKey) == null);
            return exercises.Exists(e => e.hostKey == userKey || e.guestKey == userKey);
        }

        /// <summary>Invites a friend on line: 1 not a friend (or not on line), 2 either side is
        /// already in a friendly match or invitation.</summary>
        static void OnInviteSend(ClientSession s, PacketRead r)
        {
            int friendKey = r.ReadInt32();
            if (!LoggedIn(s)) { Fail(s, PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND); return; }
            Account a = s.account;
            ClientSession fs = a.friends.Contains(friendKey) ? s.server.GameSession(friendKey) : null;
            byte result = fs == null ? (byte)1 : Busy(s.server, a.userKey) || Busy(s.server, friendKey) ? (byte)2 : (byte)0;
            s.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND, result);
            if (result != 0) return;
            string[] stadium = Tables.Rows("StadiumTBL").Find(x => Tables.Int(x, 5) == 1);
            Exercise e = new Exercise { id = nextID++, hostKey = a.userKey, guestKey = friendKey, stadium = stadium == null ? 0 : Tables.Int(stadium, 0),
                versusType = Versus.Utility.GetVersusType(Versus.Utility.GetDefaultPlayType(Versus.eModeType.Friendly)), rule = (byte)Match.GameRule.Normal, inning = (byte)Versus.eInningType.Inning1 };
            exercises.Add(e);
            PacketWriter invite = fs.Packet(PROTOCOL_TYPE.E_EXERCISE_INVITE);
            invite.Serialize(e.id);
            invite.Serialize(a.teamName);
            invite.Serialize(SeasonHandlers.TeamID(a.teamNo));
            fs.Send(invite);
        }

        static void OnInviteCancel(ClientSession s, PacketRead r)
        {
            int removed = LoggedIn(s) ? exercises.RemoveAll(e => e.hostKey == s.account.userKey && !e.started) : 0;
            s.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL, (byte)(removed > 0 ? 0 : 1));
        }

        static Exercise Invitation(ClientSession s, uint id)
        {
            return LoggedIn(s) ? exercises.Find(e => e.id == id && e.guestKey == s.account.userKey && !e.started) : null;
        }

        /// <summary>Joins the invitation: 3 when it was cancelled or the inviter left; both sides then
        /// get the match settings and both teams.</summary>
        static void OnInviteJoin(ClientSession s, PacketRead r)
        {
            Exercise e = Invitation(s, r.ReadUInt32());
            ClientSession hs = e == null ? null : s.server.GameSession(e.hostKey);
            if (e != null && hs == null) exercises.Remove(e);
            s.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN, (byte)(hs == null ? 3 : 0));
            if (hs == null) return;
            e.started = true;
            hs.Send(Info(e, hs.account, s.account, 1));
            s.Send(Info(e, hs.account, s.account, 0));
        }

        static void OnInviteDeny(ClientSession s, PacketRead r)
        {
            Exercise e = Invitation(s, r.ReadUInt32());
            if (e == null) return;
            exercises.Remove(e);
            ClientSession hs = s.server.GameSession(e.hostKey);
            if (hs == null) return;
            PacketWriter w = hs.Packet(PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY);
            w.Serialize((byte)0);
            hs.Send(w);
        }

        /// <summary>Leaves the friendly match: the other side is told who left (E_EXERCISE_PLAYER_EXIT).</summary>
        static void OnPlayerExit(ClientSession s, PacketRead r)
        {
            Exercise e = LoggedIn(s) ? exercises.Find(x => x.started && (x.hostKey == s.account.userKey || x.guestKey == s.account.userKey)) : null;
            if (e != null) exercises.Remove(e);
            s.Send(PROTOCOL_TYPE.A_EXERCISE_PLAYER_EXIT, (byte)(e == null ? 1 : 0));
            ClientSession other = e == null ? null : s.server.GameSession(e.hostKey == s.account.userKey ? e.guestKey : e.hostKey);
            if (other == null) return;
            PacketWriter exit = other.Packet(PROTOCOL_TYPE.E_EXERCISE_PLAYER_EXIT);
            exit.Serialize(s.account.userKey);
            other.Send(exit);
        }

        /// <summary>E_EXERCISE_INFO: the settings (an open room) and the away then the home team.</summary>
        static PacketWriter Info(Exercise e, Account home, Account away, byte playTeam)
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE.E_EXERCISE_INFO);
            w.Serialize(playTeam);
            w.Serialize((byte)1);
            w.Serialize(e.versusType);
            w.Serialize(e.rule);
            w.Serialize(e.inning);
            w.Serialize(e.stadium);
            WriteTeam(w, away, e.guestRoster, e.guestStarter, true);
            WriteTeam(w, home, e.hostRoster, e.hostStarter, true);
            return w;
        }

        /// <summary>The started friendly match of a team and the other side's connection.</summary>
        static Exercise Playing(ClientSession s, out ClientSession other)
        {
            Exercise e = LoggedIn(s) ? exercises.Find(x => x.started && (x.hostKey == s.account.userKey || x.guestKey == s.account.userKey)) : null;
            other = e == null ? null : s.server.GameSession(e.hostKey == s.account.userKey ? e.guestKey : e.hostKey);
            return other == null ? null : e;
        }

        static void SendBoth(ClientSession s, ClientSession other, Func<ClientSession, PacketWriter> packet)
        {
            s.Send(packet(s));
            other.Send(packet(other));
        }

        /// <summary>A side picks its roster and starting pitcher: both see the two teams again.</summary>
        static void OnPlayerInfo(ClientSession s, PacketRead r)
        {
            byte roster = r.ReadByte(), starter = r.ReadByte();
            ClientSession other;
            Exercise e = Playing(s, out other);
            if (e == null) return;
            bool host = e.hostKey == s.account.userKey;
            if (host) { e.hostRoster = roster; e.hostStarter = starter; } else { e.guestRoster = roster; e.guestStarter = starter; }
            Account h = host ? s.account : other.account, g = host ? other.account : s.account;
            SendBoth(s, other, cs =>
            {
                PacketWriter w = cs.Packet(PROTOCOL_TYPE.E_EXERCISE_PLAYER_INFO);
                WriteTeam(w, g, e.guestRoster, e.guestStarter, false);
                WriteTeam(w, h, e.hostRoster, e.hostStarter, false);
                return w;
            });
        }

        /// <summary>The host changes the stadium, play type, rule or innings: both see it.</summary>
        static void OnMatchInfo(ClientSession s, PacketRead r)
        {
            int stadium = r.ReadInt32();
            byte versusType = r.ReadByte(), rule = r.ReadByte(), inning = r.ReadByte();
            ClientSession other;
            Exercise e = Playing(s, out other);
            if (e == null || e.hostKey != s.account.userKey) return;
            e.stadium = stadium;
            // A stadium change sends the settings as they stand; a mode change sends the innings
            // (1, 4, 9), the rule and 0 action / 1 simulation, kept as the match info carries them.
            if (versusType != e.versusType || rule != e.rule || inning != e.inning)
            {
                e.versusType = Versus.Utility.GetVersusType(versusType == 1 ? Match.PlayType.Simul : Match.PlayType.Play);
                e.rule = rule;
                e.inning = (byte)(inning >= 9 ? Versus.eInningType.Inning9 : inning >= 4 ? Versus.eInningType.Inning4 : Versus.eInningType.Inning1);
            }
            SendBoth(s, other, cs =>
            {
                PacketWriter w = cs.Packet(PROTOCOL_TYPE.E_EXERCISE_MATCH_INFO);
                w.Serialize(e.stadium);
                w.Serialize(e.versusType);
                w.Serialize(e.rule);
                w.Serialize(e.inning);
                return w;
            });
        }

        /// <summary>The away side (the invited friend) says it is ready: both see it.</summary>
        static void OnReady(ClientSession s, PacketRead r)
        {
            byte ready = r.ReadByte();
            ClientSession other;
            Exercise e = Playing(s, out other);
            if (e == null || e.guestKey != s.account.userKey) return;
            e.ready = ready == 1;
            SendBoth(s, other, cs =>
            {
                PacketWriter w = cs.Packet(PROTOCOL_TYPE.E_EXERCISE_READY);
                w.Serialize(ready);
                return w;
            });
        }

        /// <summary>The host starts the match once the friend is ready: the friendly match leaves the
        /// lobby and both sides are told where its match room is (E_VERSUS_MATCHING).</summary>
        static void OnStart(ClientSession s, PacketRead r)
        {
            ClientSession other;
            Exercise e = Playing(s, out other);
            if (e == null || e.hostKey != s.account.userKey || !e.ready) return;
            exercises.Remove(e);
            uint id = MatchRoomHandlers.Arrange(other.account, s.account, e.versusType, e.rule, e.inning, e.stadium, e.guestStarter, e.hostStarter);
            SendBoth(s, other, cs =>
            {
                PacketWriter w = cs.Packet(PROTOCOL_TYPE.E_EXERCISE_START);
                w.Serialize((byte)0);
                return w;
            });
            SendBoth(s, other, cs =>
            {
                PacketWriter w = cs.Packet(PROTOCOL_TYPE.E_VERSUS_MATCHING);
                w.Serialize((byte)0); // matched
                w.Serialize(id);
                w.SerializeA("127.0.0.1");
                w.Serialize((ushort)cs.server.port);
                return w;
            });
        }

        /// <summary>A team of the match: with its name and uniform (E_EXERCISE_INFO) or without
        /// (E_EXERCISE_PLAYER_INFO); its roster and starting pitcher (the card BuildNewCard takes as
        /// id, enchant, break and exp; the team's first starter until one is picked), the pitcher's
        /// equipment and training.</summary>
        static void WriteTeam(PacketWriter w, Account a, byte roster, int starter, bool full)
        {
            using IDisposable view = a.View(roster);
            w.Serialize(a.userKey);
            if (full)
            {
                w.Serialize((byte)0); // division
                w.Serialize(SeasonHandlers.TeamID(a.teamNo));
                w.Serialize(a.nation);
                w.Serialize(a.teamName);
            }
            w.Serialize(roster);
            Card sp = a.cards.Find(c => c.position == POS_SP && (starter < 0 ? c.slot >= 0 : c.slot == starter)) ?? new Card { slot = Math.Max(starter, 0) };
            w.Serialize((byte)sp.slot);
            w.Serialize(sp.playerID);
            w.Serialize(sp.enchant);
            w.Serialize(sp.exp);
            w.Serialize((byte)0); // not rented
            w.Serialize(sp.breakValue);
            w.Serialize("");
            for (int i = 0; i < 6; ++i)
            {
                Equip eq = sp.equips[i] > 0 ? a.equipment.Find(x => x.uniqueID == sp.equips[i]) : null;
                w.Serialize(eq == null ? 0 : eq.itemID);
                w.Serialize((byte)0);
                w.Serialize((byte)0);
            }
            for (byte i = 0; i < 14; ++i)
            {
                byte v;
                w.Serialize(sp.stats.TryGetValue(i, out v) ? v : (byte)0);
            }
            if (!full) return;
            Item uniform = a.FindItem(a.uniforms[roster < a.uniforms.Length ? roster : 0]);
            w.Serialize(uniform == null ? 0 : uniform.itemID);
        }
    }
}
