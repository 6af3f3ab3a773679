// Stand-in for the game server: team management (lineup, card lock, enchant, awaken, limit break,
// training, stats, inventory, staff lock and release). Each reply follows the client's reader.
using System;
using System.Collections.Generic;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class TeamManageHandlers
    {
        const int MAX_TRAINING_SLOTS = 5;

        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TEAMCARD_LOCK, OnCardLock);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP, (s, r) => OnSwapLineup(s, r, PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP));
            server.On(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION, (s, r) => OnSwapLineup(s, r, PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION));
            server.On(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN, OnSwapInven);
            server.On(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE, OnLineupOptimize);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT, OnEnchant);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE, OnEnchantCardPrice);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_RELEASE, OnRelease);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_AWAKEN, OnAwaken);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_LIMITBREAK, OnLimitBreak);
            server.On(PROTOCOL_TYPE.R_TRAINING_INFO, OnTrainingInfo);
            server.On(PROTOCOL_TYPE.R_TRAINING_START, OnTrainingStart);
            server.On(PROTOCOL_TYPE.R_TRAINING_END, OnTrainingEnd);
            server.On(PROTOCOL_TYPE.R_TRAINING_CANCEL, OnTrainingCancel);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT, OnUpdateStat);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT, OnResetStat);
            server.On(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM, OnUseExpItem);
            server.On(PROTOCOL_TYPE.R_PLAYER_INVENTORY_EXTEND, OnInventoryExtend);
            server.On(PROTOCOL_TYPE.R_STAFF_LOCK, OnStaffLock);
            server.On(PROTOCOL_TYPE.R_STAFF_RELEASE, OnStaffRelease);
            server.On(PROTOCOL_TYPE.R_STAFF_INVENTORY_EXTEND, OnStaffInventoryExtend);
            server.On(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD, OnTrainingSlotAdd);
            server.On(PROTOCOL_TYPE.R_TEAM_CHANGE, OnTeamChange);
            server.On(PROTOCOL_TYPE.R_CARD_PRICE, OnCardPrice);
        }

        static List<int> ReadUIDs(PacketRead r)
        {
            int count = r.ReadByte();
            List<int> ids = new List<int>(count);
            for (int i = 0; i < count; ++i)
            {
                ids.Add(r.ReadInt32());
            }
            return ids;
        }

        static void OnCardLock(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            bool isLock = r.ReadInt32() != 0;
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_LOCK);
                return;
            }
            List<Card> cards = new List<Card>();
            foreach (int id in ids)
            {
                Card c = s.account.FindCard(id);
                if (c != null)
                {
                    c.locked = isLock;
                    cards.Add(c);
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_LOCK);
            w.Serialize((byte)0);
            w.Serialize((byte)(isLock ? 1 : 0));
            w.Serialize((byte)cards.Count);
            foreach (Card c in cards)
            {
                w.Serialize(c.uniqueID);
            }
            s.Answer(w);
        }

        /// <summary>Two lineup cards trade places (position and order), or for the position swap
        /// only their fielding positions (each keeps its batting order). The reply gives each card
        /// the place the other one takes: the client puts dest where src's fields say and src where
        /// dest's fields say.</summary>
        static void OnSwapLineup(ClientSession s, PacketRead r, PROTOCOL_TYPE answer)
        {
            byte rosterNo = r.ReadByte();
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            int destUID = r.ReadInt32();
            r.ReadInt32();
            int srcUID = r.ReadInt32();
            r.ReadInt32();
            byte dh = r.ReadByte();
            Card dest = LoggedIn(s) ? s.account.FindCard(destUID) : null;
            Card src = LoggedIn(s) ? s.account.FindCard(srcUID) : null;
            if (dest == null || src == null || dest.position < 0 || src.position < 0)
            {
                Fail(s, answer);
                return;
            }
            bool positionOnly = answer == PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION;
            int destPosition = dest.position, destSlot = dest.slot;
            dest.position = src.position;
            src.position = destPosition;
            if (!positionOnly)
            {
                dest.slot = src.slot;
                src.slot = destSlot;
            }
            PacketWriter w = s.Packet(answer);
            w.Serialize((byte)0);
            w.Serialize(rosterNo);
            w.Serialize(dest.uniqueID);
            w.Serialize((byte)src.position);        // where src goes
            w.Serialize((byte)Math.Max(0, src.slot));
            w.Serialize(src.uniqueID);
            w.Serialize((byte)dest.position);       // where dest goes
            w.Serialize((byte)Math.Max(0, dest.slot));
            w.Serialize(dh);
            s.Answer(w);
        }

        /// <summary>A card from the inventory (src) takes the lineup place of dest, which leaves the lineup.</summary>
        static void OnSwapInven(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            int destUID = r.ReadInt32();
            r.ReadInt32();
            int srcUID = r.ReadInt32();
            r.ReadInt32();
            Card dest = LoggedIn(s) ? s.account.FindCard(destUID) : null;
            Card src = LoggedIn(s) ? s.account.FindCard(srcUID) : null;
            if (dest == null || src == null || dest.position < 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN);
                return;
            }
            int srcOldPos = src.position >= 0 ? src.position : dest.position;
            int srcOldSlot = src.position >= 0 ? src.slot : dest.slot;
            src.position = dest.position;
            src.slot = dest.slot;
            dest.position = -1;
            dest.slot = -1;
            s.Answer(PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN, (byte)0, rosterNo, dest.uniqueID, src.uniqueID, (byte)src.position, (byte)Math.Max(0, src.slot), (byte)srcOldPos, (byte)Math.Max(0, srcOldSlot));
        }

        /// <summary>Stores the lineup the client optimized: each card's position and order; a card of
        /// that side (pitchers or batters) the list leaves out is out of the lineup.</summary>
        static void OnLineupOptimize(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            bool pitchers = r.ReadByte() == 0; // lineup selection: 0 the pitchers, 1 the batters
            int count = r.ReadByte();
            List<int[]> rows = new List<int[]>();
            for (int i = 0; i < count; ++i)
            {
                rows.Add(new int[] { r.ReadInt32(), r.ReadByte(), r.ReadByte(), r.ReadByte() });
            }
            if (!LoggedIn(s) || rows.Exists(x => s.account.FindCard(x[0]) == null))
            {
                Fail(s, PROTOCOL_TYPE.A_LINEUP_OPTIMIZE);
                return;
            }
            foreach (Card c in s.account.cards)
            {
                if (rows.Exists(x => x[0] == c.uniqueID))
                {
                    int[] x = rows.Find(y => y[0] == c.uniqueID);
                    c.position = x[1];
                    c.slot = x[2];
                }
                else if (c.position >= 0 && Reply.IsPitcherPosition(c.position) == pitchers)
                {
                    c.position = -1;
                    c.slot = -1;
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_LINEUP_OPTIMIZE);
            w.Serialize((byte)0);
            w.Serialize(rosterNo);
            w.Serialize((byte)rows.Count);
            foreach (int[] x in rows)
            {
                w.Serialize(x[0]);
                w.Serialize((byte)x[1]);
                w.Serialize((byte)x[2]);
                w.Serialize((byte)x[3]);
            }
            s.Answer(w);
        }

        /// <summary>Enchant: a second card of the same player is used up, the cost of
        /// ManageEnchantPerTBL (the player's kind, the target's enchant) paid in points. The chance
        /// is the table's for the material's enchant plus the points built up by earlier failures (1e8 is
        /// sure); a perfect item makes it sure. A failure adds half the chance to the built-up
        /// points and, unless protected (paid in cash), puts the target back to +1.</summary>
        static void OnEnchant(ClientSession s, PacketRead r)
        {
            int destUID = r.ReadInt32();
            int srcUID = r.ReadInt32();
            int itemUID = r.ReadInt32();
            bool protect = r.ReadByte() != 0;
            int protectCost = r.ReadInt32();
            Account a = s.account;
            Card dest = LoggedIn(s) ? a.FindCard(destUID) : null;
            Card src = LoggedIn(s) ? a.FindCard(srcUID) : null;
            string[] per = dest == null ? null : EnchantPer(dest);
            if (dest == null || src == null || dest == src || src.playerID != dest.playerID || src.locked || dest.enchant >= 10 || per == null)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_ENCHANT);
                return;
            }
            long cost = long.Parse(per[2]);
            if (protect && a.cash < protectCost)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, 2);
                return;
            }
            if (!a.Pay(cost))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, 3);
                return;
            }
            if (protect)
            {
                a.cash -= protectCost;
            }
            bool perfect = itemUID != 0 && a.UseItem(itemUID, 1);
            long chance = long.Parse(per[2 + Math.Clamp((int)src.enchant, 1, 10)]);
            bool success = perfect || random.Next(100000000) < chance + dest.enchantPoint;
            if (success)
            {
                dest.enchant++;
                dest.enchantPoint = 0;
            }
            else
            {
                dest.enchantPoint = (int)Math.Min(100000000L, dest.enchantPoint + chance / 2);
                if (!protect)
                {
                    dest.enchant = 1;
                }
            }
            for (int roster = Roster.defRosterNo; roster <= a.rosterCount; ++roster)
            {
                using IDisposable view = a.View(roster);
                if (src.position >= 0 && dest.position < 0)
                {
                    dest.position = src.position; // the target takes the material's lineup place in each roster
                    dest.slot = src.slot;
                }
            }
            a.cards.Remove(src);
            dest.price = RecruitHandlers.MarketPrice(dest.playerID, dest.enchant, dest.breakValue);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT);
            w.Serialize((byte)0);
            w.Serialize((byte)(success ? 1 : 0));
            w.Serialize((byte)(protect ? 1 : 0)); // a failure keeps the enchant
            w.Serialize(dest.uniqueID);
            w.Serialize(dest.enchant);
            w.Serialize(src.uniqueID);
            w.Serialize((byte)1);                  // materials used
            w.Serialize(perfect ? itemUID : 0);
            w.Serialize(perfect ? a.ItemCount(itemUID) : 0);
            w.Serialize(a.point);
            w.Serialize(a.cash);
            w.Serialize(dest.price);
            w.Serialize(dest.enchantPoint);
            s.Answer(w);
        }

        /// <summary>The points ManageReleaseTBL returns for the card's player kind and enchant.</summary>
        static long ReleaseReturn(Card c)
        {
            string[] player = Tables.Rows("PlayerTBL").Find(x => x[0] == c.playerID.ToString());
            string[] row = player == null ? null : Tables.Rows("ManageReleaseTBL").Find(x => x[0] == player[5] && x[1] == c.enchant.ToString());
            return row == null ? 0 : long.Parse(row[4]);
        }

        /// <summary>The card's player kind (PlayerTBL).</summary>
        static int Kind(Card c)
        {
            string[] player = Tables.Rows("PlayerTBL").Find(x => x[0] == c.playerID.ToString());
            return player == null ? 0 : Tables.Int(player, 5);
        }

        /// <summary>The ManageEnchantPerTBL row of the card's player kind and enchant.</summary>
        static string[] EnchantPer(Card c)
        {
            string[] player = Tables.Rows("PlayerTBL").Find(x => x[0] == c.playerID.ToString());
            return player == null ? null : Tables.Rows("ManageEnchantPerTBL").Find(x => x[0] == player[5] && x[1] == c.enchant.ToString());
        }

        static void OnEnchantCardPrice(ClientSession s, PacketRead r)
        {
            byte manageType = r.ReadByte(); // 1: the limit break, the same enchant at the next break
            int playerID = r.ReadInt32();
            byte enchant = r.ReadByte();
            byte breakValue = r.ReadByte();
            byte nextEnchant = manageType == 1 ? enchant : (byte)Math.Min(10, enchant + 1);
            byte nextBreak = (byte)(breakValue + (manageType == 1 ? 1 : 0));
            s.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, playerID, enchant, breakValue, RecruitHandlers.MarketPrice(playerID, enchant, breakValue), nextEnchant, nextBreak, RecruitHandlers.MarketPrice(playerID, nextEnchant, nextBreak));
        }

        /// <summary>Releases unlocked cards outside the lineup; each pays back a share of its price in points.</summary>
        static void OnRelease(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_RELEASE);
                return;
            }
            Account a = s.account;
            List<Card> gone = new List<Card>();
            foreach (int id in ids)
            {
                Card c = a.FindCard(id);
                if (c != null && !c.locked && c.position < 0)
                {
                    gone.Add(c);
                }
            }
            if (gone.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_RELEASE, 2);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_RELEASE);
            w.Serialize((byte)0);
            w.Serialize((byte)gone.Count);
            foreach (Card c in gone)
            {
                a.point += ReleaseReturn(c);
                a.cards.Remove(c);
                w.Serialize(c.uniqueID);
            }
            w.Serialize(a.point); // the client applies it as the points left
            s.Answer(w);
        }

        /// <summary>Awaken: a card of the same player is used up for one enchant step more.</summary>
        static void OnAwaken(ClientSession s, PacketRead r)
        {
            int baseUID = r.ReadInt32();
            int materialUID = r.ReadInt32();
            byte protect = r.ReadByte();
            r.ReadInt64(); // price the client saw
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(baseUID) : null;
            Card m = LoggedIn(s) ? a.FindCard(materialUID) : null;
            // as the client lists them: a target from the lowest to below the highest awaken enchant
            // (ManageDefineTBL), a material out of the lineup at the lowest or more; the cost is
            // ManageAwakenPerTBL's (target kind and enchant, material kind), with protection
            // ManageAwakenProtectTBL's (target kind, price range) on top
            string[] define = Tables.Rows("ManageDefineTBL").Count > 0 ? Tables.Rows("ManageDefineTBL")[0] : new string[0];
            string[] per = c == null || m == null ? null : Tables.Rows("ManageAwakenPerTBL").Find(x => Tables.Int(x, 0) == Kind(c) && Tables.Int(x, 1) == c.enchant && Tables.Int(x, 4) == Kind(m));
            string[] guard = c == null ? null : Tables.Rows("ManageAwakenProtectTBL").Find(x => Tables.Int(x, 0) == Kind(c) && long.Parse(x[1]) <= c.price && c.price <= long.Parse(x[2]));
            if (c == null || m == null || c == m || m.locked || m.position >= 0 || c.enchant < Tables.Int(define, 0) || c.enchant >= Tables.Int(define, 1)
                || m.enchant < Tables.Int(define, 0) || per == null || (protect != 0 && guard == null))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_AWAKEN, (byte)Defines.ResAwakenPlayerInfo.RES_FAIL_NOT_AWAKEN_TARGET);
                return;
            }
            long cost = long.Parse(per[2]) + (protect != 0 ? long.Parse(guard[3]) : 0);
            long cash = long.Parse(per[3]) + (protect != 0 ? long.Parse(guard[4]) : 0);
            if (a.cash < cash || !a.Pay(cost))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_AWAKEN, (byte)Defines.ResAwakenPlayerInfo.RES_FAIL_ENOUGH_POINT);
                return;
            }
            a.cash -= cash;
            bool success = random.Next(100) < Math.Max(20, 90 - 7 * c.enchant);
            if (success)
            {
                c.enchant = (byte)Math.Min(15, c.enchant + 1);
            }
            if (success || protect == 0)
            {
                a.cards.Remove(m);
            }
            int trainPoint = success ? 0 : 1;
            c.trainingPoint += trainPoint;
            c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_AWAKEN);
            w.Serialize((byte)0);
            w.Serialize(c.uniqueID);
            w.Serialize(m.uniqueID);
            w.Serialize(protect);
            w.Serialize((byte)(success ? 1 : 0));
            w.Serialize(c.enchant);
            w.Serialize(c.enchantPoint);
            w.Serialize(c.price);
            w.Serialize(c.breakValue);
            w.Serialize(c.breakPoint);
            w.Serialize(c.breakPoint > 0 ? a.teamName : string.Empty);
            w.Serialize(trainPoint);
            w.Serialize(0);
            w.Serialize(0);
            SendWithMoney(s, a, w);
        }

        /// <summary>Limit break: the chance and cost the client's panel (TeamManage.Limit.SetInfo) shows,
        /// from the LimitBreakPerTBL row of the card's kind, enchant and next break value, the booster
        /// of its materials and the item; a failure adds the materials' fail points, and a full fail
        /// bar makes the next break sure.</summary>
        static void OnLimitBreak(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int invenID = r.ReadInt32();
            int itemCount = r.ReadInt32();
            List<int> used = ReadUIDs(r);
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(uid) : null;
            // the row the client reads: LimitBreakPerTBL.GetData looks up breakBase = break value + 1
            string[] per = c == null ? null : Tables.Rows("LimitBreakPerTBL").Find(x => Tables.Int(x, 0) == Kind(c) && Tables.Int(x, 1) == c.enchant && Tables.Int(x, 2) == c.breakValue + 1);
            if (c == null || used.Contains(uid) || used.Exists(x => a.FindCard(x) == null || a.FindCard(x).locked)
                || (invenID != 0 && a.ItemCount(invenID) < itemCount) || per == null || Tables.Int(per, 3) == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_LIMITBREAK, (byte)(per == null && c != null ? Defines.ResLimitBreakResultInfo.RES_FAIL_BREAK_COUNTING_MAX : Defines.ResLimitBreakResultInfo.RES_FAIL_INVALIDATE_ACCESS));
                return;
            }
            if (used.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_LIMITBREAK, (byte)Defines.ResLimitBreakResultInfo.RES_FAIL_NOT_ONE_CARD_MATERIAL);
                return;
            }
            long cost = long.Parse(per[5]);
            if (!a.Pay(cost))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_LIMITBREAK, (byte)Defines.ResLimitBreakResultInfo.RES_FAIL_INVALIDATE_ACCESS);
                return;
            }
            Item item = invenID != 0 ? a.FindItem(invenID) : null;
            int itemID = item != null ? item.itemID : 0;
            if (invenID != 0)
            {
                a.UseItem(invenID, itemCount);
            }
            List<Card> materials = used.ConvertAll(x => a.FindCard(x));
            int booster = LimitBreakBooster(c, materials);
            // the chance in percent as SetInfo.totalPer adds it: the row's par (100,000,000 is 100 %),
            // the booster level's addPar (1 with no level row) and the item's addSuccessPar
            string[] level = Tables.Rows("LimitBreakBoosterTBL").Find(x => Tables.Int(x, 0) == c.breakValue + 1 && Tables.Int(x, 2) <= booster && booster <= Tables.Int(x, 3));
            string[] bonusItem = Tables.Rows("LimitBreakItemTBL").Find(x => Tables.Int(x, 0) == Kind(c));
            float chance = Tables.Int(per, 6) / 100000000f * 100f + (level != null ? Tables.Int(level, 4) / 100000000f * 100f : 1f)
                + (invenID != 0 && itemCount > 0 && bonusItem != null ? Tables.Int(bonusItem, 3) / 100000000f * 100f : 0f);
            if (c.breakPoint >= PlayerBase.LimitBreak.LimitMaxPoint)
            {
                chance = 100f;
            }
            int gain = 0;
            foreach (Card m in materials)
            {
                gain += LimitBreakFailPoint(c, m);
            }
            bool success = random.Next(100000000) < chance * 1000000f;
            if (success)
            {
                c.breakValue++;
                c.breakPoint = 0;
            }
            else
            {
                c.breakPoint = (int)Math.Min(int.MaxValue, (long)c.breakPoint + gain);
            }
            foreach (int x in used)
            {
                a.cards.Remove(a.FindCard(x));
            }
            c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_LIMITBREAK);
            w.Serialize((byte)0);
            w.Serialize((byte)(success ? 1 : 0));
            w.Serialize(c.uniqueID);
            w.Serialize(gain);
            w.Serialize(c.price);
            w.Serialize(c.breakValue);
            w.Serialize(c.breakPoint);
            w.Serialize(a.teamName);
            w.Serialize((byte)used.Count);
            foreach (int x in used)
            {
                w.Serialize(x);
            }
            w.Serialize(invenID);
            w.Serialize(invenID != 0 ? itemCount : 0);
            w.Serialize(a.ItemCount(invenID));
            w.Serialize((byte)0); // normal item kind
            w.Serialize(itemID);
            w.Serialize(a.point);
            w.Serialize((int)Math.Min(1000000f, chance * 10000f)); // 1,000,000 is 100 % (PlayerLimitBreakInfo.totalProbability)
            w.Serialize(booster);
            s.Answer(w);
        }

        /// <summary>The booster points of the materials, as TeamManage.Limit.BoosterInfo sums them: per
        /// material kind (LimitBreakBasicPointTBL), each material's addPoint raised by its enchant's
        /// and overall gap's percent, the kind's sum capped at its maxPoint. The server keeps no
        /// overall: LimitBreakOVRPointTBL holds one row a kind, covering every gap.</summary>
        static int LimitBreakBooster(Card target, List<Card> materials)
        {
            Dictionary<int, int> keep = new Dictionary<int, int>();
            Dictionary<int, int> max = new Dictionary<int, int>();
            foreach (Card m in materials)
            {
                string[] basic = Tables.Rows("LimitBreakBasicPointTBL").Find(x => Tables.Int(x, 0) == Kind(target) && Tables.Int(x, 1) == Kind(m));
                string[] ovr = Tables.Rows("LimitBreakOVRPointTBL").Find(x => Tables.Int(x, 0) == Kind(m));
                string[] enchant = Tables.Rows("LimitBreakEnchantPointTBL").Find(x => Tables.Int(x, 0) == Kind(m) && Tables.Int(x, 1) <= m.enchant && m.enchant <= Tables.Int(x, 2));
                if (basic == null)
                {
                    continue;
                }
                float percent = (ovr != null ? Tables.Int(ovr, 3) / 100000000f * 100 : 0f) + (enchant != null ? Tables.Int(enchant, 3) / 100000000f * 100 : 0f);
                int kind = Tables.Int(basic, 1);
                keep.TryGetValue(kind, out int sum);
                keep[kind] = sum + (int)(Tables.Int(basic, 2) * (1 + percent));
                if (!max.ContainsKey(kind))
                {
                    max[kind] = Tables.Int(basic, 3);
                }
            }
            int booster = 0;
            foreach (KeyValuePair<int, int> k in keep)
            {
                booster += Math.Min(k.Value, max[k.Key]);
            }
            return booster;
        }

        /// <summary>The fail points a material adds, as TeamManage.Limit.FailPointInfo counts them:
        /// LimitBreakFailEnchantPointTBL's value of its enchant at the target's break value, and the
        /// overall gap's and level's points (LimitBreakFailOVRPointTBL and LimitBreakFailLevelPointTBL
        /// hold one row a kind, as the server keeps no overall or level).</summary>
        static int LimitBreakFailPoint(Card target, Card m)
        {
            string[] enchant = Tables.Rows("LimitBreakFailEnchantPointTBL").Find(x => Tables.Int(x, 0) == Kind(target) && Tables.Int(x, 1) == Kind(m) && Tables.Int(x, 2) == target.breakValue);
            string[] ovr = Tables.Rows("LimitBreakFailOVRPointTBL").Find(x => Tables.Int(x, 0) == Kind(m));
            string[] level = Tables.Rows("LimitBreakFailLevelPointTBL").Find(x => Tables.Int(x, 0) == Kind(m));
            // FailEnchantPointData.GetRateByEnchant: the value of enchant n is the row's n-th (of 13)
            int point = enchant != null && m.enchant >= 1 && m.enchant <= 13 ? Tables.Int(enchant, 2 + m.enchant) : 0;
            return point + (ovr != null ? Tables.Int(ovr, 3) : 0) + (level != null ? Tables.Int(level, 3) : 0);
        }

        static void OnTrainingInfo(ClientSession s, PacketRead r)
        {
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TRAINING_INFO);
            // One record for each open slot (numbered from 1, as the screen numbers them); a free
            // slot goes as card 0, which the client keeps as an empty slot.
            List<TrainingSlot> list = new List<TrainingSlot>();
            for (byte no = 1; LoggedIn(s) && no <= s.account.trainingSlotCount; ++no)
            {
                list.Add(s.account.trainings.Find(t => !t.staff && t.slotNo == no) ?? new TrainingSlot { slotNo = no, end = DateTime.Now });
            }
            w.Serialize((byte)list.Count);
            foreach (TrainingSlot t in list)
            {
                w.Serialize(t.slotNo);
                w.Serialize(t.cardUID);
                w.Serialize(t.enchantStep);
                w.Serialize(t.trainStep);
                // 0 a free slot or a card waiting for its next step; a step whose time is up goes as -1 (done, to be ended)
                w.Serialize(t.cardUID == 0 || t.end == DateTime.MinValue ? 0 : Math.Max(-1, (int)Math.Ceiling((t.end - DateTime.Now).TotalSeconds)));
            }
            s.Send(w);
        }

        /// <summary>The TrainingCostTBL row of a card (PlayerTBL kind, enchant) at a training step:
        /// point cost, item kind and count, seconds; null when the table has none.</summary>
        static string[] TrainingCost(Card c, int step)
        {
            string[] player = Tables.Row("PlayerTBL", c.playerID);
            int kind = player == null ? 0 : Tables.Int(player, 5);
            return Tables.Rows("TrainingCostTBL").Find(row => Tables.Int(row, 0) == kind && Tables.Int(row, 1) == c.enchant && Tables.Int(row, 2) == step);
        }

        /// <summary>Starts the next step of a card's training in a slot (a free slot, or the slot the
        /// card waits in between steps): pays the step's points and trainer items (TrainingCostTBL).</summary>
        static void OnTrainingStart(ClientSession s, PacketRead r)
        {
            byte slotNo = r.ReadByte();
            int cardUID = r.ReadInt32();
            int trainerUID = r.ReadInt32();
            int trainerCount = r.ReadInt32();
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(cardUID) : null;
            TrainingSlot slot = c == null ? null : a.trainings.Find(t => !t.staff && t.slotNo == slotNo);
            string[] cost = c == null ? null : TrainingCost(c, slot == null ? 1 : slot.trainStep);
            if (cost == null || slotNo < 1 || slotNo > a.trainingSlotCount || a.trainings.Exists(t => !t.staff && t.cardUID == cardUID && t.slotNo != slotNo)
                || (slot != null && (slot.cardUID != cardUID || slot.end != DateTime.MinValue))
                || (Tables.Int(cost, 4) != 0 && (a.FindItem(trainerUID) == null || a.FindItem(trainerUID).itemID != Tables.Int(cost, 4) || trainerCount < Tables.Int(cost, 5) || a.ItemCount(trainerUID) < trainerCount)))
            {
                Fail(s, PROTOCOL_TYPE.A_TRAINING_START);
                return;
            }
            if (!a.Pay(Tables.Int(cost, 3)))
            {
                Fail(s, PROTOCOL_TYPE.A_TRAINING_START, 2);
                return;
            }
            if (Tables.Int(cost, 4) != 0)
            {
                a.UseItem(trainerUID, trainerCount);
            }
            if (slot == null)
            {
                a.trainings.Add(slot = new TrainingSlot { slotNo = slotNo, cardUID = cardUID, enchantStep = c.enchant, trainStep = 1 });
            }
            int seconds = Math.Max(1, Tables.Int(cost, 6));
            slot.end = DateTime.Now.AddSeconds(seconds);
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TRAINING_START);
            w.Serialize((byte)0);
            w.Serialize(trainerUID);
            w.Serialize(a.ItemCount(trainerUID));
            w.Serialize(a.point);
            w.Serialize(slotNo);
            w.Serialize(cardUID);
            w.Serialize(slot.enchantStep); // the enchant the training is at (the client's slot compares it)
            w.Serialize(slot.trainStep);
            w.Serialize(seconds);
            s.Answer(w);
        }

        /// <summary>Ends a training step whose time is up: the card waits for the next step, or after
        /// the last step of its enchant (TrainingCostTBL) goes up one enchant and leaves the slot.</summary>
        static void OnTrainingEnd(ClientSession s, PacketRead r)
        {
            byte slotNo = r.ReadByte();
            Account a = s.account;
            TrainingSlot t = LoggedIn(s) ? a.trainings.Find(x => !x.staff && x.slotNo == slotNo) : null;
            Card c = t != null ? a.FindCard(t.cardUID) : null;
            if (t == null || c == null || t.end > DateTime.Now)
            {
                Fail(s, PROTOCOL_TYPE.A_TRAINING_END);
                return;
            }
            bool finish = TrainingCost(c, t.trainStep + 1) == null;
            byte enchantStep = t.enchantStep;
            t.trainStep++;
            t.end = DateTime.MinValue; // waits for the next step
            if (finish)
            {
                a.trainings.Remove(t);
                c.enchant++;
                c.price = RecruitHandlers.MarketPrice(c.playerID, c.enchant, c.breakValue);
            }
            s.Answer(PROTOCOL_TYPE.A_TRAINING_END, (byte)0, c.uniqueID, c.price, (byte)(finish ? 1 : 0), slotNo, enchantStep, t.trainStep);
        }

        static void OnTrainingCancel(ClientSession s, PacketRead r)
        {
            byte slotNo = r.ReadByte();
            int removed = LoggedIn(s) ? s.account.trainings.RemoveAll(x => !x.staff && x.slotNo == slotNo) : 0;
            if (removed == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TRAINING_CANCEL);
                return;
            }
            s.Answer(PROTOCOL_TYPE.A_TRAINING_CANCEL, (byte)0, slotNo);
        }

        /// <summary>Spends training points on stats: each step adds one to the chosen stat for the
        /// points ManageLevelupNeedPointTBL asks at the stat reached (StepCost).</summary>
        static void OnUpdateStat(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int count = r.ReadByte();
            List<byte[]> adds = new List<byte[]>();
            for (int i = 0; i < count; ++i)
            {
                adds.Add(new byte[] { r.ReadByte(), r.ReadByte() });
            }
            Card c = LoggedIn(s) ? s.account.FindCard(uid) : null;
            int total = 0;
            foreach (byte[] x in adds)
            {
                byte v = 0;
                if (c != null) c.stats.TryGetValue(x[0], out v);
                for (int k = 0; c != null && k < x[1]; ++k) total += StepCost(c, x[0], v + k);
            }
            if (c == null || total > c.trainingPoint)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT);
                return;
            }
            c.trainingPoint -= total;
            foreach (byte[] x in adds)
            {
                byte v;
                c.stats.TryGetValue(x[0], out v);
                c.stats[x[0]] = (byte)Math.Min(255, v + x[1]);
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize((byte)adds.Count);
            foreach (byte[] x in adds)
            {
                w.Serialize(x[0]);
                w.Serialize(c.stats[x[0]]);
            }
            w.Serialize(c.trainingPoint);
            s.Answer(w);
        }

        /// <summary>Gives back the training points spent on stats, for cash.</summary>
        static void OnResetStat(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(uid) : null;
            const long cost = 10;
            if (c == null || c.stats.Count == 0 || a.cash < cost)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT);
                return;
            }
            a.cash -= cost;
            foreach (KeyValuePair<byte, byte> v in c.stats)
            {
                for (int t = 0; t < v.Value; ++t) c.trainingPoint += StepCost(c, v.Key, t);
            }
            c.stats.Clear();
            s.Answer(PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT, (byte)0, uid, a.cash, c.trainingPoint);
        }

        /// <summary>The points of the training step from trained to trained + 1 of a stat, as the
        /// client's PlayerTraining counts it: the ManageLevelupNeedPointTBL row of the stat reached so
        /// far (the card's table stat, its enchant and the training) gives calcBase + calcPlus * trained.</summary>
        static int StepCost(Card c, byte type, int trained)
        {
            string[] player = Tables.Row("PlayerTBL", c.playerID);
            string[] up = player == null ? null : Tables.Rows("ManageEnchantStatUpTBL").Find(x => Tables.Int(x, 0) == Tables.Int(player, 5) && Tables.Int(x, 1) == c.enchant);
            int stat = 0;
            if (player != null && type >= (byte)PlayerAddStat.P_Control && type <= (byte)PlayerAddStat.P_Power)
            {
                // a pitch rating: the average over the card's pitches (PlayerTBL pitches "slot:id:control:speed:move:power")
                string[] pitches = player[28].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string p in pitches)
                {
                    string[] v = p.Split(':');
                    stat += int.Parse(v[2 + type - (byte)PlayerAddStat.P_Control]) + (up == null ? 0 : Tables.Int(up, 9 + int.Parse(v[0]) * 4 + type - (byte)PlayerAddStat.P_Control));
                }
                stat = pitches.Length == 0 ? 0 : stat / pitches.Length;
            }
            else if (player != null)
            {
                stat = Tables.Int(new[] { player[26].Split(',')[type] }, 0) + (up == null ? 0 : Tables.Int(up, type >= (byte)PlayerAddStat.B_LContact ? 2 + type - (byte)PlayerAddStat.B_LContact : 41 + type));
            }
            string[] row = Tables.Row("ManageLevelupNeedPointTBL", stat + trained);
            return row == null ? 1 : Tables.Int(row, 1) + Tables.Int(row, 2) * trained;
        }

        /// <summary>Raises the card's exp by gain up to its top level (ManageLevelupExpTBL); each level
        /// reached gives the training points of ManageLevelupGivePointTBL. False when the card is at
        /// its top level already.</summary>
        public static bool AddExp(Card c, int gain)
        {
            string[] player = Tables.Row("PlayerTBL", c.playerID);
            int kind = player == null ? 0 : Tables.Int(player, 5);
            // the kind's levels in order with the exp total that reaches each, up to the card's top level
            List<int[]> levels = new List<int[]>();
            int top = 0, total = 0;
            List<string[]> rows = Tables.Rows("ManageLevelupExpTBL").FindAll(x => Tables.Int(x, 0) == kind);
            rows.Sort((x, y) => Tables.Int(x, 2).CompareTo(Tables.Int(y, 2)));
            foreach (string[] x in rows)
            {
                levels.Add(new int[] { Tables.Int(x, 2), total += Tables.Int(x, 3) });
                if (Tables.Int(x, 1) == c.breakValue) top = Math.Max(top, Tables.Int(x, 2));
            }
            if (top == 0) top = 20;
            Func<int, int> level = exp => Math.Min(top, levels.FindLast(l => l[1] <= exp)?[0] ?? 1);
            int before = level(c.trainingExp);
            if (before >= top) return false;
            int cap = levels.Find(l => l[0] == top)?[1] ?? int.MaxValue;
            c.trainingExp = (int)Math.Min(cap, (long)c.trainingExp + gain);
            for (int l = before + 1; l <= level(c.trainingExp); ++l)
            {
                c.trainingPoint += Tables.Int(Tables.Rows("ManageLevelupGivePointTBL").Find(x => Tables.Int(x, 0) == kind && Tables.Int(x, 1) == l) ?? new string[0], 2);
            }
            return true;
        }

        /// <summary>Experience items (ItemTBL category ItemEffType.Exp, the value the exp each gives)
        /// raise the card's exp (AddExp).</summary>
        static void OnUseExpItem(ClientSession s, PacketRead r)
        {
            int uid = r.ReadInt32();
            int count = r.ReadByte();
            List<int[]> uses = new List<int[]>();
            for (int i = 0; i < count; ++i)
            {
                uses.Add(new int[] { r.ReadInt32(), r.ReadInt32() });
            }
            Account a = s.account;
            Card c = LoggedIn(s) ? a.FindCard(uid) : null;
            int gain = 0;
            foreach (int[] x in uses)
            {
                Item it = a?.FindItem(x[0]);
                string[] row = it == null ? null : Tables.Row("ItemTBL", it.itemID);
                if (row == null || Tables.Int(row, 4) != (int)ItemEffType.Exp || x[1] <= 0 || it.count < x[1])
                {
                    gain = -1;
                    break;
                }
                gain += Tables.Int(row, 5) * x[1];
            }
            bool below = c != null && AddExp(c, Math.Max(0, gain));
            if (!below || gain <= 0)
            {
                Fail(s, PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM, (byte)(c == null ? 3 : !below ? 1 : 2));
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM);
            w.Serialize((byte)0);
            w.Serialize(uid);
            w.Serialize((byte)uses.Count);
            foreach (int[] x in uses)
            {
                a.UseItem(x[0], x[1]);
                w.Serialize(x[0]);
                w.Serialize(x[1]);
            }
            w.Serialize(c.trainingExp);
            w.Serialize(c.trainingPoint);
            s.Answer(w);
        }

        static void OnInventoryExtend(ClientSession s, PacketRead r)
        {
            byte count = r.ReadByte();
            Account a = s.account;
            // ManageInventoryTBL (type 1, players): the step from the present size, its cash cost.
            string[] step = LoggedIn(s) ? Tables.Rows("ManageInventoryTBL").Find(x => x[0] == "1" && x[1] == a.cardInvenCount.ToString()) : null;
            long cost = step != null ? long.Parse(step[3]) : 0;
            if (step == null || count != int.Parse(step[2]) || a.cardInvenCount + count > 255 || a.cash < cost)
            {
                Fail(s, PROTOCOL_TYPE.A_PLAYER_INVENTORY_EXTEND);
                return;
            }
            a.cash -= cost;
            a.cardInvenCount += count;
            s.Answer(PROTOCOL_TYPE.A_PLAYER_INVENTORY_EXTEND, (byte)0, a.cardInvenCount, a.cash);
        }

        static void OnStaffLock(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            byte isLock = r.ReadByte();
            if (!LoggedIn(s))
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_LOCK);
                return;
            }
            List<Staff> list = new List<Staff>();
            foreach (int id in ids)
            {
                Staff st = s.account.FindStaff(id);
                if (st != null)
                {
                    st.locked = isLock != 0;
                    list.Add(st);
                }
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_LOCK);
            w.Serialize((byte)0);
            w.Serialize(isLock);
            w.Serialize((byte)list.Count);
            foreach (Staff st in list)
            {
                w.Serialize(st.uniqueID);
            }
            s.Answer(w);
        }

        static void OnStaffRelease(ClientSession s, PacketRead r)
        {
            List<int> ids = ReadUIDs(r);
            Account a = s.account;
            List<Staff> gone = LoggedIn(s) ? a.staffs.FindAll(st => ids.Contains(st.uniqueID) && !st.locked) : new List<Staff>();
            if (gone.Count == 0)
            {
                Fail(s, PROTOCOL_TYPE.A_STAFF_RELEASE);
                return;
            }
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_STAFF_RELEASE);
            w.Serialize((byte)0);
            w.Serialize((byte)gone.Count);
            foreach (Staff st in gone)
            {
                a.staffs.Remove(st);
                a.point += 500;
                w.Serialize(st.uniqueID);
            }
            w.Serialize((int)a.staffInvenCount);
            w.Serialize(Math.Max(0, a.staffs.Count - a.staffInvenCount));
            w.Serialize(a.cash);
            w.Serialize(a.point);
            s.Answer(w);
        }

        static void OnStaffInventoryExtend(ClientSession s, PacketRead r)
        {
            Account a = s.account;
            // ManageInventoryTBL (type 2, staff): the step from the present size, its cash cost.
            string[] step = LoggedIn(s) ? Tables.Rows("ManageInventoryTBL").Find(x => x[0] == "2" && x[1] == a.staffInvenCount.ToString()) : null;
            int add = step != null ? int.Parse(step[2]) : 0;
            long cost = step != null ? long.Parse(step[3]) : 0;
            if (step == null || a.staffInvenCount + add > 255 || a.cash < cost)
            {
                PacketWriter f = s.Packet(PROTOCOL_TYPE.A_STAFF_INVENTORY_EXTEND);
                f.Serialize((byte)1);
                f.Serialize(a != null ? a.staffInvenCount : (byte)0);
                f.Serialize(0);
                f.Serialize((int)cost);
                f.Serialize(a != null ? a.cash : 0L);
                f.Serialize(a != null ? a.point : 0L);
                s.Send(f);
                return;
            }
            a.cash -= cost;
            a.staffInvenCount += (byte)add;
            s.Answer(PROTOCOL_TYPE.A_STAFF_INVENTORY_EXTEND, (byte)0, a.staffInvenCount, Tables.Rows("ManageInventoryTBL").FindAll(x => x[0] == "2" && int.Parse(x[1]) >= a.staffInvenCount).Count, (int)cost, a.cash, a.point);
        }

        /// <summary>Opens the next training slot for cash.</summary>
        static void OnTrainingSlotAdd(ClientSession s, PacketRead r)
        {
            int index = r.ReadInt32();
            Account a = s.account;
            // TrainingOpenCostTBL: the cash of the slot opened (the unlock box shows its first row's)
            string[] row = Tables.Rows("TrainingOpenCostTBL").Find(x => Tables.Int(x, 0) == index);
            long cost = row != null ? Tables.Int(row, 1) : 0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TRAINING_SLOT_ADD);
            bool ok = LoggedIn(s) && row != null && index == a.trainingSlotCount + 1 && a.trainingSlotCount < MAX_TRAINING_SLOTS && a.cash >= cost;
            if (ok)
            {
                a.cash -= cost;
                a.trainingSlotCount++;
                s.Save();
            }
            w.Serialize((byte)(ok ? 0 : 1));
            w.Serialize((byte)index);
            w.Serialize(a != null ? a.cash : 0L);
            s.Send(w);
        }

        /// <summary>Changes the team for a team change item (one is used).</summary>
        static void OnTeamChange(ClientSession s, PacketRead r)
        {
            byte teamNo = r.ReadByte();
            int itemUID = r.ReadInt32();
            Account a = s.account;
            if (!LoggedIn(s) || teamNo == 0 || teamNo == a.teamNo || !a.UseItem(itemUID, 1))
            {
                Fail(s, PROTOCOL_TYPE.A_TEAM_CHANGE);
                return;
            }
            a.teamNo = teamNo;
            s.Answer(PROTOCOL_TYPE.A_TEAM_CHANGE, (byte)0, teamNo, itemUID, a.ItemCount(itemUID));
        }

        static void OnCardPrice(ClientSession s, PacketRead r)
        {
            int playerID = r.ReadInt32();
            byte enchant = r.ReadByte();
            byte breakValue = r.ReadByte();
            s.Send(PROTOCOL_TYPE.A_CARD_PRICE, playerID, enchant, breakValue, RecruitHandlers.MarketPrice(playerID, enchant, breakValue));
        }
    }
}
