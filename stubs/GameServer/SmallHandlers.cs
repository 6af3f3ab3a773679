// Stand-in for the game server: the survival win-count reward, the club buff put in a slot and the
// card collection reward.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class SmallHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_SURVIVAL_WIN_REWARD_RECV, OnSurvivalWinReward);
            server.On(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM, OnBuffChange);
            server.On(PROTOCOL_TYPE.R_COLLECTION_REWARD, OnCollectionReward);
            server.On(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID, OnTeamNameByPid);
        }

        /// <summary>The team of another sign-in id (a channel account tied to it), asked before the
        /// person picks the account to keep; empty when that id has no account here.</summary>
        static void OnTeamNameByPid(ClientSession s, PacketRead r)
        {
            Account other = s.server.store.FindByPid(r.ReadString());
            s.Send(PROTOCOL_TYPE.A_GET_TEAMNAME_BY_PID, other == null ? string.Empty : other.teamName);
        }

        /// <summary>The basic track of the survival win rewards (SurvivalDefineTBL BasicReward_Type).</summary>
        public static int BasicRewardType()
        {
            return Tables.Int(Tables.Rows("SurvivalDefineTBL")[0], 9);
        }

        /// <summary>The premium track: the first SurvivalRewardTBL type above the basic one (0: none).</summary>
        public static int PremiumRewardType()
        {
            int basic = BasicRewardType(), premium = 0;
            foreach (string[] row in Tables.Rows("SurvivalRewardTBL"))
            {
                int type = Tables.Int(row, 0);
                if (type > basic && (premium == 0 || type < premium)) premium = type;
            }
            return premium;
        }

        /// <summary>Pays every step of a track reached and not yet taken (SurvivalRewardTBL: type, wins,
        /// item, count) by mail. The basic track follows the survival wins, the premium one the best
        /// wins and needs the premium goods, which this server never sold (an in-app purchase, unpaid).
        /// The answer: result, the track (nonzero premium), the wins taken up to, the items paid.</summary>
        static void OnSurvivalWinReward(ClientSession s, PacketRead r)
        {
            bool premium = r.ReadByte() != 0;
            Account a = LoggedIn(s) ? s.account : null;
            List<string[]> paid = new List<string[]>();
            byte taken = 0;
            if (a != null && !premium)
            {
                ModeProgress p = a.progress;
                int wins = a.Record("survival")[0], type = BasicRewardType();
                paid = Tables.Rows("SurvivalRewardTBL").FindAll(row => Tables.Int(row, 0) == type && Tables.Int(row, 2) > 0
                    && Tables.Int(row, 1) > p.survivalBasicRecv && Tables.Int(row, 1) <= wins);
                foreach (string[] row in paid)
                {
                    p.survivalBasicRecv = (byte)Math.Max(p.survivalBasicRecv, Tables.Int(row, 1));
                    MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, Tables.Int(row, 2), Tables.Int(row, 3), "");
                }
                taken = p.survivalBasicRecv;
                if (paid.Count > 0) s.Save();
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_SURVIVAL_WIN_REWARD_RECV);
            w.Serialize((byte)(paid.Count > 0 ? 0 : 1));
            w.Serialize((byte)(premium ? 1 : 0));
            w.Serialize(taken);
            w.Serialize((byte)paid.Count);
            foreach (string[] row in paid)
            {
                w.Serialize(Tables.Int(row, 2));
                w.Serialize(Tables.Int(row, 3));
            }
            s.Send(w);
        }

        /// <summary>The seconds left of the buff in a club slot; a buff whose time is over leaves its slot.</summary>
        public static int BuffRemain(ClubData c, int slot)
        {
            int left = Clamp((c.buffEnds[slot] - DateTime.Now).TotalSeconds);
            if (left == 0) c.buffs[2 * slot] = c.buffs[2 * slot + 1] = 0;
            return left;
        }

        /// <summary>Puts useCount of a buff bought in the buff shop into an open slot (ClubLevelUpTBL
        /// buffSlotCount of the club's level), by a level allowed to change buffs (ClubAuthorityTBL):
        /// it lasts its ClubBuffTBL remainTime a use. The answer: result, the slot, the buff, the
        /// seconds it lasts (the client's Buffs.Equip takes the time left), the club's points; the
        /// members on line are told (E_CLUB_BUFF_CHANGE).</summary>
        static void OnBuffChange(ClientSession s, PacketRead r)
        {
            r.ReadByte(); // the member's level as the client has it: the server's own decides
            byte slot = r.ReadByte();
            int buffID = r.ReadInt32();
            int uses = r.ReadByte();
            ClubData c = ClubHandlers.ClubOf(s);
            string[] buff = Tables.Row("ClubBuffTBL", buffID);
            string[] level = c == null ? null : Tables.Row("ClubLevelUpTBL", c.level);
            int held = 0;
            if (c != null) c.buffStock.TryGetValue(buffID, out held);
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE_CX.A_CLUB_BUFF_CHANGE_CONFIRM);
            if (c == null || buff == null || level == null || !ClubHandlers.Can(s, c, ClubAuthority.isModifyBuff) || uses < 1 || held < uses
                || slot >= Tables.Int(level, 3) || Tables.Int(buff, 6) > c.level)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            if (held == uses) c.buffStock.Remove(buffID);
            else c.buffStock[buffID] = held - uses;
            int seconds = Tables.Int(buff, 7) * uses;
            c.buffs[2 * slot] = buffID;
            c.buffs[2 * slot + 1] = Tables.Int(buff, 5);
            c.buffEnds[slot] = DateTime.Now.AddSeconds(seconds);
            w.Serialize((byte)0);
            w.Serialize(slot);
            w.Serialize(buffID);
            w.Serialize(seconds);
            w.Serialize((int)Math.Min(int.MaxValue, c.clubPoint));
            s.Answer(w);
            foreach (ClientSession cs in ClubHandlers.Online(c))
            {
                if (cs == s) continue;
                PacketWriter push = new PacketWriter((ushort)PROTOCOL_TYPE_CX.E_CLUB_BUFF_CHANGE);
                push.Serialize(slot);
                push.Serialize(buffID);
                push.Serialize(seconds);
                cs.Send(push);
            }
        }

        /// <summary>A card collection's reward, once: each card of the series (CollectionListTBL:
        /// collection, player, training exp, enchant) must be one of the cards sent, owned with the
        /// exp and enchant asked; the CollectionTBL reward goes by mail. 1 when taken already or
        /// unknown, 2 when the cards do not fill it.</summary>
        static void OnCollectionReward(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            List<Card> sent = new List<Card>();
            for (int n = r.ReadByte(), i = 0; i < n; ++i)
            {
                int key = r.ReadInt32();
                Card card = LoggedIn(s) ? s.account.FindCard(key) : null;
                if (card != null) sent.Add(card);
            }
            string[] row = Tables.Row("CollectionTBL", uid);
            if (!LoggedIn(s) || row == null || s.account.collections.Contains(uid))
            {
                Fail(s, PROTOCOL_TYPE.A_COLLECTION_REWARD);
                return;
            }
            bool filled = Tables.Rows("CollectionListTBL").FindAll(x => Tables.Int(x, 0) == uid).TrueForAll(x => sent.Exists(c =>
                c.playerID == Tables.Int(x, 1) && c.trainingExp >= Tables.Int(x, 2) && c.enchant >= Tables.Int(x, 3)));
            if (!filled)
            {
                Fail(s, PROTOCOL_TYPE.A_COLLECTION_REWARD, 2);
                return;
            }
            s.account.collections.Add(uid);
            MailHandlers.Send(s.account, ShopHandlers.MAIL_SHOP, Tables.Int(row, 1), Tables.Int(row, 2), "");
            s.Answer(PROTOCOL_TYPE.A_COLLECTION_REWARD, (byte)0, uid);
        }
    }
}
