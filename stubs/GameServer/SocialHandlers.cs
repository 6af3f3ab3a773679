// Stand-in for the game server: friends between the accounts the server keeps (request, confirm,
// deny, cancel, delete, search) and friendship gifts. The registration index of a friend is the
// friend's user key. Each reply follows the client's reader field by field.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SocialHandlers
    {
        /// <summary>The friends a team may have (GameCommonTBL FriendListMax; 961021 names it).</summary>
        static int MAX_FRIENDS => Tables.Int(Tables.Row("GameCommonTBL", (int)GameCommonData.FriendListMax), 1);
        const int GIFT_POINT = 10;
        /// <summary>The client's refusal for a team that is not there (DataGlobalProtocol: deleted).</summary>
        const byte NO_TEAM = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_FRIEND_REQUEST, OnRequest);
            server.On(PROTOCOL_TYPE.R_FRIEND_CONFIRM, OnConfirm);
            server.On(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY, (s, r) => OnDrop(s, r, PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY));
            server.On(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL, (s, r) => OnDrop(s, r, PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL));
            server.On(PROTOCOL_TYPE.R_FRIEND_DELETE, OnDelete);
            server.On(PROTOCOL_TYPE.R_FRIEND_SEARCH, OnSearch);
            server.On(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE, OnSendGift);
            server.On(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE, OnRecvGift);
            server.On(PROTOCOL_TYPE.R_FRIEND_REWARD, OnReward);
        }

        static Account FindTeam(ClientSession s, string name)
        {
            name = (name ?? string.Empty).Trim();
            foreach (Account other in s.server.store.all)
            {
                if (other != s.account && other.teamCreated && string.Equals(other.teamName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return other;
                }
            }
            return null;
        }

        /// <summary>Sends a request to a team by name; two teams asking each other become friends. The
        /// refusals are the client's: no such team, 7 list full, 8 asked already, 9 a friend already.</summary>
        static void OnRequest(ClientSession s, PacketRead r)
        {
            string name = r.ReadString();
            Account a = s.account;
            Account f = LoggedIn(s) ? FindTeam(s, name) : null;
            byte result = f == null ? NO_TEAM : a.friends.Contains(f.userKey) ? (byte)9 : a.friendRequestsSent.Contains(f.userKey) ? (byte)8 : a.friends.Count >= MAX_FRIENDS ? (byte)7 : (byte)0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_REQUEST);
            w.Serialize(result);
            if (result == 0)
            {
                if (f.friendRequestsSent.Remove(a.userKey))
                {
                    a.friends.Add(f.userKey);
                    f.friends.Add(a.userKey);
                }
                else
                {
                    a.friendRequestsSent.Add(f.userKey);
                    ClientSession fs = s.server.GameSession(f.userKey);
                    if (fs != null) fs.Send(fs.Packet(PROTOCOL_TYPE.E_FRIEND_REQUEST)); // the asked team's friend mark
                }
                w.Serialize(f.teamNo);
                w.Serialize(f.userKey);
                w.Serialize((byte)0);
                w.Serialize(f.teamName);
                s.Save();
            }
            s.Send(w);
        }

        /// <summary>Accepts a request received.</summary>
        static void OnConfirm(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // division
            int userKey = r.ReadInt32();
            Account a = s.account;
            Account f = LoggedIn(s) ? s.server.store.FindByUserKey(userKey) : null;
            if (f == null || !f.friendRequestsSent.Contains(a.userKey) || a.friends.Count >= MAX_FRIENDS)
            {
                Fail(s, PROTOCOL_TYPE.A_FRIEND_CONFIRM);
                return;
            }
            f.friendRequestsSent.Remove(a.userKey);
            a.friendRequestsSent.Remove(f.userKey);
            if (!a.friends.Contains(f.userKey)) a.friends.Add(f.userKey);
            if (!f.friends.Contains(a.userKey)) f.friends.Add(a.userKey);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_CONFIRM);
            w.Serialize((byte)0);
            w.Serialize(f.userKey); // registration index
            ModeHandlers.WriteFriendHead(w, f);
            w.Serialize(Clamp((DateTime.Now - f.lastLogin).TotalHours)); // the client counts hours
            w.Serialize((byte)(s.server.GameSession(f.userKey) != null ? 1 : 0)); // online
            w.Serialize(f.clubKey);
            w.Serialize(string.Empty);
            w.Serialize(0);
            s.Answer(w);
        }

        /// <summary>Deny a request received, cancel one sent, or end a friendship.</summary>
        static void OnDrop(ClientSession s, PacketRead r, PROTOCOL_TYPE answer)
        {
            r.ReadByte(); // division
            int userKey = r.ReadInt32();
            Account a = s.account;
            Account f = LoggedIn(s) ? s.server.store.FindByUserKey(userKey) : null;
            bool changed = false;
            if (f != null)
            {
                if (answer == PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY) changed = f.friendRequestsSent.Remove(a.userKey);
                else if (answer == PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL) changed = a.friendRequestsSent.Remove(f.userKey);
            }
            if (!changed)
            {
                Fail(s, answer);
                return;
            }
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(userKey);
            s.Answer(w);
        }

        /// <summary>Ends a friendship on both sides; answers the friend's registration index.</summary>
        static void OnDelete(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // division
            int userKey = r.ReadInt32();
            Account f = LoggedIn(s) ? s.server.store.FindByUserKey(userKey) : null;
            if (f == null || !s.account.friends.Remove(userKey))
            {
                Fail(s, PROTOCOL_TYPE.A_FRIEND_DELETE);
                return;
            }
            f.friends.Remove(s.account.userKey);
            s.Answer(PROTOCOL_TYPE.A_FRIEND_DELETE, (byte)0, userKey);
        }

        static void OnSearch(ClientSession s, PacketRead r)
        {
            string name = r.ReadString();
            Account f = LoggedIn(s) ? FindTeam(s, name) : null;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_SEARCH);
            w.Serialize(f == null ? NO_TEAM : (byte)0);
            if (f != null)
            {
                w.Serialize(f.teamName);
            }
            s.Send(w);
        }

        static void NewGiftDay(Account a)
        {
            if (a.friendGiftDay.Date != DateTime.Now.Date)
            {
                a.friendGiftDay = DateTime.Now;
                a.friendGiftsSent.Clear();
            }
        }

        static List<int> ReadFriends(PacketRead r)
        {
            int count = r.ReadByte();
            List<int> keys = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                keys.Add(r.ReadInt32());
                r.ReadByte();
            }
            return keys;
        }

        /// <summary>Once a day to each friend: the friend gets a gift waiting, the sender friendship points.</summary>
        static void OnSendGift(ClientSession s, PacketRead r)
        {
            List<int> keys = ReadFriends(r);
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE);
                return;
            }
            Account a = s.account;
            NewGiftDay(a);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE);
            w.Serialize((byte)0);
            w.Serialize((byte)keys.Count);
            int sent = 0;
            foreach (int key in keys)
            {
                Account f = a.friends.Contains(key) ? s.server.store.FindByUserKey(key) : null;
                bool ok = f != null && !a.friendGiftsSent.Contains(key);
                if (ok)
                {
                    a.friendGiftsSent.Add(key);
                    f.friendGiftsWaiting.Add(a.userKey);
                    a.friendShipPoint += GIFT_POINT;
                    ++sent;
                }
                w.Serialize((byte)(ok ? 0 : 1));
                w.Serialize(key);
                w.Serialize((byte)0); // relation
                w.Serialize(Clamp((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds));
            }
            w.Serialize(a.friendShipPoint);
            w.Serialize((byte)sent);
            s.Answer(w);
        }

        /// <summary>Takes the gifts friends sent: friendship points for each.</summary>
        static void OnRecvGift(ClientSession s, PacketRead r)
        {
            List<int> keys = ReadFriends(r);
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE);
                return;
            }
            Account a = s.account;
            List<byte> results = new List<byte>();
            int taken = 0;
            foreach (int key in keys)
            {
                bool ok = a.friendGiftsWaiting.Remove(key);
                if (ok)
                {
                    a.friendShipPoint += GIFT_POINT;
                    ++taken;
                }
                results.Add((byte)(ok ? 0 : 1));
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE);
            w.Serialize((byte)0);
            w.Serialize(a.friendShipPoint);
            w.Serialize((byte)keys.Count);
            for (int i = 0; i < keys.Count; ++i)
            {
                w.Serialize(results[i]);
                w.Serialize(keys[i]);
            }
            w.Serialize((byte)taken);
            s.Answer(w);
        }

        /// <summary>Pays the reward of the team's FriendRewardTBL step once its friendship points reach
        /// the step's maxFriendshipPoint (the steps' bands count the points in total), and moves to the next step.</summary>
        static void OnReward(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            string[] step = LoggedIn(s) ? Tables.Row("FriendRewardTBL", a.friendRewardUID) : null;
            if (step == null || a.friendShipPoint < Tables.Int(step, 1))
            {
                Fail(s, PROTOCOL_TYPE.A_FRIEND_REWARD);
                return;
            }
            MissionHandlers.Pay(a, Tables.Int(step, 4), Tables.Int(step, 5));
            a.friendRewardUID++;
            s.Answer(PROTOCOL_TYPE.A_FRIEND_REWARD, (byte)0, Tables.Int(step, 4), Tables.Int(step, 5), a.friendShipPoint, a.friendRewardUID);
        }
    }
}
