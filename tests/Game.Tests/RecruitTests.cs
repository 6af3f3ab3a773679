using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Recruit and items, each from the lobby as a person goes: a card listed on the
    /// auction is bought by another team and its seller collects the price; the draft is played to
    /// its result; a scouter is sent out and a player it found recruited; an item exchange; the
    /// shop's tabs.
    /// </summary>
    public class RecruitTests
    {
        static long Money(E_GAME_MONEY type) => Singleton<UserBase>.Inst.GetMoney(type);

        static GameServer.Server Server() => Lobby.Server;

        static GameServer.Account Account() => Lobby.Account;

        /// <summary>The text of the screen's label of that name under the object of that name.</summary>
        static string Label(MonoBehaviour screen, string parent, string name)
        {
            UILabel label = screen.GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.name == name && l.transform.parent.name == parent);
            Assert.True(label != null, parent + "/" + name + " not shown: " + Person.Shown());
            return label.text;
        }

        static void OpenRecruit(string tile)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Person.Tap<PlayerRecruitLobbyItemUI>(tile);
            Lobby.Settle();
        }

        /// <summary>A card bought in the shop (a player pack) is out of the lineup: one to list.</summary>
        static void BuyACard()
        {
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_2));
            Lobby.Settle();
            ElementShop row = Host.ActiveBehaviours().OfType<ElementShop>().First(e => e.goodsData.itemUID == GameServer.ShopHandlers.ITEM_PLAYER_PACK && e.goodsData.buyMethod == GoodsBuyMethod.Gold);
            Host.Post(() => row.OnClick_ShopElement());
            Person.Wait(1);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            Lobby.Settle();
            Person.Tap<EffectCardDraft>(nameof(EffectCardDraft.OnClick_Close));
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));
            Person.Wait(1);
        }

        [Fact]
        public void CardListedIsBoughtByAnotherTeamAndItsSellerTakesThePrice()
        {
            Lobby.Enter();
            // the second person buys the market's first card: cards other jobs left on sale go off
            lock (Lobby.Server.gate) GameServer.RecruitHandlers.auction.RemoveAll(l => GameServer.RecruitHandlers.OnSale().Contains(l));
            BuyACard();
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            // The sale tab shows the first card out of the lineup; its sell button opens the
            // listing box on the card's price range, listed at the average price.
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickRegistTab));
            Lobby.Settle();
            // a card in training is refused its listing (another job may have left one training)
            AuctionPlayerUI free = Host.ActiveBehaviours().OfType<AuctionPlayerUI>().First(u => u.player != null && !u.player.isTraining && !u.player.isLock);
            Host.Post(free.OnClickButton2);
            Lobby.Settle();
            AuctionRegistBoxUI box = Person.Screen<AuctionRegistBoxUI>();
            Assert.True(box != null, "no listing box: " + Person.Shown());
            Assert.Equal(Manage.Utility.GetString(933069), Label(box, "BoxBaseFrameRC(Clone)", "Title"));
            Assert.DoesNotContain("label_PrevPrice", Person.Labels<AuctionRegistBoxUI>());   // a new listing has no last price
            // The price is typed on the box's pad, in the units of its lowest price's step
            // (MarketSalePriceRangeTBL): one unit over the lowest price.
            var info = (Auction.TradeRecordInfo)typeof(AuctionRegistBoxUI).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            long unit = MarketSalePriceRangeTBL.GetPriceUnit(info.minPrice), typed = (info.minPrice / unit + 1) * unit;
            foreach (char digit in (typed / unit).ToString()) Person.Tap<AuctionRegistPadUI>("OnClick_" + digit);
            Person.Tap<AuctionRegistBoxUI>(nameof(AuctionRegistBoxUI.OnClickRegist));
            // The confirmation names the fee the sale will take (GameCommonTBL's percent of the price).
            long fee = typed * GameCommonTBL.GetData(GameCommonData.MarketSellingConcession) / 100;
            Assert.Equal(Manage.Utility.GetMoneyText(fee, false), Label(Person.Screen<PlayerRecruitCommonPopupUI>(), "uiBottomComboGroup", "label_CostValue"));
            Assert.DoesNotContain("label_AuctionPrice", Person.Labels<PlayerRecruitCommonPopupUI>());   // the card built for the deal has no market price
            Person.Tap<PlayerRecruitCommonPopupUI>(nameof(PlayerRecruitCommonPopupUI.OnClick1stBtn));
            Lobby.Settle();
            int me = Account().userKey;
            GameServer.RecruitHandlers.Listing listing;
            lock (Server().gate)
            {
                listing = GameServer.RecruitHandlers.auction.Last(l => l.sellerKey == me);
                Assert.Equal((byte)0, listing.state);
                Assert.Equal(typed, listing.price);
                Assert.DoesNotContain(Account().cards, c => c.uniqueID == listing.uniqueID);
            }
            Assert.Null(Singleton<CardManager>.Inst.FindCard(listing.uniqueID));

            // Another person (a second device) finds the card at the top of the market and buys it.
            string device = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId, "cubs");
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                + "click TeamSelectBoxUI.OnClose;wait 1;type Cubs;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                + "click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnScout;wait 3;click PlayerRecruitLobbyItemUI.OnAuction;wait 3;show AuctionHotUI;click AuctionHotPlayerListItemUI@uiTopPriceList.OnClickOpenMenu;click AuctionHotPlayerListItemUI@uiTopPriceList.OnClickFavorite;"
                + "click AuctionHotPlayerListItemUI@uiTopPriceList.OnClickOpenMenu;click AuctionHotPlayerListItemUI@uiTopPriceList.OnClickSearch;wait 3;show AuctionPlayerPriceListUI;"
                + "click AuctionPlayerUI.OnClickButton2;wait 1;click MessageBoxUI.OnOk;wait 3;show MainTopUI;quit", device);
            lock (Server().gate)
            {
                GameServer.Account cubs = Server().store.all.First(a => a.teamName == "Cubs");
                Assert.True(listing.state == 2 && listing.buyerKey == cubs.userKey, "Cubs did not buy the card: " + shown);
                Assert.Contains(cubs.mails, m => m.itemID == GameServer.MailHandlers.ITEM_PLAYER_CARD && m.count == listing.playerID);
            }
            // The hot page's row and the player's price row name the card's enchant, the price row the number on sale.
            string enchant = "label_Enchant: " + Manage.Utility.GetStringFormat(933168, listing.enchant);
            Assert.Contains("uiTopPriceList/grid/prefab/" + enchant, shown);
            Assert.Contains("prefab/" + enchant, shown.Substring(shown.IndexOf("> show AuctionPlayerPriceListUI")));
            Assert.Contains("prefab/label_Count: 1", shown.Substring(shown.IndexOf("> show AuctionPlayerPriceListUI")));
            // Cubs marked the player a favorite on the row's menu: logged in again, the Favorite tab lists him.
            shown = Person.Run("wait 10;click LoginSceneUI.OnClick_EnterGame;wait 4;key Escape;key Escape;wait 2;click MainMenuSceneUI.OnScout;wait 3;click PlayerRecruitLobbyItemUI.OnAuction;wait 3;"
                + "click PlayerRecruitAuctionSceneUI.OnClickFavoriteTab;wait 3;show AuctionFavoriteUI;quit", device);
            Assert.Contains("uiFavorite/uiPlayerValueList/uiPlayerValueList/grid/prefab/label_Name: " + Manage.Utility.GetPlayerNameText(listing.playerID), shown);

            // The seller takes the price, less the fee the box shows, from the record tab.
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickRecordTab));
            Lobby.Settle();
            // the sale's row: its card names the player, with no market price or batting order (its price is the sale's)
            string record = Person.Labels<AuctionRecordUI>();
            Assert.True(record.Contains("label_Name: " + Manage.Utility.GetPlayerNameText(listing.playerID)) && !record.Contains("label_AuctionPrice") && !record.Contains("label_SlotIndex"), "the record's card: " + record);
            // each row shows its state's button alone: the sale's row "Won" only
            string[] states = new[] { 933034, 933035, 933036 }.Select(id => Manage.Utility.GetString(id)).ToArray();
            bool seen = false;
            foreach (AuctionDataUI row in Host.ActiveBehaviours().OfType<AuctionDataUI>().Where(r => r.isActiveAndEnabled))
            {
                string[] texts = row.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
                string[] buttons = states.Where(texts.Contains).ToArray();
                Assert.True(buttons.Length <= 1, "a record row shows " + string.Join(", ", buttons) + ": " + record);
                if (texts.Contains("No." + listing.tradeNo)) { seen = true; Assert.Equal(new[] { states[0] }, buttons); }
            }
            Assert.True(seen, "the sale has no row: " + record);
            Person.Tap<AuctionRecordUI>(nameof(AuctionRecordUI.OnClickAllRecive));
            PlayerRecruitCommonPopupUI collect = Person.Screen<PlayerRecruitCommonPopupUI>();
            Assert.Equal(Manage.Utility.GetMoneyText(fee), Label(collect, "go_Root", "label_OrigialValue"));
            Assert.Equal(Manage.Utility.GetMoneyText(typed - fee), Label(collect, "go_Root", "label_CostValue"));
            Person.Tap<PlayerRecruitCommonPopupUI>(nameof(PlayerRecruitCommonPopupUI.OnClick1stBtn));
            Lobby.Settle();
            Assert.Equal(gold + typed - fee, Money(E_GAME_MONEY.eGM_POINT));
            lock (Server().gate) Assert.True(listing.collected);
            Lobby.Home();
            // the recruit lobby's auction tile counts the sale among the team's sold today
            Lobby.Open(nameof(MainMenuSceneUI.OnScout), "PlayerRecruitScene");
            Lobby.Settle();
            int soldToday;
            lock (Server().gate) soldToday = GameServer.RecruitHandlers.auction.Count(l => l.sellerKey == me && l.state == 2 && l.sold.Date == System.DateTime.Today);
            Assert.Contains("label_Desc1: " + soldToday + " |", Person.Labels<PlayerRecruitLobbyItemUI>() + " |");
            Lobby.Home();
        }

        [Fact]
        public void CardDearerThanTheTeamsGoldIsNotBought()
        {
            Lobby.Enter();
            var listing = new GameServer.RecruitHandlers.Listing { sellerKey = -8, playerID = 2002, enchant = 1, price = Money(E_GAME_MONEY.eGM_POINT) + 1 };
            lock (Server().gate)
            {
                listing.tradeNo = GameServer.RecruitHandlers.nextTradeNo++;   // the market's next number, as a listing gets it
                GameServer.RecruitHandlers.auction.Insert(0, listing);
            }
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnAuction));
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickSearchTab));
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickSearch), listing.playerID, 0);
            Lobby.Settle();
            // the row of the card searched (the market's other rows may hold cards the team can pay)
            AuctionPlayerUI row = Host.ActiveBehaviours().OfType<AuctionPlayerUI>().First(u => u.player != null && u.player.playerID == listing.playerID && u.price == listing.price);
            Host.Post(row.OnClickButton2);
            Host.Step();
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Person.Wait(0.5f);
            Assert.True(Person.Says(933089), "no not-enough-gold message: " + Person.Shown());
            // the team's own card, cheap enough, is not sold to it: the refusal says so
            lock (Server().gate) { listing.sellerKey = Account().userKey; listing.price = 1; }
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickSearch), listing.playerID, 0);
            Lobby.Settle();
            row = Host.ActiveBehaviours().OfType<AuctionPlayerUI>().First(u => u.player != null && u.player.playerID == listing.playerID && u.price == 1);
            Host.Post(row.OnClickButton2);
            Host.Step();
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Says(936345), 5), "no word of the refused bid: " + Person.Shown());
            lock (Server().gate)
            {
                Assert.Equal((byte)0, listing.state);
                GameServer.RecruitHandlers.auction.Remove(listing);
            }
            Lobby.Settle();
            // The search is cleared (the name searched would open the next visit on it).
            Person.Tap<PlayerRecruitAuctionSceneUI>(nameof(PlayerRecruitAuctionSceneUI.OnClickSearchClear));
            Lobby.Home();
        }

        [Fact]
        public void DraftIsPlayedToOneOfItsNominatedPlayers()
        {
            Lobby.Enter();
            PlayerDraftManager draft = Singleton<PlayerDraftManager>.Inst;
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            if (draft.isCreateMode)
            {
                Person.Tap<PlayerDraftCreateStepUI>(nameof(PlayerDraftCreateStepUI.OnClickBasicDraft));
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                Lobby.Settle();
            }
            Assert.True(draft.isProgressMode, "no draft running: " + draft.modeType);
            GameServer.Account a = Account();
            int slots;
            lock (Server().gate) slots = GameServer.Tables.Rows("DraftListDetailTBL").Count(x => GameServer.Tables.Int(x, 0) == 1 && GameServer.Tables.Int(x, 1) == a.draftType);
            // The players of the lowest and the highest overall, and others.
            int[] byOverall;
            lock (Server().gate) byOverall = GameServer.Tables.PlayerIDs().Where(id => !GameServer.RecruitHandlers.OnSale().Exists(l => l.playerID == id))
                .OrderBy(id => PlayerFactory.BuildNewCard(id).overall).ToArray();   // priced by the overall, not by a listing
            int[] nominated = new[] { byOverall.First(), byOverall.Last() }.Concat(byOverall.Skip(1).Take(slots - 2)).ToArray();

            // With one slot of the draft named, its play is refused, with the message saying so.
            lock (Server().gate) { a.draftPicks.Clear(); a.draftPicks.Add(nominated[0]); }
            Lobby.Home();
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            Person.Tap<PlayerDraftPickStepUI>(nameof(PlayerDraftPickStepUI.OnClickPlayDraft));
            Person.Tap<PlayerDraftNominationResultBoxUI>(nameof(PlayerDraftNominationResultBoxUI.OnPlayDraft));
            Assert.True(Person.WaitFor(() => Person.Says(934083), 5), "no refusal shown: " + Person.Shown());
            lock (Server().gate) Assert.NotEqual((byte)0, a.draftType);

            // Every slot has named its player (as DraftNominatesAPlayer names one with a nomination).
            lock (Server().gate) { a.draftPicks.Clear(); a.draftPicks.AddRange(nominated); }
            Lobby.Home();
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnPlayerDraft));
            // the slots' cards name their players, with no batting order (none is in a lineup)
            string picked = Person.Labels<PlayerDraftPickStepUI>();
            Assert.True(nominated.All(id => picked.Contains("label_Name: " + Manage.Utility.GetPlayerNameText(id))) && !picked.Contains("label_SlotIndex"), "the slots' cards: " + picked);
            Person.Tap<PlayerDraftPickStepUI>(nameof(PlayerDraftPickStepUI.OnClickPlayDraft));
            // The nomination box shows the players named, each at its price by the overall.
            PlayerDraftNominationResultBoxUI nominations = Person.Screen<PlayerDraftNominationResultBoxUI>();
            Assert.Equal(nominated, nominations.GetComponentsInChildren<DualCardItem>().Select(c => c.playerID).ToArray());
            Assert.True(draft.GetDraftBase(1).auctionPrice < draft.GetDraftBase(2).auctionPrice, "the price does not rise with the overall");
            Person.Tap<PlayerDraftNominationResultBoxUI>(nameof(PlayerDraftNominationResultBoxUI.OnPlayDraft));
            Lobby.Settle();
            EffectPlayerDraftResultBoxUI result = Person.Screen<EffectPlayerDraftResultBoxUI>();
            Assert.True(result != null, "no draft result: " + Person.Shown());
            GameServer.Mail mail;
            lock (Server().gate)
            {
                Assert.Equal((byte)0, a.draftType);
                mail = a.mails.Last(m => m.mailType == GameServer.RecruitHandlers.MAIL_DRAFT && m.itemID == GameServer.MailHandlers.ITEM_PLAYER_CARD);
            }
            Assert.Contains(mail.count, nominated);
            // The result box shows the player drafted.
            Assert.Equal(mail.count, result.GetComponentInChildren<DualCardItem>().playerID);
            Lobby.Home();

            // His card comes by mail: its row names him and the time left, the tab counts the mails.
            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            MailBoxSceneUI mailbox = Person.Screen<MailBoxSceneUI>();
            string Tab() => mailbox.GetComponentsInChildren<UILabel>().First(l => l.name == "label0" && l.transform.parent == mailbox.transform).text;
            string Mails() { lock (Server().gate) return Manage.Utility.GetString(981009) + (a.mails.Count > 0 ? "(" + a.mails.Count + ")" : ""); }
            Assert.Equal(Mails(), Tab());
            MailListItem row = Lobby.MailRow(mail.uid);
            UILabel[] labels = row.GetComponentsInChildren<UILabel>();
            Assert.Equal(MessageItemBoxUI.GetPlayerDisplayInfo(PlayerTBL.GetData(mail.count), mail.enchant, mail.breakValue), labels.First(l => l.name == "label1").text);
            Assert.False(string.IsNullOrEmpty(labels.First(l => l.name == "label2").text), "no time left shown");
            int cards = Singleton<CardManager>.Inst.GetPlayers().Count(p => p.playerID == mail.count);
            Host.Post(() => row.OnReceive());
            Lobby.Settle();
            Assert.Equal(cards + 1, Singleton<CardManager>.Inst.GetPlayers().Count(p => p.playerID == mail.count));
            Assert.Equal(Mails(), Tab());
            Lobby.Home();
        }

        [Fact]
        public void ScouterSentWithAnOptionFindsAPlayerWhoIsRecruited()
        {
            Lobby.Enter();
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnScout));
            ScoutManager scouts = Singleton<ScoutManager>.Inst;
            Assert.True(Person.Screen<PlayerRecruitScoutSceneUI>() != null, "no scout screen: " + Person.Shown());
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickScouter), 1);
            Lobby.Settle();
            if (scouts.GetScouterByKind(1) != null)
            {
                Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickRelease));
                Lobby.Settle();
                Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickScouter), 1);
            }
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            // ManageScoutSendTBL kind 1: 1000 gold, three players; option 1 adds one for 500 gold.
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickOption), 1);
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickDispatch));
            Lobby.Settle();
            Assert.Equal(4, scouts.GetScouterByKind(1).lstPlayerData.Count);
            Assert.Equal(gold - 1500, Money(E_GAME_MONEY.eGM_POINT));

            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickPlayer), 2);
            ScouterPlayer found = scouts.GetSelectedScoutPlayer();
            int cards = Singleton<CardManager>.Inst.GetPlayers().Count(p => p.playerID == found.nPlayerID);
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickRecruit));
            Person.Tap<PlayerRecruitCommonPopupUI>(nameof(PlayerRecruitCommonPopupUI.OnClick1stBtn));
            Lobby.Settle();
            Assert.Equal(cards + 1, Singleton<CardManager>.Inst.GetPlayers().Count(p => p.playerID == found.nPlayerID));
            Assert.Equal(gold - 1500 - found.nScoutCost, Money(E_GAME_MONEY.eGM_POINT));
            Assert.Null(scouts.GetScouterByKind(1));
            lock (Server().gate) Assert.Empty(Account().scouts);
            // a dearer scouter is away as long as the screen counts from its dispatch
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickScouter), 2);
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickDispatch));
            Lobby.Settle();
            int shown = scouts.GetScouterByKind(2).nExpireSecond;
            lock (Server().gate) Assert.InRange((Account().scouts.Find(t => t.kind == 2).expire - System.DateTime.Now).TotalSeconds, shown - 60, shown);
            Person.Tap<PlayerRecruitScoutSceneUI>(nameof(PlayerRecruitScoutSceneUI.OnClickRelease));
            Lobby.Settle();
            // the player found stays one of the server's table (the auction finds his goods)
            Assert.True(GameServer.Tables.IsPlayer(found.nPlayerID), "the player found left the server's table");
            Lobby.Home();
        }

        /// <summary>The recruit popup after a scout's confirm (an effect popup, its Ok told after the card
        /// effect) is a plain one again: an auction popup's Ok is told at the tap.</summary>
        [Fact]
        public void AuctionPopupAfterAScoutConfirmTellsItsOkAtOnce()
        {
            Lobby.Enter();
            OpenRecruit(nameof(PlayerRecruitLobbyItemUI.OnScout));
            Host.Post(() => PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Scout_Confirm, id => { }));
            Person.Tap<PlayerRecruitCommonPopupUI>(nameof(PlayerRecruitCommonPopupUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerRecruitCommonPopupUI>() == null, 5), "the scout confirm stays: " + Person.Shown());
            MsgID? told = null;
            Host.Post(() => PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, id => told = id));
            Person.Tap<PlayerRecruitCommonPopupUI>(nameof(PlayerRecruitCommonPopupUI.OnClick1stBtn));
            Assert.Equal(MsgID.Ok, told);
            Lobby.Home();
        }

        /// <summary>The exchange of ItemExchangeTBL row uid in the mailbox's exchange tab.</summary>
        static void Exchange(int uid, bool more)
        {
            FieldInfo field = typeof(ItemExchangeItemUI).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance);
            ItemExchangeItemUI row = Host.ActiveBehaviours().OfType<ItemExchangeItemUI>().First(r => ((ItemExchangeData)field.GetValue(r)).ExchangeUID == uid);
            Host.Post(() => row.OnClickExchangeBtn());
            Person.Wait(1);
            if (more) Person.Tap<ItemExchangeBoxUI>(nameof(ItemExchangeBoxUI.OnClickPlus));
            Person.Tap<ItemExchangeBoxUI>(nameof(ItemExchangeBoxUI.OnClickExchange));
            Lobby.Settle();
        }

        [Fact]
        public void ExchangeTakesTheMaterialsAndGoldAndRefusesWithoutThem()
        {
            Lobby.Enter();
            GameServer.Account a = Account();
            // Ten experience balls come by mail (as the shop sends them) and are taken.
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EXP_BALL, 10);

            Person.Tap<MailBoxSceneUI>(nameof(MailBoxSceneUI.OnExchange));
            Lobby.Settle();
            Assert.Contains("label2: Exchange", Person.Labels<MailBoxSceneUI>());   // the tab names its page
            // Each row counts up to its table maximum (ItemExchangeTBL 1: ten).
            FieldInfo rowData = typeof(ItemExchangeItemUI).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance);
            string Count(int uid) => Host.ActiveBehaviours().OfType<ItemExchangeItemUI>().First(r => ((ItemExchangeData)rowData.GetValue(r)).ExchangeUID == uid)
                .GetComponentsInChildren<UILabel>().First(l => l.name == "label_DstItemCount").text;
            Assert.EndsWith("/10", Count(1));
            long gold = Money(E_GAME_MONEY.eGM_POINT);
            int balls, done, made;
            lock (Server().gate)
            {
                balls = a.items.Where(i => i.itemID == GameServer.ShopHandlers.ITEM_EXP_BALL).Sum(i => i.count);
                // ItemExchangeTBL 1: ten experience balls and 1000 gold for a player pack.
                done = a.exchanges.TryGetValue(1, out int before) ? before : 0;
            }
            Exchange(1, true);
            Assert.Equal(Manage.Utility.GetString(981047), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
            lock (Server().gate)
            {
                made = a.exchanges[1] - done;   // the box's count: one, or more where the materials allow
                Assert.True(made >= 1);
                Assert.Equal(gold - 1000 * made, Money(E_GAME_MONEY.eGM_POINT));
                Assert.Equal(balls - 10 * made, a.items.Where(i => i.itemID == GameServer.ShopHandlers.ITEM_EXP_BALL).Sum(i => i.count));
                Assert.Contains(a.mails, m => m.itemID == GameServer.ShopHandlers.ITEM_PLAYER_PACK);
            }
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            int exchanged;
            lock (Server().gate) exchanged = a.exchanges[1];
            Assert.Equal(Manage.Utility.GetStringFormat(981092, exchanged, 10), Count(1));

            // Row 2 asks for five pieces, which the team lacks: too few materials.
            lock (Server().gate) a.items.RemoveAll(i => i.itemID == GameServer.PieceHandlers.ITEM_PIECE);
            Exchange(2, false);
            Assert.Equal(Manage.Utility.GetString(981044), Person.Screen<MessageBoxUI>().GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Home();
        }

        [Fact]
        public void ShopTabsEachListGoods()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            // The chain goods box pops up by itself at a shop visit; the person closes it.
            Assert.True(Person.WaitFor(() => Person.Screen<ChainGoodsBoxUI>() != null, 5), "the chain goods box did not pop up: " + Person.Shown());
            Person.Tap<ChainGoodsBoxUI>(nameof(ChainGoodsBoxUI.OnClose));
            Lobby.Settle();
            // The tab buttons and their categories (the special tab's button is the eighth).
            foreach ((string button, GoodsCategory tab) in new[] { ("OnClick_Toggle_1", GoodsCategory.Package), ("OnClick_Toggle_4", GoodsCategory.Uniform),
                ("OnClick_Toggle_5", GoodsCategory.Mileage), ("OnClick_Toggle_0", GoodsCategory.Hot), ("OnClick_Toggle_7", GoodsCategory.ComebackPakage), ("OnClick_Toggle_8", GoodsCategory.Spacial) })
            {
                Person.Tap<ShopPopUpUI>(button);
                Lobby.Settle();
                Assert.True(Host.ActiveBehaviours().OfType<ElementShop>().Any(e => e.goodsData != null && e.goodsData.category == tab), "tab " + tab + " lists nothing: " + Person.Shown());
                Assert.True(Host.ActiveBehaviours().OfType<ElementShop>().All(e => e.goodsData == null || e.goodsData.category == tab), "tab " + tab + " lists another tab's goods");
                // No goods is on sale below a before price: no row shows one.
                Assert.DoesNotContain(Host.ActiveBehaviours().OfType<GoodsPriceUI>().SelectMany(p => p.GetComponentsInChildren<UILabel>(false)), l => l.name == "label_BeforePrice");
            }
            // The chain goods box, asked for, names its goods, their count and price; the mission package
            // box opens over the shop. The person closes them.
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_ChainGoods));
            Lobby.Settle();
            ChainGoodsBoxUI chain = Person.Screen<ChainGoodsBoxUI>();
            Assert.True(chain != null, "no chain goods: " + Person.Shown());
            Assert.Equal(Manage.Utility.GetItemName(chain.curGoods.itemUID, chain.curGoods.slotData[0].saleCount), chain.GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text);
            // and the price it is bought at
            Assert.Contains("label_AfterPrice: " + Manage.Utility.GetMoneyText(chain.curGoods.slotData[0].salePrice), Person.Labels<ChainGoodsBoxUI>());
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_MissionPackage));
            Lobby.Settle();
            Assert.True(Person.Screen<MissionPackageBoxUI>() != null, "no mission packages: " + Person.Shown());
            Person.Tap<MissionPackageBoxUI>(nameof(MissionPackageBoxUI.OnClose));
            // "Not today": the chain box does not pop up by itself at the next shop visit of the day.
            Person.Tap<ChainGoodsBoxUI>(nameof(ChainGoodsBoxUI.OnClickTodayDisable));
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() == null && Person.Screen<ChainGoodsBoxUI>() == null && Person.Screen<MissionPackageBoxUI>() == null, 5),
                "a box stays after the shop: " + Person.Shown());
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            Assert.True(Person.Screen<ChainGoodsBoxUI>() == null, "the chain goods box popped up again");
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));
            Person.Wait(1);
            Lobby.Home();
        }
    }
}
