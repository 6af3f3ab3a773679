// Stand-in for the game server: clubs between the accounts the server keeps (create, search, join,
// quit, info, members, chat, notices and news feed, donations and levels, the club shop). The club
// server is this same listener: R_CLUB_CONNECT answers 127.0.0.1 and its port, and the club (CX)
// requests come on that second connection.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class ClubHandlers
    {
        /// <summary>The club's member maximum: its level's ClubLevelUpTBL row.</summary>
        static int MaxMembers(ClubData c) => Tables.Int(Tables.Row("ClubLevelUpTBL", c.level), 2);
        const int PAGE = 10;
        const byte MANAGER = (byte)ClubMemberLevel.Manager, ATHLETE = (byte)ClubMemberLevel.Athlete;
        /// <summary>The refusal of a club name outside 2 to 12 characters (the client tells the rule).</summary>
        const byte NAME_LENGTH = 2;
        /// <summary>The club server connection of each member on line (by user key): pushes go there.</summary>
        /// <summary>The club server connections of each user (a user may be on line on more than one device).</summary>
        static readonly Dictionary<int, List<ClientSession>> clubSessions = new Dictionary<int, List<ClientSession>>();
        /// <summary>The game server connection of each team seen at the club screens (by user key):
        /// a join taken by a club's master is told there.</summary>
        static readonly Dictionary<int, ClientSession> gameSessions = new Dictionary<int, ClientSession>();

        static void Seen(ClientSession s)
        {
            if (LoggedIn(s)) lock (gameSessions) gameSessions[s.account.userKey] = s;
        }

        /// <summary>Tells a team on line that it is in a club now (E_CLUB_JOIN_FINISH: 10 joined at
        /// once, 0 taken by the master).</summary>
        static void JoinFinish(int userKey, byte how, int clubKey)
        {
            ClientSession gs;
            lock (gameSessions) gameSessions.TryGetValue(userKey, out gs);
            if (gs == null || !gs.connected) return;
            PacketWriter w = gs.Packet(PROTOCOL_TYPE.E_CLUB_JOIN_FINISH);
            w.Serialize(how);
            w.Serialize(clubKey);
            gs.Send(w);
        }

        /// <summary>The member's level in the club (the master manages, the others play), and whether
        /// ClubAuthorityTBL lets that level do this.</summary>
        public static bool Can(ClientSession s, ClubData c, ClubAuthority what)
        {
            int level = c.Level(s.account.userKey);
            string[] row = Tables.Row("ClubAuthorityTBL", level);
            return row != null && Tables.Int(row, 4 + (int)what) != 0;
        }

        /// <summary>A club name outside 2 to 12 characters (refused with NAME_LENGTH).</summary>
        static bool BadName(string name)
        {
            return name.Length < 2 || name.Length > 12;
        }

        /// <summary>A value of ClubDefineTBL (one row, the values in order).</summary>
        static int Define(ClubDefine what)
        {
            List<string[]> rows = Tables.Rows("ClubDefineTBL");
            return rows.Count == 0 ? 0 : Tables.Int(rows[0], (int)what);
        }

        /// <summary>A value of ClubOccupyDefineTBL (a row a value).</summary>
        internal static int Define(ClubOccupyDefine what)
        {
            string[] row = Tables.Row("ClubOccupyDefineTBL", (int)what);
            return row == null ? 0 : Tables.Int(row, 1);
        }

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_CLUB_CONNECT, OnConnect);
            server.On(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO, OnMyClubInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_CREATE, OnCreate);
            server.On(PROTOCOL_TYPE.R_CLUB_SEARCH, OnSearch);
            server.On(PROTOCOL_TYPE.N_CLUB_JOIN_SEND, OnJoinSend);
            server.On(PROTOCOL_TYPE.R_CLUB_QUIT, OnQuit);
            server.On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, OnJoinRecvInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, OnJoinRecvConfirm);
            server.On(PROTOCOL_TYPE.R_CLUB_MISSION_INFO, OnMissionInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD, (s, r) => OnMissionReward(s, r, false));
            server.On(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD, (s, r) => OnMissionReward(s, r, true));
            server.On(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO, OnJoinSendInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL, OnJoinSendCancel);
            server.On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY, OnJoinRecvDeny);
            server.On(PROTOCOL_TYPE.R_CLUB_BUFF_INFO, OnBuffInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST, OnMemberList);
            server.On(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE, OnDonate);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_INFO, OnOccupyInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL, OnOccupyDetail);
            server.On(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST, OnOccupyRegist);
            server.On(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO, OnAttendanceInfo);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_ATTENDANCE_RECV, OnAttendanceRecv);
            server.On(PROTOCOL_TYPE.R_CLUB_BUFF_SHOP_INFO, OnBuffShopInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_BUFF_SHOP_BUY, OnBuffShopBuy);
            server.On(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE, OnInfoChange);
            server.On(PROTOCOL_TYPE.R_CLUB_MONEY_DONATE_INFO, OnDonateInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_TOP_RANK, OnTopRank);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN, OnUserJoin);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_CHAT, OnChat);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO, OnCommunityInfo);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE, OnRegistNotice);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO, OnNewsfeedInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO, OnMemberInfo);
            server.On(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC, OnMemberSync);
            server.On(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE, OnMemberLevelChange);
            server.On(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, OnMemberExpel);
            server.On(PROTOCOL_TYPE.R_CLUB_INVITE_SEND, OnInviteSend);
            server.On(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO, OnInviteRecvInfo);
            server.On(PROTOCOL_TYPE.R_SHOP_CLUB_LIST, OnShopClubList);
        }

        public static ClubData ClubOf(ClientSession s)
        {
            return s.account == null ? null : s.server.store.FindClub(s.account.clubKey);
        }

        static void OnConnect(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_CONNECT);
            if (!LoggedIn(s))
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            w.Serialize((byte)0);
            w.SerializeA("127.0.0.1");
            w.Serialize((ushort)s.server.port);
            s.Send(w);
        }

        static int Rank(ClientSession s, ClubData c)
        {
            int rank = 1;
            foreach (ClubData o in s.server.store.clubs)
            {
                if (o.exp > c.exp) ++rank;
            }
            return rank;
        }

        static void WriteDetail(ClientSession s, PacketWriter w, ClubData c)
        {
            w.Serialize(c.clubKey);
            w.Serialize(c.name);
            w.Serialize(c.emblemKey);
            w.Serialize(c.heldStadium); // the stadium it holds and its weeks held
            w.Serialize((byte)c.heldWeeks);
            w.Serialize(c.nation);
            w.Serialize(c.level);
            w.Serialize((byte)c.members.Count);
            w.Serialize((byte)MaxMembers(c));
            w.Serialize(c.overall);
            w.Serialize(c.exp);
            w.Serialize(0L); // action point
            w.Serialize(c.introduce);
            w.Serialize(Clamp((DateTime.Now - c.created).TotalSeconds)); // seconds since made (Club.Utility.GetLocalTime)
            w.Serialize(c.joinType);
            w.Serialize(c.accessType);
            w.Serialize(Rank(s, c));
        }

        /// <summary>The E_LOAD_CLUBINFO push of a login, for a team in a club.</summary>
        public static PacketWriter LoadClubInfo(ClientSession s)
        {
            ClubData c = ClubOf(s);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
            if (c != null)
            {
                w.Serialize(c.clubPoint);
                w.Serialize(c.name);
                w.Serialize(c.emblemKey);
                w.Serialize(0);
                w.Serialize((byte)0);
                w.Serialize(c.level);
                w.Serialize((byte)c.members.Count);
                w.Serialize((byte)MaxMembers(c));
            }
            for (int i = 0; i < 5; ++i)
            {
                w.Serialize(0); // buffs
                w.Serialize(0);
            }
            w.Serialize(c == null ? (byte)0 : c.Level(s.account.userKey)); // authority
            w.Serialize(0L);
            w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0); // notices
            return w;
        }

        static void OnMyClubInfo(ClientSession s, PacketRead r)
        {
            OccupyHandlers.Settle(s.server);   // a war whose week is over ends first
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO);
                return;
            }
            s.Send(OccupyHandlers.MyClubOccupy(s, c));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO);
            w.Serialize((byte)0);
            WriteDetail(s, w, c);
            w.Serialize(c.clubPoint);
            c.NewDay();
            w.Serialize((byte)(c.attended.Contains(s.account.userKey) ? 1 : 0)); // attendance
            w.Serialize((byte)c.joinRequests.Count);
            for (int i = 0; i < 5; ++i)
            {
                w.Serialize(0);
                w.Serialize(0);
            }
            w.Serialize((byte)0); // emblems
            s.Send(w);
            OccupyHandlers.Tell(s, c);
        }

        static void OnCreate(ClientSession s, PacketRead r)
        {
            byte overall = r.ReadByte();
            string name = r.ReadString().Trim();
            string introduce = r.ReadString();
            int emblem = r.ReadInt32();
            byte joinType = r.ReadByte();
            byte accessType = r.ReadByte();
            byte nation = r.ReadByte();
            Account a = s.account;
            List<ClubData> clubs = s.server.store.clubs;
            if (!LoggedIn(s) || a.clubKey != 0 || BadName(name) || clubs.Exists(c => string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase)))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_CREATE, LoggedIn(s) && BadName(name) ? NAME_LENGTH : (byte)1);
                return;
            }
            // The found cost of ClubDefineTBL, its cash and its gold both.
            long cash = Define(ClubDefine.Found_Cash), gold = Define(ClubDefine.Found_Gold);
            if (a.cash < cash || a.point < gold)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_CREATE, (byte)Result.Code.NOT_ENOUGH_MONEY);
                return;
            }
            a.cash -= cash;
            a.point -= gold;
            ClubData club = new ClubData { clubKey = clubs.Count == 0 ? 1 : clubs[clubs.Count - 1].clubKey + 1, name = name, introduce = introduce, emblemKey = emblem, joinType = joinType, accessType = accessType, nation = nation, overall = overall, created = DateTime.Now };
            club.AddMember(a.userKey, overall);
            clubs.Add(club);
            a.clubKey = club.clubKey;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_CREATE);
            w.Serialize((byte)0);
            w.Serialize(club.clubKey);
            SendWithMoney(s, a, w);
        }

        static void OnSearch(ClientSession s, PacketRead r)
        {
            Seen(s);
            string name = r.ReadString();
            r.ReadByte(); // level
            byte filter = r.ReadByte();
            r.ReadByte(); // search type
            int page = r.ReadByte();
            List<ClubData> found = s.server.store.clubs.FindAll(c => (string.IsNullOrEmpty(name) || c.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (filter == 0 || c.joinType == filter - 1));
            int first = Math.Max(0, page - 1) * PAGE;
            int n = Math.Max(0, Math.Min(PAGE, found.Count - first));
            List<ClubData> sent = s.account == null ? new List<ClubData>() : s.server.store.clubs.FindAll(c => c.joinRequests.Contains(s.account.userKey));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_SEARCH);
            w.Serialize((byte)0);
            w.Serialize((byte)(s.account == null ? 0 : s.server.store.clubs.FindAll(c => c.invites.Contains(s.account.userKey)).Count)); // invitations
            w.Serialize((byte)n);
            for (int i = first; i < first + n; ++i)
            {
                WriteDetail(s, w, found[i]);
                for (int j = 0; j < 5; ++j) w.Serialize(0);
            }
            w.Serialize((byte)sent.Count);
            foreach (ClubData c in sent) w.Serialize(c.clubKey);
            s.Send(w);
        }

        /// <summary>Asks to join: a club of join type Auto takes the team at once, a Signup club keeps
        /// the request for its master, a Reject club takes none.</summary>
        static void OnJoinSend(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            byte overall = r.ReadByte();
            string introduce = r.ReadString();
            Account a = s.account;
            ClubData c = s.server.store.FindClub(clubKey);
            Seen(s);
            if (!LoggedIn(s) || c == null || a.clubKey != 0 || c.members.Count >= MaxMembers(c) || c.joinRequests.Contains(a.userKey) || c.joinType == (byte)Club.JoinType.Reject)
            {
                return;
            }
            if (c.joinType == (byte)Club.JoinType.Auto || c.invites.Remove(a.userKey))
            {
                c.AddMember(a.userKey, overall);
                a.clubKey = c.clubKey;
                JoinFinish(a.userKey, 10, c.clubKey);
                NewMemberJoin(c, a);
            }
            else
            {
                c.joinRequests.Add(a.userKey);
                c.joinIntroduce[a.userKey] = introduce ?? string.Empty;
                c.joinOverall[a.userKey] = overall;
            }
            s.Save();
        }

        static void OnQuit(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_QUIT);
                return;
            }
            c.members.Remove(s.account.userKey);
            s.account.clubKey = 0;
            if (c.members.Count == 0)
            {
                s.server.store.clubs.Remove(c);
            }
            else News(c, Club.NewsFeeds.FeedType.Leave, s.account.teamName);
            s.Answer(PROTOCOL_TYPE.A_CLUB_QUIT, (byte)0, c.clubKey);
        }

        /// <summary>The member's level may take or turn down join requests (ClubAuthorityTBL isJoinConfirm).</summary>
        static bool ConfirmsJoins(ClientSession s, ClubData c)
        {
            return c != null && Can(s, c, ClubAuthority.isJoinConfirm);
        }

        /// <summary>The teams asking to join, for a member who takes them.</summary>
        static void OnJoinRecvInfo(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // authority
            byte page = r.ReadByte();
            ClubData c = ClubOf(s);
            if (!ConfirmsJoins(s, c))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO);
                return;
            }
            int first = Math.Max(0, page - 1) * PAGE;
            int n = Math.Max(0, Math.Min(PAGE, c.joinRequests.Count - first));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO);
            w.Serialize((byte)0);
            w.Serialize(page);
            w.Serialize((byte)n);
            for (int i = first; i < first + n; ++i)
            {
                int key = c.joinRequests[i];
                Account u = s.server.store.FindByUserKey(key);
                string intro;
                byte overall;
                c.joinIntroduce.TryGetValue(key, out intro);
                c.joinOverall.TryGetValue(key, out overall);
                w.Serialize(key);
                w.Serialize((byte)0);
                w.Serialize(u != null ? u.teamName : string.Empty);
                w.Serialize(u != null ? u.teamNo : (byte)0);
                w.Serialize(u != null ? u.nation : (byte)0);
                w.Serialize(intro ?? string.Empty);
                w.Serialize(overall);
            }
            w.Serialize((byte)c.joinRequests.Count);
            s.Send(w);
        }

        /// <summary>The clubs the team asked to join.</summary>
        static void OnJoinSendInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO);
                return;
            }
            List<ClubData> asked = s.server.store.clubs.FindAll(c => c.joinRequests.Contains(s.account.userKey));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)asked.Count);
            w.Serialize((byte)0); // invitations
            w.Serialize((byte)asked.Count);
            foreach (ClubData c in asked)
            {
                WriteDetail(s, w, c);
                for (int j = 0; j < 5; ++j) w.Serialize(c.buffs[2 * j]);
            }
            s.Send(w);
        }

        static void OnJoinSendCancel(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            ClubData c = s.server.store.FindClub(clubKey);
            bool ok = LoggedIn(s) && c != null && c.joinRequests.Remove(s.account.userKey);
            s.Send(PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL, (byte)(ok ? 0 : 1), clubKey);
            if (ok) s.Save();
        }

        static void OnJoinRecvDeny(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // authority
            int n = r.ReadByte();
            List<int> keys = new List<int>();
            for (int i = 0; i < n; ++i) keys.Add(r.ReadInt32());
            ClubData c = ClubOf(s);
            if (!ConfirmsJoins(s, c))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY);
                return;
            }
            List<int> denied = keys.FindAll(k => c.joinRequests.Remove(k));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY);
            w.Serialize((byte)0);
            w.Serialize((byte)denied.Count);
            foreach (int k in denied) w.Serialize(k);
            s.Answer(w);
        }

        /// <summary>A member who takes join requests takes a team that asked; 2 when it joined another club meanwhile.</summary>
        static void OnJoinRecvConfirm(ClientSession s, PacketRead r)
        {
            int key = r.ReadInt32();
            r.ReadByte();
            ClubData c = ClubOf(s);
            Account u = s.server.store.FindByUserKey(key);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM);
            if (!ConfirmsJoins(s, c) || !c.joinRequests.Contains(key) || u == null || c.members.Count >= MaxMembers(c))
            {
                w.Serialize((byte)1);
                w.Serialize(key);
                s.Send(w);
                return;
            }
            c.joinRequests.Remove(key);
            if (u.clubKey != 0)
            {
                w.Serialize((byte)2);
                w.Serialize(key);
                s.Answer(w);
                return;
            }
            byte joinOverall;
            c.joinOverall.TryGetValue(key, out joinOverall);
            c.AddMember(key, joinOverall);
            u.clubKey = c.clubKey;
            JoinFinish(key, 0, c.clubKey);
            NewMemberJoin(c, u);
            w.Serialize((byte)0);
            w.Serialize(key);
            w.Serialize(u.teamName);
            w.Serialize(u.teamNo);
            w.Serialize(u.nation);
            w.Serialize(ATHLETE);
            s.Answer(w);
        }

        /// <summary>Club mission types of MissionClubDaily/WeeklyTBL: 1 members checked in today, 2 members
        /// who donated today, 3 games the members played this week.</summary>
        static int MissionProgress(ClientSession s, ClubData c, int type)
        {
            c.NewDay();
            switch (type)
            {
                case 1: return c.attended.Count;
                case 2:
                    List<int> donors = new List<int>(c.donatedGold.Keys);
                    foreach (int key in c.donatedCash.Keys) if (!donors.Contains(key)) donors.Add(key);
                    return donors.Count;
                case 3:
                    int games = 0;
                    foreach (int key in c.members)
                    {
                        Account m = s.server.store.FindByUserKey(key);
                        if (m == null) continue;
                        m.ClubMissionNewDay();
                        games += m.clubWeekGames;
                    }
                    return games;
                default: return 0;
            }
        }

        /// <summary>The missions of a table: the daily rows, or the weekly rows of the club's level and
        /// below; the columns of a weekly row are a daily row's after its level.</summary>
        static List<string[]> MissionRows(ClubData c, bool weekly, out int col)
        {
            col = weekly ? 1 : 0;
            return weekly ? Tables.Rows("MissionClubWeeklyTBL").FindAll(x => Tables.Int(x, 0) <= c.level) : Tables.Rows("MissionClubDailyTBL");
        }

        /// <summary>The club's daily then weekly missions: each one's progress from what the members did, and
        /// whether the team took its reward.</summary>
        static void OnMissionInfo(ClientSession s, PacketRead r)
        {
            r.ReadInt32(); // club key
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MISSION_INFO);
                return;
            }
            s.account.ClubMissionNewDay();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MISSION_INFO);
            w.Serialize((byte)0);
            foreach (bool weekly in new[] { false, true })
            {
                int col;
                List<string[]> rows = MissionRows(c, weekly, out col);
                List<int> taken = weekly ? s.account.clubWeeklyTaken : s.account.clubDailyTaken;
                w.Serialize((byte)rows.Count);
                foreach (string[] row in rows)
                {
                    w.Serialize(Tables.Int(row, col + 1));
                    w.Serialize(MissionProgress(s, c, Tables.Int(row, col + 4)));
                    w.Serialize((byte)(taken.Contains(Tables.Int(row, col + 1)) ? 1 : 0));
                }
            }
            s.Send(w);
        }

        /// <summary>Takes the rewards of the reached club missions asked for, once a day (weekly: a week)
        /// each: the exp goes to the club, club gold (item 4) to its points, other items to the team;
        /// 2 when none of them is reached and not yet taken.</summary>
        static void OnMissionReward(ClientSession s, PacketRead r, bool weekly)
        {
            PROTOCOL_TYPE answer = weekly ? PROTOCOL_TYPE.A_CLUB_WEEKLY_MISSION_REWARD : PROTOCOL_TYPE.A_CLUB_MISSION_REWARD;
            int clubKey = r.ReadInt32();
            int n = r.ReadByte();
            List<int> uIDs = new List<int>();
            for (int i = 0; i < n; ++i) uIDs.Add(r.ReadInt32());
            ClubData c = ClubOf(s);
            if (c == null || c.clubKey != clubKey)
            {
                Fail(s, answer);
                return;
            }
            Account a = s.account;
            a.ClubMissionNewDay();
            List<int> taken = weekly ? a.clubWeeklyTaken : a.clubDailyTaken;
            int col;
            List<string[]> done = MissionRows(c, weekly, out col).FindAll(x => uIDs.Contains(Tables.Int(x, col + 1)) && !taken.Contains(Tables.Int(x, col + 1))
                && MissionProgress(s, c, Tables.Int(x, col + 4)) >= Tables.Int(x, col + 5));
            if (done.Count == 0)
            {
                Fail(s, answer, 2);
                return;
            }
            int exp = 0, clubPoint = 0;
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize((byte)done.Count);
            foreach (string[] row in done)
            {
                int item = Tables.Int(row, col + 8), count = Tables.Int(row, col + 9);
                taken.Add(Tables.Int(row, col + 1));
                exp += Tables.Int(row, col + 7);
                if (item == ITEM_CLUB_GOLD) clubPoint += count;
                else MissionHandlers.Pay(a, item, count);
                w.Serialize(Tables.Int(row, col + 1));
                w.Serialize(item);
                w.Serialize(count);
                w.Serialize(Tables.Int(row, col + 6));
                w.Serialize(Tables.Int(row, col + 7));
            }
            c.exp += exp;
            c.clubPoint += clubPoint;
            bool up = LevelUp(c);
            long had;
            c.memberExp.TryGetValue(a.userKey, out had);
            c.memberExp[a.userKey] = had + exp;
            w.Serialize(exp);
            w.Serialize(clubPoint);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            s.Answer(w);
            Changed(c, up);
        }

        static void OnBuffInfo(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_BUFF_INFO); // no club
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_BUFF_INFO);
            w.Serialize((byte)0);
            for (int i = 0; i < 5; ++i) { int left = SmallHandlers.BuffRemain(c, i); w.Serialize(c.buffs[2 * i]); w.Serialize(left); }
            s.Send(w);
        }

        /// <summary>The club connection names its account by the sign-in id.</summary>
        static void OnUserJoin(ClientSession s, PacketRead r)
        {
            string pid = r.ReadStringA();
            r.ReadStringA();
            r.ReadByte();
            int clubKey = r.ReadInt32();
            Account a = s.server.store.FindByPid(pid);
            bool ok = a != null && a.teamCreated && a.clubKey == clubKey && clubKey != 0;
            if (ok)
            {
                s.account = a;
                Register(a.userKey, s);
            }
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_USERJOIN);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
        }

        /// <summary>The club board: the notices by slot, the chat kept as "team: text" lines (oldest first)
        /// with the time each was said, and the news feed's newest page.</summary>
        static void OnCommunityInfo(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            ClubData c = ClubOf(s);
            bool ok = c != null && c.clubKey == clubKey;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO);
            w.Serialize((byte)(ok ? 0 : 1));
            if (ok)
            {
                List<int> slots = new List<int>();
                for (int i = 0; i < c.notices.Length; ++i) if (!string.IsNullOrEmpty(c.notices[i])) slots.Add(i);
                w.Serialize((byte)slots.Count);
                foreach (int i in slots)
                {
                    w.Serialize(i);
                    w.Serialize(c.noticeWriters[i] ?? string.Empty);
                    w.Serialize(c.notices[i]);
                    w.Serialize(i); // a notice's place is its slot
                }
                w.Serialize((byte)c.chat.Count);
                for (int i = 0; i < c.chat.Count; ++i)
                {
                    int cut = c.chat[i].IndexOf(": ", StringComparison.Ordinal);
                    int idx = c.chatSeq - c.chat.Count + 1 + i;
                    w.Serialize(idx);
                    w.Serialize(cut < 0 ? string.Empty : c.chat[i].Substring(0, cut));
                    w.Serialize(cut < 0 ? c.chat[i] : c.chat[i].Substring(cut + 2));
                    w.Serialize(i < c.chatSaid.Count ? (int)new DateTimeOffset(c.chatSaid[i]).ToUnixTimeSeconds() : 0);   // when it was said
                }
                List<ClubData.Feed> feeds = FeedPage(c, 0);
                w.Serialize((byte)feeds.Count);
                foreach (ClubData.Feed f in feeds) WriteFeed(w, c, f);
            }
            s.Send(w);
        }

        const int FEED_PAGE = 10, FEED_KEPT = 100;

        /// <summary>A page of the news feed: page 0 the newest events, each page oldest first.</summary>
        static List<ClubData.Feed> FeedPage(ClubData c, int page)
        {
            int end = c.feed.Count - page * FEED_PAGE, first = Math.Max(0, end - FEED_PAGE);
            return end <= 0 ? new List<ClubData.Feed>() : c.feed.GetRange(first, end - first);
        }

        static void WriteFeed(PacketWriter w, ClubData c, ClubData.Feed f)
        {
            w.Serialize(f.seq);
            w.Serialize(f.type);
            w.Serialize(f.name ?? string.Empty);
            w.Serialize(f.stadiumID);
            w.Serialize(f.fieldIdx);
            w.Serialize(c.clubKey);
        }

        /// <summary>An event of the club goes to its news feed (the newest FEED_KEPT are kept), and its
        /// members on line are told (E_CLUB_NEWSFEED).</summary>
        static void News(ClubData c, Club.NewsFeeds.FeedType type, string name)
        {
            ClubData.Feed f = new ClubData.Feed { seq = ++c.feedSeq, type = (byte)type, name = name ?? string.Empty };
            c.feed.Add(f);
            if (c.feed.Count > FEED_KEPT) c.feed.RemoveAt(0);
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED, push => WriteFeed(push, c, f));
        }

        /// <summary>A page of the news feed; 1 when it is the last page (no older events), 2 when the team
        /// is not a member of the club.</summary>
        static void OnNewsfeedInfo(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            int page = r.ReadByte();
            ClubData c = ClubOf(s);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO);
            if (c == null || c.clubKey != clubKey)
            {
                w.Serialize((byte)2);
                s.Send(w);
                return;
            }
            List<ClubData.Feed> feeds = FeedPage(c, page);
            w.Serialize((byte)(c.feed.Count <= (page + 1) * FEED_PAGE ? 1 : 0));
            w.Serialize((byte)page);
            w.Serialize((byte)feeds.Count);
            foreach (ClubData.Feed f in feeds) WriteFeed(w, c, f);
            s.Send(w);
        }

        /// <summary>A notice written in a slot (0 the main one, 1 to 4) by a level allowed to
        /// (ClubAuthorityTBL), 1 to 60 characters; the members on line are told (E_CLUB_NOTICE).</summary>
        static void OnRegistNotice(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            r.ReadByte(); // the member's level as the client has it: the server's own decides
            int slot = r.ReadByte();
            string text = (r.ReadString() ?? string.Empty).Trim();
            ClubData c = ClubOf(s);
            bool ok = c != null && c.clubKey == clubKey && Can(s, c, ClubAuthority.isNotice) && slot < c.notices.Length && text.Length >= 1 && text.Length <= 60;
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
            if (!ok) return;
            c.notices[slot] = text;
            c.noticeWriters[slot] = s.account.teamName;
            s.Save();
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_NOTICE, push =>
            {
                push.Serialize((byte)slot);
                push.Serialize(s.account.teamName);
                push.Serialize(text);
            });
        }

        static void OnChat(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            r.ReadByte();
            string text = r.ReadString();
            ClubData c = ClubOf(s);
            bool ok = c != null && c.clubKey == clubKey && !string.IsNullOrWhiteSpace(text);
            if (ok)
            {
                Register(s.account.userKey, s);   // the club connection the member talks on now
                c.chat.Add(s.account.teamName + ": " + text);
                c.chatSaid.Add(DateTime.Now);
                ++c.chatSeq;
                if (c.chat.Count > 50) { c.chat.RemoveAt(0); c.chatSaid.RemoveAt(0); }
                s.Save();
            }
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_CHAT);
            w.Serialize((byte)(ok ? 0 : 1));
            s.Send(w);
            if (ok)
            {
                Tell(c, PROTOCOL_TYPE_CX.E_CLUB_CHAT, push =>
                {
                    push.Serialize(s.account.userKey);
                    push.Serialize(c.chatSeq);
                    push.Serialize(s.account.teamName);
                    push.Serialize(text);
                });
            }
        }

        /// <summary>Sends each member of the club on line a push of that kind, written by write.</summary>
        internal static void Tell(ClubData c, PROTOCOL_TYPE_CX id, Action<PacketWriter> write)
        {
            foreach (ClientSession cs in Online(c))
            {
                PacketWriter push = new PacketWriter((ushort)id);
                write(push);
                cs.Send(push);
            }
        }

        /// <summary>A user's club server connection, beside the other devices' still on line.</summary>
        static void Register(int userKey, ClientSession s)
        {
            lock (clubSessions)
            {
                if (!clubSessions.TryGetValue(userKey, out List<ClientSession> list)) clubSessions[userKey] = list = new List<ClientSession>();
                list.RemoveAll(cs => !cs.connected || cs == s);
                list.Add(s);
            }
        }

        /// <summary>The club server connections of the club's members on line (each device of each).</summary>
        public static List<ClientSession> Online(ClubData c)
        {
            List<ClientSession> online = new List<ClientSession>();
            lock (clubSessions)
            {
                foreach (int key in c.members)
                {
                    if (clubSessions.TryGetValue(key, out List<ClientSession> list)) online.AddRange(list.FindAll(cs => cs.connected));
                }
            }
            return online;
        }

        /// <summary>A club's members in rank order, as the client ranks them in the order sent (the most
        /// club exp first, the earlier join on a tie: Club.Utility.RankMemberByAccExp): the asker sees
        /// which are friends, which are on line at the club server and which play a match (its kind).</summary>
        static void OnMemberList(ClientSession s, PacketRead r)
        {
            ClubData c = LoggedIn(s) ? s.server.store.FindClub(r.ReadInt32()) : null;
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_LIST);
                return;
            }
            List<Account> members = c.members.ConvertAll(k => s.server.store.FindByUserKey(k)).FindAll(m => m != null)
                .OrderByDescending(m => c.memberExp.GetValueOrDefault(m.userKey)).ThenBy(m => c.memberJoined.GetValueOrDefault(m.userKey, c.created)).ToList();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MEMBER_LIST);
            w.Serialize((byte)0);
            w.Serialize(c.clubKey);
            w.Serialize(c.name);
            w.Serialize(c.nation);
            w.Serialize((byte)members.Count);
            foreach (Account m in members)
            {
                long exp, donated;
                byte overall;
                DateTime joined;
                c.memberExp.TryGetValue(m.userKey, out exp);
                c.memberDonate.TryGetValue(m.userKey, out donated);
                c.memberOverall.TryGetValue(m.userKey, out overall);
                if (!c.memberJoined.TryGetValue(m.userKey, out joined)) joined = c.created;
                bool online = Online(c).Exists(cs => cs.account == m);
                w.Serialize(m.userKey);
                w.Serialize(m.teamName);
                w.Serialize(m.teamNo);
                w.Serialize(m.nation);
                w.Serialize((byte)0); // division
                w.Serialize(c.Level(m.userKey));
                w.Serialize(overall);
                w.Serialize(exp);
                w.Serialize(exp); // this week
                w.Serialize(0L);  // last week
                w.Serialize(donated);
                w.Serialize(Clamp((DateTime.Now - joined).TotalSeconds));
                w.Serialize(Clamp((DateTime.Now - m.lastLogin).TotalSeconds));
                w.Serialize((byte)(online ? 1 : 0));
                w.Serialize((byte)(s.account.friends.Contains(m.userKey) ? 1 : 0));
                MatchRoomHandlers.WriteVersusPlay(w, m.userKey);
            }
            s.Send(w);
        }

        /// <summary>A donation of gold or diamonds as a row of ClubDonateTBL offers it (uID 1 gold,
        /// 2 diamonds): the team pays the row's unit, the club gains the row's points (reward 1) and
        /// exp (reward 2), and its members on line are told the club's points.</summary>
        static void OnDonate(ClientSession s, PacketRead r)
        {
            int gold = r.ReadInt32(), cash = r.ReadInt32();
            r.ReadInt32(); // points and exp as the client's table says: the server's own row decides
            r.ReadInt32();
            ClubData c = ClubOf(s);
            Account a = s.account;
            string[] row = c == null || (gold > 0) == (cash > 0) ? null
                : Tables.Rows("ClubDonateTBL").Find(x => Tables.Int(x, 0) == (gold > 0 ? 1 : 2) && Tables.Int(x, 1) == Math.Max(gold, cash));
            long given = 0;
            if (c != null)
            {
                c.NewDay();
                (gold > 0 ? c.donatedGold : c.donatedCash).TryGetValue(a.userKey, out given);
            }
            if (row == null || (gold > 0 ? a.point < gold : a.cash < cash)
                || given + gold + cash > Define(gold > 0 ? ClubDefine.Donate_GoldMax : ClubDefine.Donate_CashMax))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MONEY_DONATE);
                return;
            }
            Dictionary<int, int> before = MissionsNow(s, c);
            a.point -= gold;
            a.cash -= cash;
            long points = Tables.Int(row, 4), exp = Tables.Int(row, 6);
            c.clubPoint += points;
            c.exp += exp;
            bool up = LevelUp(c);
            long had;
            c.memberExp.TryGetValue(a.userKey, out had);
            c.memberExp[a.userKey] = had + points + exp;
            c.memberDonate.TryGetValue(a.userKey, out had);
            c.memberDonate[a.userKey] = had + gold + cash;
            (gold > 0 ? c.donatedGold : c.donatedCash)[a.userKey] = given + gold + cash;
            s.Answer(PROTOCOL_TYPE.A_CLUB_MONEY_DONATE, (byte)0, a.point, a.cash, c.clubPoint, c.exp);
            Changed(c, up);
            News(c, Club.NewsFeeds.FeedType.Donate, a.teamName);
            MissionsReached(s, c, before);
        }

        /// <summary>The occupy war: the stadiums of ClubOccupyInfoTBL, none held yet, each with the clubs
        /// signed up for it; the war of a sign-up runs from the Monday after it for a week (OccupyHandlers).
        /// Each stadium's times are the seconds to the end of the phase running (sign-up, then war) and to
        /// the war's end.</summary>
        static void OnOccupyInfo(ClientSession s, PacketRead r)
        {
            if (ClubOf(s) == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_INFO);
                return;
            }
            DateTime now = DateTime.Now;
            ClubData club = ClubOf(s);
            DateTime start = OccupyHandlers.WarStart(club.occupyStadium != 0 ? club.occupySince : now), end = start.AddDays(7);
            if (OccupyHandlers.State(club) == Club.OccupyState.Ing) start = end; // the phase running ends with the war
            List<string[]> rows = Tables.Rows("ClubOccupyInfoTBL");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)OccupyHandlers.State(club));
            w.Serialize(club.occupyStadium);
            w.Serialize((byte)rows.Count);
            foreach (string[] row in rows)
            {
                ClubData holder = s.server.store.clubs.Find(o => o.heldStadium == Tables.Int(row, 1));
                w.Serialize(Tables.Int(row, 1));
                w.Serialize(holder != null ? holder.clubKey : 0);   // the club holding it, its name and emblem
                w.Serialize(holder != null ? holder.name : string.Empty);
                w.Serialize(holder != null ? holder.emblemKey : 0);
                w.Serialize(OccupyHandlers.Week(club));   // the war's week ("Date: N")
                w.Serialize(Clamp((start - now).TotalSeconds));
                w.Serialize(Clamp((end - now).TotalSeconds));
                w.Serialize(Joined(s, Tables.Int(row, 1)));
            }
            s.Send(w);
        }

        static int Joined(ClientSession s, int stadiumID)
        {
            return s.server.store.clubs.FindAll(o => o.occupyStadium == stadiumID).Count;
        }

        /// <summary>One stadium of the occupy war: the clubs signed up for it, the war's week and the club
        /// holding it (none: the stadium's table team holds it).</summary>
        static void OnOccupyDetail(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            if (ClubOf(s) == null || !Tables.Rows("ClubOccupyInfoTBL").Exists(x => Tables.Int(x, 1) == stadiumID))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL);
            w.Serialize((byte)0);
            w.Serialize(stadiumID);
            w.Serialize(Joined(s, stadiumID));
            ClubData holder = s.server.store.clubs.Find(o => o.heldStadium == stadiumID);
            w.Serialize(OccupyHandlers.Week(ClubOf(s))); // the war's week ("Date: N")
            w.Serialize(holder != null ? holder.clubKey : 0); // holding club, its name and emblem
            w.Serialize(holder != null ? holder.name : string.Empty);
            w.Serialize(holder != null ? holder.emblemKey : 0);
            s.Send(w);
        }

        /// <summary>Signs the club up for a stadium of this week's war: a level allowed to
        /// (ClubAuthorityTBL) of a club of Apply_Level, paying Apply_CP club points
        /// (ClubOccupyDefineTBL); 2 when the club lacks the points.</summary>
        static void OnOccupyRegist(ClientSession s, PacketRead r)
        {
            int stadiumID = r.ReadInt32();
            r.ReadByte(); // the member's level as the client has it: the server's own decides
            ClubData c = ClubOf(s);
            int cost = Define(ClubOccupyDefine.Apply_CP);
            if (c == null || !Can(s, c, ClubAuthority.isSubmitOccupy) || c.occupyStadium == stadiumID
                || c.level < Define(ClubOccupyDefine.Apply_Level)
                || !Tables.Rows("ClubOccupyInfoTBL").Exists(x => Tables.Int(x, 1) == stadiumID))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST);
                return;
            }
            if (c.clubPoint < cost)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST, 2);
                return;
            }
            c.clubPoint -= cost;
            c.occupyStadium = stadiumID;
            c.occupySince = DateTime.Now;
            s.Answer(PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST, (byte)0, stadiumID, Joined(s, stadiumID), c.clubPoint);
            PointsChanged(c);
        }

        /// <summary>Today's attendance: the date, whether the team has checked in, and how many
        /// members have.</summary>
        static void OnAttendanceInfo(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO);
                return;
            }
            c.NewDay();
            s.Send(PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO, (byte)0, (byte)DateTime.Today.Month, (byte)DateTime.Today.Day, (byte)(c.attended.Contains(s.account.userKey) ? 1 : 0), c.attended.Count);
        }

        /// <summary>The day's check-in at the club server, once a day a member: the club gains the
        /// club gold (item 4) and exp of the day's ClubDailyGiftTBL row, and the ClubAddDailyGiftTBL
        /// bonus when the check-ins reach its count.</summary>
        static void OnAttendanceRecv(ClientSession s, PacketRead r)
        {
            int clubKey = r.ReadInt32();
            ClubData c = ClubOf(s);
            DateTime today = DateTime.Today;
            string[] gift = Tables.Rows("ClubDailyGiftTBL").Find(x => Tables.Int(x, 0) == today.Month && Tables.Int(x, 1) == today.Day);
            if (c != null) c.NewDay();
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_ATTENDANCE_RECV);
            if (c == null || c.clubKey != clubKey || gift == null || c.attended.Contains(s.account.userKey))
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Dictionary<int, int> before = MissionsNow(s, c);
            c.attended.Add(s.account.userKey);
            if (Tables.Int(gift, 4) == ITEM_CLUB_GOLD) c.clubPoint += Tables.Int(gift, 5);
            c.exp += Tables.Int(gift, 3);
            string[] bonus = Tables.Row("ClubAddDailyGiftTBL", c.attended.Count);
            if (bonus != null && Tables.Int(bonus, 1) == ITEM_CLUB_GOLD) c.clubPoint += Tables.Int(bonus, 2);
            bool up = LevelUp(c);
            w.Serialize((byte)0);
            w.Serialize((byte)today.Month);
            w.Serialize((byte)today.Day);
            w.Serialize(c.attended.Count);
            w.Serialize(c.clubPoint);
            w.Serialize(c.exp);
            s.Answer(w);
            Changed(c, up);
            MissionsReached(s, c, before);
        }

        internal const int ITEM_CLUB_GOLD = 4;

        /// <summary>The buff shop: the club's points, then each ClubBuffTBL buff of the club's level
        /// for Buff_ChangeClubGold club points (ClubDefineTBL).</summary>
        static void OnBuffShopInfo(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_INFO);
                return;
            }
            List<string[]> rows = Tables.Rows("ClubBuffTBL").FindAll(x => Tables.Int(x, 6) <= c.level);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_INFO);
            w.Serialize((byte)0);
            w.Serialize(c.clubPoint);
            w.Serialize((byte)rows.Count);
            foreach (string[] row in rows)
            {
                w.Serialize(Tables.Int(row, 0));
                w.Serialize(Tables.Int(row, 1));
                w.Serialize(Define(ClubDefine.Buff_ChangeClubGold));
                w.Serialize((byte)Tables.Int(row, 6));
            }
            s.Send(w);
        }

        /// <summary>Buys a buff with club points, by a level allowed to change buffs; 2 when the club
        /// lacks the points.</summary>
        static void OnBuffShopBuy(ClientSession s, PacketRead r)
        {
            int buffID = r.ReadInt32();
            r.ReadByte(); // the member's level as the client has it
            ClubData c = ClubOf(s);
            int price = Define(ClubDefine.Buff_ChangeClubGold);
            if (c == null || !Can(s, c, ClubAuthority.isModifyBuff) || !Tables.Rows("ClubBuffTBL").Exists(x => Tables.Int(x, 0) == buffID && Tables.Int(x, 6) <= c.level))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_BUY);
                return;
            }
            if (c.clubPoint < price)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_BUY, 2);
                return;
            }
            c.clubPoint -= price;
            int held;
            c.buffStock.TryGetValue(buffID, out held);
            c.buffStock[buffID] = held + 1;
            s.Answer(PROTOCOL_TYPE.A_CLUB_BUFF_SHOP_BUY, (byte)0, buffID, c.clubPoint);
            PointsChanged(c);
        }

        /// <summary>New club settings from a level allowed to change them (ClubAuthorityTBL); the
        /// name stays unique among the clubs.</summary>
        static void OnInfoChange(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // the member's level as the client has it
            string name = r.ReadString().Trim();
            string introduce = r.ReadString();
            int emblem = r.ReadInt32();
            byte joinType = r.ReadByte(), accessType = r.ReadByte(), nation = r.ReadByte();
            ClubData c = ClubOf(s);
            if (c == null || BadName(name) || !Can(s, c, ClubAuthority.isDescription) || joinType >= (byte)Club.JoinType.Max
                || (name != c.name && (!Can(s, c, ClubAuthority.isModifyName) || s.server.store.clubs.Exists(o => o != c && string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase)))))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_INFO_CHANGE, c != null && BadName(name) ? NAME_LENGTH : (byte)1);
                return;
            }
            c.name = name;
            c.introduce = introduce ?? string.Empty;
            if (Can(s, c, ClubAuthority.isModifyEmblem)) c.emblemKey = emblem;
            if (Can(s, c, ClubAuthority.IsJoinCondition)) { c.joinType = joinType; c.accessType = accessType; }
            c.nation = nation;
            s.Answer(PROTOCOL_TYPE.A_CLUB_INFO_CHANGE, (byte)0, c.name, c.introduce, c.emblemKey, c.joinType, c.accessType, c.nation);
        }

        /// <summary>What the team has given its club today, gold and diamonds.</summary>
        static void OnDonateInfo(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MONEY_DONATE_INFO);
                return;
            }
            c.NewDay();
            long gold, cash;
            c.donatedGold.TryGetValue(s.account.userKey, out gold);
            c.donatedCash.TryGetValue(s.account.userKey, out cash);
            s.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATE_INFO, (byte)0, gold, cash);
        }

        /// <summary>A page of the clubs by exp (the best first), with the team's club's rank.</summary>
        static void OnTopRank(ClientSession s, PacketRead r)
        {
            int page = r.ReadByte();
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_TOP_RANK);
                return;
            }
            List<ClubData> ranked = new List<ClubData>(s.server.store.clubs);
            ranked.Sort((x, y) => y.exp.CompareTo(x.exp));
            int first = page * PAGE;
            int n = Math.Max(0, Math.Min(PAGE, ranked.Count - first));
            ClubData mine = ClubOf(s);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_TOP_RANK);
            w.Serialize((byte)0);
            w.Serialize(mine != null ? Rank(s, mine) : 0);
            w.Serialize((byte)n);
            for (int i = first; i < first + n; ++i)
            {
                w.Serialize(Rank(s, ranked[i]));
                WriteDetail(s, w, ranked[i]);
            }
            s.Send(w);
        }

        /// <summary>One member's card and this week's club exp and donations; 2 when the team is not a member.</summary>
        static void OnMemberInfo(ClientSession s, PacketRead r)
        {
            int key = r.ReadInt32();
            ClubData c = ClubOf(s);
            Account m = s.server.store.FindByUserKey(key);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_INFO);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MEMBER_INFO);
            if (m == null || !c.members.Contains(key))
            {
                w.Serialize((byte)2);
                w.Serialize(key);
                s.Send(w);
                return;
            }
            int week = System.Globalization.ISOWeek.GetWeekOfYear(DateTime.Today);
            long exp, donated;
            byte overall;
            c.memberExp.TryGetValue(key, out exp);
            c.memberDonate.TryGetValue(key, out donated);
            c.memberOverall.TryGetValue(key, out overall);
            w.Serialize((byte)0);
            w.Serialize(week);
            w.Serialize((byte)(s.account.friends.Contains(key) ? 1 : 0));
            w.Serialize(key);
            w.Serialize(m.teamNo);
            w.Serialize(m.teamName);
            w.Serialize(m.progress.seasonLevel);
            w.Serialize(m.nation);
            w.Serialize(c.Level(key));
            w.Serialize(0L); // best scout score
            w.Serialize(overall);
            w.Serialize(0); // title
            w.Serialize((byte)1);
            w.Serialize(DateTime.Today.Year * 10000 + DateTime.Today.Month * 100 + DateTime.Today.Day);
            w.Serialize(week);
            w.Serialize(exp);
            w.Serialize(donated);
            s.Send(w);
        }

        /// <summary>The members' levels as the club keeps them.</summary>
        static void OnMemberSync(ClientSession s, PacketRead r)
        {
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC);
            w.Serialize((byte)0);
            w.Serialize((byte)c.members.Count);
            foreach (int key in c.members)
            {
                w.Serialize(key);
                w.Serialize(c.Level(key));
            }
            s.Send(w);
        }

        /// <summary>A level allowed to (ClubAuthorityTBL) sets a lower member's level, not above its own and
        /// within the level's limitCount; Manager passes the club to the member, the master taking its level.
        /// 2 when the team is not a member.</summary>
        static void OnMemberLevelChange(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // the member's level as the client has it
            int key = r.ReadInt32();
            byte to = r.ReadByte();
            ClubData c = ClubOf(s);
            if (c == null)
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE);
            if (!c.members.Contains(key))
            {
                w.Serialize((byte)2);
                w.Serialize(key);
                s.Send(w);
                return;
            }
            int me = s.account.userKey;
            byte mine = c.Level(me), was = c.Level(key);
            string[] row = Tables.Row("ClubAuthorityTBL", to);
            int limit = row == null ? 0 : Tables.Int(row, 3);
            if (!Can(s, c, ClubAuthority.isModifyAuth) || key == me || row == null || mine >= was || (to <= mine && !(to == MANAGER && mine == MANAGER))
                || (limit > 0 && to != MANAGER && c.members.FindAll(k => c.Level(k) == to).Count >= limit))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE);
                return;
            }
            if (to == MANAGER)
            {
                c.members.Remove(key);
                c.members.Insert(0, key);
                c.memberLevel.Remove(key);
                c.memberLevel[me] = was;
            }
            else
            {
                c.memberLevel[key] = to;
            }
            w.Serialize((byte)0);
            w.Serialize(key);
            w.Serialize(c.Level(me));
            w.Serialize(to);
            s.Answer(w);
        }

        /// <summary>A level allowed to expels a lower member for DailyKick_CP club points (2 when the club
        /// lacks them); the team is told on line (E_CLUB_EXPELLED).</summary>
        static void OnMemberExpel(ClientSession s, PacketRead r)
        {
            int key = r.ReadInt32();
            r.ReadByte(); // the member's level as the client has it
            ClubData c = ClubOf(s);
            Account u = s.server.store.FindByUserKey(key);
            if (c == null || u == null || !c.members.Contains(key) || !Can(s, c, ClubAuthority.isWithdraw) || c.Level(s.account.userKey) >= c.Level(key))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL);
                return;
            }
            if (c.clubPoint < Define(ClubDefine.DailyKick_CP))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL, 2);
                return;
            }
            c.clubPoint -= Define(ClubDefine.DailyKick_CP);
            c.members.Remove(key);
            c.memberLevel.Remove(key);
            u.clubKey = 0;
            s.Answer(PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL, (byte)0, key, c.clubPoint);
            PointsChanged(c);
            News(c, Club.NewsFeeds.FeedType.Expel, u.teamName);
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_OTHER_MEMBER_EXPEL, push => push.Serialize(key));
            ClientSession gs = s.server.GameSession(key);
            if (gs != null)
            {
                PacketWriter push = gs.Packet(PROTOCOL_TYPE.E_CLUB_EXPELLED);
                push.Serialize(c.clubKey);
                gs.Send(push);
            }
        }

        /// <summary>A level allowed to take members invites a friend by name, a team in no club yet.</summary>
        static void OnInviteSend(ClientSession s, PacketRead r)
        {
            string name = r.ReadString();
            ClubData c = ClubOf(s);
            Account f = c == null ? null : System.Linq.Enumerable.FirstOrDefault(s.server.store.all, x => x != s.account && x.teamCreated && string.Equals(x.teamName, (name ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));
            if (f == null || !s.account.friends.Contains(f.userKey) || f.clubKey != 0 || c.invites.Contains(f.userKey) || !Can(s, c, ClubAuthority.isJoinConfirm))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_INVITE_SEND);
                return;
            }
            c.invites.Add(f.userKey);
            s.Answer(PROTOCOL_TYPE.A_CLUB_INVITE_SEND, (byte)0, f.teamName);
        }

        /// <summary>The clubs that invited the team, and how many it asked to join.</summary>
        static void OnInviteRecvInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO);
                return;
            }
            List<ClubData> inviting = s.server.store.clubs.FindAll(c => c.invites.Contains(s.account.userKey));
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_CLUB_INVITE_RECV_INFO);
            w.Serialize((byte)0);
            w.Serialize((byte)s.server.store.clubs.FindAll(c => c.joinRequests.Contains(s.account.userKey)).Count);
            w.Serialize((byte)inviting.Count);
            w.Serialize((byte)inviting.Count);
            foreach (ClubData c in inviting)
            {
                WriteDetail(s, w, c);
                for (int j = 0; j < 5; ++j) w.Serialize(c.buffs[2 * j]);
            }
            s.Send(w);
        }

        /// <summary>What the club shop sells for club points: buffs for the club's stock (an ItemTBL item
        /// of category Club, its value the ClubBuffTBL buff), a player pack, items for the team's mailbox,
        /// and goods for a club holding a stadium.</summary>
        public static readonly ShopHandlers.Goods[] clubGoods =
        {
            new ShopHandlers.Goods { goodsID = 20001, category = GoodsCategory.Club, method = GoodsBuyMethod.ClubGold, itemID = 7011, count = 1, price = 300, order = 1 },
            new ShopHandlers.Goods { goodsID = 20002, category = GoodsCategory.Club, method = GoodsBuyMethod.ClubGold, itemID = 7021, count = 1, price = 300, order = 2 },
            new ShopHandlers.Goods { goodsID = 20011, category = GoodsCategory.ClubPlayerPack, method = GoodsBuyMethod.ClubGold, itemID = ShopHandlers.ITEM_PLAYER_PACK, count = 1, price = 500, order = 1 },
            new ShopHandlers.Goods { goodsID = 20021, category = GoodsCategory.ClubItem, method = GoodsBuyMethod.ClubGold, itemID = ITEM_CLUB_QUICK_TICKET, count = 3, price = 200, order = 1 },
            new ShopHandlers.Goods { goodsID = 20022, category = GoodsCategory.ClubItem, method = GoodsBuyMethod.ClubGold, itemID = ShopHandlers.ITEM_TRAINING_HELP, count = 2, price = 200, order = 2 },
            new ShopHandlers.Goods { goodsID = 20031, category = GoodsCategory.ClubOccupy, method = GoodsBuyMethod.ClubGold, itemID = ShopHandlers.ITEM_EXP_BALL, count = 20, price = 1000, order = 1 },
        };
        const int ITEM_CLUB_QUICK_TICKET = 3302;

        /// <summary>The ClubBuffTBL buff a buff goods puts in the club's stock (0 for other goods).</summary>
        static int BuffOf(ShopHandlers.Goods g)
        {
            string[] item = g.category == GoodsCategory.Club ? Tables.Row("ItemTBL", g.itemID) : null;
            return item == null ? 0 : Tables.Int(item, 5);
        }

        /// <summary>The club level goods want: a buff's needLevel.</summary>
        static int LevelOf(ShopHandlers.Goods g)
        {
            string[] buff = Tables.Row("ClubBuffTBL", BuffOf(g));
            return buff == null ? 0 : Tables.Int(buff, 6);
        }

        /// <summary>The club shop's goods of a category, priced in club points (A_SHOP_CLUB_LIST has no
        /// result byte).</summary>
        static void OnShopClubList(ClientSession s, PacketRead r)
        {
            GoodsCategory category = (GoodsCategory)r.ReadByte();
            ShopHandlers.Goods[] list = Array.FindAll(clubGoods, g => g.category == category);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SHOP_CLUB_LIST);
            w.Serialize(LobbyInfoHandlers.SecondsToNextMonday()); // mileage reset, weekly as at login
            w.Serialize((byte)list.Length);
            foreach (ShopHandlers.Goods g in list)
            {
                w.Serialize(g.goodsID);
                w.Serialize((byte)g.category);
                w.Serialize((byte)0); // sub category
                w.Serialize((byte)g.method);
                w.Serialize(g.itemID);
                w.Serialize(g.chargeID);
                for (int j = 0; j < 3; ++j)
                {
                    w.Serialize(j == 0 ? g.count : 0);
                    w.Serialize(j == 0 ? g.price : 0);
                    w.Serialize(0); // real price: none, no goods is sold at a cut (an event price)
                    w.Serialize(0); // bonus item
                    w.Serialize(0);
                }
                w.Serialize((byte)0); // charge tag
                w.Serialize((byte)0); // tag
                w.Serialize(string.Empty);
                w.Serialize((byte)0); // background
                w.Serialize(g.order);
                w.Serialize((byte)0); // event type
                w.Serialize(0); // limit
                w.Serialize(0); // end of sale
                w.Serialize(0); // bought
                w.Serialize((byte)0); // state
                w.Serialize((byte)1); // shown
                w.Serialize((byte)LevelOf(g));
            }
            s.Send(w);
        }

        /// <summary>Buys club shop goods (R_SHOP_BUY of a club goods; false for other goods): the club pays
        /// its points, a buff goes to the club's stock, a player pack opens into cards, other goods go to
        /// the team's mailbox. 11 not a member, 5 a level not allowed to change buffs, 9 the club's level
        /// too low, 14 occupy goods for a club holding no stadium,
        /// 1 the club lacks the points, 10 the card bag is full.</summary>
        public static bool ShopBuy(ClientSession s, int goodsID, byte slot)
        {
            ShopHandlers.Goods g = Array.Find(clubGoods, x => x.goodsID == goodsID);
            if (g == null) return false;
            ClubData c = ClubOf(s);
            Account a = s.account;
            List<int> pack = g.category == GoodsCategory.ClubPlayerPack ? ShopHandlers.PackPlayers(g.itemID) : null;
            byte result = c == null || !LoggedIn(s) ? (byte)11 : slot != 0 ? (byte)6
                : g.category == GoodsCategory.Club && !Can(s, c, ClubAuthority.isModifyBuff) ? (byte)5
                : c.level < LevelOf(g) ? (byte)9 : g.category == GoodsCategory.ClubOccupy && c.heldStadium == 0 ? (byte)14
                : c.clubPoint < g.price ? (byte)1
                : pack != null && ShopHandlers.BagFull(a, g.count) ? (byte)10 : (byte)0;
            if (result == 0) c.clubPoint -= g.price;
            ShopHandlers.SendBuy(s, result, goodsID, slot, g, c != null ? c.clubPoint : 0L, result == 0 ? -g.price : 0);   // to the club's stock or the mailbox
            if (result != 0) return true;
            int buff = BuffOf(g), held;
            if (buff != 0)
            {
                c.buffStock.TryGetValue(buff, out held);
                c.buffStock[buff] = held + g.count;
            }
            else ShopHandlers.Deliver(s, g, pack);
            s.Save();
            PointsChanged(c);
            return true;
        }

        /// <summary>The club levels up while its exp reaches the next ClubLevelUpTBL level's (the levels'
        /// exp summed), gaining that level's reward of club gold; true when it did.</summary>
        static bool LevelUp(ClubData c)
        {
            bool up = false;
            string[] next;
            while ((next = Tables.Row("ClubLevelUpTBL", c.level + 1)) != null
                && c.exp >= Tables.Rows("ClubLevelUpTBL").FindAll(x => Tables.Int(x, 0) <= c.level + 1).Sum(x => (long)Tables.Int(x, 1)))
            {
                c.level++;
                if (Tables.Int(next, 4) == ITEM_CLUB_GOLD) c.clubPoint += Tables.Int(next, 5);
                up = true;
            }
            return up;
        }

        /// <summary>Tells the club's members on line of a change of the club's points, and of a level
        /// reached (E_CLUB_LEVEL_UP: level, exp and points; the news feed has it too).</summary>
        static void Changed(ClubData c, bool levelUp)
        {
            PointsChanged(c);
            if (!levelUp) return;
            News(c, Club.NewsFeeds.FeedType.LevelUp, c.level.ToString());
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP, push =>
            {
                push.Serialize(c.clubKey);
                push.Serialize(c.level);
                push.Serialize(c.exp);
                push.Serialize(0L); // action point
                push.Serialize(c.clubPoint);
                push.Serialize((byte)c.members.Count);
                push.Serialize((byte)MaxMembers(c));
            });
        }

        /// <summary>Tells the club's members on line of the club's points (E_CLUB_MONEY).</summary>
        internal static void PointsChanged(ClubData c)
        {
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_MONEY, push => push.Serialize(c.clubPoint));
        }

        /// <summary>Tells the club's members on line of a new member (E_CLUB_NEW_MEMBERJOIN).</summary>
        static void NewMemberJoin(ClubData c, Account u)
        {
            News(c, Club.NewsFeeds.FeedType.Join, u.teamName);
            Tell(c, PROTOCOL_TYPE_CX.E_CLUB_NEW_MEMBERJOIN, push =>
            {
                push.Serialize(c.clubKey);
                push.Serialize(u.userKey);
                push.Serialize(u.teamName);
                push.Serialize(u.teamNo);
                push.Serialize(c.Level(u.userKey));
                push.Serialize(u.nation);
            });
        }

        /// <summary>Tells the club's members on line of each club mission that the member's act has just
        /// brought to its condition (E_CLUB_MISSION): call with the progress each mission had before.</summary>
        static void MissionsReached(ClientSession s, ClubData c, Dictionary<int, int> before)
        {
            foreach (bool weekly in new[] { false, true })
            {
                int col;
                foreach (string[] row in MissionRows(c, weekly, out col))
                {
                    int now = MissionProgress(s, c, Tables.Int(row, col + 4)), was;
                    if (!before.TryGetValue(Tables.Int(row, col + 1), out was) || was >= Tables.Int(row, col + 5) || now < Tables.Int(row, col + 5)) continue;
                    Tell(c, PROTOCOL_TYPE_CX.E_CLUB_MISSION, push =>
                    {
                        push.Serialize(Tables.Int(row, col + 1));
                        push.Serialize(now);
                    });
                }
            }
        }

        /// <summary>Each club mission's progress now (by uID), for MissionsReached.</summary>
        static Dictionary<int, int> MissionsNow(ClientSession s, ClubData c)
        {
            Dictionary<int, int> now = new Dictionary<int, int>();
            foreach (bool weekly in new[] { false, true })
            {
                int col;
                foreach (string[] row in MissionRows(c, weekly, out col)) now[Tables.Int(row, col + 1)] = MissionProgress(s, c, Tables.Int(row, col + 4));
            }
            return now;
        }
    }
}