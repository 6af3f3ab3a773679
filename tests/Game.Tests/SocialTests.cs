using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Club, friends, mail, missions (with the step mission and the collection page), recruit
    /// market, lucky ball, the shop and the options:
    /// each opens from the lobby with a tap and does its main action against the server stand-in.
    /// </summary>
    public class SocialTests
    {
        static long Money(E_GAME_MONEY type) => Singleton<UserBase>.Inst.GetMoney(type);

        [Fact]
        public void DailyMissionRewardIsTaken()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            string lobby = Person.Labels<MissionLobbyItemUI>();
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnMission));
            Lobby.Settle();
            // the lobby's daily progress counts the missions the daily screen counts complete
            string complete = Person.Screen<DailyMissionUI>().GetComponentsInChildren<UILabel>(false).First(l => l.name == "label_completeCount").text;
            Assert.True(lobby.Contains("(" + complete + ")"), "the lobby reads " + lobby + ", the daily missions " + complete);
            // each row's progress reads as a percent (the figure and its sign)
            Assert.Matches(@"label_complete0: \d+ \| label_complete1: % \|", Person.Labels<DailyMissionUI>());
            long cash = Money(E_GAME_MONEY.eGM_CASH);
            // The login mission is reached by logging in: its reward (cash) is paid once a day.
            Person.Tap<DailyMissionUI>(nameof(DailyMissionUI.OnAllReceive));
            Lobby.Settle();
            Assert.Equal(MissionDailyData.MissionDailyState.Complete, Singleton<MissionDailyManager>.Inst.GetMissionDailyData(3).eState);
            Assert.Equal(cash + 10, Money(E_GAME_MONEY.eGM_CASH));
            // the day's event mission (its reward not taken yet) stays at the head and counts the reward taken
            MissionDailyEventData ev = Singleton<MissionDailyManager>.Inst.m_EventmissionData;
            GameServer.Account a = Lobby.Account;
            lock (Lobby.Server.gate)
            {
                Assert.Equal(a.eventMissionDay.Date != System.DateTime.Today, ev.bIsEvent);
                if (ev.bIsEvent) Assert.Equal(System.Math.Min(a.missionRewarded.Count, ev.nMaxCount), ev.nCurCount);
            }
            Lobby.Home();
        }

        [Fact]
        public void AchievementRewardIsTaken()
        {
            Lobby.Enter();
            // a pitcher's strikeouts in its lines (as a match leaves them) count toward the strikeout achievement (type 3)
            int strikeOuts = 0;
            int[] line;
            lock (Lobby.Server.gate)
            {
                GameServer.Account a = Lobby.Account;
                foreach (GameServer.Card c in a.cards) strikeOuts += a.LineOf(true, c.uniqueID)[(int)PitcherRecord.Type.PStrikeOut];
                if (!a.pitching.ContainsKey("season")) a.pitching["season"] = new System.Collections.Generic.Dictionary<int, int[]>();
                if (!a.pitching["season"].TryGetValue(a.cards[0].uniqueID, out line)) a.pitching["season"][a.cards[0].uniqueID] = line = new int[GameServer.Account.RECORD_SIZE];
                line[(int)PitcherRecord.Type.PStrikeOut] += 2;
            }
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnAchievement));
            Lobby.Settle();
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            // The days-logged-in achievement has its first level (one day) reached at the first login.
            Person.Tap<AchievementUI>(nameof(AchievementUI.AllReceive));
            Lobby.Settle();
            Assert.Equal(1, Singleton<AchievementManager>.Inst.GetAchievementData(5).nClearLevel);
            Assert.Equal(strikeOuts + 2, Singleton<AchievementManager>.Inst.GetAchievementData(3).nProgress);
            lock (Lobby.Server.gate) line[(int)PitcherRecord.Type.PStrikeOut] -= 2;
            Assert.True(Money(E_GAME_MONEY.eGM_POINT) >= gold + 300, "the level's 300 gold not paid");   // with any other achievement reached by then
            Assert.NotNull(Person.Screen<MessageItemBoxExUI>());
            Lobby.Home();
        }

        [Fact]
        public void StepMissionStartsAndPaysItsFirstStep()
        {
            StepMissionInfo step = Singleton<AchievementManager>.Inst.stepMission;
            Assert.True(step.tblDefine != null, "no step mission offered at login");
            Lobby.Open(nameof(MainMenuSceneUI.OnStepMission), "StepMissionScene");
            Person.Tap<StepMissionSceneUI>(nameof(StepMissionSceneUI.OnClickSelectPlayer));
            Lobby.Settle();
            Person.Tap<StepMissionPlayerListUI>(nameof(StepMissionPlayerListUI.OnOK));
            Person.Tap<StepMissionPlayerListUI>(nameof(StepMissionPlayerListUI.OnOKConfirm));
            Lobby.Settle();
            Assert.True(step.isStarted && step.playerID > 0, "not started");
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            // Step 1 (log in once) is reached by today's login.
            Person.Tap<StepMissionSceneUI>(nameof(StepMissionSceneUI.OnClickMission), 0);
            Person.Tap<StepMissionPopupUI>(nameof(StepMissionPopupUI.OnClick_Enable));
            Lobby.Settle();
            Assert.Equal(1, step.currentRecvIndex);
            Assert.Equal(gold + step.tblMission.FindClearCountByIndex(1).nRewardItemCount, Money(E_GAME_MONEY.eGM_POINT));
            // Only the step rewarded reads complete; step 2, running now, does not.
            System.Reflection.FieldInfo index = typeof(StepMissionItemUI).GetField("currentIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var complete = Host.ActiveBehaviours().OfType<StepMissionItemUI>()
                .Where(row => row.GetComponentsInChildren<UILabel>(false).Any(l => l.text == Manage.Utility.GetString(938042))).Select(row => (int)index.GetValue(row)).ToList();
            Assert.Equal(new System.Collections.Generic.List<int> { 0 }, complete);
            Lobby.Home();
        }

        [Fact]
        public void CollectionPageListsEachSeriesWithItsCards()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnCollection));
            Assert.True(Person.WaitFor(() => Person.Screen<CollectionUI>() != null, 5), "no collection page: " + Person.Shown());
            Lobby.Settle();
            // A row for each series of CollectionTBL, with how many of its cards the team holds.
            var rows = Host.ActiveBehaviours().OfType<CollectionItemUI>().ToList();
            var series = Singleton<CollectionManager>.Inst.GetCollectionList();
            Assert.Equal(CollectionTBL.GetCollectionIDList().Count, rows.Count);
            foreach (CollectionData data in series)
            {
                float percent;
                string count = string.Format("{0}/{1}", data.HaveCardCount2Collection(out percent), data.CardListCount);
                Assert.Contains(rows, row => row.GetComponentsInChildren<UILabel>().Any(l => l.text == count));
            }
            Lobby.Home();
        }

        [Fact]
        public void AuctionBuysAListedCard()
        {
            Lobby.Enter();
            // Another team puts a card on the market the server keeps (cards other jobs left on sale go off).
            var listing = new GameServer.RecruitHandlers.Listing { sellerKey = -7, playerID = 2001, enchant = 1, breakValue = 1, price = 9000 };   // a limit broken card: the bid names its break
            lock (Lobby.Server.gate)
            {
                GameServer.RecruitHandlers.auction.RemoveAll(l => GameServer.RecruitHandlers.OnSale().Contains(l));
                listing.tradeNo = GameServer.RecruitHandlers.nextTradeNo++;   // the market's next number, as a listing gets it
                GameServer.RecruitHandlers.auction.Add(listing);
            }
            // the hot list the last visit left on this device goes, so the page shows only this visit's
            Singleton<AuctionManager>.Inst.hotPlayerList.Clear();
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            Lobby.Settle();
            // The hot page's top prices list the card on sale (once its list is in); the row's menu searches for its player, whose goods are listed.
            AuctionHotPlayerListItemUI hot = null;
            Assert.True(Person.WaitFor(() => (hot = Host.ActiveBehaviours().OfType<AuctionHotPlayerListItemUI>().FirstOrDefault(r => r.auctionData.playerID == listing.playerID && r.auctionData.price == listing.price)) != null, 30), "the hot page does not show the card listed: " + Person.Shown());
            Assert.Contains("label_Name: " + PlayerTBL.GetData(listing.playerID).name + " | label_Value: 9,000", Person.Labels<AuctionHotUI>());
            Lobby.Settle();
            Host.Post(hot.OnClickOpenMenu);
            Host.Post(hot.OnClickSearch);
            Lobby.Settle();
            // The player sold at 8,000 today, and is on sale dearer at +2 too.
            var sale = new GameServer.RecruitHandlers.Listing { sellerKey = -7, buyerKey = -8, playerID = listing.playerID, enchant = 1, breakValue = 1, price = 8000, state = 2, sold = System.DateTime.Today };
            var dearer = new GameServer.RecruitHandlers.Listing { sellerKey = -7, playerID = listing.playerID, enchant = 2, price = 9500 };
            lock (Lobby.Server.gate)
            {
                foreach (var l in new[] { sale, dearer }) { l.tradeNo = GameServer.RecruitHandlers.nextTradeNo++; GameServer.RecruitHandlers.auction.Add(l); }
            }
            // Found by name, the first found (nothing on sale) shows neither the listing nor the panel of the player
            // searched before; the player listed, tapped, shows his listing.
            UIInput input = Person.Screen<AuctionPlayerNameSearchUI>().GetComponentsInChildren<UIInput>().First(x => x.name == "Input_Name");
            input.value = PlayerTBL.GetData(listing.playerID).lastName;   // typed
            Person.Tap<AuctionPlayerNameSearchUI>(nameof(AuctionPlayerNameSearchUI.OnClickSearchName));
            AuctionListItemUI[] found = null;
            Assert.True(Person.WaitFor(() => (found = Person.Screen<AuctionSearchUI>().GetComponentsInChildren<AuctionListItemUI>().Where(r => r.priceInfo == null).ToArray()).Length > 1, 30), "not found by name: " + Person.Shown());
            Lobby.Settle();
            Assert.NotEqual(listing.playerID, found[0].playerID);
            // (waits for the first found's goods, which a loaded machine may answer after the search)
            Assert.True(Person.WaitFor(() => !(Person.Labels<AuctionSearchUI>() + " | " + Person.Labels<AuctionPlayerUI>()).Contains("label_Price: 9,000"), 10),
                "the last player's listing stays: " + Person.Labels<AuctionSearchUI>() + " | " + Person.Labels<AuctionPlayerUI>());
            Host.Post(found.First(r => r.playerID == listing.playerID).OnClickValueListItem);
            Assert.True(Person.WaitFor(() => Person.Labels<AuctionSearchUI>().Contains("label_Price: 9,000"), 30), "no listing of the player found: " + Person.Labels<AuctionSearchUI>());
            Lobby.Settle();
            // The listing's price row, tapped, keeps it on the panel with its week's prices and the bid button.
            AuctionListItemUI PriceRow<T>(long price) where T : UnityEngine.MonoBehaviour => Person.Screen<T>().GetComponentsInChildren<AuctionListItemUI>().First(r => r.priceInfo != null && r.priceInfo.price == price);
            Host.Post(PriceRow<AuctionSearchUI>(listing.price).OnClickPriceListItem);
            Lobby.Settle();
            string panel = Person.Labels<AuctionPlayerUI>();
            Assert.True(panel.Contains("label_Name: " + PlayerTBL.GetData(listing.playerID).name) && panel.Contains("label_Price: 9,000") && panel.Contains("label_High: 8,000") && panel.Contains("label_Button2"), "the price row's listing is not on the panel: " + panel);
            // A favorite, the player's price rows on the Favorite tab pick each listing: the dearer, then the one bid on.
            if (!Singleton<AuctionManager>.Inst.IsFavorite(listing.playerID)) Host.Post(Person.Screen<AuctionPlayerUI>().OnClickButton1);
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickFavoriteTab));
            Lobby.Settle();
            Host.Post(Person.Screen<AuctionFavoriteUI>().GetComponentsInChildren<AuctionListItemUI>().First(r => r.priceInfo == null && r.playerID == listing.playerID).OnClickValueListItem);
            Lobby.Settle();
            foreach (long price in new[] { dearer.price, listing.price })
            {
                Host.Post(PriceRow<AuctionFavoriteUI>(price).OnClickPriceListItem);
                Lobby.Settle();
                Assert.Contains("label_Price: " + Manage.Utility.GetMoneyText(price, false), Person.Labels<AuctionPlayerUI>());
            }
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            // the row of the card listed (the market's other rows may hold other cards)
            AuctionPlayerUI row = null;
            Assert.True(Person.WaitFor(() => (row = Host.ActiveBehaviours().OfType<AuctionPlayerUI>().FirstOrDefault(u => u.player != null && u.player.playerID == listing.playerID && u.price == listing.price)) != null, 30),
                "no row of the card listed: " + Person.Shown());
            Host.Post(row.OnClickButton2);
            Host.Step();
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Assert.True(Person.WaitFor(() => Money(E_GAME_MONEY.eGM_POINT) == gold - listing.price, 30), "the price is not paid: " + Money(E_GAME_MONEY.eGM_POINT) + " of " + gold + ": " + Person.Shown());
            lock (Lobby.Server.gate) Assert.DoesNotContain(listing, GameServer.RecruitHandlers.OnSale());
            // Sold, the player is among the best sellers; on sale again dearer, among the quickest risers.
            var again = new GameServer.RecruitHandlers.Listing { sellerKey = -7, playerID = listing.playerID, enchant = 1, breakValue = 1, price = 9900 };
            lock (Lobby.Server.gate) { again.tradeNo = GameServer.RecruitHandlers.nextTradeNo++; GameServer.RecruitHandlers.auction.Add(again); }
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickRecruitTab));
            bool Listed(string list) => Host.ActiveBehaviours().OfType<AuctionHotPlayerListItemUI>().Any(r => r.playerData.playerID == listing.playerID && Host.PathOf(r.gameObject).Contains(list));
            Assert.True(Person.WaitFor(() => Listed("uiBestSellerList") && Listed("uiQuickPriceList"), 30), "not a best seller and riser: " + Person.Labels<AuctionHotUI>());
            Assert.Contains("label_Value: 9,900 (+10%)", Person.Labels<AuctionHotUI>());
            lock (Lobby.Server.gate) GameServer.RecruitHandlers.auction.RemoveAll(l => l == again || l == sale || l == dearer);
            Lobby.Home();
        }

        [Fact]
        public void DraftNominatesAPlayer()
        {
            PlayerDraftManager draft = Singleton<PlayerDraftManager>.Inst;
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            Lobby.Settle();
            Assert.True(draft.isCreateMode, "no draft to create: " + draft.modeType);
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            Person.Tap<PlayerDraftCreateStepUI>(nameof(PlayerDraftCreateStepUI.OnClickBasicDraft));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // The basic draft (DraftListTBL 1) costs gold; its nomination slots open at once.
            Assert.Equal(gold - 5000, Money(E_GAME_MONEY.eGM_POINT));
            Assert.True(draft.isProgressMode, "not running: " + draft.modeType);
            // Its pick step shows the server's tokens: none yet, and when the next comes.
            Assert.True(Person.WaitFor(() => Person.Labels<PlayerDraftPickStepUI>().Contains("]0[-] / ") && Person.Labels<PlayerDraftPickStepUI>().Contains(Manage.Utility.GetStringFormat(934072, "")), 5),
                "no tokens or next token shown: " + Person.Labels<PlayerDraftPickStepUI>());

            // Five days on (the server's token time set back), four whole days' tokens and the first of the
            // others have come, at any hour at least 22: two nominations' worth (the two slots named below),
            // which the pick step offers to take.
            lock (Lobby.Server.gate) Lobby.Account.draftTokenNext = System.DateTime.Now.AddDays(-5);
            Lobby.Home();
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            Lobby.Settle();
            UIButton take = Person.Screen<PlayerDraftPickStepUI>().GetComponentsInChildren<UIButton>().First(b => b.name == "button_TakeNomination");
            Assert.True(Person.WaitFor(() => take.isEnabled, 5), "no nomination to take: " + Person.Labels<PlayerDraftPickStepUI>());
            int tokens;
            lock (Lobby.Server.gate) tokens = Lobby.Account.draftTokens;

            // The tokens of a nomination (DraftDefineTBL's gauge) become a basic nomination, which comes by mail.
            Person.Tap<PlayerDraftPickStepUI>(nameof(PlayerDraftPickStepUI.OnClickTakeNomination));
            Lobby.Settle();
            lock (Lobby.Server.gate) Assert.Equal(tokens % draft.tokenInfo.remainMax, Lobby.Account.draftTokens);
            Lobby.Home();
            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            Person.Tap<MailListItem>(nameof(MailListItem.OnReceive));
            Lobby.Settle();
            Lobby.Home();
            Assert.NotNull(Singleton<ItemManager>.Inst.GetItemByItemID(DraftDefineTBL.GetData(DraftDefineDataType.NominationBasicItemID)));

            // A basic nomination names a player found by name in the first slot.
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            Lobby.Settle();
            // a basic nomination's search for the name typed
            void SearchBasic(string name)
            {
                Person.Tap<PlayerDraftNominationItemUI>(nameof(PlayerDraftNominationItemUI.OnClickBasic));
                Lobby.Settle();
                UIInput input = System.Array.Find(Person.Screen<PlayerDraftSearchBoxUI>().GetComponentsInChildren<UIInput>(), x => x.name == "input_PlayerName");
                input.value = name;   // typed
                Person.Tap<PlayerDraftSearchBoxUI>(nameof(PlayerDraftSearchBoxUI.OnChangeInput), input);
                Person.Tap<PlayerDraftSearchBoxUI>(nameof(PlayerDraftSearchBoxUI.OnClickSimpleSearch));
                Lobby.Settle();
            }
            SearchBasic("Liu");
            Person.Tap<PlayerDraftSearchPlayerItemUI>(nameof(PlayerDraftSearchPlayerItemUI.OnClickSearchPlayer));
            Lobby.Settle();
            Person.Tap<PlayerDraftSearchBoxUI>(nameof(PlayerDraftSearchBoxUI.OnClickSelectPlayer));
            Lobby.Settle();
            Assert.Equal("Liu", PlayerTBL.GetData(draft.GetDraftBase(1).playerID).lastName);
            Assert.Equal(2, draft.pickSlotNo);

            // The same player named again in the next slot is refused, with the message saying so.
            SearchBasic("Liu");
            int first = draft.GetDraftBase(1).playerID;
            PlayerDraftSearchPlayerItemUI same = UnityEngine.Internal.Host.ActiveBehaviours().OfType<PlayerDraftSearchPlayerItemUI>().First(r => r.player != null && r.player.playerID == first);
            UnityEngine.Internal.Host.Post(same.OnClickSearchPlayer);
            Lobby.Settle();
            Person.Tap<PlayerDraftSearchBoxUI>(nameof(PlayerDraftSearchBoxUI.OnClickSelectPlayer));
            Assert.True(Person.WaitFor(() => Person.Says(934082), 5), "no refusal shown: " + Person.Shown());
            Assert.Equal(2, draft.pickSlotNo);
            Lobby.Home();

            // The draft's days over (the server's draft end set back) with a slot left empty: the recruit lobby and the
            // draft screen show its result, whose "Play draft" drafts the player nominated (his card by mail) and
            // offers a new draft.
            lock (Lobby.Server.gate) Lobby.Account.draftEnd = System.DateTime.Now.AddHours(-1);
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Assert.True(draft.isResultMode, "the recruit lobby shows no draft to play: " + draft.modeType);
            Assert.Equal(2, draft.pickSlotNo);   // the lobby's next pick: one nominated
            Person.Tap<PlayerRecruitLobbyItemUI>(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            Lobby.Settle();
            Assert.True(draft.isResultMode && Person.Screen<PlayerDraftPickStepUI>().GetComponentsInChildren<UIButton>().Any(b => b.name == "button_DraftOnPlay"),
                "no Play draft: " + draft.modeType + ", " + Person.Shown());
            Person.Tap<PlayerDraftPickStepUI>(nameof(PlayerDraftPickStepUI.OnClickPlayDraft));
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerDraftNominationResultBoxUI>()?.GetComponentsInChildren<UIButton>().First(b => b.name == "button_OnPlayDraft").isEnabled == true, 5),
                "Play draft not enabled: " + Person.Shown());
            Person.Tap<PlayerDraftNominationResultBoxUI>(nameof(PlayerDraftNominationResultBoxUI.OnPlayDraft));
            Lobby.Settle();
            Assert.True(Person.Screen<EffectPlayerDraftResultBoxUI>() != null && draft.isCreateMode && Person.Screen<PlayerDraftCreateStepUI>() != null,
                "no player drafted and new draft offered: " + draft.modeType + ", " + Person.Shown());
            lock (Lobby.Server.gate) Assert.Contains(Lobby.Account.mails, m => m.mailType == GameServer.RecruitHandlers.MAIL_DRAFT && m.itemID == GameServer.MailHandlers.ITEM_PLAYER_CARD && m.count == first);
            Lobby.Home();
        }

        [Fact]
        public void ShopBuysWithGameMoney()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            ShopGoldBuy();
            Lobby.Home();
        }

        /// <summary>Buys the first goods of the item tab (experience balls for gold): the gold is paid, the goods come by mail.</summary>
        static void ShopGoldBuy()
        {
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_3));
            Lobby.Settle();
            // goods at their price show it once (a crossed-out first price only for an event's cut)
            Assert.DoesNotContain("label_BeforePrice", Person.Labels<ShopPopUpUI>());
            Person.Tap<ElementShop>(nameof(ElementShop.OnClick_ShopElement));
            Person.Wait(1);
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Slot), 0);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            Lobby.Settle();
            Assert.Equal(gold - 1000, Money(E_GAME_MONEY.eGM_POINT));
        }

        [Fact]
        public void InAppPurchaseEndsUnpaid()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            long cash = Money(E_GAME_MONEY.eGM_CASH);
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_CashShop));
            Lobby.Settle();
            Person.Tap<ElementShop>(nameof(ElementShop.OnClick_ShopElement));
            Person.Wait(1);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            // The store stand-in takes no payment: the game says so and no cash is given.
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no message: " + Person.Shown());
            Assert.Equal(cash, Money(E_GAME_MONEY.eGM_CASH));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // Paid (the test's own hook), the verify gives the pack's cash: the top bar reads the server's.
            DraveLio.Purchase.TestSetNextPaid();
            Person.Tap<ElementShop>(nameof(ElementShop.OnClick_ShopElement));
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 10), "no word of the cash: " + Person.Shown());
            long pack = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Charge)[0].slotData[0].saleCount, server, top = 0;
            lock (Lobby.Server.gate) server = Lobby.Account.cash;
            Assert.True(server == cash + pack && Person.WaitFor(() => (top = SeasonTests.TopBar(MainTopUI.main.label_Cash)) == server, 5), "pack " + pack + " on " + cash + ": server " + server + ", top bar " + top + "; " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Lobby.Home();
        }

        /// <summary>How much the team holds of what a mail gives: an ItemTBL item (gold, cash and
        /// mileage are items 1 to 3) or the cards of a player.</summary>
        static long Held(int itemID)
        {
            if (itemID <= 3) return Money((E_GAME_MONEY)(itemID - 1));
            if (PlayerTBL.GetPlayerDataList().ContainsKey(itemID)) return Singleton<CardManager>.Inst.GetPlayers().FindAll(p => p.playerID == itemID).Count;
            ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
            return item == null ? 0 : item.nStackCount;
        }

        [Fact]
        public void MailItemsAreTaken()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            if (Person.Screen<MailListItem>() == null)
            {
                // A new team has no mail yet: the shop's goods come as one.
                Lobby.Home();
                Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
                Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
                Lobby.Settle();
                ShopGoldBuy();
                Lobby.Home();
                Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            }
            MailData mail = (MailData)typeof(MailListItem).GetField("maildata", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Person.Screen<MailListItem>());
            // a player's card comes as the player card item, the player as its count
            bool card = mail.nItemUID == GameServer.MailHandlers.ITEM_PLAYER_CARD;
            int given = card ? mail.nItemCount : mail.nItemUID;
            long held = Held(given);
            Person.Tap<MailListItem>(nameof(MailListItem.OnReceive));
            Lobby.Settle();
            Assert.Equal(held + (card ? 1 : mail.nItemCount), Held(given));
            Lobby.Home();
        }

        [Fact]
        public void LuckyBallSpinsForGold()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnRoulette), "RouletteScene");
            RouletteManager mgr = Singleton<RouletteManager>.Inst;
            // the reward list's rows name their hits (single, double, triple, home run)
            foreach (int hit in new[] { 936160, 936161, 936162, 936163 }) Assert.Contains("label_Type: " + Manage.Utility.GetString(hit), Person.Labels<RouletteRewardListUI>());
            // the jackpot reads its word and the amount
            Assert.Matches(@"tweenNumber: \p{L}+ " + System.Text.RegularExpressions.Regex.Escape(Manage.Utility.GetMoneyText(mgr.luckyPrice)) + " ", Person.Labels<RoulettePlayBallUI>());
            if (mgr.isFreeMode)   // the day's free throw comes first: the gold buttons show after it
            {
                Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickFree));
                Assert.True(Person.WaitFor(() => Person.Screen<EffectLuckyBallResult>() != null, 5), "no spin: " + Person.Shown());
                Lobby.Settle();
                Person.Tap<EffectLuckyBallResult>(nameof(EffectLuckyBallResult.OnClickClose));
            }
            // Each gold button shows its throws and their cost at the table's price; the title the
            // day's throws of the table's limit.
            int price = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_NeedCost_GOLD_1), limit = LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Limit_Gold_Count);
            string shown = Person.Labels<RoulettePlaySelectUI>();
            Assert.Contains("label_Title_Gold: " + Manage.Utility.GetStringFormat(936142, limit, limit), shown);
            Assert.Contains("label_Cost: " + Manage.Utility.GetMoneyText(price, false), shown);
            Assert.Contains("label_Cost: " + Manage.Utility.GetMoneyText((long)limit * price, false), shown);
            // A throw the team's gold cannot cover is stopped before it is sent: the team holds one
            // throw's price, which the first throw spends (and no diamonds, which its answer tells).
            GameServer.Account a = Lobby.Account;
            long gold, cash;
            lock (Lobby.Server.gate) { gold = a.point; a.point = price; cash = a.cash; a.cash = 0; }
            Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickGoldMin));
            Assert.True(Person.WaitFor(() => Person.Screen<EffectLuckyBallResult>() != null, 5), "no spin: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<EffectLuckyBallResult>(nameof(EffectLuckyBallResult.OnClickClose));
            Assert.True(Money(E_GAME_MONEY.eGM_POINT) < (long)mgr.goldCount * price, "the gold covers the throws left");
            Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickGoldMax));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the gold: " + Person.Shown());
            Assert.Equal(Manage.Utility.GetString(936150), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
            Assert.Equal(limit - 1, mgr.goldCount);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnCancel));
            // so is a diamond throw, with the same word, which names the diamonds too
            Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickDiaMax));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5), "no word of the diamonds: " + Person.Shown());
            Assert.Contains(Manage.Utility.GetString(936144), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text, System.StringComparison.OrdinalIgnoreCase);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnCancel));
            // The gold and diamonds back (the team learns them with a mail's gold): the most throws
            // the day allows, a card of each, none of the last throw's.
            lock (Lobby.Server.gate) { a.point = gold; a.cash = cash; }
            Lobby.Home();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_GOLD, 1);
            Lobby.Home();
            Lobby.Open(nameof(MainMenuSceneUI.OnRoulette), "RouletteScene");
            int throws = mgr.goldCount;
            Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickGoldMax));
            Assert.True(Person.WaitFor(() => Person.Screen<EffectLuckyBallResult>() != null, 5), "no spin: " + Person.Shown());
            Lobby.Settle();
            Assert.Equal(throws, UnityEngine.Internal.Host.ActiveBehaviours().OfType<EffectLuckyBallResultRewardItemUI>().Count());
            // the day's gold throws used up: one more could not be thrown, and the lucky ball stays open
            Person.Tap<EffectLuckyBallResult>(nameof(EffectLuckyBallResult.OnClickClose));
            // the gold buttons and the title of the day's throws are hidden, as the free one is
            shown = Person.Labels<RoulettePlaySelectUI>();
            Assert.True(!shown.Contains("label_Title_Gold") && !shown.Contains(Manage.Utility.GetMoneyText(price, false)) && !shown.Contains("label_Count: " + Manage.Utility.GetString(936140)), "gold or free buttons shown: " + shown);
            Person.Tap<RoulettePlaySelectUI>(nameof(RoulettePlaySelectUI.OnClickGoldMin));
            Assert.True(Person.WaitFor(() => Person.Says(936151), 5), "no refusal: " + Person.Shown());
            Lobby.Settle();
            Assert.Equal("RouletteScene", Person.Scene);
            Lobby.Home();
        }

        [Fact]
        public void QuickMenuOpensTheOptionsAndKeepsAPushSetting()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            Person.Tap<QuickMenuUI>(nameof(QuickMenuUI.OnClickQuickMenu));
            // The first row of CommonQuickMenuTBL is the options (link 110).
            Assert.Equal(110, Person.Screen<QuickMenuItem>().data.link_Type);
            Person.Tap<QuickMenuItem>(nameof(QuickMenuItem.OnClickItem));
            Assert.True(Person.WaitFor(() => Person.Scene == "OptionScene" && Person.Screen<OptionCommonUI>() != null, 5), "no options: " + Person.Shown());
            Lobby.Settle();
            bool night = GameSetting.IsPushNight;
            Person.Tap<OptionCommonUI>(nameof(OptionCommonUI.OnPushNightNotice));
            Lobby.Settle();
            Assert.Equal(!night, GameSetting.IsPushNight);
            // kept on the device: the options of the next start (the player program again) show it
            UIToggleEx toggle = (UIToggleEx)typeof(OptionCommonUI).GetField("Toggle_NightNotify", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Person.Screen<OptionCommonUI>());
            string again = Person.Run("wait 20;click LoginSceneUI.OnClick_EnterGame;wait 8;click MainMenuScene.OnOption;wait 3;show OptionCommonUI;quit");
            Assert.Contains("Toggle_NightNotify/textLabel: " + toggle.textLabel.text, again);
            Lobby.Home();
        }
    }
}
