using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management: after login the pushes have filled the user's cards and roster,
    /// and each management screen opens from the team management lobby with its data answered.
    /// </summary>
    public class TeamManageTests
    {
        [Fact]
        public void LoginPushesFillTheRoster()
        {
            Lobby.Enter();
            // A new team's roster is full as a match builds it (PlayerBase[25]): 14 batters, the
            // batting order 0-8 then the bench 9-13, and 11 pitchers, starters 0-4, bullpen 5-9, closer 10.
            var batters = Singleton<RosterManager>.Inst.GetLineupBatters(Roster.defRosterNo);
            var pitchers = Singleton<RosterManager>.Inst.GetLineupPitchers(Roster.defRosterNo);
            Assert.Equal(Enumerable.Range(0, 14), batters.Select(p => p.batterIndex));
            Assert.Equal(Enumerable.Range(0, 11), pitchers.Select(p => p.pitcherIndex));
            Assert.All(batters.Skip(9), p => Assert.Equal(PlayerPosition.Max, p.batterPosition));
            Assert.Equal(PlayerPosition.CP, pitchers[10].pitcherPosition);
            Assert.Equal(25, Singleton<CardManager>.Inst.GetRosterPlayers(Roster.defRosterNo).Count);
        }

        [Fact]
        public void LineupSwapIsSavedByTheServer()
        {
            SwapStarterAndReliever(out PlayerBase starter, out PlayerBase reliever);
            Assert.Equal(5, starter.pitcherIndex);
            Assert.Equal(0, reliever.pitcherIndex);
            Assert.Same(reliever, Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 0));
            // A card pressed opens the player's detail; one of two picked for a change, the two compared.
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnPressCard), starter.uniqueID);
            string detail = Person.Labels<PlayerDetailBoxUI>();
            Assert.Contains("label_Name: " + starter.name + " |", detail);
            // the card's back: its stats, its pitches by name and its rating at its position
            Assert.True(detail.Contains("label_StatValue: " + starter.GetStat(PlayerAddStat.P_Control) + " | label_StatName: " + Manage.Utility.GetStatName(UnitEnum.PlayerStat.P_Control) + " |")
                && detail.Contains("label_PitchName0: " + Manage.Utility.GetString(PlayerDefinePitchTBL.GetData(starter.GetPitchID(PitchType.Pitch1)).stringID) + " |")
                && detail.Contains("label_PitchValue0: " + starter.GetPitchAverage(starter.GetPitchID(PitchType.Pitch1)) + " |")
                && detail.Contains("label_Position10: " + starter.GetPositionStat(PlayerPosition.SP) + " |"), "the back shows not the pitcher's stats: " + detail);
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), starter.uniqueID);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), reliever.uniqueID);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnPressCard), reliever.uniqueID);
            string compare = Person.Labels<PlayerDetailBoxUI>();
            Assert.True(compare.Contains("Title: Player compare") && compare.Contains("label_Name: " + reliever.name + " |") && compare.Contains("label_Name: " + starter.name + " |"), "no compare of the two: " + compare);
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>The roster's auto lineup after a swap (so the order is not the best one): the
        /// server keeps the optimizer's pitching staff and the lineup's cards show it. With a second card
        /// of the best pitcher and a card of a better pitcher than the staff's last: each player takes
        /// one place, and the server's staff is the screen's (the card left out is out).</summary>
        [Fact]
        public void RosterAutoLineupShowsTheNewOrderOnItsCards()
        {
            Lobby.Enter();
            PlayerBase best = Singleton<RosterManager>.Inst.GetLineupPitchers(Roster.defRosterNo).OrderByDescending(p => p.overall).First();
            int star = PlayerTBL.GetPlayerDataList().Keys.Select(id => new PlayerBase(0, id))
                .Where(p => p.isPitcher && Singleton<CardManager>.Inst.FindCard2CardID(p.playerID) == null).OrderByDescending(p => p.overall).First().playerID;
            Lobby.CardByMail(best.playerID);
            Lobby.CardByMail(star);
            SwapStarterAndReliever(out _, out _);
            Person.Tap<TeamManageRosterSceneUI>(nameof(TeamManageRosterSceneUI.OnClickAutoLineup));
            Lobby.Settle();
            Assert.True(Person.Screen<MessageBoxUI>() == null, "no auto lineup (the order was the best already?): " + Person.Shown());
            var pitchers = Singleton<RosterManager>.Inst.GetLineupPitchers(Roster.defRosterNo);
            Assert.Equal(11, pitchers.Select(p => p.playerID).Distinct().Count());
            // the team holds 5 starters, 5 relievers and a closer: each stands where he has a rating
            Assert.All(pitchers, p => Assert.True(p.GetPositionStat(p.pitcherPosition) > 0, p.name + " at " + p.pitcherPosition + " (slot " + p.pitcherIndex + ")"));
            lock (Lobby.Server.gate)
                Assert.Equal(pitchers.Select(p => p.uniqueID + " " + p.pitcherPosition + " " + p.pitcherIndex),
                    Lobby.Account.cards.Where(c => GameServer.Reply.IsPitcherPosition(c.position)).OrderBy(c => c.slot).Select(c => c.uniqueID + " " + (PlayerPosition)c.position + " " + c.slot));
            // each lineup card shows the name of the pitcher now in its place
            var cards = UnityEngine.Internal.Host.ActiveBehaviours().OfType<TeamManageCardItem>()
                .Where(c => c.isActiveAndEnabled && c.playerBase != null && c.GetComponentInParent<TeamManageLineupGroupUI>() != null).ToList();
            Assert.Equal(pitchers.Select(p => p.uniqueID).OrderBy(u => u), cards.Select(c => c.uniqueID).OrderBy(u => u));
            Assert.All(cards, c => Assert.Equal(c.playerBase.name, c.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text));
            Assert.Equal("Closer", cards.Single(c => c.playerBase.pitcherPosition == PlayerPosition.CP).GetComponentsInChildren<UILabel>().First(l => l.name == "label_LineupPosition").text);
            // the preview: each tab's cards name the lineup's players, the bench with the batters
            Person.Tap<TeamManageRosterSceneUI>(nameof(TeamManageRosterSceneUI.OnClickPreview));
            Assert.Equal(pitchers.Select(p => p.name).OrderBy(n => n), PreviewNames());
            Person.Tap<TeamManagePreviewBoxUI>(nameof(TeamManagePreviewBoxUI.OnClickBatter));
            Assert.Equal(Singleton<RosterManager>.Inst.GetLineupBatters(Roster.defRosterNo).Select(p => p.name).OrderBy(n => n), PreviewNames());
            Lobby.Home();
        }

        /// <summary>Roster swaps from the inventory: another team's batter whose old number (each team 1-25) was another lineup player's goes in; a second card of a lineup player is refused for another's slot.</summary>
        [Fact]
        public void RosterSwapTakesAnotherTeamsBatterButNoSecondCardOfTheLineup()
        {
            Lobby.Enter();
            List<PlayerBase> lineup = Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo).GetLineupPlayers();
            PlayerBase dest = Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 13), other = Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 12);
            int id = PlayerTBL.GetPlayerDataList().Values.First(d => d.teamID != dest.teamID && !d.IsPitcher() && d.playerID % 1000 != dest.playerID % 1000 && lineup.Exists(p => p.playerID % 1000 == d.playerID % 1000)).playerID;
            PlayerBase card = Lobby.CardByMail(id), second = Lobby.CardByMail(Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 11).playerID);
            GameServer.Card held;
            lock (Lobby.Server.gate) held = Lobby.Account.cards.Single(c => c.uniqueID == dest.uniqueID);
            int position = held.position, slot = held.slot;
            OpenScreen(TeamManageSubScene.Type.Roster_A);
            Person.Tap<TeamManageRosterSceneUI>(nameof(TeamManageRosterSceneUI.OnClickBatter));
            void Swap(int lineupUID, int invenUID)
            {
                Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), lineupUID);
                Person.Tap<TeamManageInvenGroupUI>(nameof(TeamManageInvenGroupUI.OnClickCard), invenUID);
                Person.Tap<TeamManageInvenGroupUI>(nameof(TeamManageInvenGroupUI.OnClickPlayerChange));
                Lobby.Settle();
            }
            Swap(dest.uniqueID, card.uniqueID);
            Assert.Equal(card.uniqueID, Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 13)?.uniqueID);
            lock (Lobby.Server.gate) Assert.Equal(position + " " + slot, Lobby.Account.cards.Where(c => c.uniqueID == card.uniqueID).Select(c => c.position + " " + c.slot).Single());
            Swap(other.uniqueID, second.uniqueID);
            Assert.Contains(Manage.Utility.GetString(925235), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.Equal(other.uniqueID, Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 12)?.uniqueID);
            lock (Lobby.Server.gate) Assert.True(Lobby.Account.cards.Single(c => c.uniqueID == second.uniqueID).position < 0, "the second card went in");
            // the cards tapped again are let go; dest takes his place back (other tests pick by slot)
            Person.Tap<TeamManageInvenGroupUI>(nameof(TeamManageInvenGroupUI.OnClickCard), second.uniqueID);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), other.uniqueID);
            Swap(card.uniqueID, dest.uniqueID);
            Assert.Equal(dest.uniqueID, Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 13)?.uniqueID);
            Lobby.Home();
        }

        static IEnumerable<string> PreviewNames() => Person.Screen<TeamManagePreviewBoxUI>().GetComponentsInChildren<UILabel>()
            .Where(l => l.name == "label_Name" && l.GetComponentInParent<TeamManagePreviewCardItem>() != null).Select(l => l.text).OrderBy(n => n);

        /// <summary>The roster's pitcher page: the first starter and the first reliever trade places.</summary>
        static void SwapStarterAndReliever(out PlayerBase starter, out PlayerBase reliever)
        {
            OpenScreen(TeamManageSubScene.Type.Roster_A);
            starter = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 0);
            reliever = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 5);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), starter.uniqueID);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), reliever.uniqueID);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickPlayerChange));
            Lobby.Settle();
        }

        static void OpenScreen(TeamManageSubScene.Type screen)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
        }

        [Fact]
        public void InventoryReleasesAPickedCardForPoints()
        {
            PlayerBase card = Lobby.CardByMail(Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 10).playerID);
            OpenScreen(TeamManageSubScene.Type.PlayerInven);
            Assert.Contains(card, Person.Screen<PlayerInvenSceneUI>().players);
            // every card of the team counts against the inventory size, as the team manage tile counts
            lock (Lobby.Server.gate) Assert.Contains("label_Count: " + Lobby.Account.cards.Count + "/" + Lobby.Account.cardInvenCount, Person.Labels<PlayerInvenSceneUI>());
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            // each card of the inventory is shown, the card picked with its tap (marked)
            SmallCardItem shown = InvenCards().FirstOrDefault(c => c.uniqueID == card.uniqueID);
            Assert.True(shown != null && InvenCards().Count() == Person.Screen<PlayerInvenSceneUI>().players.Count, "the inventory shows not its cards: " + Person.Labels<PlayerInvenSceneUI>());
            Assert.Equal(card.name, shown.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text);
            UnityEngine.Internal.Host.Post(() => shown.OnCardClick());
            Person.Wait(0.1f);
            Assert.True(InvenCards().Single(c => c.uniqueID == card.uniqueID).isSelected, "the card tapped is not picked");
            Person.Tap<PlayerInvenSceneUI>(nameof(PlayerInvenSceneUI.OnClickRelease));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));   // the return shown is confirmed
            Lobby.Settle();
            Assert.Null(Singleton<CardManager>.Inst.FindCard(card.uniqueID));
            Assert.DoesNotContain(card, Person.Screen<PlayerInvenSceneUI>().players);
            Assert.True(Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) > gold);
            // An extension the team's diamonds cannot pay is refused with the word of the diamonds
            // (a toast: no question it cannot answer); the team learns its 0 diamonds with a mail's gold.
            GameServer.Account a = Lobby.Account;
            long cash;
            lock (Lobby.Server.gate) { cash = a.cash; a.cash = 0; }
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_GOLD, 1);
            OpenScreen(TeamManageSubScene.Type.PlayerInven);
            Person.Tap<PlayerInvenSceneUI>(nameof(PlayerInvenSceneUI.OnClickExtend));
            Assert.True(Person.WaitFor(() => Person.Says(929722), 5), "no word of the diamonds: " + Person.Shown());
            lock (Lobby.Server.gate) a.cash = cash;
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_GOLD, 1);
            Lobby.Home();
        }

        static IEnumerable<SmallCardItem> InvenCards() => Person.Screen<PlayerInvenSceneUI>().GetComponentsInChildren<SmallCardItem>().Where(c => c.playerBase != null);

        [Fact]
        public void TradeGivesCardsForTheOfferChosen()
        {
            Lobby.Enter();
            PlayerBase card = Lobby.CardByMail(Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 0).playerID);
            OpenScreen(TeamManageSubScene.Type.PlayerTrade);
            // the tradable cards are listed, the card tapped shown among the picked with their count
            System.Func<bool, SmallCardItem> listed = picked => Person.Screen<PlayerTradeSceneUI>().GetComponentsInChildren<SmallCardItem>()
                .FirstOrDefault(c => c.uniqueID == card.uniqueID && (c.GetComponentInParent<PlayerTradeTargetListUI>() != null) == picked);
            Assert.True(listed(false) != null, "the trade lists not the card: " + Person.Labels<PlayerTradeSceneUI>());
            Assert.Equal(card.name, listed(false).GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text);
            UnityEngine.Internal.Host.Post(() => listed(false).OnCardClick());
            Person.Wait(0.1f);
            Assert.True(listed(true) != null && Person.Labels<PlayerTradeSceneUI>().Contains("label_SelectCount: 1 |"), "the card tapped is not among the picked: " + Person.Labels<PlayerTradeSceneUI>());
            Person.Tap<PlayerTradeSceneUI>(nameof(PlayerTradeSceneUI.OnClickTrade));
            Lobby.Settle();
            Assert.Null(Singleton<CardManager>.Inst.FindCard(card.uniqueID));
            // Each offer shows what it gives: the player's card (its name) or the gold.
            string shown = Person.Labels<PlayerTradeSuggestUI>();
            lock (Lobby.Server.gate)
                foreach (int[] offer in Lobby.Account.tradeOffers)
                    Assert.Contains(offer[2] != 0 ? "label_Name: " + new PlayerBase(0, offer[2]).name : "x " + offer[1], shown);
            // The first offer (a player's card) is picked on its tile and taken.
            int player;
            lock (Lobby.Server.gate) player = Lobby.Account.tradeOffers[0][2];
            var before = Singleton<CardManager>.Inst.GetPlayers().ToList();
            PlayerTradeSuggestItemUI first = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerTradeSuggestItemUI>().First(i => i.isActiveAndEnabled);
            UnityEngine.Internal.Host.Post(() => first.OnClickElement());   // its tile
            Person.Tap<PlayerTradeSuggestUI>(nameof(PlayerTradeSuggestUI.OnClick_OK));
            Lobby.Settle();
            Assert.True(Singleton<CardManager>.Inst.GetPlayers().Exists(p => p.playerID == player && !before.Contains(p)), "the offer's card did not join: " + Person.Shown());
            Lobby.Home();
        }

        [Fact]
        public void EnchantUsesUpASecondCardOfThePlayer()
        {
            Lobby.Enter();
            PlayerBase target = Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 9);
            int enchant = target.playerEnchant;
            PlayerBase material = Lobby.CardByMail(target.playerID);
            OpenScreen(TeamManageSubScene.Type.PlayerEnchant);
            Person.Tap<PlayerEnchantMaterialListUI>(nameof(PlayerEnchantMaterialListUI.OnClickCard), target.uniqueID);
            Lobby.Settle();
            Person.Tap<PlayerEnchantMaterialListUI>(nameof(PlayerEnchantMaterialListUI.OnClickCard), material.uniqueID);
            Assert.Equal(2, Person.Labels<PlayerEnchantSlotUI>().Split("label_Name: " + target.name + " |").Length - 1);   // the target's and the material's cards
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            Person.Tap<PlayerEnchantInfoUI>(nameof(PlayerEnchantInfoUI.OnClick_Enchant));
            Lobby.Settle();
            // The material is used up and the cost paid; the target grew a step or (a failure at +1) stays.
            Assert.True(Person.WaitFor(() => Singleton<CardManager>.Inst.FindCard(material.uniqueID) == null && Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < gold, 30),
                "the material is kept or the cost not paid: " + Person.Shown());
            Assert.Contains(target.playerEnchant, new[] { enchant + 1, 1 });
            Lobby.Home();
        }

        /// <summary>Roster B bought from the team lobby (by a copy of the team, so the other tests keep
        /// one roster): the confirm box asks its price; the top bar shows the gold and cash the server
        /// keeps after the price.</summary>
        [Fact]
        public void RosterBoughtLeavesTheTopBarWithTheServersMoney()
        {
            Lobby.Enter();
            ManageRosterAddData price = ManageRosterAddTBL.GetData(2);
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_GOLD, price.rosterAddMoney + 1);
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, price.rosterAddCash + 1);
            Lobby.Home();
            // roster B's first starter and first reliever then trade places there
            PlayerBase sp = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 0), rp = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 5);
            string shown = Person.Restart("roster-b", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuSceneUI.OnTeamManageMent;wait 3;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 2;show MessageBoxUI;click MessageBoxUI.OnOk;wait 3;show MessageUI;show MainTopUI;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 3;click TeamManageLineupGroupUI.OnClickCard " + sp.uniqueID + ";click TeamManageLineupGroupUI.OnClickCard " + rp.uniqueID
                + ";click TeamManageLineupGroupUI.OnClickPlayerChange;wait 3;"
                // and roster B's staff lineup (bought empty) takes one staff
                + "click TeamManageRosterSceneUI.OnClickStaff;wait 2;click StaffRosterEmptySlotUI.OnClickCard;wait 1;click StaffRosterCardItem@uiGrid.OnClickCard;wait 1;click StaffRosterCardItem@uiGrid.OnClickEquipCard;wait 2;"
                + "show StaffLineupGroupUI;click TeamManageRosterSceneUI.OnClickPitcher;wait 1;quit", out _);   // the roster is left on its pitchers
            string[] staffB = shown.Substring(shown.IndexOf("> show StaffLineupGroupUI")).Split('\n').Skip(1).TakeWhile(l => !l.StartsWith(">"))
                .Where(l => l.Contains("uiLineupGroup/card/prefab_Card/label_Name: ")).Select(l => "label_Name: " + l.Split(": ")[1].Trim() + " |").ToArray();
            Assert.True(staffB.Length == 1, "roster B's staff lineup takes no staff: " + shown);
            // the confirm box asks with the roster's price
            Assert.True(shown.Contains("MessageBox/Grid_Cost/Group_Cost(Clone)/Label_Cost: " + Manage.Utility.GetMoneyText(price.rosterAddCash)), "the confirm box shows no price: " + shown);
            Assert.Contains("label_Message: " + Manage.Utility.GetString(925250), shown);
            string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId, "roster-b", "server", "accounts.json"));
            System.Text.Json.JsonElement team = System.Text.Json.JsonDocument.Parse(saved).RootElement.EnumerateArray().First(t => t.GetProperty("teamName").GetString() == Lobby.TeamName);
            System.Func<string, long> bar = label => long.Parse(shown.Split('\n').Last(l => l.Contains("MainTopUI/" + label + ":")).Split(':')[1].Trim(), System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(2, team.GetProperty("rosterCount").GetInt32());
            Assert.Equal(team.GetProperty("point").GetInt64(), bar("label_Gold"));
            Assert.Equal(team.GetProperty("cash").GetInt64(), bar("label_Cash"));
            // the server keeps roster B's change apart: roster A's places stay, roster B's are traded
            System.Func<PlayerBase, string> placeA = p => team.GetProperty("cards").EnumerateArray().Where(c => c.GetProperty("uniqueID").GetInt32() == p.uniqueID)
                .Select(c => (PlayerPosition)c.GetProperty("position").GetInt32() + " " + c.GetProperty("slot").GetInt32()).Single();
            System.Func<PlayerBase, string> placeB = p => string.Join(" ", team.GetProperty("extraRosters")[0].GetProperty("places").GetProperty(p.uniqueID.ToString()).EnumerateArray().Select(v => v.GetInt32()));
            Assert.Equal(sp.pitcherPosition + " " + sp.pitcherIndex, placeA(sp));
            Assert.Equal((int)rp.pitcherPosition + " " + rp.pitcherIndex, placeB(sp));
            Assert.Equal((int)sp.pitcherPosition + " " + sp.pitcherIndex, placeB(rp));
            // and the next login loads roster B with its own lineup: its first starter is the reliever, who starts a versus match played with B
            shown = Person.Restart("roster-b", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuSceneUI.OnTeamManageMent;wait 3;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 3;show TeamManageLineupGroupUI;click QuickMenuUI.OnClickMainMenu;wait 3;click MainMenuSceneUI.OnPlayMode;wait 3;"
                + "click GameModeItemUI.OnVersusSimul;wait 4;click VersusModeDetailInfoUI.OnClickRosterBoxOpen;wait 1;click RosterSelectBoxUI.OnClickRosterB;wait 1;click MessageBoxUI.OnOk;wait 2;"
                + "click VersusModeSceneUI.OnClickInGameStart;wait 4;show VersusMatchingUI;wait 4;show VersusMatchingUI;quit", out _, false);
            Assert.Equal(rp.name, shown.Split('\n').First(l => l.Contains("uiLineupGroup/uiGrid/cardPrefab/goCardRoot/label_Name:")).Split(": ")[1].Trim());
            string versus = shown.Substring(shown.IndexOf("> show VersusMatchingUI"));
            Assert.True(versus.Contains("label_pitcherTitle: Starting pitcher"), "no versus start: " + versus);
            Assert.Equal(rp.name, versus.Split('\n').First(l => l.Contains("VersusMatchingUI/goThis/goCardRoot/label_Name:")).Split(": ")[1].Trim());
            // another team's view of it (a copy on this server, the Twins, taken off the lists after) shows each roster's own staff: A's four, B's one
            GameServer.Account twin;
            lock (Lobby.Server.gate)
            {
                GameServer.Account copy = System.Text.Json.JsonSerializer.Deserialize<GameServer.Account>(team.GetRawText(), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
                twin = Lobby.Server.store.Create("roster-b-twin");
                foreach (System.Reflection.FieldInfo f in typeof(GameServer.Account).GetFields())
                    if (!f.IsStatic && !f.IsInitOnly && f.Name != "pid" && f.Name != "userKey" && f.Name != "ticket") f.SetValue(twin, f.GetValue(copy));
                twin.teamName = "Twins";
                twin.clubKey = 0;
            }
            try
            {
                string[] staffNames;
                lock (Lobby.Server.gate) staffNames = twin.staffs.Where(st => st.position >= 0).Select(st => "label_Name: " + StaffTBL.GetData(st.staffID).name + " |").ToArray();
                string[] staffAOnly = staffNames.Except(staffB).ToArray();
                UnityEngine.Internal.Host.Post(() => Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(twin.userKey, 0));
                Assert.True(Person.WaitFor(() => Person.Screen<UserLineupViewBoxUI>() != null, 5), "no lineup of the Twins: " + Person.Shown());
                Person.Tap("LineupSelectTapUI@UserLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickStaff));
                Assert.True(staffNames.Length == 4 && Person.WaitFor(() => staffNames.All(Person.Labels<UserLineupViewBoxUI>().Contains), 2), "roster A shows no staff: " + Person.Labels<UserLineupViewBoxUI>());
                Person.Tap("LineupSelectTapUI@UserLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickRoster));
                Person.Tap("RosterSelectBoxUI@UserLineupViewBoxUI/root_object", nameof(RosterSelectBoxUI.OnClickRosterB));
                Person.Tap("LineupSelectTapUI@UserLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickStaff));
                Assert.True(Person.WaitFor(() => staffB.All(Person.Labels<UserLineupViewBoxUI>().Contains) && !staffAOnly.Any(Person.Labels<UserLineupViewBoxUI>().Contains), 2),
                    "roster B does not show its own staff: " + Person.Labels<UserLineupViewBoxUI>());
                Person.Tap<UserLineupViewBoxUI>(nameof(UserLineupViewBoxUI.OnClose));
            }
            finally { lock (Lobby.Server.gate) twin.teamCreated = false; }
        }

        /// <summary>Roster B (bought by a copy of the team) with two batters traded there plays a season
        /// match with B's places; after a new login roster A's screen still shows A's places.</summary>
        [Fact]
        public void SeasonMatchOfRosterBPlaysItsPlacesAndRosterAKeepsItsOwn()
        {
            SeasonTests.EnterNewSeason();
            Lobby.Enter();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, ManageRosterAddTBL.GetData(2).rosterAddCash + 1);
            Lobby.Home();
            List<PlayerBase> batters = Singleton<RosterManager>.Inst.GetLineupBatters(Roster.defRosterNo).Take(9).Where(p => p.batterPosition != PlayerPosition.DH).ToList();
            PlayerBase one = batters[0], two = batters[1];
            PlayerPosition onePos = one.batterPosition, twoPos = two.batterPosition;
            int oneSlot = one.batterIndex;
            string shown = Person.Restart("roster-b-match", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuSceneUI.OnTeamManageMent;wait 3;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 2;click MessageBoxUI.OnOk;wait 3;click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 3;click TeamManageRosterSceneUI.OnClickBatter;wait 2;"
                + "click TeamManageLineupGroupUI.OnClickCard " + one.uniqueID + ";click TeamManageLineupGroupUI.OnClickCard " + two.uniqueID + ";click TeamManageLineupGroupUI.OnClickPlayerChange;wait 3;"
                + "click QuickMenuUI.OnClickMainMenu;wait 3;click MainMenuSceneUI.OnPlayMode;wait 3;click GameModeItemUI.OnSeason;wait 6;click SeasonMainInfoUI.OnClickRosterChange 2;wait 1;click MessageBoxUI.OnOk;wait 1;"
                + "click SeasonMainInfoUI.OnMatchStart;wait 1;click SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab;click SeasonMatchPlaySelectBoxUI.OnClick1stBtn;wait 8;show MatchOffenceLineupUI;tap;wait 1;show MatchDefenceLineupUI;quit", out _);
            // the match's lineup (the side batting first, then the side in the field) has the first batter at the second's place
            string[] lines = shown.Split('\n').Select(l => l.Trim()).ToArray();
            Assert.True(lines.Contains("MainUI/GamePlaySceneUI/GamePlayUI/DefenceLineupUI/object_CardRoots" + (int)twoPos + "/label_Name: " + one.name)
                || lines.Where(l => l.StartsWith("MainUI/GamePlaySceneUI/GamePlayUI/OffenceLineupUI/") && l.EndsWith("/label_Name: " + one.name))
                    .Any(l => lines.Contains(l.Replace("label_Name: " + one.name, "label_Position: " + Manage.Utility.GetPositionNameENG(twoPos)))),
                one.name + " does not play " + twoPos + ": " + string.Join("\n", lines.Where(l => l.Contains("LineupUI/") && (l.Contains("label_Name") || l.Contains("label_Position")))));
            // after a new login roster A's card of the first batter reads his place in A
            shown = Person.Restart("roster-b-match", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuSceneUI.OnTeamManageMent;wait 3;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_A;wait 3;click TeamManageRosterSceneUI.OnClickBatter;wait 2;show TeamManageLineupGroupUI;quit", out _, false);
            lines = shown.Split('\n').Select(l => l.Trim()).ToArray();
            int at = System.Array.FindIndex(lines, l => l.EndsWith("uiLineupGroup/uiGrid/cardPrefab/goCardRoot/label_Name: " + one.name));
            Assert.True(at >= 2, "no card of " + one.name + ": " + shown);
            Assert.EndsWith("label_LineupPosition: " + TeamManage.Utility.GetLineupItemBatterPositionName(onePos) + " label_SlotNo: " + (oneSlot + 1), lines[at - 2] + " " + lines[at - 1].Split('/').Last());
        }

        /// <summary>A spare card that stands only in roster B's lineup (bought by a copy of the team), used
        /// up as an enchant's material, leaves its place in B to the target, as in roster A.</summary>
        [Fact]
        public void EnchantMaterialOfRosterBLeavesItsPlaceToTheTarget()
        {
            Lobby.Enter();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, ManageRosterAddTBL.GetData(2).rosterAddCash + 1);
            PlayerBase rp = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 5);
            PlayerBase target = Lobby.CardByMail(rp.playerID), material = Lobby.CardByMail(rp.playerID);
            string shown = Person.Restart("roster-b-enchant", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuSceneUI.OnTeamManageMent;wait 3;"
                + "click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 2;click MessageBoxUI.OnOk;wait 3;click TeamManageLobbySceneUI.OnClickSceneType Roster_B;wait 3;"
                + "click TeamManageLineupGroupUI.OnClickCard " + rp.uniqueID + ";click TeamManageInvenGroupUI.OnClickCard " + material.uniqueID + ";click TeamManageLineupGroupUI.OnClickPlayerChange;wait 3;show TeamManageInvenGroupUI;"
                + "click QuickMenuUI.OnClickMainMenu;wait 3;click MainMenuSceneUI.OnTeamManageMent;wait 3;click TeamManageLobbySceneUI.OnClickSceneType PlayerEnchant;wait 3;"
                + "click PlayerEnchantMaterialListUI.OnClickCard " + target.uniqueID + ";wait 2;click PlayerEnchantMaterialListUI.OnClickCard " + material.uniqueID + ";click PlayerEnchantInfoUI.OnClick_Enchant;wait 5;quit", out _);
            string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId, "roster-b-enchant", "server", "accounts.json"));
            System.Text.Json.JsonElement team = System.Text.Json.JsonDocument.Parse(saved).RootElement.EnumerateArray().First(t => t.GetProperty("teamName").GetString() == Lobby.TeamName);
            Assert.DoesNotContain(team.GetProperty("cards").EnumerateArray(), c => c.GetProperty("uniqueID").GetInt32() == material.uniqueID);
            // roster B's spare list, which now holds the reliever, shows no spare at a place (not his place in roster A)
            string[] spares = shown.Substring(shown.IndexOf("> show TeamManageInvenGroupUI")).Split('\n').Skip(1).TakeWhile(l => !l.StartsWith(">")).Where(l => l.Contains("uiInvenGroup/uiGrid/cardPrefab/label_LineupPosition:")).ToArray();
            Assert.True(spares.Length > 1 && spares.All(l => l.EndsWith("label_LineupPosition: " + TeamManage.Utility.GetLineupItemPitcherName(-1))), "a spare shows a place: " + string.Join("\n", spares));
            System.Text.Json.JsonElement places = team.GetProperty("extraRosters")[0].GetProperty("places");
            Assert.True(places.TryGetProperty(target.uniqueID.ToString(), out System.Text.Json.JsonElement place), "roster B's place is left empty: " + places);
            Assert.Equal((int)rp.pitcherPosition + " " + rp.pitcherIndex, string.Join(" ", place.EnumerateArray().Select(v => v.GetInt32())));
        }

        [Fact]
        public void UpgradeScreenOpensFromTheTeamLobby()
        {
            TeamManageSubScene.Type screen = TeamManageSubScene.Type.PlayerUpgrade;
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            // the staff row ("Staff:" and its grades) shows on the tiles of the rosters the team has only
            List<TeamManageLobbyItemUI> tiles = UnityEngine.Internal.Host.ActiveBehaviours().OfType<TeamManageLobbyItemUI>().Where(t => t.isActiveAndEnabled).ToList();
            Assert.Equal((int)TeamManageLobbySelectUI.BTN.Max, tiles.Count);
            foreach (TeamManageLobbyItemUI tile in tiles)
            {
                List<string> texts = tile.GetComponentsInChildren<UILabel>().Select(l => l.text).ToList();
                bool roster = texts.Contains(Manage.Utility.GetString(901046)) || texts.Contains(Manage.Utility.GetString(901047)) && Manage.Utility.IsValidRoster(2);
                Assert.True(texts.Contains(Manage.Utility.GetString(925270) + ":") == roster, (roster ? "a roster tile has no staff row: " : "a tile not a roster's shows the staff row: ") + string.Join(" | ", texts));
            }
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
            Assert.Equal(screen, Person.Screen<TeamManageScene>().sceneMgr.currentScene);
            Lobby.Home();
        }

        /// <summary>The lobby's event banner shows only while the server's lobby answer names an event: the
        /// stand-in runs none, so it stays hidden.</summary>
        [Fact]
        public void TeamLobbyShowsNoEventBannerWithoutAnEvent()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            TeamManageLobbySelectUI select = Person.Screen<TeamManageLobbySelectUI>();
            Assert.NotNull(select);
            UnityEngine.GameObject banner = (UnityEngine.GameObject)typeof(TeamManageLobbySelectUI).GetField("go_EventGroup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(select);
            Assert.False(banner.activeSelf, "the event banner shows with no event running");
            Lobby.Home();
        }

        /// <summary>The offers' New offer button asks the server for other offers, paid in cash: the
        /// panel shows the server's new offers, after which one is taken (no trade is left waiting).</summary>
        [Fact]
        public void TradeNewOfferBringsOtherOffers()
        {
            Lobby.Enter();
            PlayerBase card = Lobby.CardByMail(Singleton<RosterManager>.Inst.GetLineupBatterByIndex(Roster.defRosterNo, 1).playerID);
            long cash;
            lock (Lobby.Server.gate) cash = Lobby.Account.cash = System.Math.Max(Lobby.Account.cash, 100);
            OpenScreen(TeamManageSubScene.Type.PlayerTrade);
            Person.Tap<PlayerTradeSceneUI>(nameof(PlayerTradeSceneUI.OnClickCard), card.uniqueID);
            Person.Tap<PlayerTradeSceneUI>(nameof(PlayerTradeSceneUI.OnClickTrade));
            Lobby.Settle();
            Person.Tap<PlayerTradeSuggestUI>(nameof(PlayerTradeSuggestUI.OnClick_ReqeustSuggest));
            Lobby.Settle();
            lock (Lobby.Server.gate)
            {
                Assert.True(Lobby.Account.cash < cash, "no new offers asked for: " + Person.Shown());
                Assert.Equal(Lobby.Account.cash, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH));
                string shown = Person.Labels<PlayerTradeSuggestUI>();
                foreach (int[] offer in Lobby.Account.tradeOffers)
                    Assert.Contains(offer[2] != 0 ? "label_Name: " + new PlayerBase(0, offer[2]).name : "x " + offer[1], shown);
            }
            Assert.True(Person.Screen<PlayerTradeSceneUI>().isReOffer, "a second new offer is open");
            PlayerTradeSuggestItemUI first = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerTradeSuggestItemUI>().First(i => i.isActiveAndEnabled);
            UnityEngine.Internal.Host.Post(() => first.OnClickElement());
            Person.Tap<PlayerTradeSuggestUI>(nameof(PlayerTradeSuggestUI.OnClick_OK));
            Lobby.Settle();
            lock (Lobby.Server.gate) Assert.Empty(Lobby.Account.tradeOffers);
            Lobby.Home();
        }
    }
}
