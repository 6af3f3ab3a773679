// Stand-in for the game server: the lobby pages of team management, recruit, homerun, survival,
// turn versus and versus, computed from the account's progress and the other accounts (ranks).
// No event runs in the stand-in, so every event list is empty. Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class LobbyInfoHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO, OnManageLobby);
            server.On(PROTOCOL_TYPE.N_MANAGEMENT_ENTER, (s, r) => { });
            server.On(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO, OnRecruitLobby);
            server.On(PROTOCOL_TYPE.R_HOMERUNMODE_INFO, OnHomerunInfo);
            server.On(PROTOCOL_TYPE.R_SURVIVAL_INFO, OnSurvivalInfo);
            server.On(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO, OnTurnVersusInfo);
            server.On(PROTOCOL_TYPE.R_VERSUS_INFO, OnVersusInfo);
        }

        public static int WeekNo()
        {
            return (int)((DateTime.Now - new DateTime(2017, 1, 2)).TotalDays / 7) + 1;
        }

        /// <summary>A team's homerun points of this week alone (a best point of an ended week counts 0).</summary>
        public static int WeekHomerunPoint(Account x)
        {
            return x.homerunWeek == WeekNo() ? x.progress.homerunPoint : 0;
        }

        public static int SecondsToNextMonday()
        {
            DateTime now = DateTime.Now;
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
            return Clamp((now.Date.AddDays(days == 0 ? 7 : days) - now).TotalSeconds);
        }

        /// <summary>Teams ranked by a value, best first (teams with none left out, but for those that
        /// played the mode given: they are ranked with theirs).</summary>
        public static List<Account> Ranking(ClientSession s, Func<Account, int> value, string mode = null)
        {
            List<Account> list = new List<Account>();
            foreach (Account a in s.server.store.all)
            {
                if (a.teamCreated && (value(a) > 0 || mode != null && Played(a, mode))) list.Add(a);
            }
            list.Sort((x, y) => value(y).CompareTo(value(x)));
            return list;
        }

        public static int RankOf(ClientSession s, Func<Account, int> value, string mode = null, Account a = null)
        {
            return Ranking(s, value, mode).IndexOf(a ?? s.account) + 1;
        }

        /// <summary>A team played a mode: a result of it recorded, or a player's line in it.</summary>
        static bool Played(Account a, string mode)
        {
            int[] rec;
            Dictionary<int, int[]> lines;
            return a.records.TryGetValue(mode, out rec) && rec[0] + rec[1] + rec[2] > 0 || a.batting.TryGetValue(mode, out lines) && lines.Count > 0;
        }

        static void OnManageLobby(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO);
            w.Serialize((byte)(LoggedIn(s) ? 0 : 1));
            w.Serialize((byte)0); // GM level
            w.Serialize(0); w.Serialize(0); w.Serialize(0); // enchant event
            w.Serialize((byte)0); w.Serialize((byte)0);     // limit break event counts
            w.Serialize((byte)0);                           // enchant steps
            w.Serialize(0); w.Serialize(0);                 // staff exp event
            w.Serialize(0); w.Serialize(0); w.Serialize((byte)0); // equipment exp event
            w.Serialize(0); w.Serialize(0); w.Serialize((byte)0); // transcend event
            w.Serialize(0); w.Serialize(0);                 // equipment transcend event
            w.Serialize(0); w.Serialize(0); w.Serialize((byte)0);
            w.Serialize((byte)0);                           // event type
            w.Serialize(0); w.Serialize(0);                 // limit break event
            w.Serialize((byte)0);                           // limit break multiples
            s.Send(w);
        }

        static void OnRecruitLobby(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO);
            w.Serialize((byte)(a == null ? 0 : Math.Min(255, RecruitHandlers.ListedBy(s, a))));
            w.Serialize((byte)RecruitHandlers.MAX_LISTED);
            w.Serialize((ushort)(a == null ? 0 : RecruitHandlers.auction.FindAll(l => l.sellerKey == a.userKey && l.state == 2 && l.sold.Date == DateTime.Today).Count)); // sold today
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            for (int i = 0; i < 3; ++i) w.Serialize((byte)0); // notices
            ScoutHandlers.WriteLobby(w, a);
            w.Serialize((byte)0); // scout events
            w.Serialize((byte)RecruitHandlers.PIECE_SLOTS);
            w.Serialize(Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds));
            w.Serialize((ushort)RecruitHandlers.OnSale().Count);
            w.Serialize(a == null ? 0 : RecruitHandlers.DraftNo(a)); // draft round
            w.Serialize(a == null || RecruitHandlers.DraftNo(a) == 0 ? (byte)0 : a.draftType);
            w.Serialize((byte)(a == null || RecruitHandlers.DraftNo(a) == 0 ? 0 : RecruitHandlers.NextPick(a))); // next pick
            w.Serialize(a == null ? 0 : RecruitHandlers.DraftBeginSeconds(a));
            w.Serialize(a == null ? -1 : RecruitHandlers.DraftSeconds(a));
            s.Send(w);
        }

        static void OnHomerunInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            Account a = s.account;
            int[] rec = a.Record("homerun"); // wins = homeruns, draws = best distance
            // the week of the best point ended: its rank (among the points teams left for that week) is paid
            // its HomerunWeeklyResultRewardTBL row, and the new week's point starts at 0
            int ended = a.homerunWeek, endedPoint = a.progress.homerunPoint, endedRank = 0;
            List<int[]> paid = new List<int[]>(); // item, count
            if (ended != 0 && ended != WeekNo())
            {
                if (endedPoint > 0) endedRank = RankOf(s, x => x.homerunWeek == ended ? x.progress.homerunPoint : x.homerunEndedWeek == ended ? x.homerunEndedPoint : 0);
                string[] row = Tables.Rows("HomerunWeeklyResultRewardTBL").Find(x => Tables.Int(x, 0) <= endedRank && endedRank <= Tables.Int(x, 1));
                if (row != null && Tables.Int(row, 2) > 0) paid.Add(new[] { ShopHandlers.ITEM_GOLD, Tables.Int(row, 2) });
                for (int c = 3; row != null && c < 7; c += 2) if (Tables.Int(row, c) > 0 && Tables.Int(row, c + 1) > 0) paid.Add(new[] { Tables.Int(row, c), Tables.Int(row, c + 1) });
                foreach (int[] item in paid) MissionHandlers.Pay(a, item[0], item[1]);
                a.homerunEndedWeek = ended;
                a.homerunEndedPoint = endedPoint;
                a.homerunEndedRank = endedRank;
                a.progress.homerunPoint = 0;
            }
            if (ended != WeekNo()) a.homerunWeek = WeekNo();
            List<Account> rank = Ranking(s, WeekHomerunPoint);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOMERUNMODE_INFO);
            w.Serialize(WeekNo());
            w.Serialize(SecondsToNextMonday());
            w.Serialize(a.progress.homerunPoint);
            w.Serialize(RankOf(s, WeekHomerunPoint)); // the client reads the team's rank where the homeruns' field is named ("My rank")
            w.Serialize(rec[2]);
            w.Serialize((byte)rec[1]); // best combo
            w.Serialize((byte)Math.Max(0, Math.Min(255, a.homerunTicket)));
            w.Serialize(0);
            w.Serialize(string.Empty);
            w.Serialize(0);
            int n = Math.Min(10, rank.Count);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                // as the client builds the row: RankRecordInfo(rank, point), then SetUserRankInfo(user
                // key, team no, division, team name, player id, enchant, break) from the fields below
                Account x = rank[i];
                Card best = x.homerunPlayer != 0 ? x.FindCard(x.homerunPlayer) : null;   // the batter of the team's best run
                w.Serialize(WeekHomerunPoint(x));
                w.Serialize(i + 1);
                w.Serialize(best == null ? 0 : best.playerID);
                w.Serialize(best == null ? (byte)0 : best.enchant);
                w.Serialize(best == null ? (byte)0 : best.breakValue);
                w.Serialize(x.userKey);
                w.Serialize((byte)0); // division
                w.Serialize(x.teamName);
                w.Serialize(x.teamNo);
            }
            s.Send(w);
            if (endedPoint <= 0 || ended == 0 || ended == WeekNo()) return;
            // the ended week's record and rank (the client reads the rank where the homeruns' field is named,
            // as in the info's own record) and what it paid, the gold with the gold now held
            int gold = paid.Exists(x => x[0] == ShopHandlers.ITEM_GOLD) ? paid.Find(x => x[0] == ShopHandlers.ITEM_GOLD)[1] : 0;
            w = s.Packet(PROTOCOL_TYPE.E_HOMERUNMODE_REWARD);
            w.Serialize(ended);
            w.Serialize(endedPoint);
            w.Serialize(endedRank);
            w.Serialize(rec[2]);
            w.Serialize((byte)Math.Min(255, rec[1]));
            w.Serialize(gold);
            if (gold > 0) w.Serialize(a.point);
            w.Serialize((byte)paid.Count);
            foreach (int[] item in paid)
            {
                w.Serialize(item[0]);
                w.Serialize(item[1]);
            }
            s.Answer(w);
        }

        static void OnSurvivalInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s)) return;
            Account a = s.account;
            ModeProgress p = a.progress;
            int[] rec = a.Record("survival");
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_INFO);
            w.Serialize(WeekNo());
            w.Serialize(a.teamNo);
            w.Serialize(SurvivalHandlers.Status(p));
            w.Serialize((byte)0); // premium win rewards not bought
            w.Serialize(p.survivalBasicRecv); // basic win rewards taken up to these wins
            w.Serialize((byte)0); // premium win rewards taken
            w.Serialize(p.survivalPlayCount);
            w.Serialize(rec[0]);
            w.Serialize(rec[2]);
            w.Serialize(rec[1]);
            w.Serialize(Math.Max(p.survivalWin, rec[0]));
            w.Serialize(RankOf(s, x => x.Record("survival")[0], "survival"));
            w.Serialize(SmallHandlers.PremiumRewardType()); // special reward
            w.Serialize((byte)0); // league
            w.Serialize(SurvivalHandlers.MAX_PLAYS);
            w.Serialize((byte)1); // restart paid in gold
            w.Serialize(SurvivalHandlers.RESTART_POINT);
            int week = SecondsToNextMonday();
            w.Serialize(Math.Max(0, week - 2 * 86400));
            w.Serialize(week);
            w.Serialize(week);
            w.Serialize(0); // sleep time left: none, the league is open
            List<Account> rank = Ranking(s, x => x.Record("survival")[0], "survival");
            int n = Math.Min(10, rank.Count);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(i + 1);
                w.Serialize(rank[i].Record("survival")[0]);
                w.Serialize(rank[i].teamName);
                w.Serialize(rank[i].teamNo);
            }
            s.Send(w);
        }

        static void OnTurnVersusInfo(ClientSession s, PacketRead r)
        {
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO);
                return;
            }
            Account a = s.account;
            // the week of the active point ended: a week with a turn played is paid the reward of its point's grade
            // (TurnVersusActivePointGradeTBL's gold and item), and the new week's point and record start afresh
            int ended = a.turnWeek, endedPoint = a.progress.turnVersusActivePoint;
            int[] endedRecord = a.turnWeekRecord;
            bool pays = ended != 0 && ended != WeekNo() && (endedPoint > 0 || Array.Exists(endedRecord, x => x > 0));
            int gold = 0;
            List<int[]> items = new List<int[]>(); // item, count
            if (pays)
            {
                string[] grade = Tables.Rows("TurnVersusActivePointGradeTBL").FindLast(x => Tables.Int(x, 0) <= endedPoint);
                if (grade != null)
                {
                    gold = Tables.Int(grade, 4);
                    if (Tables.Int(grade, 5) > 0 && Tables.Int(grade, 6) > 0) items.Add(new[] { Tables.Int(grade, 5), Tables.Int(grade, 6) });
                }
                MissionHandlers.Pay(a, ShopHandlers.ITEM_GOLD, gold);
                foreach (int[] item in items) MissionHandlers.Pay(a, item[0], item[1]);
            }
            if (ended != WeekNo())
            {
                a.turnWeek = WeekNo();
                a.progress.turnVersusActivePoint = 0;
                a.turnWeekRecord = new int[8];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO);
            w.Serialize((byte)0);
            w.Serialize(WeekNo());
            w.Serialize(a.progress.turnVersusActivePoint);
            foreach (int x in a.turnWeekRecord) w.Serialize(x);
            w.Serialize(SecondsToNextMonday());
            TurnVersusHandlers.WriteMatches(w, s);
            w.Serialize((byte)0); // history
            s.Answer(w);
            if (!pays) return;
            // the ended week's number, active point and record, what it paid and the gold now held
            w = s.Packet(PROTOCOL_TYPE.E_TURNVERSUS_REWARD);
            w.Serialize(ended);
            w.Serialize(endedPoint);
            foreach (int x in endedRecord) w.Serialize(x);
            w.Serialize(gold);
            w.Serialize(a.point);
            w.Serialize((byte)items.Count);
            foreach (int[] item in items)
            {
                w.Serialize(item[0]);
                w.Serialize(item[1]);
            }
            s.Answer(w);
        }

        static void OnVersusInfo(ClientSession s, PacketRead r)
        {
            byte mode = r.ReadByte();
            if (!LoggedIn(s)) return;
            Account a = s.account;
            string key = "versus" + mode;
            int[] rec = a.Record(key);
            Func<Account, int> point = x => mode == 0 ? x.progress.actionRankPoint : x.progress.simulRankPoint;
            // the week of the points ended: a week of VersusDefineTBL's count of matches played or more is paid its
            // base reward and, in each kind the server ranks, the row of VersusNewWeeklyResultRewardTBL that the team's
            // place reaches (the class by its class ID, the point rank, the win streak rank), each sent with the
            // RewardInfo.Type of its kind (RewardInfo.GetRankKind); a shorter week nothing; the new week's points start at 0
            int ended = a.versusWeek[mode], endedPoint = point(a), endedRank = RankOf(s, point, key), plays = rec[0] + rec[1] + rec[2] - a.versusWeekPlays[mode];
            int streakRank = RankOf(s, x => x.Record(key)[4], key);
            List<int[]> paid = new List<int[]>(); // item, count, RewardInfo.Type
            if (ended != 0 && ended != WeekNo())
            {
                string[] define = Tables.Rows("VersusDefineTBL")[0];
                if (plays >= Tables.Int(define, 18))
                {
                    paid.Add(new[] { ShopHandlers.ITEM_GOLD, Tables.Int(define, 19), (int)Versus.RewardInfo.Type.PlayCount });
                    string[] group = Tables.Rows("VersusUserGroupPointTBL").Find(x => Tables.Int(x, 0) == mode + 1 && Tables.Int(x, 3) <= endedPoint && endedPoint <= Tables.Int(x, 4));
                    var places = new[] { (Versus.RewardInfo.Type.PlayCount, group != null ? Tables.Int(group, 1) : 0), (Versus.RewardInfo.Type.PointRank, endedRank), (Versus.RewardInfo.Type.SuccessiveRank, streakRank) };
                    foreach (var (type, place) in places)
                    {
                        int kind = (int)Versus.RewardInfo.GetRankKind(type) + 1; // the table numbers the kinds from 1
                        string[] row = Tables.Rows("VersusNewWeeklyResultRewardTBL").Find(x => Tables.Int(x, 0) == mode + 1 && Tables.Int(x, 1) == kind && Tables.Int(x, 2) <= place && place <= Tables.Int(x, 3));
                        if (row == null) continue;
                        if (Tables.Int(row, 5) > 0) paid.Add(new[] { ShopHandlers.ITEM_GOLD, Tables.Int(row, 5), (int)type });
                        for (int c = 6; c <= 8; c += 2) if (Tables.Int(row, c + 1) > 0) paid.Add(new[] { Tables.Int(row, c), Tables.Int(row, c + 1), (int)type });
                    }
                }
                foreach (int[] item in paid) MissionHandlers.Pay(a, item[0], item[1]);
                a.versusPrevRank[mode] = endedRank;
                if (mode == 0) a.progress.actionRankPoint = 0;
                else a.progress.simulRankPoint = 0;
            }
            if (ended != WeekNo())
            {
                a.versusWeek[mode] = WeekNo();
                a.versusWeekPlays[mode] = rec[0] + rec[1] + rec[2];
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_VERSUS_INFO);
            w.Serialize((byte)(mode + 1)); // the client names the answer's mode one up (Versus.Utility.GetModeType)
            w.Serialize(WeekNo());
            w.Serialize(SecondsToNextMonday()); // the season (week) ends
            MatchHandlers.RefillVersusTickets(a);
            w.Serialize(a.versusTickets);
            w.Serialize(MatchHandlers.VersusTicketRefill(a));
            w.Serialize(point(a));
            w.Serialize(RankOf(s, point, key));
            w.Serialize(rec[3]); // streak
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(a.versusPrevRank[mode]); // last week's rank
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(rec[0]);
            w.Serialize(rec[2]);
            w.Serialize(rec[1]);
            w.Serialize(rec[3]);
            w.Serialize(rec[4]);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize(0); // penalty
            List<Account> rank = Ranking(s, point, key);
            int n = Math.Min(10, rank.Count);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(i + 1);
                w.Serialize(point(rank[i]));
                w.Serialize(rank[i].versusPrevRank[mode]);
                w.Serialize(rank[i].userKey);
                w.Serialize((byte)0);
                w.Serialize(rank[i].teamNo);
                w.Serialize(rank[i].nation);
                w.Serialize(rank[i].teamName);
            }
            w.Serialize((byte)0); // last results
            s.Send(w);
            if (ended == 0 || ended == WeekNo()) return;
            // the ended week's standing and what it paid, then the gold now held
            w = s.Packet(PROTOCOL_TYPE.E_VERSUS_WEEKLY_REWARD);
            w.Serialize(ended);
            w.Serialize((byte)(mode + 1));
            w.Serialize(endedPoint);
            w.Serialize(plays);
            w.Serialize(endedRank);
            w.Serialize(streakRank);
            w.Serialize(0);
            w.Serialize(0);
            w.Serialize((byte)paid.Count);
            foreach (int[] item in paid)
            {
                w.Serialize(item[0]);
                w.Serialize(item[1]);
                w.Serialize((byte)item[2]);
            }
            w.Serialize(a.point);
            s.Answer(w);
        }
    }
}
