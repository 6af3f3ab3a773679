// Stand-in for the game server: the mode select lobby and the friend list, computed from the
// accounts the server keeps. Each reply follows the client's reader field by field.
using System;
using System.Collections.Generic;
using Net;

namespace GameServer
{
    public static class ModeHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO, OnGameModeLobbyInfo);
            server.On(PROTOCOL_TYPE.R_FRIEND_LIST, OnFriendList);
            server.On(PROTOCOL_TYPE_AX.R_USER_JOIN, OnVersusUserJoin);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM, OnVersusBuffItem);
            server.On(PROTOCOL_TYPE_AX.N_MATCH_LATENCY, (s, r) => { });
            MatchRoomHandlers.Register(server);
        }

        /// <summary>A versus match the server made: the team (away, the host) against an AI team's
        /// table lineup, as no other team waits on this server.</summary>
        class VersusMatch
        {
            public Account account;
            public byte versusType, rule, inning, roster;
            public int aiTeam;
        }

        /// <summary>The match type of survival matches (Versus.eModeType.Survival, counted from 1).</summary>
        public const byte SURVIVAL = (byte)Versus.eModeType.Survival + 1;

        static readonly Dictionary<uint, VersusMatch> versusMatches = new Dictionary<uint, VersusMatch>();
        static uint nextVersusMatch = 1;

        /// <summary>The team joined the versus queue: it is matched at once with the AI lineup of
        /// another table team, and told where the match room is (this listener).</summary>
        public static void MatchVersus(ClientSession s, byte versusType, byte rule, byte inning, byte roster = Roster.defRosterNo)
        {
            Account a = s.account;
            List<string[]> others = Tables.Rows("SeasonTeamLineupTBL").FindAll(row => Tables.Int(row, 1) != a.teamNo);
            if (others.Count == 0) return;
            VersusMatch m = new VersusMatch { account = a, versusType = versusType, rule = rule, inning = inning, roster = roster };
            m.aiTeam = Tables.Int(others[Reply.random.Next(others.Count)], 0);
            uint id = nextVersusMatch++;
            versusMatches[id] = m;
            a.versusWaiting = false;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_VERSUS_MATCHING);
            w.Serialize((byte)0); // matched
            w.Serialize(id);
            w.SerializeA("127.0.0.1");
            w.Serialize((ushort)s.server.port);
            s.Send(w);
        }

        /// <summary>The team enters the match room: the match and both teams (A_USER_JOIN); another
        /// team watches the match in play of that id.</summary>
        static void OnVersusUserJoin(ClientSession s, PacketRead r)
        {
            uint id = r.ReadUInt32();
            string pid = r.ReadStringA();
            r.ReadStringA(); // version, market
            r.ReadByte();
            r.ReadInt32(); // the team watched (the room's id names it)
            byte teamWatch = r.ReadByte();
            if (MatchRoomHandlers.Join(s, id, pid)) return;
            VersusMatch m;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN);
            if (!versusMatches.TryGetValue(id, out m) || m.account.pid != pid)
            {
                if (MatchRoomHandlers.Watch(s, id, pid, teamWatch)) return;
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            s.account = m.account;
            Account a = m.account;
            using IDisposable view = a.View(m.roster);
            bool survival = m.versusType == SURVIVAL;
            List<int[]> ai = SeasonHandlers.AIPlayers(m.aiTeam);
            byte aiStarter = 0;
            foreach (int[] p in ai) if (p[1] == Reply.POS_SP) { aiStarter = (byte)p[2]; break; }
            byte myStarter = 0;
            Card sp = null; // the roster's first starter (its lowest starter slot)
            foreach (Card c in a.cards) if (c.position == Reply.POS_SP && c.slot >= 0 && (sp == null || c.slot < sp.slot)) sp = c;
            if (sp != null && !survival) myStarter = (byte)sp.slot;
            w.Serialize((byte)0);
            w.Serialize((byte)0); // the host: away
            w.Serialize((byte)Match.MatchStatus.Init);
            w.Serialize(m.versusType);
            w.Serialize(m.versusType); // AI level
            w.Serialize(m.rule);
            w.Serialize((byte)0); // stadium type
            w.Serialize(0);
            w.Serialize((byte)1); // the enemy is AI
            List<MatchRoomHandlers.Member> mine = survival ? MatchRoomHandlers.SurvivalMembers(SurvivalHandlers.Lineup(a.progress)) : MatchRoomHandlers.Members(a);
            List<MatchRoomHandlers.Member> theirs = MatchRoomHandlers.Members(ai);
            string mode = survival ? "survival" : "versus" + (m.versusType - 1);
            WriteJoinTeam(w, a.userKey, a.teamName, SeasonHandlers.TeamID(a.teamNo), a.nation, myStarter, (byte)Match.MatchPlayerStatus.Init, Price(survival ? null : a, mine), s, a, mode);
            string[] row = Tables.Row("SeasonTeamLineupTBL", m.aiTeam);
            WriteJoinTeam(w, m.aiTeam, row[2], m.aiTeam, 0, aiStarter, (byte)Match.MatchPlayerStatus.Init, Price(null, theirs));
            SeasonHandlers.WriteStaffs(w, survival ? null : a, 0);
            SeasonHandlers.WriteStaffs(w, null, 0);
            for (int i = 0; i < 2; ++i) w.Serialize((byte)0); // staff operations
            WriteJoinPlayers(w, survival ? null : a, mine);
            WriteJoinPlayers(w, null, theirs);
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // substitutions, synergies
            for (int i = 0; i < 4; ++i) w.Serialize((byte)0); // season records (batters, pitchers) of each team
            w.Serialize(0); // occupied stadiums
            w.Serialize(0);
            w.Serialize(survival ? a.progress.survivalWin : 0); // survival wins and losses
            w.Serialize(survival ? (int)a.progress.survivalLose : 0);
            w.Serialize(0);
            w.Serialize(0);
            s.Send(w);
            string[] define = Tables.Rows("SurvivalDefineTBL")[0];
            int first = survival ? Tables.Int(define, 0) : 10 - MatchRoomHandlers.Innings(m.inning);
            MatchRoomHandlers.Open(s, mode, m.versusType, m.rule, first, survival ? Tables.Int(define, 1) : 9,
                mine, myStarter, m.aiTeam, theirs, aiStarter);
            // both sides are in (the AI always is): the buffs are chosen next
            PacketWriter status = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            status.Serialize((byte)Match.MatchStatus.Buff);
            s.Send(status);
        }

        /// <summary>A lineup's price: its cards' prices (an AI's players at their market price).</summary>
        internal static long Price(Account a, List<MatchRoomHandlers.Member> members)
        {
            long price = 0;
            foreach (MatchRoomHandlers.Member m in members)
            {
                Card c = a != null ? a.cards.Find(x => x.uniqueID == m.uid) : null;
                price += c != null ? c.price : RecruitHandlers.MarketPrice(m.pid, m.enchant, m.breakValue);
            }
            return price;
        }

        internal static void WriteJoinTeam(PacketWriter w, int userID, string name, int teamID, byte nation, byte starter, byte status, long price, ClientSession s = null, Account a = null, string mode = null)
        {
            ClubData club = a != null ? s.server.store.FindClub(a.clubKey) : null;
            w.Serialize(userID);
            w.Serialize(name);
            w.Serialize(teamID);
            w.Serialize(0); // uniform pack
            w.Serialize(nation);
            w.Serialize(starter);
            w.Serialize(a != null ? MatchHandlers.Rank(s, mode, a) : 0); // ranking, rank point, successive wins
            w.Serialize(a != null ? MatchHandlers.RankPoint(a, mode) : 0);
            w.Serialize(a != null ? a.Record(mode)[3] : 0);
            w.Serialize(club != null ? club.name : string.Empty); // club
            w.Serialize(club != null ? club.Level(a.userKey) : (byte)0);
            w.Serialize(price);
            w.Serialize(status);
        }

        /// <summary>A lineup as the match room sends it: the team's cards (with their stats and
        /// equipment), or an AI table lineup.</summary>
        internal static void WriteJoinPlayers(PacketWriter w, Account a, List<MatchRoomHandlers.Member> members)
        {
            w.Serialize((byte)members.Count);
            int stats = (int)ePlayerStat.e_pStat_Max;
            foreach (MatchRoomHandlers.Member m in members)
            {
                Card c = a != null ? a.cards.Find(x => x.uniqueID == m.uid) : null;
                w.Serialize(m.uid);
                w.Serialize(m.pid);
                w.Serialize(m.enchant);
                w.Serialize(c != null ? c.skillUID : m.skill);
                w.Serialize(c != null ? c.trainingExp : 0);
                w.Serialize((byte)0);
                w.Serialize(m.breakValue);
                w.Serialize(string.Empty);
                w.Serialize(SeasonHandlers.FULL_STAMINA);
                w.Serialize((byte)2);
                w.Serialize(m.pitcherPos);
                w.Serialize(m.pitcherIdx);
                w.Serialize(m.batterPos);
                w.Serialize(m.batterIdx);
                for (int k = 0; k < stats; ++k)
                {
                    byte v = 0;
                    if (c != null) c.stats.TryGetValue((byte)k, out v);
                    w.Serialize(v);
                }
                for (int e = 0; e < 6; ++e)
                {
                    Equip eq = c == null || c.equips[e] == 0 ? null : a.equipment.Find(x => x.uniqueID == c.equips[e]);
                    w.Serialize(eq != null ? eq.itemID : 0);
                    w.Serialize((byte)(eq != null ? eq.enchant : 0));
                    w.Serialize(eq != null ? eq.transcend : (byte)0);
                }
            }
        }

        /// <summary>The buffs are chosen: the match is ready to be played.</summary>
        static void OnVersusBuffItem(ClientSession s, PacketRead r)
        {
            if (MatchRoomHandlers.BuffChosen(s)) return;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            w.Serialize((byte)Match.MatchStatus.Ready);
            s.Send(w);
        }

        /// <summary>Rank of a value among all teams (1 = highest), 0 when the team has none.</summary>
        static int Rank(ClientSession s, Func<Account, int> value)
        {
            int mine = value(s.account);
            if (mine <= 0)
            {
                return 0;
            }
            int rank = 1;
            foreach (Account other in s.server.store.all)
            {
                if (other != s.account && other.teamCreated && value(other) > mine)
                {
                    ++rank;
                }
            }
            return rank;
        }


        static void OnGameModeLobbyInfo(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // the client has season data of its own
            if (s.account == null)
            {
                return;
            }
            ModeProgress p = s.account.progress;
            int week = LobbyInfoHandlers.SecondsToNextMonday();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_GAMEMODE_LOBBY_INFO);
            w.Serialize(p.seasonSeriesType);
            w.Serialize(p.seasonLevel);
            w.Serialize(p.seasonRound);
            w.Serialize(p.seasonWin);
            w.Serialize(p.seasonLose);
            w.Serialize(p.seasonDraw);
            w.Serialize((byte)Rank(s, a => a.progress.seasonWin));
            w.Serialize(week);
            w.Serialize(p.seasonWin * 100); // estimated reward
            // versus
            w.Serialize(week);
            w.Serialize(Rank(s, a => a.progress.actionRankPoint));
            w.Serialize(Rank(s, a => a.progress.simulRankPoint));
            w.Serialize(p.actionRankPoint);
            w.Serialize(p.simulRankPoint);
            w.Serialize((byte)0); // no match in play
            w.Serialize((byte)0);
            w.Serialize((byte)0); // no events
            w.Serialize((byte)0);
            // homerun
            w.Serialize(week);
            w.Serialize(LobbyInfoHandlers.RankOf(s, LobbyInfoHandlers.WeekHomerunPoint));
            w.Serialize(LobbyInfoHandlers.WeekHomerunPoint(s.account));
            w.Serialize((byte)0);
            // turn versus
            w.Serialize(week);
            w.Serialize(p.turnVersusActivePoint);
            w.Serialize(p.turnCount);
            w.Serialize((byte)0);
            // survival
            w.Serialize(SurvivalHandlers.CardState(p));
            w.Serialize(week);
            w.Serialize(p.survivalWin);
            w.Serialize(p.survivalLose);
            s.Send(w);
        }

        public static void WriteFriendHead(PacketWriter w, Account f)
        {
            w.Serialize(f.teamNo);
            w.Serialize(f.userKey);
            w.Serialize((byte)0); // division
            w.Serialize(f.teamName);
            w.Serialize(f.nation);
        }

        /// <summary>Friends, requests sent, requests received and the other teams as recommendations.</summary>
        static void OnFriendList(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            if (a == null)
            {
                return;
            }
            AccountStore store = s.server.store;
            List<Account> friends = new List<Account>(), sent = new List<Account>(), received = new List<Account>(), others = new List<Account>();
            foreach (Account other in store.all)
            {
                if (other == a || !other.teamCreated)
                {
                    continue;
                }
                if (a.friends.Contains(other.userKey)) friends.Add(other);
                else if (a.friendRequestsSent.Contains(other.userKey)) sent.Add(other);
                else if (other.friendRequestsSent.Contains(a.userKey)) received.Add(other);
                else others.Add(other);
            }

            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_LIST);
            w.Serialize(a.friendShipPoint);
            w.Serialize(a.friendRewardUID); // next reward (FriendRewardTBL)
            w.Serialize((byte)friends.Count);
            foreach (Account f in friends)
            {
                w.Serialize(f.userKey); // registration index
                WriteFriendHead(w, f);
                w.Serialize((byte)(a.friendGiftDay.Date == DateTime.Now.Date && a.friendGiftsSent.Contains(f.userKey) ? 0 : 1)); // can send
                w.Serialize((byte)(a.friendGiftsWaiting.Contains(f.userKey) ? 1 : 0)); // gift to receive
                w.Serialize(Reply.Clamp((DateTime.Now - f.lastLogin).TotalHours)); // the client counts hours
                w.Serialize((byte)(s.server.GameSession(f.userKey) != null ? 1 : 0)); // online
                w.Serialize(0);       // club
                w.Serialize(string.Empty);
                w.Serialize(0);
                w.Serialize((byte)0); // relation
                w.Serialize(0);       // expire
                MatchRoomHandlers.WriteVersusPlay(w, f.userKey);
            }
            foreach (List<Account> list in new[] { sent, received, others })
            {
                w.Serialize((byte)Math.Min(list.Count, 255));
                for (int i = 0; i < list.Count && i < 255; ++i)
                {
                    WriteFriendHead(w, list[i]);
                }
            }
            s.Send(w);
        }
    }
}
