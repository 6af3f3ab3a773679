using System.Linq;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shop's player pack, the team deck and the player level up with experience
    /// items: each from the lobby with the taps a person makes.
    /// </summary>
    public class DeckShopTests
    {
        static GameServer.Account ServerAccount() => Lobby.Account;

        /// <summary>Opens the shop on its tab and buys the goods of the item with the money, as the
        /// person taps the row and the product box's buy button.</summary>
        static void Buy(System.Action openTab, int itemID, GoodsBuyMethod method)
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            openTab();
            Lobby.Settle();
            ElementShop row = Host.ActiveBehaviours().OfType<ElementShop>().FirstOrDefault(e => e.goodsData.itemUID == itemID && e.goodsData.buyMethod == method);
            Assert.True(row != null, "the tab lists no such goods: " + Person.Shown());
            Host.Post(() => row.OnClick_ShopElement());   // the row
            Person.Wait(1);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            Lobby.Settle();
        }

        /// <summary>Leaves the shop as a person does: the boxes it opened over it closed first.</summary>
        static void CloseShop()
        {
            if (Person.Screen<ChainGoodsBoxUI>() != null) Person.Tap<ChainGoodsBoxUI>(nameof(ChainGoodsBoxUI.OnClose));
            if (Person.Screen<MissionPackageBoxUI>() != null) Person.Tap<MissionPackageBoxUI>(nameof(MissionPackageBoxUI.OnClose));
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));   // the shop's back button
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() == null, 5), "the shop stays open: " + Person.Shown());
        }

        /// <summary>The chain box asked for once the day's chain is all bought shows the last goods, as the last of the chain.</summary>
        [Fact]
        public void ChainAllBoughtShowsItsLastGoods()
        {
            Lobby.Enter();
            GameServer.Account a = ServerAccount();
            int bought;
            System.DateTime day;
            lock (Lobby.Server.gate) { bought = a.chainBought; day = a.chainDay; a.chainBought = 3; a.chainDay = System.DateTime.Today; }   // the shop's three chain goods
            try
            {
                Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
                Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
                Lobby.Settle();
                if (Person.Screen<ChainGoodsBoxUI>() == null) Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_ChainGoods));
                Assert.True(Person.WaitFor(() => Person.Screen<ChainGoodsBoxUI>() != null, 5), "no chain goods box: " + Person.Shown());
                var chain = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Chain);
                Assert.Same(chain.Last(), Person.Screen<ChainGoodsBoxUI>().curGoods);
                Assert.Contains("label_Order: 3/3", Person.Labels<ChainGoodsBoxUI>());
                CloseShop();
            }
            finally
            {
                lock (Lobby.Server.gate) { a.chainBought = bought; a.chainDay = day; }
            }
        }

        [Fact]
        public void PlayerPackBoughtWithGoldGivesACardOfItsList()
        {
            Lobby.Enter();
            var before = Singleton<CardManager>.Inst.GetPlayers();
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            Buy(() => Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_2)), GameServer.ShopHandlers.ITEM_PLAYER_PACK, GoodsBuyMethod.Gold);
            // The card opening shows the new card; it is the account's, out of the lineup.
            Assert.True(Person.Screen<EffectCardDraft>() != null, "no card opening: " + Person.Shown());
            PlayerBase card = Singleton<CardManager>.Inst.GetPlayers().Single(p => !before.Contains(p));
            Assert.True(Manage.Utility.GetMarketPlayerList(GameServer.ShopHandlers.ITEM_PLAYER_PACK, out var list));
            Assert.Contains(card.playerID, list.Select(p => p.playerID));
            Assert.Equal(gold - 5000, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            lock (Lobby.Server.gate) Assert.Contains(ServerAccount().cards, c => c.uniqueID == card.uniqueID && c.playerID == card.playerID && c.position < 0);
            Person.Tap<EffectCardDraft>(nameof(EffectCardDraft.OnClick_Close));
            CloseShop();
        }

        static readonly FieldInfo agentCard = typeof(MegaCardElement).GetField("playerBase", BindingFlags.NonPublic | BindingFlags.Instance);
        static int Slot(MegaCardElement e) => ((PlayerBase)agentCard.GetValue(e)).uniqueID;
        static int Player(MegaCardElement e) => ((PlayerBase)agentCard.GetValue(e)).playerID;
        static bool Marked(MegaCardElement e) => e.GetComponentsInChildren<UILabel>(false).Any(l => l.name == "label_Protected");

        /// <summary>The person taps through the draft agent's reveal; its cards in slot order.</summary>
        static MegaCardElement[] AgentCards()
        {
            for (int i = 0; i < 10 && !Person.WaitFor(() => Person.Screen<MegaCardDraft_Result>() != null, 1); i++) Person.Tap<MegaCardDraft_Init>(nameof(MegaCardDraft_Init.OnClickNext));
            Assert.True(Person.Screen<MegaCardDraft_Result>() != null, "no agent's cards: " + Person.Shown());
            return Host.ActiveBehaviours().OfType<MegaCardElement>().OrderBy(Slot).ToArray();
        }

        static void Protect(MegaCardElement card)
        {
            Host.Post(() => card.OnClickProtect());   // the card's protect button
            Host.Step();
        }

        /// <summary>The hot tab's player pack draft: each card's protect marks that card,
        /// the first too; the screen's line tells the protect limit in words; a reopen keeps the
        /// protected cards, marked; the protect limit and the last reopen are told.</summary>
        [Fact]
        public void PlayerPackDraftKeepsTheProtectedCardsOnAReopen()
        {
            Lobby.Enter();
            lock (Lobby.Server.gate) ServerAccount().agentCards.Clear();   // no agent running from an earlier run
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_0));
            Lobby.Settle();
            ElementShop row = Host.ActiveBehaviours().OfType<ElementShop>().FirstOrDefault(e => e.goodsData.eventType == GoodsEventType.Agent);
            Assert.True(row != null, "the hot tab lists no agent: " + Person.Shown());
            Host.Post(() => row.OnClick_ShopElement());   // the row
            Person.Tap<MessageItemBoxExUI>(nameof(MessageItemBoxExUI.OnClick_Ok));
            MegaCardElement[] cards = AgentCards();
            Protect(cards[0]);
            Protect(cards[2]);
            Assert.True(cards.Select(Marked).SequenceEqual(new[] { true, false, true, false, false }), "protected 1 and 3, marked: " + string.Join(",", cards.Select(Marked)) + " " + Person.Thrown());

            string price = Person.Screen<MegaCardDraft_Result>().GetComponentsInChildren<UILabel>().First(l => l.name == "label_ReOpenAmount").text;
            Assert.True(price.Any(char.IsDigit), "the reopen's price: " + price);
            string desc = Person.Screen<MegaCardDraft_Result>().GetComponentsInChildren<UILabel>().First(l => l.name == "label_Desc").text;
            Assert.True(desc.Contains('2') && desc.Any(char.IsLetter), "the protect limit's text: " + desc);
            int[] kept = { Player(cards[0]), Player(cards[2]) };
            lock (Lobby.Server.gate) ServerAccount().agentReopen = 1;   // the last of RuleFutureTBL's reopens
            Person.Tap<MegaCardDraft_Result>(nameof(MegaCardDraft_Result.OnClickReOpen));
            Assert.True(Person.WaitFor(() => Person.Screen<MegaCardDraft_Result>() == null, 10), "no reopen: " + Person.Shown());
            cards = AgentCards();
            Assert.True(cards.Select(Marked).SequenceEqual(new[] { true, false, true, false, false }), "kept 1 and 3, marked: " + string.Join(",", cards.Select(Marked)));
            Assert.Equal(kept, new[] { Player(cards[0]), Player(cards[2]) });
            Protect(cards[1]);
            Assert.True(Person.Says(938037, 2) && !Marked(cards[1]), "a 3rd protect: " + Person.Shown());
            Person.Tap<MegaCardDraft_Result>(nameof(MegaCardDraft_Result.OnClickReOpen));
            Assert.True(Person.WaitFor(() => Person.Says(938039), 5), "a 4th reopen: " + Person.Shown());
            Person.Tap<MegaCardDraft_Result>(nameof(MegaCardDraft_Result.OnClickClose));
            CloseShop();
        }

        /// <summary>Gold goods (ItemTBL 1) are gold by mail, not taken for a mission package; the
        /// mission package bought from its box is the team's and its word says so.</summary>
        [Fact]
        public void GoldGoodsAreNoMissionPackageAndThePackageIsBought()
        {
            Lobby.Enter();
            GameServer.Account a = ServerAccount();
            int mails;
            lock (Lobby.Server.gate)
            {
                a.cash += 40;   // the diamonds the gold (10) and the package (30) cost
                a.missionPackages.Clear();
                mails = a.mails.Count;
            }
            Buy(() => Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_3)), GameServer.ShopHandlers.ITEM_GOLD, GoodsBuyMethod.Diamond);
            Assert.True(Person.Screen<MessageBoxUI>() == null && Person.Screen<MissionPackageBoxUI>() == null, "the gold was taken for a package: " + Person.Shown());
            lock (Lobby.Server.gate) Assert.Equal(GameServer.ShopHandlers.ITEM_GOLD, a.mails[mails].itemID);

            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_MissionPackage));
            Lobby.Settle();
            MissionPackageListItemUI title = Host.ActiveBehaviours().OfType<MissionPackageListItemUI>().FirstOrDefault(x => x.name == "goTitleDummy");
            Assert.True(title != null, "no mission package: " + Person.Shown());
            Host.Post(() => title.OnClickPackage());   // the package's row
            Person.Wait(1);
            Person.Tap<MissionPackagePurchaseBoxUI>(nameof(MissionPackagePurchaseBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no word of the purchase: " + Person.Shown());
            Assert.Equal(Manage.Utility.GetString(936412), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
            lock (Lobby.Server.gate) Assert.True(a.missionPackages.ContainsKey(ShopDirectDefineTBL.Inst.tblList[0].packageUID), "the package is not the team's");
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            CloseShop();
        }

        /// <summary>The lobby's new-user package is sold through its store product: its buy button
        /// is enabled and a tap reaches the store (the billing stand-in takes no payment).</summary>
        [Fact]
        public void NewUserPackageIsBoughtThroughTheStore()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnNewUser));
            NewUserPackage_Element pack = null;
            Assert.True(Person.WaitFor(() => (pack = Person.Screen<NewUserPackage_Element>()) != null, 10), "no package: " + Person.Shown());
            UIButton buy = (UIButton)typeof(NewUserPackage_Element).GetField("btn_Buy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pack);
            Assert.True(buy.isEnabled, "the package cannot be bought: " + Person.Labels<NewUserPackage_Element>());
            Person.Tap<NewUserPackage_Element>(nameof(NewUserPackage_Element.OnClickBuy));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no word from the store: " + Person.Shown());
            Assert.StartsWith(Manage.Utility.GetString(999006), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
        }

        /// <summary>The new-user package's player list: its players are in no lineup, so each card
        /// shows the player's main position (the front card's).</summary>
        [Fact]
        public void NewUserPackageListShowsThePlayersMainPositions()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnNewUser));
            Assert.True(Person.WaitFor(() => Person.Screen<NewUserPackage_Element>() != null, 10), "no package: " + Person.Shown());
            Person.Tap<NewUserPackage_Element>(nameof(NewUserPackage_Element.OnClick_PlayerList));
            PackagePlayerCardItemUI[] cards = null;
            Assert.True(Person.WaitFor(() => (cards = Host.ActiveBehaviours().OfType<PackagePlayerCardItemUI>().Where(c => c.PLAYER_BASE != null).ToArray()).Length > 0, 10), "no player list: " + Person.Shown());
            foreach (PackagePlayerCardItemUI card in cards)
                Assert.Equal(Manage.Utility.GetPositionNameENG(card.PLAYER_BASE.mainPosition), card.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Position").text);
            Person.Tap<PackagePlayerListBoxUI>(nameof(PackagePlayerListBoxUI.OnCancel));
            Lobby.Settle();
        }

        /// <summary>The lobby's monthly pass box buys it through its store product (ChargeTBL 5, a
        /// monthly pass): the store unpaid, nothing is taken or given; paid (the test's hook), the
        /// verify gives the pass and its time, the lobby shows it, the next login sends it and a
        /// second buy is refused as bought.</summary>
        [Fact]
        public void MonthlyPassIsBoughtThroughTheStore()
        {
            Lobby.Enter();
            GameServer.Account a = ServerAccount();
            long cash = a.cash;
            int mails = a.mails.Count;
            System.Func<string> message = () => Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text;
            System.Action buy = () =>
            {
                Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnMonthly));
                Assert.True(Person.WaitFor(() => Person.Screen<MonthlyPassBoxUI>() != null, 10), "no monthly pass box: " + Person.Shown());
                Lobby.Settle();
                Person.Tap<MonthlyPassBoxUI>(nameof(MonthlyPassBoxUI.OnClickBuy));
            };
            buy();
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no word from the store: " + Person.Shown());
            Assert.StartsWith(Manage.Utility.GetString(999006), message());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            lock (Lobby.Server.gate) Assert.True(a.cash == cash && a.mails.Count == mails && a.monthlyPasses.Count == 0, "unpaid, yet cash " + a.cash + " of " + cash + ", mails " + a.mails.Count + " of " + mails + ", passes " + a.monthlyPasses.Count);
            Assert.Empty(Singleton<UserBase>.Inst.lstMonthlyData);
            CloseShop();

            DraveLio.Purchase.TestSetNextPaid();
            buy();
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no word of the pass: " + Person.Shown());
            Assert.Equal(Manage.Utility.GetString(936383), message());
            MonthlyPassData pass = Singleton<UserBase>.Inst.lstMonthlyData.Single();
            Assert.True(pass.monthlyPassID == 4 && pass.timer.totalDays > 29.9, "the verify's pass " + pass.monthlyPassID + ", days " + pass.timer.totalDays);
            lock (Lobby.Server.gate) Assert.True(a.cash == cash && a.mails.Count == mails + 1 && a.monthlyPasses.ContainsKey(4), "paid: cash " + a.cash + " of " + cash + ", mails " + a.mails.Count + " of " + mails);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            CloseShop();
            Assert.Contains("label_Monthly: " + Manage.Utility.GetString(936455), Person.Labels<MainMenuSceneUI>());

            buy();
            Assert.True(Person.Says(936378), "a second pass: " + Person.Shown());
            lock (Lobby.Server.gate) Assert.Equal(0, a.iapTransaction);   // no purchase opened
            CloseShop();
            string shown = Person.Restart("monthly-restart", "wait 20;click LoginSceneUI.OnClick_EnterGame;wait 5;show MainMenuSceneUI;quit", out int port);
            Assert.Contains("GameServer: listening on 127.0.0.1:" + port, shown);
            Assert.Contains("label_Monthly: " + Manage.Utility.GetString(936455), shown);
        }

        static void OpenTeamDeck()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            Person.Tap<RosterWaitStepUI>(nameof(RosterWaitStepUI.OnClickTeamDeck));
            Person.Tap<TeamDeckSynergyBoxUI>(nameof(TeamDeckSynergyBoxUI.OnToggleTeamDeck));
        }

        /// <summary>Picks the deck in the box's list and applies it.</summary>
        static void ApplyDeck(System.Func<TeamDeckData, bool> which)
        {
            int index = Person.Screen<TeamDeckListUI>().decks.FindIndex(d => which(d));
            Person.Tap<TeamDeckListUI>(nameof(TeamDeckListUI.OnClickDeck), index);
            Person.Tap<TeamDeckListUI>(nameof(TeamDeckListUI.OnClickApply));
            Lobby.Settle();
        }

        [Fact]
        public void TeamDeckOfTheLineupsTeamIsAppliedAndSaved()
        {
            OpenTeamDeck();
            // The list names each deck of the table.
            string list = Person.Labels<TeamDeckListUI>();
            foreach (TeamDeckData d in TeamDeckTBL.GetDataList()) Assert.Contains("label_Name: " + Manage.Utility.GetString(d.stringNo), list);
            Roster roster = Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo);
            int team = roster.GetLineupBatters()[0].teamID;
            ApplyDeck(d => d.groupType == TeamDeck.GroupType.Team && d.deckTerms.team == team);
            int deck = roster.teamDeckIDs.teamID;
            Assert.Equal(TeamDeck.GroupType.Team, TeamDeckTBL.GetData(deck).groupType);
            Assert.True(Person.Screen<MessageBoxUI>() != null, "no word of the deck: " + Person.Shown());
            // The roster shows the applied deck at once.
            Assert.Contains("label_TeamDeck: " + Manage.Utility.GetString(TeamDeckTBL.GetData(deck).stringNo), Person.Labels<RosterWaitStepUI>());
            lock (Lobby.Server.gate) Assert.Equal(new[] { 0, deck, 0, 0 }, ServerAccount().teamDeck);
            // The reset button clears it again.
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Person.Tap<TeamDeckSynergyBoxUI>(nameof(TeamDeckSynergyBoxUI.OnToggleTeamDeck));
            Person.Tap<TeamDeckUI>(nameof(TeamDeckUI.OnClick_TeamDeckInit));
            Lobby.Settle();
            Assert.False(roster.teamDeckIDs.isValid);
            lock (Lobby.Server.gate) Assert.Equal(new[] { 0, 0, 0, 0 }, ServerAccount().teamDeck);
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the reset: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            // The synergy tab lists each synergy of the table by its skill's name.
            Person.Tap<TeamDeckSynergyBoxUI>(nameof(TeamDeckSynergyBoxUI.OnToggleSynergy));
            string synergies = Person.Labels<SynergyListUI>();
            foreach (SynergyData s in PlayerSynergyTBL.GetDataList()) Assert.Contains("label_Name: " + Manage.Utility.GetString(SkillListTBL.GetData(s.skillUID).nameID), synergies);
            Lobby.Home();
        }

        [Fact]
        public void TeamDeckWhoseTermsTheLineupMissesIsRefused()
        {
            OpenTeamDeck();
            Roster roster = Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo);
            int team = roster.GetLineupBatters()[0].teamID;
            ApplyDeck(d => d.groupType == TeamDeck.GroupType.Team && d.deckTerms.team != team);
            Assert.False(roster.teamDeckIDs.isValid);
            lock (Lobby.Server.gate) Assert.Equal(new[] { 0, 0, 0, 0 }, ServerAccount().teamDeck);
            Lobby.Home();
        }

        [Fact]
        public void ExperienceItemsRaiseThePlayersLevel()
        {
            // Experience balls from the shop's item tab come by mail and are taken (two packs: the
            // levels' points pay a stat step below).
            for (int pack = 0; pack < 2; pack++)
            {
                Buy(() => Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_3)), GameServer.ShopHandlers.ITEM_EXP_BALL, GoodsBuyMethod.Gold);
                CloseShop();
                Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
                FieldInfo mail = typeof(MailListItem).GetField("maildata", BindingFlags.NonPublic | BindingFlags.Instance);
                MailListItem item = Host.ActiveBehaviours().OfType<MailListItem>().First(m => ((MailData)mail.GetValue(m)).nItemUID == GameServer.ShopHandlers.ITEM_EXP_BALL);
                Host.Post(() => item.OnReceive());   // its take button
                Lobby.Settle();
                Lobby.Home();
            }
            Assert.True(Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ItemEffType.Exp) >= 15);

            // The player detail box of a starter, its level page: three balls picked and used.
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.Roster_A);
            Lobby.Settle();
            PlayerBase card = Singleton<RosterManager>.Inst.GetLineupPitcherByIndex(Roster.defRosterNo, 1);
            int level = card.playerLevel, exp = card.trainingEXP, points = card.trainingPoint;
            int balls = Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ItemEffType.Exp);
            // its lineup card reads its level as the detail page's level page does ("Lv.1")
            TeamManageCardItem shown = Host.ActiveBehaviours().OfType<TeamManageCardItem>().First(c => c.isActiveAndEnabled && c.uniqueID == card.uniqueID && c.GetComponentInParent<TeamManageLineupGroupUI>() != null);
            Assert.Equal(Manage.Utility.GetStringFormat(900209, level), shown.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Level").text);
            Person.Tap<TeamManageLineupGroupUI>(nameof(TeamManageLineupGroupUI.OnClickCard), card.uniqueID);
            Person.Wait(1);
            Person.Tap<PlayerDetailStateUI>(nameof(PlayerDetailStateUI.OnLevel));
            Person.Wait(1);
            // the page lists the experience balls held
            Assert.Contains("label_ExpItems: " + Manage.Utility.GetItemName(GameServer.ShopHandlers.ITEM_EXP_BALL) + " 0/" + balls, Person.Labels<PlayerTrainingUI>());
            for (int i = 0; i < 3; i++) Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpAdd), 0);
            Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpApply));
            Assert.True(Person.WaitFor(() => card.trainingEXP != exp, 10), "no level up: " + Person.Shown());
            // 300 exp (ManageLevelupExpTBL: 100 reach level 1, 300 level 2) and the points of level 2.
            Assert.Equal(exp + 300, card.trainingEXP);
            Assert.Equal(ManageLevelupExpTBL.GetLevelByTotalExp(card.cardKind, exp + 300, card.breakValue), card.playerLevel);
            Assert.True(card.playerLevel > level);
            Assert.Equal(points + Manage.Utility.GetTotalLevelupGivePoint(card.cardKind, level + 1, card.playerLevel), card.trainingPoint);
            Assert.Equal(balls - 3, Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ItemEffType.Exp));
            lock (Lobby.Server.gate)
            {
                var saved = ServerAccount().cards.Single(c => c.uniqueID == card.uniqueID);
                Assert.Equal((card.trainingEXP, card.trainingPoint), (saved.trainingExp, saved.trainingPoint));
            }
            // the other balls used too, the levels' points shown, spent on a step of the first stat
            // (control, at 72 a step of 4 points: ManageLevelupNeedPointTBL) and sent
            exp = card.trainingEXP;
            for (int i = 0; i < balls - 3; i++) Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpAdd), 0);
            Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickExpApply));
            Assert.True(Person.WaitFor(() => card.trainingEXP != exp, 10), "no level up: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Labels<PlayerTrainingUI>().Contains("label_Point: " + card.trainingPoint + "P |"), 2), "the points are not shown: " + Person.Labels<PlayerTrainingUI>());
            int control = card.GetStat(PlayerAddStat.P_Control);
            points = card.trainingPoint;
            // the step's cost the page shows before the raise, which the server charges
            string before = Person.Labels<PlayerTrainingUI>();
            int cost = int.Parse(System.Text.RegularExpressions.Regex.Match(before, "label_Ability: [^\\n|]*? " + control + @" \((\d+)P\)").Groups[1].Value);
            Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickAbilityAdd), 0);
            string page = Person.Labels<PlayerTrainingUI>();
            Assert.True(page.Contains("label_Ability: " + Manage.Utility.GetStatName(UnitEnum.PlayerStat.P_Control) + " " + control + " +1 ("), "the raise is not shown: " + page);
            Person.Tap<PlayerTrainingUI>(nameof(PlayerTrainingUI.OnClickAbilityApply));
            Assert.True(Person.WaitFor(() => card.GetStat(PlayerAddStat.P_Control) == control + 1, 10), "no stat raised: " + Person.Shown());
            Assert.True(cost > 1, "the step costs " + cost + ": " + before);
            Assert.Equal(points - cost, card.trainingPoint);
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
            Lobby.Home();
        }
    }
}
