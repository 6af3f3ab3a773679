// Stand-in for the game server: login, team creation and the E_LOAD_* pushes that follow them.
// Each reply is written in exactly the order the client's Net.GProtocol.OnRecv_* reads it.
using System;
using System.Collections.Generic;
using Net;

namespace GameServer
{
    public static class LoginHandlers
    {
        const long START_POINT = 50000;
        const long START_CASH = 100;
        const int MIN_NAME = 2, MAX_NAME = 12;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, OnGameAccountLogin);
            server.On(PROTOCOL_TYPE.N_GAMEACCOUNT_VERIFY, (s, r) => r.ReadStringA());
            server.On(PROTOCOL_TYPE.R_TEAMNAME_CHECK, OnTeamNameCheck);
            server.On(PROTOCOL_TYPE.R_TEAM_CREATE, OnTeamCreate);
            server.On(PROTOCOL_TYPE.R_TEAM_CREATE2, OnTeamCreate2);
        }

        static void OnGameAccountLogin(ClientSession s, PacketRead r)
        {
            string pid = r.ReadStringA();
            r.ReadStringA(); // uid
            r.ReadStringA(); // udid
            r.ReadStringA(); // adid
            string gameToken = r.ReadStringA();
            r.ReadStringA(); // version
            r.ReadByte();    // market
            r.ReadStringA(); // country
            r.ReadStringA(); // language code
            r.ReadStringA(); // device
            r.ReadStringA(); // client ip
            r.ReadByte();    // language
            r.ReadByte();    // push option
            r.ReadBoolean(); // night push
            double deviceTime = r.ReadDouble();
            r.ReadStringA(); // table crc

            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, PACKET_ENCRYPT_TYPE.pET_AES);
            if (string.IsNullOrEmpty(pid))
            {
                w.Serialize((byte)Result.Code.LOGIN_NO_GAME_TOKEN);
                s.Send(w);
                return;
            }

            // The operator closes the server for maintenance by leaving a file named "maintenance" in its data folder.
            if (System.IO.File.Exists(System.IO.Path.Combine(ServerHost.DataDirectory(), "maintenance")))
            {
                w.Serialize((byte)Result.Code.S_ERROR_MAINTENANCE);
                s.Send(w);
                return;
            }

            Account a = s.server.store.FindByPid(pid) ?? s.server.store.Create(pid);
            a.ticket = s.server.store.NewTicket();
            a.versusWaiting = false;
            s.account = a;
            CountLogin(a, DateTime.Now);

            // 0: normal login, the team's data follows; 1: quick login, no team yet (team creation).
            w.Serialize((byte)(a.teamCreated ? 0 : 1));
            w.Serialize(a.ticket);
            w.Serialize("127.0.0.1");
            w.Serialize((ushort)s.server.port);
            w.SerializeA(SecurityToken(a, gameToken));
            s.Send(w);

            if (a.teamCreated)
            {
                SendLoad(s);
            }
            s.Save();
        }

        static string SecurityToken(Account a, string gameToken)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(a.pid + ":" + gameToken + ":" + a.ticket));
                return Convert.ToHexString(hash, 0, 16);
            }
        }

        static void CountLogin(Account a, DateTime now)
        {
            NewUserHandlers.OnLogin(a, now);
            CountLoginDay(a, now);
        }

        /// <summary>A login on a new day counts in the total and the month's logins (a new month starts its
        /// logins and check-ins again).</summary>
        public static void CountLoginDay(Account a, DateTime now)
        {
            if (a.lastLogin.Date != now.Date)
            {
                if (a.lastLogin.Month != now.Month || a.lastLogin.Year != now.Year)
                {
                    a.monthLoginCount = 0;
                    a.attendanceCount = 0;
                }
                a.totalLoginCount++;
                a.monthLoginCount++;
            }
            a.lastLogin = now;
        }

        /// <summary>The codes the client shows as text 920015+code: 0 valid; 1 taken by another team;
        /// 2 cannot be used (length out of range or characters not allowed).</summary>
        static byte CheckName(ClientSession s, string name)
        {
            name = (name ?? string.Empty).Trim();
            if (name.Length < MIN_NAME || name.Length > MAX_NAME)
            {
                return 2;
            }
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return 2;
                }
            }
            return s.server.store.IsTeamNameTaken(name, s.account) ? (byte)1 : (byte)0;
        }

        static void OnTeamNameCheck(ClientSession s, PacketRead r)
        {
            string name = r.ReadString();
            s.Send(PROTOCOL_TYPE.A_TEAMNAME_CHECK, s.account == null ? (byte)4 : CheckName(s, name));
        }

        static void OnTeamCreate(ClientSession s, PacketRead r)
        {
            byte teamNo = r.ReadByte();
            string name = r.ReadString();
            Account a = s.account;
            byte check = a == null ? (byte)4 : a.teamCreated ? (byte)3 : CheckName(s, name);
            for (int group = 0; group < 2; ++group)
            {
                int count = r.ReadByte();
                for (int i = 0; i < count; ++i)
                {
                    int playerID = r.ReadInt32();
                    byte slot = r.ReadByte();
                    byte position = r.ReadByte();
                    r.ReadByte();
                    if (check == 0)
                    {
                        Card card = a.AddCard(playerID);
                        card.position = position;
                        card.slot = slot;
                    }
                }
            }
            if (check == 0)
            {
                AddDefaultPlayers(a, teamNo);
            }
            FinishTeamCreate(s, check, teamNo, name, 0);
        }

        /// <summary>The team's default players (TeamCreatePlayerDefaultTBL, DH lineup: 14 batters,
        /// 11 pitchers) that the account does not hold yet; the table's order is 1-based.</summary>
        static void AddDefaultPlayers(Account a, int teamNo)
        {
            foreach (string[] row in Tables.Rows("TeamCreatePlayerDefaultTBL"))
            {
                int playerID = int.Parse(row[1]);
                if (int.Parse(row[0]) != teamNo || a.cards.Exists(c => c.playerID == playerID))
                {
                    continue;
                }
                Card card = a.AddCard(playerID);
                card.position = int.Parse(row[2]);
                card.slot = int.Parse(row[3]) - 1;
                card.enchant = (byte)CreateEnchant(0);
            }
        }

        /// <summary>TeamCreatePlayerEnchantTBL: column 0 the enchant of a new team's players, 1 that
        /// of the batter and pitcher picked at creation.</summary>
        static int CreateEnchant(int column)
        {
            foreach (string[] row in Tables.Rows("TeamCreatePlayerEnchantTBL"))
            {
                return int.Parse(row[column]);
            }
            return 0;
        }

        static void OnTeamCreate2(ClientSession s, PacketRead r)
        {
            string name = r.ReadString();
            byte teamNo = r.ReadByte();
            byte nation = r.ReadByte();
            int batterID = r.ReadInt32();
            int pitcherID = r.ReadInt32();
            byte tutorial = r.ReadByte();
            Account a = s.account;
            byte check = a == null ? (byte)4 : a.teamCreated ? (byte)3 : CheckName(s, name);
            if (check == 0)
            {
                // The chosen batter and pitcher join the team's default players.
                AddDefaultPlayers(a, teamNo);
                if (batterID > 0 && !a.cards.Exists(c => c.playerID == batterID))
                {
                    a.AddCard(batterID).position = Reply.POS_DH;
                }
                if (pitcherID > 0 && !a.cards.Exists(c => c.playerID == pitcherID))
                {
                    a.AddCard(pitcherID).position = Reply.POS_SP;
                }
                foreach (Card c in a.cards.FindAll(c => c.playerID == batterID || c.playerID == pitcherID))
                {
                    c.enchant = (byte)CreateEnchant(1);
                }
                TutorialHandlers.OnTeamCreate(a, tutorial);
            }
            FinishTeamCreate(s, check, teamNo, name, nation);
        }

        static void FinishTeamCreate(ClientSession s, byte check, byte teamNo, string name, byte nation)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAM_CREATE, PACKET_ENCRYPT_TYPE.pET_AES);
            w.Serialize(check);
            if (check != 0)
            {
                s.Send(w);
                return;
            }
            Account a = s.account;
            a.teamCreated = true;
            NewUserHandlers.Start(a, NewUserHandlers.NEW);
            a.teamNo = teamNo;
            GrowthHandlers.NewTeam(a, teamNo);
            a.teamName = name.Trim();
            a.nation = nation;
            a.point = START_POINT;
            a.cash = START_CASH;
            foreach (Card c in a.cards) c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);   // the starting cards' value, as a card from the shop or a mail has it
            a.ticket = s.server.store.NewTicket();
            w.Serialize(a.ticket);
            s.Send(w);
            SendLoad(s);
            s.Save();
        }

        /// <summary>The pushes after a login: game, card, staff and item info (no club joined).</summary>
        public static void SendLoad(ClientSession s)
        {
            s.Send(LoadGameInfo(s));
            s.Send(LoadCardInfo(s));
            s.Send(LoadStaffCardInfo(s));
            s.Send(LoadItemInfo(s));
            if (ClubHandlers.ClubOf(s) != null)
            {
                s.Send(ClubHandlers.LoadClubInfo(s));
            }
        }

        /// <summary>The lobby's notice conditions, one a NoticeType index (37 are sent): mails and
        /// friend requests waiting, attendance and the new user's gift due, rewards to take.</summary>
        static short[] Notices(ClientSession s)
        {
            Account a = s.account;
            short[] n = new short[37];
            int achievements;
            n[(int)Manage.NoticeType.Mail] = (short)a.mails.Count;
            n[(int)Manage.NoticeType.Friend] = (short)System.Linq.Enumerable.Count(s.server.store.all, x => x.friendRequestsSent.Contains(a.userKey));
            n[(int)Manage.NoticeType.Attendance] = (short)(a.lastAttendance.Date == DateTime.Today ? 0 : 1);
            n[(int)Manage.NoticeType.DailyMission] = (short)MissionHandlers.RewardsWaiting(a, out achievements);
            n[(int)Manage.NoticeType.Achievement] = (short)achievements;
            n[(int)Manage.NoticeType.NewDailyAttend] = (short)(NewUserHandlers.GiftDue(a) ? 1 : 0);
            n[(int)Manage.NoticeType.NewDailyMission] = (short)(NewUserHandlers.StageDone(a) ? NewUserHandlers.Cleared(a) : 0);
            return n;
        }

        static PacketWriter LoadGameInfo(ClientSession s)
        {
            Account a = s.account;
            DateTime now = DateTime.Now;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
            w.Serialize(a.teamNo);
            w.Serialize(a.teamName);
            w.Serialize(a.nation);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            w.Serialize((byte)(a.lastAttendance.Date == now.Date ? 0 : 1)); // login flag: first today
            w.Serialize(a.cardInvenCount);
            w.Serialize(a.staffInvenCount);
            w.Serialize(a.userKey);
            foreach (short n in Notices(s))
            {
                w.Serialize(n); // notice conditions
            }
            w.Serialize((short)a.collections.Count); // collections rewarded
            foreach (int id in a.collections) w.Serialize(id);
            w.Serialize((byte)(a.lastAttendance.Date == now.Date ? 0 : 1)); // eLogin
            w.Serialize(a.monthLoginCount);
            w.Serialize(LobbyHandlers.Term()); // attendance term (DailyGiftTBL)
            w.Serialize(a.attendanceCount); // days checked in
            w.Serialize(LobbyHandlers.STREAK_TERM);
            w.Serialize(LobbyHandlers.Streak(a));
            NewUserHandlers.Write(w, a);
            w.Serialize(a.tutorialCompleteCount);
            w.Serialize((byte)0); // banners
            w.Serialize((byte)0); // event banners
            ShopHandlers.WritePasses(w, a); // monthly passes
            w.Serialize(s.server.store.FindClub(a.clubKey) != null ? a.clubKey : 0); // club key
            w.Serialize(LobbyInfoHandlers.SecondsToNextMonday()); // weekly reset
            w.Serialize(RecruitHandlers.DraftBeginSeconds(a)); // draft: mileage begin
            w.Serialize(RecruitHandlers.DraftSeconds(a)); // draft: mileage end
            w.Serialize(RecruitHandlers.DraftNo(a) == 0 ? 0 : RecruitHandlers.DraftTokens(a)); // draft: tokens
            w.Serialize(RecruitHandlers.DraftNo(a)); // draft id
            w.Serialize(RecruitHandlers.DraftNo(a) == 0 ? (byte)0 : a.draftType); // draft type
            w.Serialize((byte)(RecruitHandlers.DraftNo(a) == 0 ? 0 : RecruitHandlers.NextPick(a))); // pick no
            w.Serialize(MissionHandlers.OfferedStepMission(a)); // step mission
            w.Serialize((byte)(a.stepMissionRunning ? 1 : 0));
            return w;
        }


        static PacketWriter LoadCardInfo(ClientSession s)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LOAD_CARDINFO);
            w.Serialize(a.rosterCount); // team decks: one a roster
            for (byte roster = 1; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                w.Serialize(roster);
                for (int i = 0; i < 4; ++i)
                {
                    w.Serialize(a.teamDeck[i]); // deck ids
                }
            }
            w.Serialize((byte)a.cards.Count);
            foreach (Card c in a.cards)
            {
                w.Serialize(c.playerID);
                w.Serialize(c.uniqueID);
                w.Serialize(c.enchant);
                w.Serialize(c.trainingExp);
                w.Serialize(c.trainingPoint);
                w.Serialize(c.recharter);
                w.Serialize((byte)(c.locked ? 1 : 0));
                w.Serialize(c.skillUID);
                w.Serialize(c.price);
                w.Serialize((byte)0); // rental
                w.Serialize(c.enchantPoint);
                w.Serialize(c.breakValue);
                w.Serialize(c.breakPoint);
                w.Serialize(c.breakPoint > 0 ? a.teamName : string.Empty);
            }
            int statRows = 0;
            foreach (Card c in a.cards)
            {
                statRows += c.stats.Count;
            }
            w.Serialize((ushort)statRows); // training stats, grouped by card
            foreach (Card c in a.cards)
            {
                foreach (KeyValuePair<byte, byte> st in c.stats)
                {
                    w.Serialize(c.uniqueID);
                    w.Serialize(st.Key);
                    w.Serialize(st.Value);
                }
            }
            int places = 0;  // each roster's own lineup
            for (byte roster = 1; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                places += a.cards.FindAll(c => c.position >= 0).Count;
            }
            w.Serialize((byte)places);
            for (byte roster = 1; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                List<Card> lineup = a.cards.FindAll(c => c.position >= 0);
                int batting = 0, pitching = 0;
                foreach (Card c in lineup)
                {
                    bool pitcher = Reply.IsPitcherPosition(c.position);
                    w.Serialize(roster);
                    w.Serialize((byte)c.position);        // position
                    w.Serialize((byte)(c.slot >= 0 ? c.slot : pitcher ? pitching++ : batting++)); // slot
                    w.Serialize(c.uniqueID);
                    w.Serialize((byte)1);                // default position
                }
            }
            List<TrainingSlot> training = a.trainings.FindAll(t => !t.staff);
            w.Serialize((byte)training.Count); // in training
            foreach (TrainingSlot t in training)
            {
                w.Serialize(t.slotNo);
                w.Serialize(t.cardUID);
                w.Serialize((int)Math.Max(0, Math.Ceiling((t.end - DateTime.Now).TotalMinutes)));
            }
            w.Serialize((byte)a.favorites.Count); // auction watch list
            foreach (int playerID in a.favorites) w.Serialize(playerID);
            return w;
        }

        static PacketWriter LoadStaffCardInfo(ClientSession s)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LOAD_STAFFCARDINFO);
            w.Serialize(a.staffInvenCount);
            w.Serialize(a.rosterCount); // rosters
            w.Serialize((byte)a.staffs.Count);
            foreach (Staff st in a.staffs)
            {
                w.Serialize(st.uniqueID); // the client builds the card as (unique id, staff id, grade, enchant deck)
                w.Serialize(st.staffID);
                w.Serialize(st.exp);
                w.Serialize(st.grade);
                w.Serialize(st.breakPoint);
                w.Serialize((byte)(st.locked ? 1 : 0));
            }
            List<int[]> placed = new List<int[]>(); // each roster's: roster, position, staff
            for (byte roster = 1; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                foreach (Staff st in a.staffs) if (st.position >= 0) placed.Add(new[] { roster, st.position, st.uniqueID });
            }
            w.Serialize((byte)placed.Count); // positions
            foreach (int[] p in placed)
            {
                w.Serialize((byte)p[0]);
                w.Serialize((byte)p[1]);
                w.Serialize(p[2]);
            }
            int skills = 0;
            foreach (Staff st in a.staffs) skills += st.skills.Count;
            w.Serialize((ushort)skills);
            foreach (Staff st in a.staffs)
            {
                for (int i = 0; i < st.skills.Count; ++i)
                {
                    w.Serialize(st.uniqueID);
                    w.Serialize((byte)i);
                    w.Serialize(st.skills[i]);
                }
            }
            int staffStats = 0;
            foreach (Staff st in a.staffs) staffStats += st.stats.Count;
            w.Serialize((ushort)staffStats); // stats
            foreach (Staff st in a.staffs)
            {
                foreach (KeyValuePair<byte, byte> kv in st.stats)
                {
                    w.Serialize(st.uniqueID);
                    w.Serialize(kv.Key);
                    w.Serialize(kv.Value);
                }
            }
            List<TrainingSlot> training = a.trainings.FindAll(t => t.staff);
            w.Serialize((byte)training.Count); // in training
            foreach (TrainingSlot t in training)
            {
                w.Serialize(t.slotNo);
                w.Serialize(t.cardUID);
                w.Serialize((int)Math.Max(0, Math.Ceiling((t.end - DateTime.Now).TotalMinutes)));
            }
            return w;
        }

        static PacketWriter LoadItemInfo(ClientSession s)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
            w.Serialize((ushort)a.items.Count);
            foreach (Item it in a.items)
            {
                w.Serialize(it.uniqueID);
                w.Serialize(it.itemID);
                w.Serialize(it.count);
                w.Serialize((byte)(it.inUse ? 1 : 0));
                w.Serialize(0); // minutes left
                w.Serialize(it.registered);
            }
            w.Serialize((byte)0);  // deleted items
            w.Serialize((short)a.equipment.Count); // equipment
            foreach (Equip e in a.equipment)
            {
                w.Serialize(e.uniqueID);
                w.Serialize(e.itemID);
                w.Serialize(e.enchant);
                w.Serialize(e.transcend);
                int[] tuning;
                a.equipTunings.TryGetValue(e.uniqueID, out tuning);
                w.Serialize((byte)(tuning == null ? 0 : tuning[0])); // tuning type
                w.Serialize((byte)(tuning == null ? 0 : tuning[1])); // tuning value
            }
            List<Equip> worn = a.equipment.FindAll(e => e.cardUID != 0);
            w.Serialize((short)worn.Count); // equipment worn
            foreach (Equip e in worn)
            {
                w.Serialize(e.cardUID);
                w.Serialize(e.uniqueID);
            }
            return w;
        }
    }
}
