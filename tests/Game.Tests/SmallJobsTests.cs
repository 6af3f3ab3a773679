using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rewards and slots that had no server answer: the survival win reward, a
    /// club buff put in its slot, a card collection's reward and mailed player packs, from the lobby as a person goes.
    /// </summary>
    [Collection("Survival run")]
    public class SmallJobsTests
    {
        static GameServer.Account Account() => Lobby.Account;

        static ClubManager club => Singleton<ClubManager>.Inst;

        /// <summary>A survival win (recorded by the server as a won match is) makes the first basic
        /// win reward claimable; its tap pays every step reached by mail and frees the play button.</summary>
        [Fact]
        public void SurvivalWinRewardIsTakenByMail()
        {
            Lobby.Enter();
            GameServer.Account a = Account();
            int mails;
            lock (Lobby.Server.gate)
            {
                if (a.Record("survival")[0] == 0) GameServer.MatchHandlers.RecordResult(a, "survival", 1, 0);
                mails = a.mails.Count;
            }
            SurvivalManager mgr = Lobby.EnterSurvival();
            int wins = mgr.rankInfo.winCount;
            Assert.True(mgr.basicRewardInfo.IsNotRecv(), "no win reward to take after " + wins + " wins");
            Person.Tap<SurvivalRewardItemUI>(nameof(SurvivalRewardItemUI.OnClickRewardItem));   // the first row's basic reward
            Assert.True(Person.WaitFor(() => !mgr.basicRewardInfo.IsNotRecv(), 5), "the reward was not taken: " + Person.Shown());
            Assert.Equal(System.Math.Min(wins, SurvivalRewardTBL.GetData(mgr.basicRewardInfo.type).Max(x => x.winCount)), mgr.basicRewardInfo.recvCount);
            lock (Lobby.Server.gate) Assert.True(a.mails.Count > mails, "no reward mail");
            Lobby.Home();
        }

        /// <summary>Player packs by mail (as the item exchange sends them) open into drawn players, not
        /// the player whose id the pack's item shares.</summary>
        [Fact]
        public void PlayerPacksTakenFromTheMailGiveDrawnPlayers()
        {
            Lobby.Enter();
            var before = Singleton<CardManager>.Inst.GetPlayers().ToList();
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_PLAYER_PACK, 3);
            System.Collections.Generic.List<PlayerBase> drawn = null;
            Assert.True(Person.WaitFor(() => (drawn = Singleton<CardManager>.Inst.GetPlayers().Except(before).ToList()).Count == 3, 5), "no card a pack: " + Person.Shown());
            Assert.False(drawn.TrueForAll(p => p.playerID == GameServer.ShopHandlers.ITEM_PLAYER_PACK), "each pack gave player " + GameServer.ShopHandlers.ITEM_PLAYER_PACK);
            Lobby.Home();
        }

        /// <summary>A buff picked and bought in the club's buff shop (not the first of its level) goes into the first slot for its time.</summary>
        [Fact]
        public void ClubBuffBoughtIsPutInTheFirstSlot()
        {
            Lobby.EnterClub();
            int price = (int)ClubDefineTBL.GetData(ClubDefine.Buff_ChangeClubGold);
            Lobby.DonateUntil(price);
            long points = club.clubBase.clubPoint;
            Person.Tap<ClubMainBuffInfoUI>(nameof(ClubMainBuffInfoUI.OnOpenBuffBox));
            Lobby.Settle();
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClickShopTap));
            Assert.True(Person.WaitFor(() => Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ClubItem).Count > 0, 5), "no buff goods: " + Person.Shown());
            // each row names its buff (its item's name)
            Lobby.Settle();
            foreach (GoodsData g in Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ClubItem))
            {
                string name = Manage.Utility.GetItemName(g.itemUID);
                Assert.False(string.IsNullOrEmpty(name), "buff " + g.goodsID + " has no name");
                Assert.Contains("label_ItemName: " + name + " |", Person.Labels<ClubBuffBoxUI>() + " |");
            }
            Person.Tap("ElementShop#2", nameof(ElementShop.OnClick_ShopElement));
            int buff = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ClubItem)[1].goodsID;
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClickBuy));
            Assert.True(Person.WaitFor(() => club.clubBase.clubPoint == points - price, 5), "the buff was not bought: " + club.clubBase.clubPoint);
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClickBuffTap));
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClickEquip));
            Club.BuffSlot slot = club.buffs.buffSlot[0];
            Assert.True(Person.WaitFor(() => slot.isEqiup, 5), "the buff is not in the slot: " + Person.Shown());
            Assert.False(slot.expireTimer.isExpire);
            Assert.Equal(buff, slot.buffID);
            // the open box shows the buff in its first slot, with its time left
            Assert.True(Person.WaitFor(() => System.Text.RegularExpressions.Regex.IsMatch(Person.Labels<ClubBuffBoxUI>(), "label_Time: \\d"), 5), "the box does not show the buff: " + Person.Labels<ClubBuffBoxUI>());
            // the slot is the server's: asked again, it still holds the buff
            Host.Post(() => ClubInterface.OnClubBuffList());
            Lobby.Settle();
            Assert.True(club.buffs.buffSlot[0].isEqiup && !club.buffs.buffSlot[0].expireTimer.isExpire, "the server lost the buff");
            Person.Tap<ClubBuffBoxUI>(nameof(ClubBuffBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>The team's own starting cards fill a collection: its reward is taken once, by mail.</summary>
        [Fact]
        public void CollectionFilledByTheTeamsCardsPaysItsReward()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnMission), "MissionScene");
            Person.Tap<MissionLobbyItemUI>(nameof(MissionLobbyItemUI.OnCollection));
            Assert.True(Person.WaitFor(() => Person.Screen<CollectionUI>() != null, 5), "no collection page: " + Person.Shown());
            CollectionData filled = Singleton<CollectionManager>.Inst.GetCollectionList().Find(x => x.State == CollectionSeriesData.State.NeedReward);
            Assert.True(filled != null, "no collection filled by the team's cards");
            int mails;
            lock (Lobby.Server.gate) mails = Account().mails.Count;
            Person.Tap<CollectionUI>(nameof(CollectionUI.OnClickReward));
            Assert.True(Person.WaitFor(() => filled.State == CollectionSeriesData.State.Complete, 5), "the reward was not taken: " + Person.Shown());
            lock (Lobby.Server.gate)
            {
                Assert.Equal(mails + 1, Account().mails.Count);
                Assert.Contains(filled.UniqueID, Account().collections);
            }
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Home();
        }

        /// <summary>An environment option's toggle tapped changes its setting and its ON/OFF text (its
        /// onChange calls the screen's handler).</summary>
        [Fact]
        public void OptionToggleTappedChangesItsSetting()
        {
            EnvironmentTab();
            Assert.Contains("label_cpu: " + Manage.Utility.GetStringFormat(991033, Manage.Utility.GetString(991035 + (int)GameSetting.gQuality)), Person.Labels<OptionEnvironmentUI>());   // the hints show at open
            bool shadow = GameSetting.IsRealTimeShadowDrawing;
            UIToggleEx toggle = (UIToggleEx)Host.FindActive("UIToggleEx@Toggle_shadow");
            Host.Post(() => toggle.Set(!shadow));
            Host.Step();
            Assert.Equal(!shadow, GameSetting.IsRealTimeShadowDrawing);
            Assert.Equal(Manage.Utility.GetString(shadow ? 991024 : 991023), toggle.textLabel.text);
            Lobby.Home();
        }

        /// <summary>Settings turned on by their toggles, and a volume dragged to a quarter, are kept through a
        /// versus simulation's match screen, which loads its own option rows, and through the environment
        /// tab opened again: a toggle's start shows its state and stores none.</summary>
        [Fact]
        public void OptionsSetByTapsAreKeptThroughASimulatedMatch()
        {
            EnvironmentTab();
            foreach (string name in new[] { "Toggle_vibrate", "Toggle_TrailPitcher", "Toggle_TrailBatter", "Toggle_volume3" })
            {
                UIToggleEx toggle = (UIToggleEx)Host.FindActive("UIToggleEx@" + name);
                Host.Post(() => toggle.Set(true));
            }
            UISlider bgm = (UISlider)Host.FindActive("UISlider@Slider_volume0");
            Host.Post(() => bgm.Set(0.25f));
            Host.Step();
            Assert.True(GameSetting.IsVibrate && GameSetting.IsPlayOptionPitchTrail && GameSetting.IsPlayOptionBattingTrail && GameSetting.fVolume_CHEERSONG > 0f, "the taps did not turn the settings on");
            Assert.Equal(0.25f, GameSetting.fVolume_BGM);
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Screen<MatchSimulPlayUI>() != null, 30), "no simulated match: " + Person.Shown());
            Lobby.Settle();
            Assert.True(GameSetting.IsVibrate && GameSetting.IsPlayOptionPitchTrail && GameSetting.IsPlayOptionBattingTrail && GameSetting.fVolume_CHEERSONG > 0f, "the match screen turned settings off");
            Assert.Equal(0.25f, GameSetting.fVolume_BGM);
            EnvironmentTab();
            Assert.Equal(0.25f, GameSetting.fVolume_BGM);
            Lobby.Home();
        }

        static void EnvironmentTab()
        {
            Lobby.Enter();
            Person.Tap<MainMenuScene>(nameof(MainMenuScene.OnOption));
            Assert.True(Person.WaitFor(() => Person.Scene == "OptionScene" && Person.Screen<OptionSceneUI>() != null, 5), "no options: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<OptionSceneUI>(nameof(OptionSceneUI.OnChangeEnvironmentTab));
            Lobby.Settle();
        }
    }
}
