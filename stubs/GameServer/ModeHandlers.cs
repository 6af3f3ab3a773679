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

        static int SecondsToNextMonday()
        {
            DateTime now = DateTime.Now;
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
            return (int)(now.Date.AddDays(days == 0 ? 7 : days) - now).TotalSeconds;
        }

        static void OnGameModeLobbyInfo(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // the client has season data of its own
            if (s.account == null)
            {
                return;
            }
            ModeProgress p = s.account.progress;
            int week = SecondsToNextMonday();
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
            w.Serialize(Rank(s, a => a.progress.homerunPoint));
            w.Serialize(p.homerunPoint);
            w.Serialize((byte)0);
            // turn versus
            w.Serialize(week);
            w.Serialize(p.turnVersusActivePoint);
            w.Serialize(p.turnCount);
            w.Serialize((byte)0);
            // survival
            w.Serialize(p.survivalState);
            w.Serialize(week);
            w.Serialize(p.survivalWin);
            w.Serialize(p.survivalLose);
            s.Send(w);
        }

        static void WriteFriendHead(PacketWriter w, Account f)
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
            w.Serialize(0); // next reward
            w.Serialize((byte)friends.Count);
            foreach (Account f in friends)
            {
                w.Serialize(f.userKey); // registration index
                w.Serialize(f.teamNo);
                w.Serialize(f.userKey);
                w.Serialize((byte)0);
                w.Serialize(f.teamName);
                w.Serialize(f.nation);
                w.Serialize((byte)(a.friendGiftDay.Date == DateTime.Now.Date && a.friendGiftsSent.Contains(f.userKey) ? 0 : 1)); // can send
                w.Serialize((byte)(a.friendGiftsWaiting.Contains(f.userKey) ? 1 : 0)); // gift to receive
                w.Serialize((int)Math.Min(int.MaxValue, (DateTime.Now - f.lastLogin).TotalSeconds));
                w.Serialize((byte)0); // online
                w.Serialize(0);       // club
                w.Serialize(string.Empty);
                w.Serialize(0);
                w.Serialize((byte)0); // relation
                w.Serialize(0);       // expire
                w.Serialize((byte)0); // versus play
                w.Serialize((byte)0);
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
