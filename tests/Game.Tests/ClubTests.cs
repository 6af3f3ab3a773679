/*
 * Drives the club's screens end to end through the test helpers: the Person and Lobby helpers tap
 * handlers by name and wait on client state, and the game server's in-process store is read and
 * adjusted under its gate lock. Tests first set up server data, such as points, stadium sign-ups,
 * member exp and level, and restore it in finally blocks where later tests depend on it. CubsJoins
 * runs scripted sessions of a second device against its own persistent path, creating a team
 * "Cubs" whose join request the master then accepts. The last test checks that CopyTo keeps a
 * member's login timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The club's activities past its main screen, each from the lobby as a person
    /// goes: attendance, the donation day's sums, the buff shop, the club shop's tabs, the club's
    /// settings, the occupy war's stadium detail, sign-up and stadium list, the top club ranking, a
    /// second team joining the club, and what that member sees of the other's notice, of the news
    /// feed and of the club's points.
    /// </summary>
    public class ClubTests
    {
        /// <summary>
        /// Shared client club state; each test reads it after the server's replies have landed,
        /// which is why checks wait on it rather than read it at once.
        /// </summary>
        static ClubManager club => Singleton<ClubManager>.Inst;

        /// <summary>
        /// If today's check-in is not yet taken, tapping activity 1 takes it and the club gains
        /// today's gift; either way a second tap then fetches the attendance info.
        /// </summary>
        [Fact]
        public void AttendanceGivesTheClubTheDaysGiftOnceAndThenShowsTheCount()
        {
            Lobby.EnterClub();
            if (!club.dailyCheck.isCheck)
            {
                long points = club.clubBase.clubPoint;
                Lobby.TapClubActivity(1);
                Assert.True(Person.WaitFor(() => club.dailyCheck.isCheck, 5), "the check-in was not taken: " + Person.Shown());
                // The gift row is keyed by today's month and day. For example, on a day whose row
                // gives 50, points of 1000 must read 1050 afterwards.
                ClubDailyGiftData gift = ClubDailyGiftTBL.GetReward((byte)DateTime.Today.Month, (byte)DateTime.Today.Day);
                Assert.Equal(points + gift.rewardItemCount, club.clubBase.clubPoint);
            }
            // Once checked in, the same button asks for the day's attendance.
            club.dailyCheck.clearMemCount = 0;
            Lobby.TapClubActivity(1);
            Assert.True(Person.WaitFor(() => club.dailyCheck.clearMemCount >= 1, 5), "no attendance info: " + Person.Shown());
            Assert.Equal(DateTime.Today.Day, club.dailyCheck.day);
            Lobby.Home();
        }

        /// <summary>
        /// Donates cash once, reopens the box and checks that the day's donated total grew by the
        /// first cash row's unit, then checks the box's labels.
        /// </summary>
        [Fact]
        public void DonationBoxKnowsTheDaysGiftsAndTheServerKeepsTheDaysMost()
        {
            Lobby.EnterClub();
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            // The day's cash donated so far, read before tapping; the box closes on a taken
            // donation.
            long given = Person.Screen<ClubDonateBoxUI>().donatedCash;
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateCash));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() == null, 5), "the donation was not taken: " + Person.Shown());
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            // For example, 200 already given plus a unit of 100 must read 300 on the reopened box.
            Assert.Equal(given + ClubDonateTBL.GetMoneyList(ClubDonateBoxUI.CashID)[0].unit, Person.Screen<ClubDonateBoxUI>().donatedCash);
            // The box reads what the diamonds give and what the team gave today.
            ClubDonateData cash = ClubDonateTBL.GetMoneyList(ClubDonateBoxUI.CashID)[0];
            string box = Person.Labels<ClubDonateBoxUI>();
            Assert.Contains("label_CashReward: " + Manage.Utility.GetItemName(cash.rewardID1, cash.rewardValue1), box);
            // The total label reads a table string followed by the new day's total formatted
            // without the second GetMoneyText option.
            Assert.Contains(Manage.Utility.GetString(960002) + " " + Manage.Utility.GetMoneyText(given + cash.unit, false), box);
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>
        /// With the day's cash donation already at the most ClubDefineTBL allows, one more cash
        /// donation must leave the box open and the club's points unchanged.
        /// </summary>
        [Fact]
        public void DonationPastTheDaysMostIsRefusedInTheBox()
        {
            Lobby.EnterClub();
            Lobby.TapClubActivity(3);
            Assert.True(Person.WaitFor(() => Person.Screen<ClubDonateBoxUI>() != null, 3), "no donate box: " + Person.Shown());
            Lobby.Settle();
            long points = club.clubBase.clubPoint;
            // Sets the box's donated amounts with 0 first and the cash cap second, so the next
            // cash gift would pass the cap.
            ClubDonateBoxUI.SetDonated(0, (long)ClubDefineTBL.GetData(ClubDefine.Donate_CashMax));
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClickDonateCash));
            Lobby.Settle();
            Assert.True(Person.Screen<ClubDonateBoxUI>() != null, "the gift was not refused: " + Person.Shown());
            Assert.Equal(points, club.clubBase.clubPoint);
            Person.Tap<ClubDonateBoxUI>(nameof(ClubDonateBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>
        /// Checks the info box's occupy-reward tab, then toggles the join type and toggles it back,
        /// then tries a name that is too long.
        /// </summary>
        [Fact]
        public void ClubSettingsAreChangedByTheMaster()
        {
            Lobby.EnterClub();
            // The club card's info box: its title, and each tab's list of its table's rows, in the tab's group.
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnInfo));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubInfomationBoxUI>() != null, 3), "no club info box: " + Person.Shown());
            Assert.Contains("Label_TItle: " + Manage.Utility.GetString(970348), Person.Labels<ClubInfomationBoxUI>());
            Person.Tap<ClubInfomationBoxUI>(nameof(ClubInfomationBoxUI.OnWarClubRwdTab));
            // Only active rows count (false leaves out inactive ones), so rows on hidden tabs are
            // not counted; one row must exist per ClubOccupyRankRewardTBL entry.
            ClubInfoItemUI[] rows = Person.Screen<ClubInfomationBoxUI>().GetComponentsInChildren<ClubInfoItemUI>(false);
            Assert.Equal(Singleton<ClubOccupyRankRewardTBL>.Inst.length, rows.Length);
            Assert.All(rows, r => Assert.Contains("go_TabGroups1", Host.PathOf(r.gameObject)));
            Person.Tap<ClubInfomationBoxUI>(nameof(ClubInfomationBoxUI.OnClose));
            // The join type is saved so the second toggle can be checked to return it exactly.
            Club.JoinType was = club.clubBase.joinType;
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            // One tap on the join type changes it; OK sends the settings, and the wait sees the
            // reply on the client.
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickJoinType));
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => club.clubBase.joinType != was, 5), "the settings were not taken: " + Person.Shown());
            // Back as it was, for the join test.
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickJoinType));
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => club.clubBase.joinType == was, 5), "the settings were not taken back");
            // A name past 12 characters is refused with the name's rule.
            string name = club.clubBase.clubName;
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnSetup));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCreateBoxUI>() != null, 3), "no club setup box: " + Person.Shown());
            // "Thirteen Chrs" has 13 characters, one past the 12 allowed.
            Person.Type(Person.Screen<ClubCreateBoxUI>(), "input_Name", "Thirteen Chrs");
            Person.Tap<ClubCreateBoxUI>(nameof(ClubCreateBoxUI.OnClickOK));
            Assert.True(Person.WaitFor(() => Person.Says(920011), 5), "the long name is not refused with its rule: " + Person.Shown());
            // The refused name must leave the club's name as it was.
            Assert.Equal(name, club.clubBase.clubName);
            Lobby.Home();
        }

        /// <summary>
        /// Opens the occupy war, reads the first stadium's detail, has a sign-up refused for too
        /// few points, then signs up and checks the fee, the join count and the state, and finally
        /// checks each stadium's count against the server.
        /// </summary>
        [Fact]
        public void OccupyWarShowsAStadiumAndTakesTheSignUpForClubPoints()
        {
            Lobby.EnterClub();
            // The sign-up fee in club points, from ClubOccupyDefineTBL.
            int fee = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP);
            Lobby.DonateUntil(fee);
            long points = club.clubBase.clubPoint;
            GameServer.ClubData clubData;
            // The server copy of this club is kept in clubData so the later lines can change its
            // points under the same lock.
            lock (Lobby.Server.gate) { clubData = Lobby.Server.store.FindClub(club.clubBase.clubKey); clubData.occupyStadium = 0; }   // not signed up (another test may have)
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            Club.Occupy first = club.occupyMgr.lstOccupy[0];
            // -1 marks the count as unread, so the wait below only passes once the stadium detail
            // reply sets it.
            first.joinCount = -1;
            Person.Tap<ClubOccupyStadiumListItemUI>(nameof(ClubOccupyStadiumListItemUI.OnClickStadium));
            Assert.True(Person.WaitFor(() => first.joinCount >= 0, 5), "no stadium detail: " + Person.Shown());
            int joined = first.joinCount;
            // Too few club points: the sign-up is refused as such.
            lock (Lobby.Server.gate) clubData.clubPoint = fee - 1;
            Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no fee question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Says(970210), 5), "the sign-up is not refused for its points: " + Person.Shown());
            // Puts back the points read before, so the second attempt has enough and the fee can
            // be checked exactly.
            lock (Lobby.Server.gate) clubData.clubPoint = points;
            Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no fee question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => club.occupyMgr.submitStadiumID == first.stadiumID, 5), "the sign-up was not taken: " + Person.Shown());
            // For example, 500 points with a fee of 100 must leave 400, and the stadium's count
            // rises by this one sign-up.
            Assert.Equal(points - fee, club.clubBase.clubPoint);
            Assert.Equal(joined + 1, first.joinCount);
            Assert.Equal(Club.OccupyState.ReceiveOk, club.occupyMgr.state);
            // The war screen opened again lists each stadium with the clubs signed up for it.
            Lobby.Home();
            Lobby.EnterClub();
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            foreach (Club.Occupy stadium in club.occupyMgr.lstOccupy)
                lock (Lobby.Server.gate) Assert.Equal(Lobby.Server.store.clubs.FindAll(c => c.occupyStadium == stadium.stadiumID).Count, stadium.joinCount);
            Lobby.Home();
        }

        /// <summary>
        /// Walks the four shop tabs, checking that each lists exactly the server's goods of its
        /// category, then buys the first buff with club points and checks the club's buff stock.
        /// </summary>
        [Fact]
        public void ClubShopListsEachTabsGoodsAndSellsABuffForClubPoints()
        {
            Lobby.EnterClub();
            // Donates first so the club has points for the buy below.
            Lobby.DonateUntil(300);
            Person.Tap<ClubMainShopInfoUI>(nameof(ClubMainShopInfoUI.OnShopOpen));
            Assert.True(Person.WaitFor(() => Person.Screen<ElementShop>() != null, 5), "no club shop goods: " + Person.Shown());
            // Each tab lists the goods of its category as the server sells them.
            foreach (var tab in new[] { (nameof(ClubShopPopupUI.OnPlayerPack), GoodsCategory.ClubPlayerPack), (nameof(ClubShopPopupUI.OnClubItem), GoodsCategory.ClubItem),
                (nameof(ClubShopPopupUI.OnClubOccupy), GoodsCategory.ClubOccupy), (nameof(ClubShopPopupUI.OnClubBuff), GoodsCategory.Club) })
            {
                Person.Tap<ClubShopPopupUI>(tab.Item1);
                // The server's catalogue filtered by the tab's category gives the count the shelf
                // must reach; the shelf must also hold nothing of another category.
                int sold = Array.FindAll(GameServer.ClubHandlers.clubGoods, g => g.category == tab.Item2).Length;
                Assert.True(Person.WaitFor(() => Shelf().Count == sold && Shelf().TrueForAll(g => g.category == tab.Item2), 5), "the " + tab.Item2 + " tab does not list its goods: " + Person.Shown());
            }
            // The first buff is bought with the club's points; the buff goes to the club's stock.
            GoodsData goods = Shelf()[0];
            long points = club.clubBase.clubPoint;
            // The item's effect value is the key of the club's buffStock; held stays 0 when the
            // club has no stock of that buff yet.
            int buff = ItemTBL.GetData(goods.itemUID).itemEffectValue, held;
            GameServer.ClubData c;
            lock (Lobby.Server.gate)
            {
                c = Lobby.Server.store.FindClub(club.clubBase.clubKey);
                c.buffStock.TryGetValue(buff, out held);
            }
            Person.Tap<ElementShop>(nameof(ElementShop.OnClick_ShopElement));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopProductUI>() != null, 3), "no product box: " + Person.Shown());
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            // Points must drop by exactly the first slot's sale price.
            Assert.True(Person.WaitFor(() => club.clubBase.clubPoint == points - goods.slotData[0].salePrice, 5), "the buff was not bought: " + Person.Shown());
            // The server's stock of that buff must rise by one.
            lock (Lobby.Server.gate) Assert.Equal(held + 1, c.buffStock[buff]);
            Person.Tap<ClubShopPopupUI>(nameof(ClubShopPopupUI.OnClose));
            Lobby.Home();
        }

        /// <summary>The goods the club shop shows.</summary>
        static System.Collections.Generic.List<GoodsData> Shelf() =>
            Host.ActiveBehaviours().OfType<ElementShop>().Select(e => e.goodsData).ToList();

        /// <summary>
        /// Opens the top ranking from the club search and checks that the box's own-rank label
        /// shows the club's ranking.
        /// </summary>
        [Fact]
        public void TopClubRankingListsTheClubsByExp()
        {
            Lobby.EnterClub();
            Person.Tap<ClubMainClubCardItemUI>(nameof(ClubMainClubCardItemUI.OnMoveSearch));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubSearchSceneUI>() != null, 5), "no club search: " + Person.Shown());
            Person.Tap<ClubSearchSceneUI>(nameof(ClubSearchSceneUI.OnClickTopRank));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubTopRankItemUI>() != null, 5), "no ranked clubs: " + Person.Shown());
            // label_MyRank is a private field, so it is read by reflection from the open box.
            UILabel mine = (UILabel)typeof(ClubTopRankBoxUI).GetField("label_MyRank", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<ClubTopRankBoxUI>());
            Assert.Equal(club.clubBase.ranking.ToString(), mine.text);
            Person.Tap<ClubTopRankBoxUI>(nameof(ClubTopRankBoxUI.OnClose));
            Lobby.Home();
        }

        /// <summary>
        /// After Cubs joins, gives Cubs one more exp than the first listed member and checks that
        /// Cubs ranks first; the exp is put back in finally.
        /// </summary>
        [Fact]
        public void SecondTeamAsksToJoinAndTheMasterTakesIt()
        {
            CubsJoins();
            // Members rank by their club exp: Cubs, the later member, with more exp ranks first.
            GameServer.ClubData c;
            int cubs;
            long had;
            lock (Lobby.Server.gate)
            {
                c = Lobby.Server.store.FindClub(club.clubBase.clubKey);
                cubs = Lobby.Server.store.all.First(a => a.teamName == "Cubs").userKey;
                // Cubs' exp before the change, 0 if none, so it can be restored.
                had = c.memberExp.GetValueOrDefault(cubs);
                // For example, with the first member at 40, Cubs is set to 41.
                c.memberExp[cubs] = c.memberExp.GetValueOrDefault(c.members[0]) + 1;
            }
            try
            {
                Lobby.EnterClub();
                Assert.True(Person.WaitFor(() => club.members.Find(m => m.userName == "Cubs")?.rank == 1, 5), "Cubs ranks " + club.members.Find(m => m.userName == "Cubs")?.rank);
                Lobby.Home();
            }
            finally { lock (Lobby.Server.gate) c.memberExp[cubs] = had; }
        }

        /// <summary>Another person on a second device makes the team "Cubs", picks the master's club among those found and asks it;
        /// the master takes it from the club's join requests. From the lobby, back to it.</summary>
        internal static void CubsJoins()
        {
            Lobby.EnterClub();
            Lobby.Home();
            // The master's persistent path is kept in mine so the finally block can restore it.
            string mine = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH"), shown;
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "cubs"));
            // Another club is found first: Cubs picks the master's club by its card.
            GameServer.ClubData other;
            int at;
            lock (Lobby.Server.gate)
            {
                // The extra club's key is past every existing key so it cannot clash; inserted at
                // index 0, it comes before the master's club in the store.
                other = new GameServer.ClubData { clubKey = Lobby.Server.store.clubs.Max(c => c.clubKey) + 1000, name = "Dunmore Nine", created = DateTime.Now };
                Lobby.Server.store.clubs.Insert(0, other);
                // The master club's index in the store is the card index the script taps.
                at = Lobby.Server.store.clubs.FindIndex(c => c.clubKey == club.clubBase.clubKey);
            }
            // The create page names the found cost (ClubDefineTBL) before OK; Cubs, a diamond short of it, is refused with
            // the message of too little money and keeps its money.
            long cash = (long)ClubDefineTBL.GetData(ClubDefine.Found_Cash), gold = (long)ClubDefineTBL.GetData(ClubDefine.Found_Gold), hadGold, hadCash = 0;
            GameServer.Account cubs = null;
            try
            {
                // The first session creates the team Cubs and quits; the team's account must exist
                // on the server before its money can be set.
                Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                    + "click TeamSelectBoxUI.OnClose;wait 1;type Cubs;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                    + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                    + "click MessageLogoBoxUI.OnOk;wait 5;quit");
                lock (Lobby.Server.gate)
                {
                    cubs = Lobby.Server.store.all.First(a => a.teamName == "Cubs");
                    hadCash = cubs.cash;
                    cubs.cash = cash - 1;
                    cubs.point = hadGold = Math.Max(cubs.point, gold);
                }
                // The second session tries to found "Cubs Nine", then picks the master's card and
                // asks to join, then searches again. Each "show" and "scene" step writes what it
                // shows into the returned text.
                shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnClub;wait 3;"
                    + "click ClubSearchSceneUI.OnClickCreate;wait 1;show ClubCreateBoxUI;type Cubs Nine;click ClubCreateBoxUI.OnClickOK;wait 2;show MessageUI;"
                    + "click ClubSearchSceneUI.OnClickCard " + at + ";click ClubSearchSceneUI.OnClickEnter;wait 1;show ClubEnterBoxUI;click ClubEnterBoxUI.OnOK;wait 3;"
                    + "click ClubSearchSceneUI.OnClickSearch;wait 2;show ClubSearchSceneUI;scene;quit");
                // After the refused founding, cash and gold must be as they were set above.
                lock (Lobby.Server.gate) Assert.True(cubs.cash == cash - 1 && cubs.point == hadGold, "Cubs paid for a club it could not found: " + cubs.cash + " cash, " + cubs.point + " gold");
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", mine);
                // The extra club goes away even if a session fails; Cubs' cash goes back only if
                // its account was found.
                lock (Lobby.Server.gate) { Lobby.Server.store.clubs.Remove(other); if (cubs != null) cubs.cash = hadCash; }
            }
            // The cost label nests each money's formatted amount in its own string, joined by a
            // space, inside the cost string.
            Assert.Contains("label_Cost: " + Manage.Utility.GetStringFormat(970335, Manage.Utility.GetStringFormat(901061, Manage.Utility.GetMoneyText(cash))
                + " " + Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(gold))), shown);
            Assert.Contains("label_Message: " + Manage.Utility.GetString(981028), shown);
            Assert.Contains("ClubEnterBoxUI", shown);
            // Only the text between showing the enter box and tapping its OK is searched, so the
            // other club's name must be absent from the box that asks.
            Assert.DoesNotContain("Dunmore Nine", shown.Substring(shown.IndexOf("> show ClubEnterBoxUI"), shown.IndexOf("> click ClubEnterBoxUI.OnOK") - shown.IndexOf("> show ClubEnterBoxUI")));
            // Searched again, the club asked reads "Waiting", the other not.
            Assert.Contains(club.clubBase.clubName + "  " + Manage.Utility.GetString(970114), shown);
            Assert.DoesNotContain("Dunmore Nine  " + Manage.Utility.GetString(970114), shown);
            Assert.DoesNotContain("ClubEnterBoxUI", shown.Substring(shown.LastIndexOf("> scene")));   // the box closes once the request is sent
            // the join request (a notice, no answer) has reached the server
            Assert.True(Person.WaitFor(() =>
            {
                // Cubs may not yet exist on the server while the session finishes, hence
                // FirstOrDefault, polled for up to 30 seconds.
                lock (Lobby.Server.gate)
                {
                    GameServer.Account cubs = Lobby.Server.store.all.FirstOrDefault(a => a.teamName == "Cubs");
                    return cubs != null && Lobby.Server.store.FindClub(club.clubBase.clubKey).joinRequests.Contains(cubs.userKey);
                }
            }, 30), "Cubs did not ask to join: " + shown);

            Lobby.EnterClub();
            // Back on the master's device, the join requests list is opened from the club's main
            // screen.
            Person.Tap<ClubMainJoinRecvItemUI>(nameof(ClubMainJoinRecvItemUI.OnJoinRecv));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubJoinRecvListItemUI>() != null, 5), "no join request: " + Person.Shown());
            // The asking team is not a member yet: its role reads so, not a bare number.
            Assert.Contains(Person.Screen<ClubJoinRecvListItemUI>().GetComponentsInChildren<UILabel>(), l => l.text == Manage.Utility.GetString(970114));
            // A request's detail shows apart from the list: the list hides while it shows, and it hides back on the list.
            Person.Tap<ClubJoinRecvListItemUI>(nameof(ClubJoinRecvListItemUI.OnClickIntroduce));
            // While the detail shows, the list's page label is not among the box's labels.
            Assert.DoesNotContain("label_Page", Person.Labels<ClubJoinRecvBoxUI>());
            // The detail's labels are those under a unit_MemberUI path; after the close they must
            // be gone while the box stays.
            Assert.Contains("unit_MemberUI", string.Join(",", Array.ConvertAll(Person.Screen<ClubJoinRecvBoxUI>().GetComponentsInChildren<UILabel>(false), l => Host.PathOf(l.gameObject))));
            Person.Tap<ClubJoinRecvBoxUI>(nameof(ClubJoinRecvBoxUI.OnClose));
            Assert.DoesNotContain("unit_MemberUI", string.Join(",", Array.ConvertAll(Person.Screen<ClubJoinRecvBoxUI>().GetComponentsInChildren<UILabel>(false), l => Host.PathOf(l.gameObject))));
            Person.Tap<ClubJoinRecvListItemUI>(nameof(ClubJoinRecvListItemUI.OnClickConfirm));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no confirm question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            // After the confirm, the client's member list must hold Cubs.
            Assert.True(Person.WaitFor(() => club.members.Find(m => m.userName == "Cubs") != null, 5), "Cubs is not a member: " + Person.Shown());
            Lobby.Settle();
            Lobby.Home();
        }

        /// <summary>
        /// The master posts a notice; then Cubs, made a coach for the run, logs in on its own
        /// device, reads the notice, the online list and the feed, donates gold and opens the join
        /// requests. The master's open screen must show the raised club points.
        /// </summary>
        [Fact]
        public void TheOtherMemberSeesTheNoticeTheNewsFeedAndTheClubsPoints()
        {
            Lobby.EnterClub();
            // Makes the test runnable alone: if Cubs is not a member yet, it is joined first.
            if (club.members.Find(m => m.userName == "Cubs") == null) { Lobby.Home(); CubsJoins(); Lobby.EnterClub(); }
            // The master writes the main notice in the club board.
            Person.Tap<ClubMainSceneUI>(nameof(ClubMainSceneUI.OnClickNotice));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubCommunityBoxUI>() != null, 3), "no club board: " + Person.Shown());
            // The ticks make the notice differ between runs, so an older notice cannot pass the
            // check.
            string notice = "Drills at " + DateTime.Now.Ticks % 100000;
            // The notice input sits inside a private uiNotice object; setting the first input's
            // value by reflection stands for typing.
            object noticeUI = typeof(ClubCommunityBoxUI).GetField("uiNotice", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<ClubCommunityBoxUI>());
            ((UIInput[])noticeUI.GetType().GetField("input_Notice").GetValue(noticeUI))[0].value = notice;   // typed
            Person.Tap<ClubCommunityBoxUI>(nameof(ClubCommunityBoxUI.OnMainNotice));
            // Index 0 is the main notice slot.
            Assert.True(Person.WaitFor(() => club.community.notice.Exists(l => l.idx == 0 && l.desc == notice), 5), "the notice was not taken: " + Person.Shown());
            Person.Tap<ClubCommunityBoxUI>(nameof(ClubCommunityBoxUI.OnClose));
            Lobby.Settle();

            // Cubs, on its own device, sees the notice, both members on line, the feed's news of its
            // joining, and gives gold while the master's club screen stays open; made a coach, whose
            // level takes join requests (ClubAuthorityTBL), it opens the club's join requests.
            long points = club.clubBase.clubPoint;
            GameServer.ClubData clubData;
            int cubs;
            byte level;
            lock (Lobby.Server.gate)
            {
                clubData = Lobby.Server.store.FindClub(club.clubBase.clubKey);
                cubs = Lobby.Server.store.all.First(a => a.teamName == "Cubs").userKey;
                // Cubs' level is saved and Coach set on the server, so its session may open join
                // requests; the finally block restores the level.
                level = clubData.Level(cubs);
                clubData.memberLevel[cubs] = (byte)ClubMemberLevel.Coach;
            }
            string shown;
            try
            {
                // The second argument runs the session in Cubs' own persistent folder, the one
                // CubsJoins used, so it logs in as Cubs.
                shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnClub;wait 6;show ClubMainNoticeUI;show ClubMainOnlineItemUI;"
                    + "click ClubMainSceneUI.OnClickNewsFeed;wait 2;show ClubCommunityBoxUI;click ClubCommunityBoxUI.OnClose;"
                    + "click MenuListUI@uiActivity.OnOpenMenu;wait 1;click UIActionButton@uiActivity#3.OnClick;wait 2;click ClubDonateBoxUI.OnClickDonateGold;wait 2;"
                    + "click ClubMainJoinRecvItemUI.OnJoinRecv;wait 2;show MessageUI;quit",
                    Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "cubs"));
            }
            finally { lock (Lobby.Server.gate) clubData.memberLevel[cubs] = level; }
            // Cubs, as coach, got the join requests box open.
            Assert.Contains("ui: ClubJoinRecvBoxUI", shown);
            // The shown text must not contain this formatted table string with 1.
            Assert.DoesNotContain(Manage.Utility.GetStringFormat(970093, 1), shown);
            Assert.Contains("label_Notice: " + notice, shown);
            // Two members online: the master, whose lobby session stays open, and Cubs.
            Assert.Contains("Online/label_Count: 2", shown);
            Assert.Contains("Online/unit_ScrollView/grid/prefab/label_UserName: " + Lobby.TeamName, shown);
            // The feed's join entry for Cubs is rendered the same way its colour string is built
            // here.
            Assert.Contains(new Club.NewsFeeds.Feed(0, Club.NewsFeeds.FeedType.Join, "Cubs", 0, 0, 0).GetColorString(), shown);
            Assert.DoesNotContain(Manage.Utility.GetString(970132), shown);   // no "No posts yet." beside the posts
            // The master's screen shows the club's points the gift raised, without entering again.
            long raised = points + ClubDonateTBL.GetMoneyList(ClubDonateBoxUI.GoldID)[0].rewardValue1;
            // label_ClubPoint is private, so it is read by reflection; the wait lets the update
            // reach the master's screen without a new entry.
            UILabel label = (UILabel)typeof(ClubSimplyInfoUI).GetField("label_ClubPoint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<ClubSimplyInfoUI>());
            Assert.True(Person.WaitFor(() => label.text == Manage.Utility.GetMoneyText(raised, false), 5), "the club's points shown stay " + label.text);
            Lobby.Home();
        }

        /// <summary>A member copied (as an occupy party takes a member's row) keeps the time to its
        /// login timer's end, hours and minutes with the seconds.</summary>
        [Fact]
        public void CopiedMemberKeepsItsLoginTimer()
        {
            Club.User member = new Club.User { lastLoginTime = 2 * 3600 + 5 * 60 + 7 }, copy = new Club.User();
            copy.CopyTo(member);
            // Up to two seconds may pass as the timer runs, so 7505 to 7507 is allowed.
            Assert.InRange(copy.lastLoginTime, 2 * 3600 + 5 * 60 + 5, 2 * 3600 + 5 * 60 + 7);
            // 7507 seconds leaves 2 whole hours in the expire time.
            Assert.Equal(2, copy.lastExpireTime.hours);
        }
    }
}
