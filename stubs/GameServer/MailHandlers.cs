// Stand-in for the game server: taking mail. Money mails pay the account, item mails go to the
// inventory, player card and player pack mails become cards. The reply follows the client's reader section by section.
// A player's card is mailed as the client's mail row reads it: ItemTBL's player card (a user pack)
// with the player as its count, a mail a card.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class MailHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_MAIL_RECV, OnMailRecv);
        }

        /// <summary>ItemTBL's player card (a user pack): a mail of it gives the card of the player
        /// its count names.</summary>
        public const int ITEM_PLAYER_CARD = 3401;

        /// <summary>Mails the card of a player (a new card is +1).</summary>
        public static Mail SendCard(Account a, int mailType, int playerID, string teamName, byte enchant = 1, byte breakValue = 0)
        {
            Mail m = Send(a, mailType, ITEM_PLAYER_CARD, playerID, teamName);
            m.enchant = enchant;
            m.breakValue = breakValue;
            return m;
        }

        /// <summary>Puts a mail in the account's mailbox; a player's cards (a player id no item
        /// has) go as a mail a card (the first returned).</summary>
        public static Mail Send(Account a, int mailType, int itemID, int count, string teamName)
        {
            if (Tables.IsPlayer(itemID) && Tables.Row("ItemTBL", itemID) == null)
            {
                Mail first = SendCard(a, mailType, itemID, teamName);
                for (int i = 1; i < count; ++i) SendCard(a, mailType, itemID, teamName);
                return first;
            }
            Mail m = new Mail();
            m.uid = a.nextMailUID++;
            m.mailType = mailType;
            m.itemID = itemID;
            m.count = count;
            m.teamName = teamName ?? string.Empty;
            m.sent = DateTime.Now;
            a.mails.Add(m);
            return m;
        }

        /// <summary>A mail's item and count as the client's mail row reads them (MailListItem): a
        /// staff pack's count is the staff it gives (ItemTBL's value); others as they are.</summary>
        public static void WriteItem(PacketWriter w, Mail m)
        {
            w.Serialize(m.itemID);
            w.Serialize(StaffPack(m.itemID) is string[] pack ? Tables.Int(pack, 5) : m.count);
        }

        /// <summary>The ItemTBL row of a staff pack item; null for any other item.</summary>
        public static string[] StaffPack(int itemID) => Tables.Row("ItemTBL", itemID) is string[] item && Tables.Int(item, 4) == (int)ITEM_EFFECT_CATEGORY.UserStaffPack ? item : null;

        static void OnMailRecv(ClientSession s, PacketRead r)
        {
            int count = r.ReadByte();
            List<int> uids = new List<int>();
            for (int i = 0; i < count; ++i)
            {
                r.ReadInt32(); // type
                r.ReadInt32(); // item
                r.ReadInt32(); // count
                uids.Add(r.ReadInt32());
                r.ReadByte();
                r.ReadByte();
                r.ReadString();
            }
            Account a = s.account;
            List<Mail> taken = LoggedIn(s) ? a.mails.FindAll(m => uids.Contains(m.uid)) : new List<Mail>();
            if (taken.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_MAIL_RECV);
                return;
            }
            int gold = 0, cash = 0, mileage = 0;
            List<Item> items = new List<Item>();
            List<int> itemCounts = new List<int>();
            List<Card> cards = new List<Card>();
            List<Staff> staffs = new List<Staff>();
            List<Equip> equips = new List<Equip>();
            foreach (Mail m in taken)
            {
                a.mails.Remove(m);
                if (m.itemID == ITEM_PLAYER_CARD)
                {
                    Card c = a.AddCard(m.count);
                    c.enchant = Math.Max((byte)1, m.enchant);
                    c.breakValue = m.breakValue;
                    c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
                    cards.Add(c);
                }
                else if (m.itemID == ShopHandlers.ITEM_GOLD) gold += m.count;
                else if (m.itemID == ShopHandlers.ITEM_CASH) cash += m.count;
                else if (m.itemID == ShopHandlers.ITEM_MILEAGE) mileage += m.count;
                else if (ShopHandlers.PackPlayers(m.itemID) is List<int> players)
                {
                    // a player pack (the mail's item; a player comes as ITEM_PLAYER_CARD): a player drawn from its players a pack, as the shop opens one
                    for (int i = 0; i < Math.Max(1, m.count); ++i)
                    {
                        Card c = a.AddCard(players[random.Next(players.Count)]);
                        c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
                        cards.Add(c);
                    }
                }
                else if (StaffPack(m.itemID) is string[] pack)
                {
                    // a staff pack: the StaffTBL staff of the item's value, one a pack
                    for (int i = 0; i < Math.Max(1, m.count); ++i)
                    {
                        Staff st = new Staff { uniqueID = a.NewUniqueID(), staffID = Tables.Int(pack, 5) };
                        a.staffs.Add(st);
                        staffs.Add(st);
                    }
                }
                else if (EquipHandlers.AddPiece(a, m.itemID) is Equip piece)
                {
                    // equipment: one piece a count
                    equips.Add(piece);
                    for (int i = 1; i < m.count; ++i) equips.Add(EquipHandlers.AddPiece(a, m.itemID));
                }
                else
                {
                    items.Add(a.AddItem(m.itemID, m.count));
                    itemCounts.Add(m.count);
                }
            }
            a.point += gold;
            a.cash += cash;
            a.mileage += mileage;

            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_MAIL_RECV);
            w.Serialize((byte)0);
            // money
            w.Serialize(gold);
            w.Serialize(cash);
            w.Serialize(mileage);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(a.mileage);
            // mails opened
            w.Serialize((byte)taken.Count);
            foreach (Mail m in taken)
            {
                w.Serialize(m.uid);
                WriteItem(w, m);
                w.Serialize((byte)0);
            }
            // items
            w.Serialize((byte)items.Count);
            for (int i = 0; i < items.Count; ++i)
            {
                w.Serialize(items[i].uniqueID);
                w.Serialize(items[i].itemID);
                w.Serialize(itemCounts[i]);
                w.Serialize((byte)0); // not a period item
            }
            // player cards
            w.Serialize((byte)cards.Count);
            foreach (Card c in cards)
            {
                WriteCard(w, c);
                w.Serialize((byte)0); // rental
                w.Serialize(c.breakValue);
                w.Serialize(string.Empty);
            }
            w.Serialize((byte)equips.Count); // equipment: unique id, item, exp, transcend
            foreach (Equip e in equips)
            {
                w.Serialize(e.uniqueID);
                w.Serialize(e.itemID);
                w.Serialize(e.enchant);
                w.Serialize(e.transcend);
            }
            w.Serialize((byte)staffs.Count); // staff cards
            foreach (Staff st in staffs)
            {
                w.Serialize(st.uniqueID);
                w.Serialize(st.staffID);
                w.Serialize(st.grade);
                w.Serialize(0); // enchant deck
            }
            w.Serialize((byte)0); // staff stats
            w.Serialize((byte)0); // staff skills
            s.Answer(w);
        }
    }
}
