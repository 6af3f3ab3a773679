/*
 * These tests drive the client through the team management screens as a person would, tapping UI
 * handlers through Person and posting row clicks to the host's thread. They then check both the
 * server's account, read under Lobby.Server.gate, and the client singletons that should mirror it.
 * A test reaches its screen with OpenScreen or Lobby.Open, acts, calls Lobby.Settle so the
 * server's replies are applied, asserts, and ends with Lobby.Home. Tests that need a short purse
 * overwrite the account's point field under the lock and put it back in a finally block. Several
 * tests read private UI fields by reflection to learn which piece a row shows.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management: equipment combine, staff switch and skill regrant, each from the
    /// team management lobby with its result on the server's account, and the refusals when the
    /// server finds too little gold.
    /// </summary>
    public class EquipStaffTests
    {
        /// <summary>The test's account on the running server stand-in.</summary>
        static GameServer.Account Account() => Lobby.Account;

        /// <summary>
        /// Reaches one team management sub-screen from the main menu, passing Lobby.Open both the
        /// handler to tap and the scene name it expects. It settles before returning so callers can
        /// search the active behaviours of a screen that has finished loading.
        /// </summary>
        static void OpenScreen(TeamManageSubScene.Type screen)
        {
            // Team management has to be open before its lobby's scene type button exists to be
            // tapped.
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            // The sub-screen enum goes to the lobby's button handler as its argument.
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
        }

        /// <summary>The combine tab with three pitcher pieces no card wears tapped in its list (the
        /// batter pieces are left to the equip test), and the combine button and its question's OK.</summary>
        static List<EquipBase> Combine()
        {
            // The combine list sits behind its own tab on the upgrade screen, so that tab is
            // tapped and settled before any rows are looked up.
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            Person.Tap<EquipUpgradeTabUI>(nameof(EquipUpgradeTabUI.OnClickCombineTab));
            Lobby.Settle();
            // Keeps only enabled rows showing a pitcher piece that no card wears, in the order the
            // host lists them; Take(3) caps the result, so the assert below is what requires
            // exactly three.
            List<EquipSelectEquipInfoItemUI> items = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>()
                .Where(u => u.isActiveAndEnabled && u.equipBase != null && u.equipBase.isPitcher && !u.equipBase.isEquip).Take(3).ToList();
            Assert.True(items.Count == 3, "no three pieces to combine: " + Person.Shown());
            List<EquipBase> picked = items.ConvertAll(u => u.equipBase);   // the rows show others once the list is refreshed
            // Each row's select handler is posted to the host instead of being called here, so the
            // selection runs where the UI runs; one wait after all three lets the posts complete.
            foreach (EquipSelectEquipInfoItemUI item in items) UnityEngine.Internal.Host.Post(() => item.OnClickEquipSelect());
            Person.Wait(1);
            // The combine button asks a question first, so its MessageBoxUI OK is what sends the
            // request; Settle then waits for the reply.
            Person.Tap<EquipCombineUI>(nameof(EquipCombineUI.OnCombine));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // The returned list holds the pieces captured before the taps, which later asserts
            // compare with both the server and the client.
            return picked;
        }

        /// <summary>
        /// Checks a paid combine end to end: the server swaps three pieces for one and takes the
        /// gold, the client follows, and the result box and kind filter behave.
        /// </summary>
        [Fact]
        public void CombineTurnsThreePiecesIntoANewOne()
        {
            Lobby.Enter();
            long point;
            int count;
            // Gold and piece count are read in one lock so that both come from the same server
            // state.
            lock (Lobby.Server.gate) { point = Account().point; count = Account().equipment.Count; }
            List<EquipBase> used = Combine();
            GameServer.Equip made;
            lock (Lobby.Server.gate)
            {
                // Three pieces leave and one arrives, so the count drops by two: for example, 12
                // pieces become 9 + 1 = 10.
                Assert.Equal(count - 2, Account().equipment.Count);
                // None of the three picked uniqueIDs may remain on the server.
                Assert.DoesNotContain(Account().equipment, e => used.Exists(u => u.uniqueID == e.uniqueID));
                // three grade 1 pieces add up to the first ItemMixTBL row: 1000 gold, a grade 1 or 2 piece
                made = Account().equipment.OrderBy(e => e.uniqueID).Last();
                Assert.Equal(point - 1000, Account().point);
                // The client's gold as read from UserBase must equal what the server kept.
                Assert.Equal(Account().point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            }
            // The client's EquipManager must know the made piece by its uniqueID and give it the
            // same itemID as the server.
            Assert.Equal(made.itemID, Singleton<EquipManager>.Inst.FindEquip(made.uniqueID).itemID);
            Assert.InRange(Singleton<EquipManager>.Inst.FindEquip(made.uniqueID).grade, 1, 2);
            // FindEquip returns null for each used piece, so the client dropped all three.
            Assert.All(used, u => Assert.Null(Singleton<EquipManager>.Inst.FindEquip(u.uniqueID)));
            // the effect's end shows the piece made and lists the pieces left
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxExUI>() != null, 10), "no combine result: " + Person.Shown());
            // The made piece's name is looked up through the client's item data and must appear
            // among the result box's labels.
            Assert.Contains(Singleton<EquipManager>.Inst.FindEquip(made.uniqueID).itemData.GetItemName(), Person.Labels<MessageItemBoxExUI>());
            // No enabled row of the refreshed list still shows one of the used pieces.
            Assert.DoesNotContain(UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>(), u => u.isActiveAndEnabled && u.equipBase != null && used.Exists(e => e.uniqueID == u.equipBase.uniqueID));
            Person.Tap<MessageItemBoxExUI>(nameof(MessageItemBoxExUI.OnClick_Ok));
            // the kind filter opens on its button with the current kind marked, and a pick closes it
            Assert.Null(Person.Screen<EquipManageEquipmentFilterBoxUI>());
            // The filter box exists only after its open button is tapped, which the null check
            // before this line confirms.
            Person.Tap<EquipmentConbineListUI>(nameof(EquipmentConbineListUI.OnClickFilterBoxOpen));
            // The marker sits on All, the kind the list was already showing.
            Assert.Contains("> All\n  Pitching\n  Batting", Person.Labels<EquipManageEquipmentFilterBoxUI>());
            // Picking All again is enough to close the box, as the next assert checks.
            Person.Tap<EquipManageEquipmentFilterBoxUI>(nameof(EquipManageEquipmentFilterBoxUI.OnClickFilter), TeamManage.Equip.EquipFilterType.All);
            Assert.Null(Person.Screen<EquipManageEquipmentFilterBoxUI>());
            Lobby.Home();
        }

        /// <summary>
        /// Lets the client believe it can pay while the server cannot, then checks that the server
        /// refuses and nothing changes on either side.
        /// </summary>
        [Fact]
        public void CombineWithTooLittleGoldIsRefusedWithItsMessage()
        {
            Lobby.Enter();
            // a refers to the server's own account object, so writes through it change what the
            // server sees.
            GameServer.Account a = Account();
            long point;
            int count;
            lock (Lobby.Server.gate)
            {
                point = a.point;
                // 500 is below the 1000 gold the combine costs, so only the server's own check can
                // stop it.
                a.point = 500;   // spent elsewhere: the screen still shows the gold it had
                count = a.equipment.Count;
            }
            try
            {
                // Combine performs the same taps as the paid test; here the server's refusal
                // leaves a message box on screen.
                List<EquipBase> kept = Combine();
                Assert.True(Person.Screen<MessageBoxUI>() != null, "no refusal shown: " + Person.Shown());
                lock (Lobby.Server.gate)
                {
                    // The piece count and the lowered gold must both be untouched after the
                    // refusal.
                    Assert.Equal(count, a.equipment.Count);
                    Assert.Equal(500, a.point);
                }
                // The client still holds every picked piece, so it did not act on the refused
                // request.
                Assert.All(kept, k => Assert.NotNull(Singleton<EquipManager>.Inst.FindEquip(k.uniqueID)));
                // The refusal box is closed before leaving, so Lobby.Home does not start with a
                // box on top.
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            }
            finally
            {
                // Restored in finally so that a failed assert does not leave later tests with 500
                // gold.
                lock (Lobby.Server.gate) a.point = point;
            }
            Lobby.Home();
        }

        /// <summary>A piece as the shop's Hot tab sends it, taken from the mailbox, is used up in the exp
        /// up box of another piece of its type: its EquipPartsGradeTBL exp goes to that one.</summary>
        [Fact]
        public void ExpUpUsesUpAPieceOfTheTypeGotFromTheShop()
        {
            // Lobby.ByMail mails one piece of the kind the shop sells and collects it; Home then
            // returns to the main menu.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EQUIP_PIECE, 1);
            Lobby.Home();
            GameServer.Equip got;
            // The mailed piece is taken to be the one with the highest uniqueID on the server.
            lock (Lobby.Server.gate) got = Account().equipment.OrderBy(e => e.uniqueID).Last();
            Assert.NotNull(Singleton<EquipManager>.Inst.FindEquip(got.uniqueID));
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            // equipBase is private on the list row, so reflection is the only way to learn which
            // piece a row shows.
            System.Reflection.FieldInfo piece = typeof(EquipUpgradeItemListUI).GetField("equipBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Finds a row for a different piece with the same itemID; the mailed piece becomes the
            // material and this one the target.
            EquipUpgradeItemListUI row = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipUpgradeItemListUI>()
                .FirstOrDefault(u => u.isActiveAndEnabled && piece.GetValue(u) is EquipBase e && e.itemID == got.itemID && e.uniqueID != got.uniqueID);
            Assert.True(row != null, "no other piece of the type listed: " + Person.Shown());
            GameServer.Equip target;
            int exp;
            lock (Lobby.Server.gate)
            {
                // The row's piece is mapped back to the server's Equip by uniqueID, so the
                // server's own record is what gets checked.
                target = Account().equipment.Find(e => e.uniqueID == ((EquipBase)piece.GetValue(row)).uniqueID);
                exp = target.enchant;
            }
            // Tapping the target row opens its exp up box, which lists candidate materials.
            UnityEngine.Internal.Host.Post(() => row.OnClickItem());
            Person.Wait(1);
            // First throws if the mailed piece is not offered as a material, which fails the test
            // at this point.
            EquipSelectEquipInfoItemUI material = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>().First(u => u.isActiveAndEnabled && u.uID == got.uniqueID);
            UnityEngine.Internal.Host.Post(() => material.OnClickEquipSelect());
            Person.Wait(1);
            // With one material picked, OK sends the exp up to the server.
            Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClickExpupOK));
            Lobby.Settle();
            lock (Lobby.Server.gate)
            {
                Assert.Equal(exp + 10, target.enchant);   // a grade 1 piece gives 10
                Assert.Equal(target.enchant, Singleton<EquipManager>.Inst.FindEquip(target.uniqueID).exp);
                // The mailed Equip object itself must be gone from the server's list.
                Assert.DoesNotContain(got, Account().equipment);
            }
            Assert.Null(Singleton<EquipManager>.Inst.FindEquip(got.uniqueID));
            // the box lists again the pieces of the type the account holds, the used one gone, and
            // with nothing picked its OK button is off
            List<int> listed = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>()
                .Where(u => u.isActiveAndEnabled && u.equipBase != null && u.GetComponentInParent<PlayerEquipExpupBoxUI>() != null).Select(u => u.uID).OrderBy(x => x).ToList();
            List<int> held;
            // The expected list: pieces in the target's slot that no card wears (cardUID 0),
            // leaving out the target itself, sorted the same way.
            lock (Lobby.Server.gate) held = Account().equipment.Where(e => e.slot == target.slot && e.cardUID == 0 && e.uniqueID != target.uniqueID).Select(e => e.uniqueID).OrderBy(x => x).ToList();
            Assert.Equal(held, listed);
            // The OK button is private too, so it is read by reflection from the open box.
            UIButton ok = (UIButton)typeof(PlayerEquipExpupBoxUI).GetField("button_ExpupOK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Person.Screen<PlayerEquipExpupBoxUI>());
            Assert.False(ok.isEnabled, "OK is on with nothing picked");
            // The box is closed before leaving the scene.
            Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClose));
            Lobby.Home();
        }

        const int EQUIP_OIL = 5301;   // ItemTBL: an equipment exp up item of grade 1, 10 exp each
        const int EQUIP_PACK = 5302;  // ItemTBL: an equipment exp card pack (PackExpTBL: 30 exp)

        /// <summary>The exp up box's items and card packs, as a person picks them: the items of the
        /// piece's grade listed with their counts, two picked with plus and given; then the card pack
        /// mode's pack row, picked and given. The server adds their exp and takes them.</summary>
        [Fact]
        public void ExpUpGivesTheItemsAndPacksPicked()
        {
            // Three oils and two packs give the box enough stock to show counts both before and
            // after use.
            Lobby.ByMail(EQUIP_OIL, 3);
            Lobby.ByMail(EQUIP_PACK, 2);
            Lobby.Home();
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            System.Reflection.FieldInfo piece = typeof(EquipUpgradeItemListUI).GetField("equipBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            EquipUpgradeItemListUI row = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipUpgradeItemListUI>()
                .Where(u => u.isActiveAndEnabled && piece.GetValue(u) is EquipBase e && e.grade == 1 && e.exp == 0).FirstOrDefault();
            Assert.True(row != null, "no grade 1 piece without exp listed: " + Person.Shown());
            // target is the client's EquipBase, whose exp the client updates after each server
            // reply.
            EquipBase target = (EquipBase)piece.GetValue(row);
            UnityEngine.Internal.Host.Post(() => row.OnClickItem());
            Person.Wait(1);
            // the sort box opens on its button with the current sort marked, and a pick closes it
            Assert.Null(Person.Screen<EquipManageEquipmentSortBoxUI>());
            Person.Tap<PlayerEquipExpupEquipItemGroupUI>(nameof(PlayerEquipExpupEquipItemGroupUI.OnClickSortBoxOpen));
            // The sort box opens with Grade marked as the current sort.
            Assert.Contains("> Grade\n  Level\n  Newest", Person.Labels<EquipManageEquipmentSortBoxUI>());
            // OnClickLow is the handler that switches to Level, as the group's current sort label
            // then shows.
            Person.Tap<EquipManageEquipmentSortBoxUI>(nameof(EquipManageEquipmentSortBoxUI.OnClickLow));
            Assert.Null(Person.Screen<EquipManageEquipmentSortBoxUI>());
            Assert.Contains("label_CurSortName: Level", Person.Labels<PlayerEquipExpupEquipItemGroupUI>());
            // A local function, so each call reads the labels as they stand after the latest tap.
            string items() => Person.Labels<EquipExpUpItemSelectUI>();
            // Three oils held and none of the three picked yet.
            Assert.Contains("Equipment oil  EXP +10  Item count: 3  Item used count: 0/3", items());
            // Each plus tap names the item ID it adds one of; two taps pick two oils.
            Person.Tap<EquipExpUpItemSelectUI>(nameof(EquipExpUpItemSelectUI.OnClickPlus), EQUIP_OIL);
            Person.Tap<EquipExpUpItemSelectUI>(nameof(EquipExpUpItemSelectUI.OnClickPlus), EQUIP_OIL);
            Assert.Contains("Item used count: 2/3", items());
            Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClickExpupOK));
            Lobby.Settle();
            // held finds the server's record for the target, and count adds up every stack of an
            // itemID, so split stacks are counted too. Both are read only under the lock.
            GameServer.Equip held() => Account().equipment.Find(e => e.uniqueID == target.uniqueID);
            int count(int itemID) => Account().items.Where(i => i.itemID == itemID).Sum(i => i.count);
            lock (Lobby.Server.gate)
            {
                // Two oils at 10 exp each: 0 + 2 × 10 = 20.
                Assert.Equal(20, held().enchant);
                // Three oils less the two used leaves 1.
                Assert.Equal(1, count(EQUIP_OIL));
            }
            Assert.Equal(20, target.exp);
            // After giving, the list shows the one oil left and its used count back at 0.
            Assert.Contains("Item count: 1  Item used count: 0/1", items());

            // The box switches to its card pack mode, which builds its own rows.
            Person.Tap<PlayerEquipExpupEquipItemGroupUI>(nameof(PlayerEquipExpupEquipItemGroupUI.OnClickCardPackMode));
            Lobby.Settle();
            // The pack row is found by the help item it carries, not by its place in the list.
            EquipExpupCardPackItemUI pack = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipExpupCardPackItemUI>().FirstOrDefault(u => u.isActiveAndEnabled && u.helpItem != null && u.helpItem.itemID == EQUIP_PACK);
            Assert.True(pack != null, "no pack row: " + Person.Labels<PlayerEquipExpupCardPackGroupUI>());
            // Joins each label's name and text, so one string shows the whole row.
            string packShown() => string.Join(" | ", pack.GetComponentsInChildren<UILabel>().Select(l => l.name + ": " + l.text));
            Assert.Equal("label_ItemDesc: Equipment exp pack | label_ExpValue: EXP 30 | label_ItemCount: Item count: 2 | label_ItemUsedCount: Item used count: 0/2", packShown());
            // A single tap on the pack row, with no plus taps.
            UnityEngine.Internal.Host.Post(() => pack.OnClickCardPack());
            Lobby.Settle();
            // 20 + 2 x 30 stays under the piece's 100: both packs are used
            Assert.Contains("Item used count: 2/2", packShown());
            Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClickExpupOK));
            Lobby.Settle();
            lock (Lobby.Server.gate)
            {
                // 20 + 2 × 30 = 80.
                Assert.Equal(80, held().enchant);
                // Both packs have been taken from the server's items.
                Assert.Equal(0, count(EQUIP_PACK));
            }
            Assert.Equal(80, target.exp);
            Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>
        /// Covers an exp ball: it is listed in the inventory, its use leads to team management, and
        /// three balls used from a card's level page add their exp on the server.
        /// </summary>
        [Fact]
        public void AnExpBallShowsInTheInventoryAndItsUseGoesToThePlayers()
        {
            // The mailbox screen is still open after ByMail here, which is why its inventory
            // button can be tapped next.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EXP_BALL, 3);
            Person.Tap<MailBoxSceneUI>(nameof(MailBoxSceneUI.OnInven));
            Lobby.Settle();
            ItemData ball = Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.ShopHandlers.ITEM_EXP_BALL);
            Assert.Contains(ball, Item.Utility.GetInvenItems(15));   // the inventory's list (all filters on)
            // The ball's ItemData is both the selected item and the one passed to the inventory
            // group's select handler.
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnSelect), ball);
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnUse));
            // Using the ball switches scenes, so the test polls for the scene name with a limit.
            Assert.True(Person.WaitFor(() => Person.Scene == "TeamManageScene", 10), "the use goes nowhere: " + Person.Shown());
            Lobby.Settle();
            // The scene opens on its player inventory sub-screen.
            Assert.Equal(TeamManageSubScene.Type.PlayerInven, Person.Screen<TeamManageScene>().curSceneType);
            Lobby.Home();

            // the three balls used on a card from its detail's level page: the card levels up and
            // the detail's answers (its auction price among them) raise no exception
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            // The second lineup pitcher (index 1) of the default roster receives the balls.
            PlayerBase card = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 1);
            int level = card.playerLevel, exp;
            // The card's training exp on the server before the use.
            lock (Lobby.Server.gate) exp = Account().FindCard(card.uniqueID).trainingExp;
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), card.uniqueID);
            Person.Wait(1);
            Person.Tap<PlayerDetailStateUI>(nameof(PlayerDetailStateUI.OnLevel));
            Lobby.Settle();
            Assert.True(Person.Screen<PlayerTrainingUI>() != null && Person.Screen<MessageBoxUI>() == null, "no level page, or a box over it: " + Person.Shown());
            PlayerTrainingUI page = Person.Screen<PlayerTrainingUI>();
            // The level page's exp preview is private; its list says which inventory item sits at
            // which index and how much exp one item gives.
            PlayerExp preview = (PlayerExp)typeof(PlayerTrainingUI).GetField("playerExp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
            // Finds the ball's entry by its inventory uniqueID; if it is missing, the index is -1
            // and the indexer throws, which fails the test here.
            int index = preview.listExpPoint.FindIndex(e => e.invenUID == ball.nUniqueID), perBall = preview.listExpPoint[index].expValue;
            // Three add taps on that index, one per ball mailed.
            for (int i = 0; i < 3; i++) Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpAdd), index);
            Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpApply));
            Lobby.Settle();
            Assert.True(Person.Screen<MessageBoxUI>() == null, "a box after the use: " + Person.Shown());
            // The server gains exactly three balls' worth: with perBall at 200, for example,
            // trainingExp rises by 600.
            lock (Lobby.Server.gate) Assert.Equal(exp + 3 * perBall, Account().FindCard(card.uniqueID).trainingExp);
            // The client's card must end above its starting level.
            Assert.True(card.playerLevel > level, "level " + level + " -> " + card.playerLevel);
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>
        /// A paid staff switch must change the staff's ID while keeping its StaffTBL position, and
        /// the server must record it and take the cost.
        /// </summary>
        [Fact]
        public void StaffSwitchMakesTheStaffAnotherOfItsPosition()
        {
            // 100 cash, the switch's cost, is mailed so the account can pay.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);
            Lobby.Home();

            OpenScreen(TeamManageSubScene.Type.StaffInven);
            // Locked or training staff are skipped.
            StaffBase staff = Singleton<StaffManager>.Inst.GetStaffs().First(s => !s.isLock && !s.isTraining);
            int before = staff.staffID;
            long cashBefore;
            lock (Lobby.Server.gate) cashBefore = Account().cash;
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickStaffInfo), staff.uniqueID);
            // the detail box shows the staff: its card and its exp
            string box = Person.Labels<StaffDetailBoxUI>();
            Assert.Contains("label_Name: " + staff.name, box);
            // The exp label is built the same way the screen builds it, with the percent formatted
            // by 0.##: 12.5 prints as 12.5 and 33.333 as 33.33.
            Assert.Contains("label_Exp: " + Manage.Utility.GetStringFormat(929612, staff.exp.current, staff.exp.max, string.Format("{0:0.##}", staff.exp.expPercent)), box);
            // the list holds the team's cards: the empty list's text is hidden with its group, and the
            // card's skill point shows only for a skill staff
            Assert.DoesNotContain("label_emptyDesc", box);
            // The point label must be present exactly when the staff is a skill staff; it is
            // compared as a bool to catch both directions.
            Assert.Equal(staff.isSkill, box.Contains("label_CurrPoint: " + Manage.Utility.GetStringFormat(929402, staff.skillPoint)));
            // a position no card of the list plays: the list is empty and says so
            Person.Tap<StaffDetailInfoUI>(nameof(StaffDetailInfoUI.OnClickOpenFilterBox));
            // Filtering to position C empties the card list, and the empty list text is then
            // shown.
            Person.Tap<PositionFilterBoxUI>(nameof(PositionFilterBoxUI.OnClick_PosC));
            Assert.Contains("label_emptyDesc: " + Manage.Utility.GetString(925255), Person.Labels<StaffDetailBoxUI>());
            // the detail's switch button (its StaffSwitchTBL row) opens the switch box with the row's cost; its OK switches
            Assert.Contains("labels5: " + Manage.Utility.GetString(974004), Person.Labels<StaffDetailBoxUI>());
            Person.Tap<StaffDetailInfoUI>(nameof(StaffDetailInfoUI.OnClickSwitchOpen));
            // The switch box shows the cost of 100.
            Assert.Contains("label_cost: 100", Person.Labels<StaffSwitchBoxUI>());
            Assert.DoesNotContain("label_UnUsedInfo", Person.Labels<StaffSwitchBoxUI>());   // its group hidden for a switch that costs
            Person.Tap<StaffSwitchBoxUI>(nameof(StaffSwitchBoxUI.OnClickOK));
            Lobby.Settle();
            // The client's staff object now carries a different staffID.
            Assert.NotEqual(before, staff.staffID);
            Assert.Equal(StaffTBL.GetData(before).position, StaffTBL.GetData(staff.staffID).position);
            lock (Lobby.Server.gate)
            {
                // The server's record and the client's agree on the new ID.
                Assert.Equal(Account().FindStaff(staff.uniqueID).staffID, staff.staffID);
                Assert.Equal(cashBefore - 100, Account().cash);   // StaffSwitchTBL: 100 cash
            }
            Lobby.Home();
        }

        /// <summary>
        /// Regrants a card's skill from its detail box and checks the new skill, the
        /// SkillChangeCostTBL charge on both currencies, and that the top bar matches the server.
        /// </summary>
        [Fact]
        public void SkillRegrantDrawsAnotherSkillOfTheListForItsCost()
        {
            // Cash and gold are mailed separately, each followed by Home, so both costs can be
            // paid.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);
            Lobby.Home();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_GOLD, 50000);
            Lobby.Home();

            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            // The first lineup pitcher (index 0) of the default roster is the card whose skill
            // changes.
            PlayerBase card = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 0);
            int skill = card.skillUID;
            // The cost row is chosen by the card's kind and its enchant level.
            SkillChangeCostData cost = SkillChangeCostTBL.GetData(card.cardKind, card.playerEnchant);
            long point, cash;
            lock (Lobby.Server.gate) { point = Account().point; cash = Account().cash; }
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), card.uniqueID);
            Person.Wait(1);
            Person.Tap<PlayerDetailStateUI>(nameof(PlayerDetailStateUI.OnSkill));
            Person.Wait(1);
            // the box lists the skills the card may draw: its special stat's (PlayerStatSpecialTBL) in SkillListTBL
            List<PlayerSkillListItemUI> rows = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerSkillListItemUI>().ToList();
            // More than two rows are required, so that a drawn skill could differ from the current
            // one.
            Assert.True(rows.Count > 2, "no skill list: " + Person.Shown());
            // each row reads its own skill's name
            List<string> names = rows.Select(r => r.GetComponentsInChildren<UILabel>().First(l => l.name == "label_SkillName").text).ToList();
            // The distinct names equal the row count, so no two rows show the same name.
            Assert.Equal(rows.Count, names.Distinct().Count());
            // OK performs the draw on the server.
            Person.Tap<PlayerSkillListBoxUI>(nameof(PlayerSkillListBoxUI.OnOK));
            Lobby.Settle();
            Assert.NotEqual(skill, card.skillUID);
            // The new skill must be a row of SkillListTBL.
            Assert.NotNull(SkillListTBL.GetData(card.skillUID));
            lock (Lobby.Server.gate)
            {
                Assert.Equal(card.skillUID, Account().FindCard(card.uniqueID).skillUID);
                // Gold drops by the row's skillChangeMoney and cash by its skillChangeCash.
                Assert.Equal(point - cost.skillChangeMoney, Account().point);
                Assert.Equal(cash - cost.skillChangeCash, Account().cash);
                // the top bar shows what the server kept
                Assert.Equal(Account().point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
                Assert.Equal(Account().cash, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
            }
            // Cancel closes the skill box before leaving.
            Person.Tap<PlayerSkillListBoxUI>(nameof(PlayerSkillListBoxUI.OnCancel));
            Lobby.Home();
        }

        /// <summary>The tuning tab's box on a piece no card wears: its OK spends the EquipTuningTBL gold,
        /// the server keeps the stat drawn, and the result box shows it.</summary>
        [Fact]
        public void TuningShowsItsResultBox()
        {
            // This test starts straight from OpenScreen, without Lobby.Enter.
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            Person.Tap<EquipUpgradeTabUI>(nameof(EquipUpgradeTabUI.OnClickTuningTab));
            Lobby.Settle();
            System.Reflection.FieldInfo piece = typeof(EquipTuningItemListUI).GetField("equipBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The first enabled tuning row holding any piece is tuned.
            EquipTuningItemListUI row = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipTuningItemListUI>().FirstOrDefault(u => u.isActiveAndEnabled && piece.GetValue(u) != null);
            Assert.True(row != null, "no piece to tune: " + Person.Shown());
            EquipBase equip = (EquipBase)piece.GetValue(row);
            // Gold is read from the client before the tuning, for the check after the result box.
            long point = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            UnityEngine.Internal.Host.Post(() => row.OnClickItem());
            Person.Wait(1);
            Person.Tap<EquipTuningBoxUI>(nameof(EquipTuningBoxUI.OnClickTuningOk));
            Assert.True(Person.WaitFor(() => Person.Screen<EquipTuningResultBoxUI>() != null, 10), "no tuning result: " + Person.Shown());
            int[] kept;
            // The server keeps the tuning by the piece's uniqueID; the indexer throws if nothing
            // was stored, which fails the test here.
            lock (Lobby.Server.gate) kept = Account().equipTunings[equip.uniqueID];
            // Element 1 of the stored array must equal the value of the client's first tuning
            // stat.
            Assert.Equal(kept[1], equip.tuningAddStat.listStat[0].statValue);
            Assert.Equal(point - 1000, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));   // EquipTuningTBL: 1000 gold
            Lobby.Home();
        }

        /// <summary>A grade 1 piece brought to full exp with oils and upgraded: the server's dice fail it, then (oiled up
        /// again) pass it. Each result box shows its own result's piece and stats alone.</summary>
        [Fact]
        public void UpgradeResultBoxShowsOnlyItsOwnResult()
        {
            // Eleven oils: ten to reach full exp, then one to refill after the failed upgrade.
            Lobby.ByMail(EQUIP_OIL, 11);
            Lobby.Home();
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            System.Reflection.FieldInfo piece = typeof(EquipUpgradeItemListUI).GetField("equipBase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Picks a grade 1 piece with no exp, so that ten oils at 10 exp each bring it to 100.
            EquipBase target = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipUpgradeItemListUI>().Where(u => u.isActiveAndEnabled)
                .Select(u => piece.GetValue(u) as EquipBase).FirstOrDefault(e => e != null && e.grade == 1 && e.exp == 0);
            Assert.True(target != null, "no grade 1 piece without exp listed: " + Person.Shown());
            // The row is looked up again on each call by comparing the field's value to target by
            // reference, so a rebuilt list is still searched.
            void TapPiece()
            {
                EquipUpgradeItemListUI row = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipUpgradeItemListUI>().First(u => u.isActiveAndEnabled && piece.GetValue(u) == target);
                UnityEngine.Internal.Host.Post(() => row.OnClickItem());
                Person.Wait(1);
            }
            // oils up to full exp, then the upgrade with the dice of the seed: its result box's labels
            string Upgrade(int oils, int seed)
            {
                // Oils are given in the exp up box, which is closed before the piece is tapped
                // again to reach the upgrade.
                TapPiece();
                for (int i = 0; i < oils; i++) Person.Tap<EquipExpUpItemSelectUI>(nameof(EquipExpUpItemSelectUI.OnClickPlus), EQUIP_OIL);
                Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClickExpupOK));
                Lobby.Settle();
                Person.Tap<PlayerEquipExpupBoxUI>(nameof(PlayerEquipExpupBoxUI.OnClose));
                TapPiece();
                // The server's shared Random is swapped for one with a fixed seed so the roll is
                // the same on every run.
                System.Random dice = GameServer.Reply.random;
                GameServer.Reply.random = new System.Random(seed);
                try
                {
                    Person.Tap<EquipTranscendInfoUI>(nameof(EquipTranscendInfoUI.OnClickTranscend));
                    Assert.True(Person.WaitFor(() => Person.Screen<EquipUpgradeResultBoxUI>() != null, 10), "no result box: " + Person.Shown());
                }
                finally
                {
                    // The old Random is put back in finally, so other tests keep their dice even
                    // when this wait fails.
                    GameServer.Reply.random = dice;
                }
                // The labels are captured before the box closes, since closing removes them.
                string shown = Person.Labels<EquipUpgradeResultBoxUI>();
                Person.Tap<EquipUpgradeResultBoxUI>(nameof(EquipUpgradeResultBoxUI.OnClose));
                return shown;
            }
            // EquipPartsGradeTBL passes a grade 1 piece below 80,000,000 of 1e8: seed 4 rolls 81,594,452, seed 1 24,866,858
            string failed = Upgrade(10, 4);
            // The fail box must show its fail stat labels and none of the success ones.
            Assert.True(failed.Contains("label_FailCurrStat") && !failed.Contains("label_Suc"), "the fail box shows: " + failed);
            string passed = Upgrade(1, 1);   // the fail took 5 exp
            // The success box must show only its success labels.
            Assert.True(passed.Contains("label_SucCurrStat") && !passed.Contains("label_Fail"), "the success box shows: " + passed);
            Lobby.Home();
        }

        /// <summary>A piece from the shop deleted from a player's equipment list: the server drops it
        /// and the list no longer shows it.</summary>
        [Fact]
        public void DeletedPieceLeavesTheEquipList()
        {
            // One shop piece is mailed and collected; it is the one to be deleted.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EQUIP_PIECE, 1);
            Lobby.Home();
            int got;
            // The newest piece on the server, by highest uniqueID, is the one mailed.
            lock (Lobby.Server.gate) got = Account().equipment.OrderBy(e => e.uniqueID).Last().uniqueID;
            EquipBase piece = Singleton<EquipManager>.Inst.FindEquip(got);
            OpenScreen(TeamManageSubScene.Type.EquipManage);
            // A batter with no equipment, so the slot for the piece's type is empty.
            PlayerBase player = Singleton<CardManager>.Inst.GetRosterPlayers().First(p => !p.isPitcher && p.GetEquipList().Count == 0);
            Person.Tap<EquipmentPlayerSelectStepUI>(nameof(EquipmentPlayerSelectStepUI.OnClickPlayer), player.uniqueID);
            Person.Tap<EquipmentPlayerSelectStepUI>(nameof(EquipmentPlayerSelectStepUI.OnClickNextStep));
            // The slot matching the piece's equipment type is the one whose list will include the
            // piece.
            PlayerEquipSlotListItemUI slot = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerEquipSlotListItemUI>().First(u => u.isActiveAndEnabled && u.equipType == piece.enum_EquipType);
            UnityEngine.Internal.Host.Post(() => slot.OnSelectEquip());   // the empty slot: its pieces are listed
            Person.Wait(1);
            // Row searches again on each call and gives null when the piece is not listed, so it
            // serves both before and after the delete.
            EquipSelectEquipInfoItemUI Row() => UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>().FirstOrDefault(u => u.isActiveAndEnabled && u.uID == got);
            EquipSelectEquipInfoItemUI row = Row();
            Assert.True(row != null, "the piece is not listed: " + Person.Shown());
            // Delete asks for confirmation first, so the message box's OK must follow.
            UnityEngine.Internal.Host.Post(() => row.OnClickEquipDelete());
            Person.Wait(1);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // The server no longer holds any piece with that uniqueID.
            lock (Lobby.Server.gate) Assert.DoesNotContain(Account().equipment, e => e.uniqueID == got);
            Assert.Null(Singleton<EquipManager>.Inst.FindEquip(got));
            Assert.True(Row() == null, "the deleted piece is still listed: " + Person.Shown());
            // The result item box is closed before leaving.
            Person.Tap<MessageItemBoxUI>(nameof(MessageItemBoxUI.OnClick_Ok));
            Lobby.Home();
        }

        /// <summary>A staff of a pack is in no roster: the staff lists mark only the roster's staff.</summary>
        [Fact]
        public void StaffListMarksOnlyTheRosterStaff()
        {
            Lobby.Enter();
            // ToList copies the staff list, so the staff the pack adds later are not in it.
            List<StaffBase> before = Singleton<StaffManager>.Inst.GetStaffs().ToList();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_STAFF_PACK, 1);
            Lobby.Home();
            // The first staff absent from the copy is the pack's new one.
            StaffBase fresh = Singleton<StaffManager>.Inst.GetStaffs().First(s => !before.Contains(s));
            OpenScreen(TeamManageSubScene.Type.StaffManage);
            List<StaffSmallCardUI> rows = UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffSmallCardUI>().Where(c => c.isActiveAndEnabled && c.staffBase != null).ToList();
            // The new staff must appear among the listed cards.
            Assert.Contains(rows, c => c.staffBase == fresh);
            foreach (StaffSmallCardUI row in rows)
            {
                // Passing true includes inactive children, so a hidden mark is still found and its
                // state can be read.
                UILabel mark = row.GetComponentsInChildren<UILabel>(true).First(l => l.name == "label_RosterEquipDesc");
                // The mark must be active exactly when the staff is in a roster; the message names
                // the case that failed.
                Assert.True(mark.gameObject.activeInHierarchy == row.staffBase.IsIncludeToRoster(), row.staffBase.name + (row.staffBase.IsIncludeToRoster() ? " (in the roster) has no mark" : " (in no roster) reads " + mark.text));
            }
            Lobby.Home();
        }

        /// <summary>A staff training finished at once for cash: the result popup shows its title, the
        /// staff and the stat the training raised, before and after.</summary>
        [Fact]
        public void StaffTrainingQuickFinishShowsItsResult()
        {
            // 100 cash is mailed so the quick finish can be paid.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);
            Lobby.Home();
            OpenScreen(TeamManageSubScene.Type.StaffTraining);
            // Start with no staff in the slot is refused for that cause (929548)
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickStart));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Says(929548), 5), "the empty slot's start: " + Person.Shown());
            // A staff that is not a skill staff, not training and not locked (bLock 0).
            StaffBase staff = Singleton<StaffManager>.Inst.GetStaffs().First(s => !s.isSkill && !s.isTraining && s.bLock == 0);
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickSelect));
            Person.Wait(1);
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnClickStaff), staff.uniqueID);
            // Training is set on the first stat before OK closes the setting box.
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnClickStat_00));   // the first stat, P_Power
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnOk));
            Person.Wait(1);
            string slot = Person.Labels<StaffTrainingListItemUI>();
            // None of the three string IDs may appear as a whole label text among the slot's
            // labels once a staff is set.
            Assert.True(new[] { 929513, 929514, 929515 }.All(id => !slot.Contains(": " + Manage.Utility.GetString(id) + " |")), "the staff's slot reads the empty or locked slot's texts: " + slot);
            // Start is confirmed and settled before Quick, because the quick finish needs a
            // training that is running.
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickStart));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickQuick));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<StaffTrainingCompleteUI>() != null, 10), "no training result: " + Person.Shown());
            StaffTrainingCompleteUI box = Person.Screen<StaffTrainingCompleteUI>();
            // Only labels active in the hierarchy count, so hidden labels cannot satisfy the
            // checks.
            List<UILabel> shown = box.GetComponentsInChildren<UILabel>().Where(l => l.gameObject.activeInHierarchy).ToList();
            Assert.Contains(shown, l => l.name == "Label_TrainingResult" && l.text == Manage.Utility.GetString(929570));
            Assert.Contains(shown, l => l.name == "label_Name" && l.text == staff.name);
            int power;
            // The server's P_Power value after the training, indexed by the stat's byte value.
            lock (Lobby.Server.gate) power = Account().FindStaff(staff.uniqueID).stats[(byte)PlayerAddStat.P_Power];
            Unit.StaffStatUI Panel(string name) => box.GetComponentsInChildren<Unit.StaffStatUI>().First(u => u.name == name);
            // The training raised power by one: with power at 3, the previous panel reads +2 and
            // the current one +3.
            Assert.Equal("+" + (power - 1), Panel("prev_StaffStat").GetStaffStat(UnitEnum.PlayerStat.P_Power).label_StatValue.text);
            Assert.Equal("+" + power, Panel("curr_StaffStat").GetStaffStat(UnitEnum.PlayerStat.P_Power).label_StatValue.text);
            // and no skill slot (a head staff's side)
            Assert.True(box.GetComponentsInChildren<Unit.StaffSkillUI>().Length == 0, "another staff's result shows skill slots: " + Person.Labels<StaffTrainingCompleteUI>());
            Person.Tap<StaffTrainingCompleteUI>(nameof(StaffTrainingCompleteUI.OnClose));
            Lobby.Home();
        }

        /// <summary>Taps the staff's card in the open staff list.</summary>
        static void PickStaff(StaffBase staff)
        {
            // Finds the first card showing this exact staff; the click is posted to the host and
            // settled so the screen has taken the pick.
            StaffSmallCardUI card = UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffSmallCardUI>().FirstOrDefault(c => c.staffBase == staff);
            Assert.True(card != null, "the staff is not listed: " + Person.Shown());
            UnityEngine.Internal.Host.Post(() => card.OnCardClick());
            Lobby.Settle();
        }

        /// <summary>
        /// An upgrade refused by the server for lack of gold must leave the staff's grade and the
        /// gold unchanged on both sides.
        /// </summary>
        [Fact]
        public void StaffUpgradeWithTooLittleGoldIsRefusedWithItsMessage()
        {
            Lobby.Enter();
            List<StaffBase> before = Singleton<StaffManager>.Inst.GetStaffs().ToList();
            // Eleven packs: one staff to upgrade and ten materials.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_STAFF_PACK, 11);
            Lobby.Home();
            List<StaffBase> packs = Singleton<StaffManager>.Inst.GetStaffs().Where(s => !before.Contains(s)).ToList();
            // The first new staff is the target and the rest are its materials.
            StaffBase target = packs[0];
            // the exp up screen takes up to eight materials a time: ten packs fill a grade 1 staff
            AwakenStaffTests.ExpUp(target, packs.Skip(1).Take(8).ToArray());
            // Skip(9) leaves the last two packs, so the two rounds use 8 + 2 = 10 materials.
            AwakenStaffTests.ExpUp(target, packs.Skip(9).ToArray());
            // The upgrade is offered only at full exp, so this is checked before the gold is cut.
            Assert.True(target.isMaxExp, "exp " + target.exp.current + "/" + target.maxExp);

            GameServer.Account a = Account();
            long point;
            lock (Lobby.Server.gate)
            {
                point = a.point;
                a.point = 1000;   // spent elsewhere: StaffUpgradeTBL asks 5,000 gold of a grade 1 staff
            }
            try
            {
                OpenScreen(TeamManageSubScene.Type.StaffUpgrade);
                PickStaff(target);
                // With only 1000 gold, the upgrade tap must bring up a refusal box.
                Person.Tap<StaffUpgradeSceneUI>(nameof(StaffUpgradeSceneUI.OnClickUpgrade));
                Lobby.Settle();
                Assert.True(Person.Screen<MessageBoxUI>() != null, "no refusal shown: " + Person.Shown());
                Assert.Equal(1, target.grade);
                lock (Lobby.Server.gate)
                {
                    // The server's record still holds grade 1 and 1000 gold.
                    Assert.Equal(1, a.FindStaff(target.uniqueID).grade);
                    Assert.Equal(1000, a.point);
                }
                // The refusal is closed with Cancel before leaving.
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnCancel));
            }
            finally
            {
                // The saved gold is put back even when an assert above fails.
                lock (Lobby.Server.gate) a.point = point;
            }
            Lobby.Home();
        }

        /// <summary>The set collection box of the equipment screen: each set's icons show that set's pieces.</summary>
        [Fact]
        public void SetCollectionShowsEachSetsPieces()
        {
            OpenScreen(TeamManageSubScene.Type.EquipManage);
            Person.Tap<EquipmentPlayerSelectStepUI>(nameof(EquipmentPlayerSelectStepUI.OnSetCollection));
            Lobby.Settle();
            // The item list screen of the set collection box must show at least one piece icon.
            EquipSetCollectionItemListUI set = Person.Screen<EquipSetCollectionItemListUI>();
            Assert.True(set != null && set.equipInfoItems.Count > 0, "no set with its pieces: " + Person.Shown());
            // The shown set is expected to be the first entry of EquipSetTBL's set data.
            int setID = EquipSetTBL.GetSetDatas()[0].uID;
            // Every icon must carry a piece whose setID is that set's ID.
            Assert.All(set.equipInfoItems, icon => Assert.True(icon.equipBase != null && icon.equipBase.setID == setID, "an icon shows no piece of the set"));
            Person.Tap<EquipSetCollectionBoxUI>(nameof(EquipSetCollectionBoxUI.OnClose));
            Lobby.Home();
        }
    }
}
