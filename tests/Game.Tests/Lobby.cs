using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Gets the person to the lobby: start, touch to start, and on the first start of the run (a
    /// new account) the team creation steps. Job tests of the lobby's screens begin here.
    /// </summary>
    public static class Lobby
    {
        public const string TeamName = "Owls";

        /// <summary>The scenes the first login of this run went through (a new account).</summary>
        public static List<string> firstLogin;

        /// <summary>Leaves the person in MainMenuScene, logged in. The first call of the run starts
        /// the game and logs in; a test left on another screen (by an earlier failure) is put back
        /// with the game's own lobby load.</summary>
        public static void Enter()
        {
            FirstLogin();
            Person.ClearLog();
            if (Person.Scene != "MainMenuScene" && Net.GServer.isLogin)
            {
                Person.WaitFor(() => !Person.Awaiting(Net.Packet.lockTimeout), 30);
                Host.Post(() => AppScene.Load(SceneType.MainMenuScene));
                Person.WaitFor(() => Person.Scene == "MainMenuScene", 10);
            }
            Assert.True(Person.Scene == "MainMenuScene" && Net.GServer.isLogin, "not in the lobby: " + Person.Shown());
        }

        /// <summary>Home as a person goes: the quick menu's lobby button, or else the device's back
        /// key (Escape on Android), a screen at a time.</summary>
        public static void Home()
        {
            Person.WaitFor(() => !Person.Awaiting(Net.Packet.lockTimeout), 30);   // as a person sees the answer before leaving
            string from = Person.Scene;
            for (int i = 0; i < 4 && Person.Scene != "MainMenuScene"; i++)
            {
                if (Person.Screen<QuickMenuUI>() != null) Person.Tap<QuickMenuUI>(nameof(QuickMenuUI.OnClickMainMenu));
                else Host.Post(() => AppMaster.OnBack());
                Person.Wait(1);
            }
            Assert.True(Person.Scene == "MainMenuScene", "no way back to the lobby from " + from + ": " + Person.Shown());
        }

        /// <summary>Starts the game and logs in once a run (a new account: team creation on the way).</summary>
        public static List<string> FirstLogin()
        {
            Person.Start();
            if (firstLogin == null)
            {
                firstLogin = new List<string>();
                Login();
                firstLogin.AddRange(Person.loaded);
            }
            return firstLogin;
        }

        static void Login()
        {
            Assert.True(Person.WaitFor(() => Person.Scene == "LoginScene" && Net.GServer.isLogin, 60),
                "no account login: " + Person.Shown());
            Person.Wait(2);   // "touch to start" shows; the pushes after login arrive
            Person.Tap<LoginSceneUI>(nameof(LoginSceneUI.OnClick_EnterGame));
            Person.WaitFor(() => Person.Scene != "LoginScene", 10);
            if (Person.Scene == "TeamCreateScene") CreateTeam();
            Assert.True(Person.WaitFor(() => Person.Scene == "MainMenuScene" && Person.Screen<MainMenuSceneUI>() != null, 20),
                "no lobby: " + Person.Shown() + " after " + string.Join(",", Person.loaded)
                + " (login " + Net.GServer.isLogin + ", loads " + Net.GServer.loadDataCount + ")");
            // a new account's first lobby opens the new user's check-in instead of the events, which
            // takes the day's gift and shows it (after the check's animation): the person closes both
            // and looks at the events with the lobby's event button (else they pop up on the next lobby)
            if (Person.WaitFor(() => Person.Screen<DailyCheckBoxUI>() != null || Person.Screen<EventPopupUI>() != null, 3) && Person.Screen<DailyCheckBoxUI>() != null)
            {
                Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxExUI>() != null, 10), "no new user's gift: " + Person.Shown());
                Person.Tap<MessageItemBoxExUI>(nameof(MessageItemBoxExUI.OnClick_Ok));
                Person.Tap<DailyCheckBoxUI>(nameof(DailyCheckBoxUI.OnClickClose));
                Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnEvent));
            }
            // the running events pop up once a run on the first lobby: the person closes them
            if (Person.WaitFor(() => Person.Screen<EventPopupUI>() != null, 3)) Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));
        }

        /// <summary>From the lobby, taps the button and waits for the scene it opens to settle.</summary>
        public static void Open(string lobbyButton, string scene)
        {
            Enter();
            Person.Tap<MainMenuSceneUI>(lobbyButton);
            Assert.True(Person.WaitFor(() => Person.Scene == scene, 10), "not opened: " + Person.Shown());
            Settle();
        }

        /// <summary>The server stand-in this run started, and the person's account on it.</summary>
        public static GameServer.Server Server => (GameServer.Server)typeof(GameServer.ServerHost)
            .GetField("running", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        public static GameServer.Account Account { get { lock (Server.gate) return Server.store.all.First(a => a.teamName == TeamName); } }

        /// <summary>From the lobby to the survival main screen; a run not started yet is begun first:
        /// the team, a player a step, the order and the lineup.</summary>
        public static SurvivalManager EnterSurvival()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnSurvival));
            Assert.True(Person.WaitFor(() => Person.Scene == "SurvivalScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            SurvivalManager mgr = Singleton<SurvivalManager>.Inst;
            if (mgr.status < Survival.eStatus.EnablePlay)
            {
                Person.Tap<SurvivalLobbySceneUI>(nameof(SurvivalLobbySceneUI.OnClickSelectScene));
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectTeamUI>() != null, 5), "no team choice: " + Person.Shown());
                Lobby.Settle();   // the user's team is centered
                Person.Tap<SurvivalSelectTeamUI>(nameof(SurvivalSelectTeamUI.OnClickOK));
                for (int step = 1; step <= SurvivalStepTBL.GetDicData().Count; ++step)
                {
                    Assert.True(Person.WaitFor(() => Person.Screen<DualCardItem>() != null && mgr.selectPlayerInfo.step == step, 5), "no pick " + step + ": " + Person.Shown());
                    Person.Tap<DualCardItem>(nameof(DualCardItem.OnCardClick));
                    Person.Tap<SurvivalSelectPlayerUI>(nameof(SurvivalSelectPlayerUI.OnClickOK));
                    Lobby.Settle();
                }
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectOrderUI>() != null, 5), "no batting order: " + Person.Shown());
                Person.Tap<SurvivalSelectOrderUI>(nameof(SurvivalSelectOrderUI.OnClickOK));
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectViewLineup>() != null, 5), "no lineup: " + Person.Shown());
                Person.Tap<SurvivalSelectViewLineup>(nameof(SurvivalSelectViewLineup.OnClickOK));
            }
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalMainSceneUI>() != null, 5), "no survival main: " + Person.Shown());
            Lobby.Settle();
            return mgr;
        }

        /// <summary>Opens the scene from the lobby and goes home again.</summary>
        public static void OpenAndHome(string lobbyButton, string scene)
        {
            Open(lobbyButton, scene);
            Home();
        }

        /// <summary>Waits until every request sent has its answer (its lock released, the waiting
        /// screen gone), however late it comes (a minute on the clock at most), with the frames
        /// after a late answer that one in time has (a box it opens, a request it sends on).</summary>
        public static void Settle()
        {
            Person.Wait(2);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (Person.Screen<WaitingUI>() != null || Person.Awaiting(Net.Packet.lockTimeout))
            {
                Assert.True(clock.Elapsed.TotalSeconds < 60, "no answer: " + Person.Shown());
                if (Person.WaitFor(() => Person.Screen<WaitingUI>() == null && !Person.Awaiting(Net.Packet.lockTimeout), 1)) Person.Wait(1);
            }
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
        }

        /// <summary>The team creation steps as a new user takes them.</summary>
        static void CreateTeam()
        {
            Assert.True(Person.WaitFor(() => Person.Screen<TeamSelectSceneUI_CPBL>() != null, 5), "no team choice");
            Person.Tap<TeamSelectSceneUI_CPBL>(nameof(TeamSelectSceneUI_CPBL.OnSelectTeam1));
            Person.Tap<TeamSelectSceneUI_CPBL>(nameof(TeamSelectSceneUI_CPBL.OnCreateTeam_OK));
            if (Person.WaitFor(() => Person.Screen<TeamSelectBoxUI>() != null, 1))
                Person.Tap<TeamSelectBoxUI>(nameof(TeamSelectBoxUI.OnClose));   // no tutorial match now

            Assert.True(Person.WaitFor(() => Person.Screen<TeamNameSelectSceneUI>() != null, 5), "no team name step");
            UIInput input = (UIInput)typeof(TeamNameSelectSceneUI).GetField("input", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Person.Screen<TeamNameSelectSceneUI>());
            input.value = TeamName;   // typed
            Person.Tap<TeamNameSelectSceneUI>(nameof(TeamNameSelectSceneUI.OnNext));
            Person.Wait(1);           // the name check answers
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerSelectSceneUI>() != null, 5), "the team name step does not go on");

            // One pitcher card, then one batter card.
            Person.Tap<PlayerSelectSceneUI>(nameof(PlayerSelectSceneUI.OnClickPlayerCard), TeamCreateManager.Inst.PitcherList[0].uniqueID);
            // the bonus panel: a row for each of the seven stats, the stamina's (the fifth) with its bonus and total
            PlayerBase ace = TeamCreateManager.Inst.PitcherList[0];
            PlayerBase core = new PlayerBase(0, ace.playerID) { playerEnchant = TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant };
            int bonus = core.enchantStatus.Get(PlayerAddStat.P_Stamina);
            string buff = Person.Labels<PlayerBuffStatUI>();
            Assert.True(buff.Split("Label_item: ").Length == 8 && buff.Contains("Label_item: +" + bonus + " | Label_buff: " + System.Math.Min(ace.GetStat(PlayerAddStat.P_Stamina) + bonus, 100)), "the stat bonuses are missing: " + buff);
            Person.Tap<PlayerSelectSceneUI>(nameof(PlayerSelectSceneUI.OnNext));
            Person.Tap<PlayerSelectSceneUI>(nameof(PlayerSelectSceneUI.OnClickPlayerCard), TeamCreateManager.Inst.BatterList[0].uniqueID);
            Person.Tap<PlayerSelectSceneUI>(nameof(PlayerSelectSceneUI.OnNext));

            Assert.True(Person.WaitFor(() => Person.Screen<TeamCreateStaffSceneUI>() != null, 5), "no staff step");
            // the team's staff each on a card of the step (its name)
            Assert.True(Person.WaitFor(() => TeamCreateManager.Inst.StaffList.Count == 4 && TeamCreateManager.Inst.StaffList.TrueForAll(s => Person.Labels<TeamCreateStaffSceneUI>().Contains("label_Name: " + s.name + " |")), 2),
                "the staff step shows no staff: " + Person.Labels<TeamCreateStaffSceneUI>());
            // and its own labels (title, staff, next, overall)
            Assert.True(new[] { 920050, 920051, 920052, 920026 }.All(id => Person.Labels<TeamCreateStaffSceneUI>().Contains(": " + Manage.Utility.GetString(id) + " |")), "the staff step's labels are missing: " + Person.Labels<TeamCreateStaffSceneUI>());
            Person.Tap<TeamCreateStaffSceneUI>(nameof(TeamCreateStaffSceneUI.OnNext));
            if (Person.WaitFor(() => Person.Screen<TeamNationSelectSceneUI>() != null, 1))
                Person.Tap<TeamNationSelectSceneUI>(nameof(TeamNationSelectSceneUI.OnNext));

            Assert.True(Person.WaitFor(() => Person.Screen<TeamCreateFinalSceneUI>() != null, 5), "no final step");
            // and its own labels (title, welcome, overall, ace, star batter, start)
            Assert.True(Person.WaitFor(() => new[] { 920035, 920036, 920026, 920037, 920038, 920039 }.All(id => Person.Labels<TeamCreateFinalSceneUI>().Contains(": " + Manage.Utility.GetString(id) + " |")), 1), "the final step's labels are missing: " + Person.Labels<TeamCreateFinalSceneUI>());
            Person.Tap<TeamCreateFinalSceneUI>(nameof(TeamCreateFinalSceneUI.OnNext));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageLogoBoxUI>() != null, 2), "no confirmation box");
            Person.Tap<MessageLogoBoxUI>(nameof(MessageLogoBoxUI.OnOk));
        }

        /// <summary>A mail of the item (as a shop or reward sends one: the server puts it in the
        /// mailbox), taken with the mail's take button; leaves the person in the mailbox.</summary>
        public static void ByMail(int itemID, int count, bool card = false)
        {
            Enter();
            GameServer.Account a = Account;
            GameServer.Mail sent;
            // as the server's own thread would (a player's card as a card mail: player 3001 is an item id too)
            lock (Server.gate) sent = card ? GameServer.MailHandlers.SendCard(a, GameServer.ShopHandlers.MAIL_SHOP, itemID, "") : GameServer.MailHandlers.Send(a, GameServer.ShopHandlers.MAIL_SHOP, itemID, count, "");
            Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            MailListItem item = MailRow(sent.uid);
            Host.Post(() => item.OnReceive());   // its take button
            Settle();
            lock (Server.gate) Assert.True(!a.mails.Contains(sent), "the mail is not taken: " + Person.Shown());
        }

        /// <summary>The mailbox's row of that mail (a row kept from an earlier visit may hold an older mail of the same item).</summary>
        public static MailListItem MailRow(int uid)
        {
            System.Reflection.FieldInfo mail = typeof(MailListItem).GetField("maildata", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            MailListItem item = null;
            Assert.True(Person.WaitFor(() => (item = Host.ActiveBehaviours().OfType<MailListItem>().FirstOrDefault(m => ((MailData)mail.GetValue(m)).nMailUID == uid)) != null, 30),
                "no row of the mail: " + Person.Shown());
            return item;
        }

        /// <summary>A card of the player by mail (as a shop player pack sends one), taken from the
        /// mailbox; back in the lobby.</summary>
        public static PlayerBase CardByMail(int playerID)
        {
            Enter();
            var before = Singleton<CardManager>.Inst.GetPlayers().ToList();
            ByMail(playerID, 1, true);
            PlayerBase card = null;
            Assert.True(Person.WaitFor(() => (card = Singleton<CardManager>.Inst.GetPlayers().Find(p => p.playerID == playerID && !before.Contains(p))) != null, 30),
                "no card by mail: " + Person.Shown());
            Home();
            return card;
        }

        /// <summary>Opens the club main screen from the lobby, making the club first when the team has none.</summary>
        public static void EnterClub()
        {
            Open(nameof(MainMenuSceneUI.OnClub), "ClubScene");
            if (Person.Screen<ClubSearchSceneUI>() != null)
            {
                Person.Tap<ClubSearchSceneUI>(nameof(ClubSearchSceneUI.OnClickCreate));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club create box: " + Person.Shown());
                Person.Type(Person.Screen<ClubCreateBoxUI>(), "input_Name", "Sluggers");
                // the found cost (ClubDefineTBL) is given first, so other tests find the money they had, and the club takes it
                long cash = (long)ClubDefineTBL.GetData(ClubDefine.Found_Cash), gold = (long)ClubDefineTBL.GetData(ClubDefine.Found_Gold), hadCash, hadGold;
                lock (Server.gate) { hadCash = Account.cash += cash; hadGold = Account.point += gold; }
                Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null, 10), "no club main screen: " + Person.Shown());
                lock (Server.gate) Assert.True(Account.cash == hadCash - cash && Account.point == hadGold - gold, "the club took " + (hadCash - Account.cash) + " cash and " + (hadGold - Account.point) + " gold");
            }
            Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null, 10), "no club main screen: " + Person.Shown());
        }

        /// <summary>The club's activity menu opened and its n-th button tapped (1 attendance, 2 missions,
        /// 3 donations), as the typed "click UIActionButton@uiActivity#n.OnClick" picks it.</summary>
        public static void TapClubActivity(int n)
        {
            // As a person waits for the menu to slide shut before opening it again.
            Unit.MenuListUI menu = (Unit.MenuListUI)Host.FindActive("MenuListUI@uiActivity");
            for (int i = 0; i < 2 && !menu.isOpened; i++)
            {
                Person.WaitFor(() => !menu.isPlaying, 3);
                Person.Tap("MenuListUI@uiActivity", nameof(Unit.MenuListUI.OnOpenMenu));
                Person.WaitFor(() => menu.isOpened, 3);
            }
            Person.Tap("UIActionButton@uiActivity#" + n, nameof(UIActionButton.OnClick));
        }

        /// <summary>Gives diamonds in the donation box until the club has the points.</summary>
        public static void DonateUntil(long points)
        {
            ClubManager club = Singleton<ClubManager>.Inst;
            for (int i = 0; i < 5 && club.clubBase.clubPoint < points; i++)
            {
                TapClubActivity(3);
                Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
                Settle();
                Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateCash));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() == null, 5), "the donation was not taken: " + Person.Shown());
            }
            Assert.True(club.clubBase.clubPoint >= points, "the club has " + club.clubBase.clubPoint + " points");
        }

        /// <summary>From the lobby to the season main screen.</summary>
        public static void EnterSeason()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnSeason));
            Assert.True(Person.WaitFor(() => Person.Scene == "SeasonScene", 10), "no season: " + Person.Shown());
            Lobby.Settle();
        }

        /// <summary>A new season of level 1: one left by another job is given up first (its exit box).</summary>
        public static void NewSeason()
        {
            EnterSeason();
            if (Person.Screen<SeasonMainInfoUI>() != null)
            {
                Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonInit));
                Person.Wait(1);
                Person.Tap<SeasonInitUI>(nameof(SeasonInitUI.OnOk));
                Person.Wait(1);
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
                Assert.True(Person.WaitFor(() => Person.Scene == "MainMenuScene", 10), "season not left: " + Person.Shown());
                EnterSeason();
            }
            Assert.NotNull(Person.Screen<SeasonCreateSceneUI>());
            Person.Tap<SeasonCreateSceneUI>(nameof(SeasonCreateSceneUI.OnSelectLevel), 1, 0);
            Person.Tap<SeasonCreateSceneUI>(nameof(SeasonCreateSceneUI.OnCreate));
            Person.Wait(1);
            Person.Tap<SeasonCreateConfirmBoxUI>(nameof(SeasonCreateConfirmBoxUI.OnClick1stBtn));
            Lobby.Settle();
        }
    }
}
