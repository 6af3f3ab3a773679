// Stand-in for the game server: integrated records and the hall of fame, computed from the results
// the match handlers recorded on each account. Replies follow the client's readers.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class RecordHandlers
    {
        const int RECORD_SIZE = 18;
        static readonly string[] loadModes = { "versus0", "versus1", "season" };
        static readonly string[] allModes = { "versus0", "versus1", "season", "turnversus", "survival", "friendly" };

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_RECORD_LOAD, OnRecordLoad);
            server.On(PROTOCOL_TYPE.R_RECORD_HOMERUN, OnRecordHomerun);
            server.On(PROTOCOL_TYPE.R_HOF_LIST, OnHofList);
            server.On(PROTOCOL_TYPE.R_HOF_RANK, OnHofRank);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_RECORD, OnCardRecord);
        }

        /// <summary>All wins of a team over the modes: the hall of fame's record.</summary>
        static long TotalWins(Account a)
        {
            long n = 0;
            foreach (string m in allModes)
            {
                n += a.Record(m)[0];
            }
            return n;
        }

        static void OnRecordLoad(ClientSession s, PacketRead r)
        {
            byte type = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_RECORD_LOAD);
            if (!LoggedIn(s) || type >= loadModes.Length)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            int[] rec = s.account.Record(loadModes[type]);
            w.Serialize((byte)0);
            w.Serialize(type);
            w.Serialize((byte)0); // batters: no per-player stats are kept
            w.Serialize((byte)0); // pitchers
            for (int i = 0; i < 2 * RECORD_SIZE; ++i)
            {
                w.Serialize(0);   // team totals
            }
            w.Serialize(rec[0]);
            w.Serialize(rec[1]);
            w.Serialize(rec[2]);
            s.Send(w);
        }

        /// <summary>The team's derby player with its best point, distance, homeruns and combo.</summary>
        static void OnRecordHomerun(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_RECORD_HOMERUN);
            if (!LoggedIn(s))
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Account a = s.account;
            int[] rec = a.Record("homerun");
            bool any = a.homerunPlayer != 0 && a.FindCard(a.homerunPlayer) != null;
            double[] scores = { a.progress.homerunPoint, rec[2], rec[0], 0 };
            w.Serialize((byte)0);
            foreach (double score in scores)
            {
                w.Serialize((byte)(any ? 1 : 0));
                if (any)
                {
                    w.Serialize(a.homerunPlayer);
                    w.Serialize((byte)0);
                    w.Serialize(0);
                    w.Serialize(score);
                }
            }
            s.Send(w);
        }

        static List<Account> HofRanking(ClientSession s)
        {
            return LobbyInfoHandlers.Ranking(s, a => (int)Math.Min(int.MaxValue, TotalWins(a)));
        }

        /// <summary>The record kinds of the hall of fame (HOFTypeDefineTBL): each counts a team's wins.</summary>
        static List<int> HofKinds()
        {
            return Tables.Rows("HOFTypeDefineTBL").ConvertAll(row => Tables.Int(row, 0));
        }

        /// <summary>Each record kind's leader, total and weekly, then the team's own record and rank in each.</summary>
        static void OnHofList(ClientSession s, PacketRead r)
        {
            List<Account> rank = HofRanking(s);
            List<int> kinds = rank.Count > 0 ? HofKinds() : new List<int>();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOF_LIST);
            w.Serialize(LobbyInfoHandlers.WeekNo());
            w.Serialize(LobbyInfoHandlers.SecondsToNextMonday());
            for (int list = 0; list < 2; ++list) // total, weekly
            {
                w.Serialize((byte)kinds.Count);
                foreach (int kind in kinds)
                {
                    Account a = rank[0];
                    w.Serialize(kind);
                    w.Serialize(TotalWins(a));
                    w.Serialize(1);
                    w.Serialize(0);
                    w.Serialize(a.teamNo);
                    w.Serialize(a.teamName);
                    w.Serialize(a.nation);
                    w.Serialize((byte)0);
                }
            }
            int mine = s.account == null ? -1 : rank.IndexOf(s.account);
            for (int list = 0; list < 2; ++list) // the team's own entries
            {
                w.Serialize((byte)(mine >= 0 ? kinds.Count : 0));
                if (mine < 0) continue;
                foreach (int kind in kinds)
                {
                    w.Serialize(kind);
                    w.Serialize(TotalWins(s.account));
                    w.Serialize(mine + 1);
                }
            }
            s.Send(w);
        }

        static void OnHofRank(ClientSession s, PacketRead r)
        {
            byte type = r.ReadByte();
            int subType = r.ReadInt32();
            int weekly = r.ReadInt32();
            List<Account> rank = HofRanking(s);
            int mine = s.account == null ? -1 : rank.IndexOf(s.account);
            int n = Math.Min(50, rank.Count);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_HOF_RANK);
            w.Serialize(type);
            w.Serialize(subType);
            w.Serialize(weekly);
            w.Serialize(mine + 1);
            w.Serialize(s.account == null ? 0L : TotalWins(s.account));
            w.Serialize(0);
            w.Serialize((byte)n);
            for (int i = 0; i < n; ++i)
            {
                w.Serialize(rank[i].userKey);
                w.Serialize(TotalWins(rank[i]));
                w.Serialize(0);
                w.Serialize(i + 1);
                w.Serialize((byte)0);
                w.Serialize(rank[i].teamName);
                w.Serialize(rank[i].teamNo);
                w.Serialize(rank[i].nation);
            }
            s.Send(w);
        }

        /// <summary>No per-player match stats are kept: the card's records are all zero.</summary>
        static void OnCardRecord(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            r.ReadByte();
            int max = RECORD_SIZE; // the record kinds of a card (PitcherRecord.Type.RecordMax)
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_RECORD);
            w.Serialize(uid);
            for (int i = 0; i < max; ++i) w.Serialize((short)0);
            for (int i = 0; i < max; ++i) w.Serialize(0);
            w.Serialize((byte)0);
            w.Serialize((byte)0);
            s.Send(w);
        }
    }
}
