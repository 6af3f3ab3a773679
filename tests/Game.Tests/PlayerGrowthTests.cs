/*
 * Drives the team management screens through taps, as a person would. The screens covered are
 * training, staff, uniform, equipment and limit break, plus the awaken and limit-break target
 * lists. Each test opens its screen through OpenFromTeamLobby. It then checks both the client's
 * managers and the server's account, which is read under Lobby.Server.gate. Several tests first
 * mail themselves cash, an item or a card and go home, so the jobs have something to spend or act
 * on. Most tests end at Lobby.Home, so the next test starts from the main menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management, the jobs that grow a team: training, awaken, limit break,
    /// equipment, uniform and staff. Each opens from the team management lobby and acts on the
    /// user's data that the login pushes filled (a new team's players, default staff, starting
    /// equipment and uniform).
    /// </summary>
    public class PlayerGrowthTests
    {
        /// <summary>
        /// Opens the team management scene from the main menu, picks the given sub screen in its
        /// lobby, and settles before the caller taps anything there.
        /// </summary>
        static void OpenFromTeamLobby(TeamManageSubScene.Type screen)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
        }

        [Fact]
        public void TrainingStartsAPlayerInASlot()
        {
            Lobby.Enter();
            // One more than the start cost is mailed, so the cash covers the slot unlock further
            // down even though training itself is paid in points.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, Singleton<TrainingOpenCostTBL>.Inst.GetStartCost() + 1);   // for a slot's unlock
            Lobby.Home();
            OpenFromTeamLobby(TeamManageSubScene.Type.PlayerTraining);
            // A player not already training, so the slot can take them.
            PlayerBase player = Singleton<CardManager>.Inst.GetRosterPlayers().First(p => !p.isTraining);
            long points = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);

            Person.Tap<TrainingListItemUI>(nameof(TrainingListItemUI.OnClick_SelectPlayer));
            Person.Wait(1);
            // the roster's players each on a card of the picker, the player's card (its name) tapped
            SmallCardItem card = Person.Screen<PlayerListGroupUI>().GetComponentsInChildren<SmallCardItem>().FirstOrDefault(c => c.uniqueID == player.uniqueID);
            // Matched by uniqueID rather than by name, because two roster players may share a
            // name.
            Assert.True(card != null, "the picker shows not the player: " + Person.Labels<PlayerListGroupUI>());
            Assert.Equal(player.name, card.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text);
            UnityEngine.Internal.Host.Post(() => card.OnCardClick());
            Person.Wait(0.1f);
            Assert.True(card.isSelected, "the card tapped is not picked");
            Assert.DoesNotContain("label_EmptySlot", Person.Labels<PlayerSelectPopupUI>());   // the empty slot's text goes with the pick
            Person.Tap<PlayerSelectPopupUI>(nameof(PlayerSelectPopupUI.OnClick_SelectPlayer));
            Person.Wait(1);
            Assert.Contains("label_Name: " + player.name + " |", Person.Labels<TrainingSceneUI>());   // the slot's card
            // The slot is looked up by the player's card UID, which only works once the pick above
            // has placed the player in the slot.
            TrainingSlotData slot = Singleton<TrainingManager>.Inst.GetDataByCardUID(player.uniqueID);
            Assert.True(slot != null && slot.cost != null, "no training slot with a cost for the player: " + Person.Shown());
            // The cost is read before the start tap, so the later points check compares against
            // the price the slot asked.
            long cost = slot.cost.trainingCostMoney;
            Person.Tap<TrainingListItemUI>(nameof(TrainingListItemUI.OnClick_TrainingStart));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();

            Assert.True(slot.isTraining, "the slot does not train");
            Assert.Equal(points - cost, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));

            // The first locked slot opens for the cash its unlock box asks (TrainingOpenCostTBL's).
            int slots;
            long cash;
            // Both values are read in one lock, so the unlock's change is measured against a
            // single snapshot of the account.
            lock (Lobby.Server.gate) { slots = Lobby.Account.trainingSlotCount; cash = Lobby.Account.cash; }
            // With 2 open slots, the slot with index 3 is taken; isActiveAndEnabled skips rows
            // that are hidden.
            TrainingListItemUI locked = UnityEngine.Internal.Host.ActiveBehaviours().OfType<TrainingListItemUI>().First(i => i.isActiveAndEnabled && i.slotIndex == slots + 1);
            UnityEngine.Internal.Host.Post(locked.OnClick_Unlock);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            lock (Lobby.Server.gate)
            {
                Assert.Equal(slots + 1, Lobby.Account.trainingSlotCount);
                // The cash drops by exactly the start cost, so the extra 1 mailed above stays.
                Assert.Equal(cash - Singleton<TrainingOpenCostTBL>.Inst.GetStartCost(), Lobby.Account.cash);
            }
            Lobby.Home();
        }

        [Fact]
        public void StaffIsLockedFromTheStaffList()
        {
            OpenFromTeamLobby(TeamManageSubScene.Type.StaffInven);
            List<StaffBase> staffs = Singleton<StaffManager>.Inst.GetStaffs();
            Assert.True(staffs.Count >= 4, "a new team has its default staff: " + staffs.Count);
            // An unlocked staff member is picked, so the lock tap is expected to set bLock from 0
            // to 1. The member must belong to the default roster, because the list shows only that
            // roster's staff.
            StaffBase staff = staffs.First(s => s.bLock == 0 && s.IsIncludeToRoster(Roster.defRosterNo));   // of the roster A tab the list opens on

            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickStaff), staff.uniqueID);
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickLock));
            Lobby.Settle();

            Assert.Equal(1, Singleton<StaffManager>.Inst.FindCard(staff.uniqueID).bLock);

            // The sort bar: each tap changes what the list shows, and the bar names its sort.
            string bar() => Person.Labels<StaffInvenSortUI>();
            Assert.Contains("label_SortName: Default", bar());
            Person.Tap<StaffInvenSortUI>(nameof(StaffInvenSortUI.OnClickSort), StaffSortType.Grade);
            Assert.Contains("label_SortName: Grade", bar());
            // The expected count comes from the default roster's list, the same set the select-all
            // tap selects.
            int listed = Singleton<StaffManager>.Inst.GetRosterList(Roster.defRosterNo).Count;
            // The first tap selects every listed member and the second clears the selection, so
            // the label is checked after each.
            Person.Tap<StaffInvenSortUI>(nameof(StaffInvenSortUI.OnClickAllSelect));
            Assert.Contains("label_SelectStaffCount: " + listed + " selected", Person.Labels<StaffInvenSceneUI>());
            Person.Tap<StaffInvenSortUI>(nameof(StaffInvenSortUI.OnClickAllSelect));
            Assert.Contains("label_SelectStaffCount: 0 selected", Person.Labels<StaffInvenSceneUI>());
            System.Reflection.FieldInfo infoB = typeof(StaffInvenListItemUI).GetField("objt_InfoB", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // All is true on an empty set, so the False assert below also needs at least one
            // active row.
            bool secondPage() => UnityEngine.Internal.Host.ActiveBehaviours().OfType<StaffInvenListItemUI>().Where(i => i.isActiveAndEnabled).All(i => ((UnityEngine.GameObject)infoB.GetValue(i)).activeSelf);
            Assert.False(secondPage(), "the list opens on its second info page");
            Person.Tap<StaffInvenSortUI>(nameof(StaffInvenSortUI.OnClickInfoGroup));
            Assert.True(secondPage(), "the info page tap shows no second page");
            Lobby.Home();

            // The extend button adds ManageInventoryTBL's step of the staff inventory's size for its cash.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 200);
            Lobby.Home();
            OpenFromTeamLobby(TeamManageSubScene.Type.StaffInven);
            int size = Singleton<StaffManager>.Inst.invenCount;
            // The step comes from the inventory's size before the extend, so the check below can
            // add its IncreaseNum and subtract its Cost.
            ManageInventoryTBLData step = ManageInventoryTBL.GetCost(size, 2);
            Assert.True(step != null, "no step from the staff inventory's size " + size);
            long cash;
            lock (Lobby.Server.gate) cash = Lobby.Account.cash;
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickInvenExtend));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Assert.Equal(size + step.IncreaseNum, Singleton<StaffManager>.Inst.invenCount);
            // With size 50, an IncreaseNum of 5 and a Cost of 30, the expected values are 55 slots
            // and 30 less cash.
            lock (Lobby.Server.gate) Assert.Equal(cash - step.Cost, Lobby.Account.cash);
            Lobby.Home();
        }

        [Fact]
        public void UniformIsWornByTheFirstRoster()
        {
            OpenFromTeamLobby(TeamManageSubScene.Type.TeamUniform);
            List<ItemData> uniforms;
            // GatherItemByEffCategory returns whether any uniform was found and fills the list
            // through its out parameter; the first one found is used.
            Assert.True(Singleton<ItemManager>.Inst.GatherItemByEffCategory(ITEM_EFFECT_CATEGORY.Uniform, out uniforms), "a new team has its uniform");
            ItemData uniform = uniforms[0];
            // the list has a row for each uniform the team holds, with its name
            Assert.Contains("label_UniformName: " + ManageUniformSpecTBL.GetBuffInfo(ItemTBL.GetData(uniform.nItemID).itemEffectValue).GetName(), Person.Labels<TeamUniformListInfoUI>());
            // each roster's card names its roster
            string rosters = Person.Labels<TeamUniformEquipmentSceneUI>();
            Assert.True(rosters.Contains("label_Roster: Roster A") && rosters.Contains("label_Roster: Roster B"), "rosters: " + rosters);

            Person.Tap<TeamUniformListInfoUI>(nameof(TeamUniformListInfoUI.OnClickEquip), uniform.nUniqueID);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();

            // xEquipSlot is indexed by roster number, so this checks the default roster's entry.
            Assert.True(uniform.xEquipSlot[Roster.defRosterNo], "the uniform is not worn by roster " + Roster.defRosterNo);
            Assert.Equal(uniform.nItemID, Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo).uniformItemID);
            Lobby.Home();
        }

        [Fact]
        public void EquipmentIsPutOnAPlayer()
        {
            OpenFromTeamLobby(TeamManageSubScene.Type.EquipManage);
            // An outfielder with no equipment, so every slot of theirs is empty and the first slot
            // tapped lists candidate pieces.
            PlayerBase player = Singleton<CardManager>.Inst.GetRosterPlayers().First(p => !p.isPitcher && p.GetEquipList().Count == 0);

            // the position filter and the sort box open on their buttons with the current choice
            // marked, and a pick closes them
            Assert.Null(Person.Screen<EquipManagePlayerFilterBoxUI>());
            Person.Tap<EquipmentPlayerSelectPlayerListUI>(nameof(EquipmentPlayerSelectPlayerListUI.OnClickPosFilterBoxOpen));
            // "> " marks the current choice: the filter opens on All and the sort opens on High
            // overall.
            Assert.Contains("> All\n  SP", Person.Labels<EquipManagePlayerFilterBoxUI>());
            Person.Tap<EquipManagePlayerFilterBoxUI>(nameof(EquipManagePlayerFilterBoxUI.OnClickFilter), TeamManage.Equip.PlayerFilterType.PosAll);
            Assert.Null(Person.Screen<EquipManagePlayerFilterBoxUI>());
            Person.Tap<EquipmentPlayerSelectPlayerListUI>(nameof(EquipmentPlayerSelectPlayerListUI.OnClickPlayerSortBoxOpen));
            Assert.Contains("  Newest\n> High overall\n  Low overall", Person.Labels<EquipManagePlayerSortBoxUI>());
            Person.Tap<EquipManagePlayerSortBoxUI>(nameof(EquipManagePlayerSortBoxUI.OnClickSort), TeamManage.Equip.PlayerSortType.HighOverall);
            Assert.Null(Person.Screen<EquipManagePlayerSortBoxUI>());

            Person.Tap<EquipmentPlayerSelectStepUI>(nameof(EquipmentPlayerSelectStepUI.OnClickPlayer), player.uniqueID);
            Person.Tap<EquipmentPlayerSelectStepUI>(nameof(EquipmentPlayerSelectStepUI.OnClickNextStep));
            // Tapping a slot lists the pieces that fit it, and Settle lets the list fill before
            // one is chosen.
            Person.Tap<PlayerEquipSlotListItemUI>(nameof(PlayerEquipSlotListItemUI.OnSelectEquip));   // an empty slot: its pieces are listed
            Lobby.Settle();
            Person.Tap<EquipSelectEquipInfoItemUI>(nameof(EquipSelectEquipInfoItemUI.OnClickEquipSelect));
            // The equip button of the candidate's side of the compare panel (the worn side comes first).
            EquipChangeSlotUI candidate = UnityEngine.Object.FindObjectsOfType<EquipChangeSlotUI>().First(u => u.isActiveAndEnabled && !u.isDest && u.equipBase != null);
            EquipBase piece = candidate.equipBase;
            // the worn side holds no piece: it reads the empty slot's text, none of the piece group's
            EquipChangeSlotUI worn = UnityEngine.Object.FindObjectsOfType<EquipChangeSlotUI>().First(u => u.isActiveAndEnabled && u.isDest);
            // Empty label texts are dropped, so the worn side must show exactly one text: the
            // empty slot's string.
            Assert.Equal(new[] { Manage.Utility.GetString(930412) }, worn.GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => t != ""));
            UnityEngine.Internal.Host.Post(() => candidate.OnClickEquip());
            Person.Wait(1);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();

            Assert.Equal(player.uniqueID, piece.playerUniqueID);
            // Assert.Same checks that the player's slot holds the very object from the candidate
            // panel, not a copy.
            Assert.Same(piece, player.GetEquip(piece.enum_EquipType).equipBase);
            // back at the slots, the worn piece's row reads its name only (not the empty slot's text too)
            PlayerEquipSlotListItemUI row = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerEquipSlotListItemUI>().FirstOrDefault(u => u.isActiveAndEnabled && u.equipType == piece.enum_EquipType);
            Assert.True(row != null, "no slot row of the piece: " + Person.Shown());
            // Newlines in the piece's name are replaced with spaces before comparing, and only
            // labels named label_Name are checked, so the row must hold exactly one.
            Assert.Equal(new[] { Manage.Utility.GetString(piece.nameID).Replace(System.Environment.NewLine, " ") },
                row.GetComponentsInChildren<UILabel>().Where(l => l.name == "label_Name").Select(l => l.text));
            Lobby.Home();
        }

        /// <summary>A second piece of a type put on a player who wears one: the worn one comes off and
        /// stays among the pieces held, as the server keeps it.</summary>
        [Fact]
        public void ASwappedPieceStaysInTheList()
        {
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EQUIP_PIECE, 1);   // a second goggles piece
            Lobby.Home();
            OpenFromTeamLobby(TeamManageSubScene.Type.EquipManage);
            // The last outfielder on the roster; it may already wear a piece, and a swap covers
            // that case too.
            PlayerBase player = Singleton<CardManager>.Inst.GetRosterPlayers().Last(p => !p.isPitcher);
            int got;
            // The highest uniqueID on the server is taken as the piece just mailed, and the pieces
            // are then picked by its type.
            lock (Lobby.Server.gate) got = Lobby.Account.equipment.OrderBy(e => e.uniqueID).Last().uniqueID;
            int type = Singleton<EquipManager>.Inst.FindEquip(got).equipType;
            List<EquipBase> pieces = Singleton<EquipManager>.Inst.equips.Where(e => e.equipType == type && !e.isEquip).Take(2).ToList();
            Assert.True(pieces.Count == 2, "no two free pieces of type " + type);
            // Each piece is equipped through the protocol in order, so the second one replaces the
            // first on the same player.
            foreach (EquipBase piece in pieces)
            {
                UnityEngine.Internal.Host.Post(() => Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(player.uniqueID, piece.uniqueID));
                Lobby.Settle();
            }
            Assert.Equal(player.uniqueID, pieces[1].playerUniqueID);
            // The replaced piece must still be the same object in the manager and be unequipped,
            // not removed.
            Assert.Same(pieces[0], Singleton<EquipManager>.Inst.FindEquip(pieces[0].uniqueID));
            Assert.False(pieces[0].isEquip);
            Lobby.Home();
        }

        /// <summary>The limit break's next price is the card's at the next break, the enchant the same.</summary>
        [Fact]
        public void LimitBreakShowsThePriceAtTheNextBreak()
        {
            Lobby.Enter();
            // The cards held before the mail, so the mailed card is the one not in this list.
            var before = Singleton<CardManager>.Inst.GetPlayers().ToList();
            GameServer.Mail sent;
            // The mail is created on the server under its lock; its uid is used to find the
            // mailbox row.
            lock (Lobby.Server.gate) sent = GameServer.MailHandlers.SendCard(Lobby.Account, GameServer.ShopHandlers.MAIL_SHOP, 1002, "", 10);   // a +10 card, as a reward mails one
            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            MailListItem mail = Lobby.MailRow(sent.uid);
            UnityEngine.Internal.Host.Post(() => mail.OnReceive());
            PlayerBase card = null;
            // card is assigned inside the lambda, so it holds the new card once the wait succeeds;
            // the wait lasts up to 30 seconds.
            Assert.True(Person.WaitFor(() => (card = Singleton<CardManager>.Inst.GetPlayers().Find(p => !before.Contains(p))) != null, 30), "no card by mail: " + Person.Shown());
            Lobby.Home();
            OpenFromTeamLobby(TeamManageSubScene.Type.PlayerLimitBreak);
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickTargetSlot));
            SmallCardItem item = UnityEngine.Internal.Host.ActiveBehaviours().OfType<SmallCardItem>().FirstOrDefault(c => c.playerBase == card);
            Assert.True(item != null, "the card is not listed: " + Person.Shown());
            UnityEngine.Internal.Host.Post(() => item.OnCardClick());
            Person.Tap<PlayerLimitBreakListUI>(nameof(PlayerLimitBreakListUI.OnClickSelect));
            Lobby.Settle();
            long next;
            // The expected next price is computed by the server's price function under the
            // server's lock.
            lock (Lobby.Server.gate) next = GameServer.RecruitHandlers.MarketPrice(card.playerID, 10, 1);
            Assert.Contains("label_CurrPrice: " + Manage.Utility.GetMoneyText(card.price) + " | label_NextPrice: " + Manage.Utility.GetMoneyText(next), Person.Labels<PlayerLimitBreakSceneUI>());
            // released, as the inventory's release does, so no other job's sale picks this dear card
            UnityEngine.Internal.Host.Post(() => Net.GProtocol.OnSend_R_TEAMCARD_RELEASE(new List<int> { card.uniqueID }));
            Assert.True(Person.WaitFor(() => Singleton<CardManager>.Inst.FindCard(card.uniqueID) == null, 5), "the card is not released: " + Person.Shown());
            Lobby.Home();
        }

        /// <summary>The limit break's target list, cancelled, leaves the target slot able to open it again.</summary>
        [Fact]
        public void LimitBreakTargetListOpensAgainAfterACancel()
        {
            OpenFromTeamLobby(TeamManageSubScene.Type.PlayerLimitBreak);
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickTargetSlot));
            Person.Tap<PlayerLimitBreakListUI>(nameof(PlayerLimitBreakListUI.OnClickCancel));
            // The list must close on cancel; otherwise the next tap could not show whether the
            // slot reopens it.
            Assert.True(Person.Screen<PlayerLimitBreakListUI>() == null, "the cancelled list stays: " + Person.Shown());
            Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickTargetSlot));
            Assert.True(Person.Screen<PlayerLimitBreakListUI>() != null, "the target slot opens no list after a cancel: " + Person.Shown());
            Lobby.Home();
        }

        /// <summary>
        /// Runs once for each upgrade screen; both open their target list from a target-slot tap.
        /// </summary>
        [Theory]
        [InlineData(TeamManageSubScene.Type.PlayerAwaken)]
        [InlineData(TeamManageSubScene.Type.PlayerLimitBreak)]
        public void UpgradeScreenListsTheUsersCards(TeamManageSubScene.Type screen)
        {
            OpenFromTeamLobby(screen);
            // Each screen type has its own UI class, so the tap and the list check below branch on
            // the screen.
            if (screen == TeamManageSubScene.Type.PlayerAwaken) Person.Tap<PlayerAwakenSceneUI>(nameof(PlayerAwakenSceneUI.OnClickTargetSlot));
            else Person.Tap<PlayerLimitBreakSceneUI>(nameof(PlayerLimitBreakSceneUI.OnClickTargetSlot));
            Person.Wait(1);
            // The test fails with whatever Person.Thrown reports, so a failure shows that text.
            Assert.True(Person.Thrown() == "", "the target list threw: " + Person.Thrown());
            Assert.True(screen == TeamManageSubScene.Type.PlayerAwaken ? Person.Screen<PlayerAwakenListUI>() != null : Person.Screen<PlayerLimitBreakListUI>() != null,
                "no target list: " + Person.Shown());
            Lobby.Home();
        }
    }
}
