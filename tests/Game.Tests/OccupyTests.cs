using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The club occupy war's match, from the lobby as a person goes: the club
    /// signs up, the member registers in a field's party from the situation box, the war week comes
    /// (the club main and the war screen show it with the server's times), the member enters the
    /// field, picks the stadium's team and plays the match on auto in GamePlayScene to the occupy
    /// result screen and back to the club, and the war's records show the game.
    /// </summary>
    public class OccupyTests
    {
        static ClubManager club => Singleton<ClubManager>.Inst;
        static GameServer.Server Server => Lobby.Server;

        /// <summary>The club main screen, the club made (and given the sign-up's points) when the team has none.</summary>
        static void EnterClub()
        {
            Lobby.EnterClub();
            Lobby.DonateUntil(ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP));
        }

        /// <summary>The occupy war screen with its first stadium picked.</summary>
        static void OpenOccupy()
        {
            Person.Tap<ClubMainWarInfoUI>(nameof(ClubMainWarInfoUI.OnMoveOccupy));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumListItemUI>() != null, 5), "no occupy war stadiums: " + Person.Shown());
            Person.Tap<ClubOccupyStadiumListItemUI>(nameof(ClubOccupyStadiumListItemUI.OnClickStadium));
            Lobby.Settle();
        }

        /// <summary>The club signed up for the stadium picked (the fee question taken), when it has not yet.</summary>
        static void SignUp()
        {
            if (club.occupyMgr.state != Club.OccupyState.Receive) return;
            Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no fee question: " + Person.Shown());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => club.occupyMgr.state == Club.OccupyState.ReceiveOk, 5), "the sign-up was not taken: " + Person.Shown());
        }

        /// <summary>Before the war the member takes an empty slot of the field the situation box opens on
        /// (the box lists each field; the first field's party shows); the party shows the member then.</summary>
        static void RegisterInAParty(int userKey, GameServer.ClubData clubData)
        {
            FieldInfo userOf = typeof(ClubOccupySituationUserListItemUI).GetField("user", BindingFlags.NonPublic | BindingFlags.Instance);
            // the row of a member (key 0: an empty slot's, with its register button)
            Func<int, ClubOccupySituationUserListItemUI> row = key => Host.ActiveBehaviours().OfType<ClubOccupySituationUserListItemUI>()
                .FirstOrDefault(r => Math.Max(0, ((Club.OccupyUser)userOf.GetValue(r)).userKey) == key);
            Person.Tap("UIButton@Button_Situation", nameof(UIButton.OnClick));
            Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupySituationBoxUI>() != null && (row(0) != null || row(userKey) != null), 5), "no party in the situation box: " + Person.Shown());
            if (row(userKey) == null)
            {
                ClubOccupySituationUserListItemUI empty = row(0);
                Club.OccupyUser slot = (Club.OccupyUser)userOf.GetValue(empty);
                Host.Post(empty.OnClickRegsit);
                Assert.True(Person.WaitFor(() => row(userKey) != null, 5), "the member is not in the party: " + Person.Shown());
                lock (Server.gate) Assert.Equal(new[] { slot.fieldIdx, slot.slotIdx }, clubData.occupyParty[userKey]);
            }
            Lobby.Settle();
            Person.Tap<ClubOccupySituationBoxUI>(nameof(ClubOccupySituationBoxUI.OnClose));
        }

        /// <summary>The situation box's row of the slot (its rows stand in slot order).</summary>
        static ClubOccupySituationUserListItemUI SlotRow(int slot)
        {
            FieldInfo userOf = typeof(ClubOccupySituationUserListItemUI).GetField("user", BindingFlags.NonPublic | BindingFlags.Instance);
            return Host.ActiveBehaviours().OfType<ClubOccupySituationUserListItemUI>().FirstOrDefault(r => ((Club.OccupyUser)userOf.GetValue(r)).slotIdx == slot);
        }

        /// <summary>The member's club, with Cubs (another person's team) in it, signed up for the war on
        /// the occupy screen; the member's and Cubs' accounts on the server.</summary>
        static GameServer.ClubData SignedUpWithCubs(out GameServer.Account account, out GameServer.Account cubs)
        {
            EnterClub();
            if (club.members.Find(m => m.userName == "Cubs") == null) { Lobby.Home(); ClubTests.CubsJoins(); EnterClub(); }
            OpenOccupy();
            SignUp();
            account = Lobby.Account;
            lock (Server.gate)
            {
                cubs = Server.store.all.First(a => a.teamName == "Cubs");
                return Server.store.FindClub(account.clubKey);
            }
        }

        [Fact]
        public void OtherMemberAsksForThePlaceFromItsDeviceAndTheMemberTakesTheChange()
        {
            GameServer.ClubData clubData = SignedUpWithCubs(out GameServer.Account account, out GameServer.Account cubs);
            lock (Server.gate) clubData.occupyParty.Remove(cubs.userKey);   // Cubs holds no place yet
            RegisterInAParty(account.userKey, clubData);
            int field, slot, free, stadium = club.occupyMgr.submitStadiumID;
            lock (Server.gate)
            {
                field = clubData.occupyParty[account.userKey][0];
                slot = clubData.occupyParty[account.userKey][1];
                free = Enumerable.Range(1, ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax)).First(x => x != slot && !clubData.occupyParty.Values.Any(p => p[0] == field && p[1] == x));
            }
            // This screen's party list stays open on the member's field.
            Person.Tap("UIButton@Button_Situation", nameof(UIButton.OnClick));
            Assert.True(Person.WaitFor(() => SlotRow(free) != null, 5), "no party in the situation box: " + Person.Shown());

            // Cubs, which has not opened the war screen on its device, opens the party list from the
            // club main: it names the stadium's fields. It takes an empty slot of the member's field and
            // asks the member for its place: it is told the request was sent.
            string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnClub;wait 6;click ClubMainMyInfoUI.OnClickSituation;wait 3;"
                + "show ClubOccupySituationBoxUI;click ClubOccupyFieldIconUI#" + field + ".OnClickField;wait 2;click ClubOccupySituationUserListItemUI#" + free + ".OnClickRegsit;wait 2;"
                + "click ClubOccupySituationUserListItemUI#" + slot + ".OnClickMenuOpen;click ClubMemberControllMenuItemUI@uiItems2.OnControll;wait 1;show MessageUI;quit",
                System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "cubs"));
            for (int f = 0; f < ClubOccupyInfoTBL.GetData(stadium).fieldNameID.Length; f++)
                Assert.Contains("grid_Field/prefab/label_FieldName: " + Club.Utility.GetFieldName(stadium, f), shown);
            Assert.Contains("label_Desc: " + Manage.Utility.GetStringFormat(970628, Club.Utility.GetFieldName(stadium, 0)), shown);
            Assert.Contains("label_Message: " + Manage.Utility.GetString(970679), shown);
            // The member's field, its party within TeamMemberMin..TeamMemberMax, reads ready to play (it still takes members).
            Assert.Contains("grid_Field/prefab/label_Desc: Ready", shown);
            lock (Server.gate) Assert.Equal(cubs.userKey, clubData.occupyAsked[account.userKey]);

            // The member taps the slot Cubs took meanwhile: told so, its list shows Cubs there.
            Host.Post(SlotRow(free).OnClickRegsit);
            Assert.True(Person.WaitFor(() => Person.Says(970623), 5), "the slot taken is not told: " + Person.Shown());
            Assert.True(Person.WaitFor(() => SlotRow(free) != null && Person.Screen<ClubOccupySituationBoxUI>().GetComponentsInChildren<UILabel>().Any(l => l.text == "Cubs"), 5), "the party is not shown anew: " + Person.Shown());
            // The member opens its own row and accepts the change it is asked.
            Host.Post(SlotRow(slot).OnClickMenuOpen);
            Person.Tap("ClubMemberControllMenuItemUI@uiItems3", nameof(ClubMemberControllMenuItemUI.OnControll));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 3), "no change question: " + Person.Shown());
            Assert.Contains(Manage.Utility.GetString(970676), Person.Labels<MessageBoxUI>());
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => { lock (Server.gate) return clubData.occupyParty[cubs.userKey][1] == slot && clubData.occupyParty[account.userKey][1] == free; }, 5), "the places were not changed: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<ClubOccupySituationBoxUI>(nameof(ClubOccupySituationBoxUI.OnClose));
            Lobby.Home();
        }

        [Fact]
        public void OccupyMatchPlaysOnAutoToTheResultAndRecordsTheMembersGame()
        {
            EnterClub();
            OpenOccupy();
            SignUp();
            GameServer.Account account = Lobby.Account;
            GameServer.ClubData clubData;
            DateTime signedUp;
            lock (Server.gate)
            {
                clubData = Server.store.FindClub(account.clubKey);
                signedUp = clubData.occupySince;
            }
            RegisterInAParty(account.userKey, clubData);
            try
            {
                // The war week has come: the sign-up was made in the week before this one (the war
                // starts the Monday after the sign-up), whatever the day today.
                DateTime end;
                lock (Server.gate)
                {
                    clubData.occupySince = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 1);
                    clubData.occupyRecord.Remove(account.userKey);
                    end = GameServer.OccupyHandlers.WarStart(clubData.occupySince).AddDays(7);
                }
                Lobby.Home();
                EnterClub();
                // The club main shows this week's war, and the member's field in it.
                Assert.True(club.mainInfo.isPlaying && club.mainInfo.currOccupy.weeklyIndex > 0, "the club main shows no war: week " + club.mainInfo.currOccupy.weeklyIndex);
                lock (Server.gate) Assert.Equal(clubData.occupyParty[account.userKey][0], club.mainInfo.currOccupy.fieldID);
                OpenOccupy();
                Assert.Equal(Club.OccupyState.Ing, club.occupyMgr.state);
                // The stadium's timer runs to the war's end.
                Assert.InRange(club.occupyMgr.submitOccupy.ingTimer.totalSeconds, (end - DateTime.Now).TotalSeconds - 60, (end - DateTime.Now).TotalSeconds + 1);

                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Host.FindActive("ClubOccupyFieldMatchUserItemUI@uiHomeInfo") != null, 5), "no field: " + Person.Shown());
                Assert.True(club.occupyMgr.matchInfo.awayClub.isMyClub, "the club does not play away");
                // The field's top bar dates the war by its week.
                int week;
                lock (Server.gate) week = System.Globalization.ISOWeek.GetWeekOfYear(GameServer.OccupyHandlers.WarStart(clubData.occupySince));
                Assert.Contains(Host.FindActive("ClubOccupyFieldTopBarUI").GetComponentsInChildren<UILabel>(false), l => l.name == "label_Date" && l.text == Manage.Utility.GetStringFormat(970626, week));
                // The club's points show on its own side only, not on the stadium's team's.
                Assert.DoesNotContain(Host.FindActive("ClubOccupyFieldClubInfoUI@uiHomeInfo").GetComponentsInChildren<UILabel>(false), l => l.name == "label_CP");
                Assert.Contains(Host.FindActive("ClubOccupyFieldClubInfoUI@uiAwayInfo").GetComponentsInChildren<UILabel>(false), l => l.name == "label_CP" && l.text == Manage.Utility.GetMoneyText(club.clubBase.clubPoint, false));
                // The stadium's team (home) stands with its name and as many members as the field's party.
                Club.OccupyMatchClub home = club.occupyMgr.matchInfo.homeClub;
                Assert.False(string.IsNullOrEmpty(home.clubBase.clubName), "the stadium's team has no name");
                Assert.Equal((uint)club.occupyMgr.matchInfo.awayClub.party.users.Count, home.clubBase.curMemberCnt);
                int games;
                lock (Server.gate) { account.ClubMissionNewDay(); games = account.clubWeekGames; }
                Person.Tap("ClubOccupyFieldMatchUserItemUI@uiHomeInfo", nameof(ClubOccupyFieldMatchUserItemUI.OnClickUser));
                Person.Tap<ClubOccupyFieldBottomBarUI>(nameof(ClubOccupyFieldBottomBarUI.OnClickEnterGame));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchPlaySelectBoxUI>() != null, 3), "no play select box: " + Person.Shown());
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClickAutoSimulTab));
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClick1stBtn));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchStartSceneUI>() != null, 5), "no match start: " + Person.Shown());
                Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 15), "the match did not start: " + Person.Shown());
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchResultSceneUI>() != null, 2400), "no occupy result: " + Person.Shown());

                var result = club.occupyMgr.matchDataMgr.gameResult;
                int point = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayStartPoint);
                int expected = result.awayScore > result.homeScore ? point : result.awayScore == result.homeScore ? point / 2 : 0;
                Assert.Equal(expected, club.occupyMgr.matchInfo.resultInfo.rewardPoint);
                lock (Server.gate)
                {
                    int[] rec = clubData.occupyRecord[account.userKey];
                    Assert.Equal(1, rec[3]);
                    Assert.Equal(1, rec[0] + rec[1] + rec[2]);
                    Assert.Equal(expected, rec[4]);
                }

                Assert.DoesNotContain("label_NoneRank", Person.Labels<ClubOccupyMatchResultViewUI>());   // no versus grade part on the occupy result
                Person.Tap<ClubOccupyMatchResultViewUI>(nameof(ClubOccupyMatchResultViewUI.OnClickNext));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null || Person.Screen<ClubOccupyFieldSceneUI>() != null, 5), "not back in the club: " + Person.Shown());

                // The game counts toward the club's weekly games, which the club's weekly mission shows.
                Lobby.Home();
                EnterClub();
                Lobby.TapClubActivity(2);
                Assert.True(Person.WaitFor(() => Person.Scene == "MissionScene", 10), "no mission screen: " + Person.Shown());
                Lobby.Settle();
                lock (Server.gate)
                {
                    Assert.Equal(games + 1, account.clubWeekGames);
                    Assert.Equal(clubData.members.Sum(k => Server.store.FindByUserKey(k).clubWeekGames), club.mission.lstWeeklyMisiion[0].condition);
                }

                // The war screen's record button opens the club's record with the member's game, and
                // the team's own record lists the match.
                Lobby.Home();
                EnterClub();
                OpenOccupy();
                Person.Tap("UIButton@Button_Record", nameof(UIButton.OnClick));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyHistoryBoxUI>() != null, 5), "no records: " + Person.Shown());
                Lobby.Settle();
                Club.OccupyUser me = Person.Screen<ClubOccupyHistoryBoxUI>().setInfo.fieldRecord.users.Find(u => u.userKey == account.userKey);
                Assert.True(me != null && me.rateInfos.totalRate.win + me.rateInfos.totalRate.draw + me.rateInfos.totalRate.lose == 1, "the club's record has not the member's game: " + Person.Shown());
                // the member's row shows, not the empty text; the stadium's fields in their order
                int stadium = club.occupyMgr.submitStadiumID;
                string shown = Person.Labels<ClubOccupyHistoryBoxUI>();
                Assert.True(Person.Screen<ClubHistoryRankItemUI>() != null && !shown.Contains("label_Empty:"), "the club's record shows empty: " + shown);
                Assert.Contains("label_FieldNames0: " + Club.Utility.GetFieldName(stadium, 0), shown);
                // each of the record's five field rows is a field of the stadium
                Assert.False(string.IsNullOrEmpty(Club.Utility.GetFieldName(stadium, 4)), "the stadium has no fifth field");
                Assert.Contains("label_FieldNames4: " + Club.Utility.GetFieldName(stadium, 4), shown);
                // The team's own record lists the match with its result.
                Person.Tap<ClubOccupyHistoryBoxUI>(nameof(ClubOccupyHistoryBoxUI.OnClickTeamHistory));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchListItemUI>() != null, 5), "the team's record has not the match: " + Person.Shown());
                string won = result.awayScore > result.homeScore ? "1" : "0";
                Assert.Contains("label_Value0: " + won, Person.Labels<ClubOccupyHistoryBoxUI>());
                // The win rate, the club's card and the hits of the lines kept; the batters' and the
                // pitchers' tabs list a row a player with a line.
                int[][] counts;
                lock (Server.gate)
                {
                    var mine = clubData.occupyMatches.Where(m => m[0] == account.userKey);
                    counts = new[] { new[] { mine.Count(m => m[1] == 0), mine.Count() },
                        new[] { account.Lines(false, "occupy").Values.Sum(v => v[3] + v[4] + v[5] + v[6]), account.Lines(false, "occupy").Count, account.Lines(true, "occupy").Count } };
                }
                string team = Person.Labels<ClubOccupyHistoryBoxUI>();
                Assert.Contains("label_Value3: " + ((float)counts[0][0] / counts[0][1]).ToString("F3"), team);
                Assert.Contains("label_Value6: " + counts[1][0], team);
                Assert.Contains("label_ClubLevel: " + club.clubBase.level, team);
                Assert.Contains("label_ClubMemCount: " + club.clubBase.curMemberCnt, team);
                Person.Tap<ClubOccupyTeamHistoryUI>(nameof(ClubOccupyTeamHistoryUI.OnClickBatterRecord));
                Assert.Equal(counts[1][1], Host.ActiveBehaviours().OfType<SeasonPlayerRecordListItem>().Count());
                Person.Tap<ClubOccupyTeamHistoryUI>(nameof(ClubOccupyTeamHistoryUI.OnClickPitcherRecord));
                Assert.True(counts[1][2] > 0, "no pitching line kept");
                Assert.Equal(counts[1][2], Host.ActiveBehaviours().OfType<SeasonPlayerRecordListItem>().Count());
                // The stadium's record, the club's stadium picked in its filter, lists the club.
                Person.Tap<ClubOccupyHistoryBoxUI>(nameof(ClubOccupyHistoryBoxUI.OnClickStadiumHistory));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyStadiumFilterUI>() != null, 5), "no stadium filter: " + Person.Shown());
                Person.Tap<ClubOccupyStadiumFilterUI>(nameof(ClubOccupyStadiumFilterUI.OnClickBox));
                ClubOccupyStadiumFilterItemUI pick = null;
                Assert.True(Person.WaitFor(() => (pick = Host.ActiveBehaviours().OfType<ClubOccupyStadiumFilterItemUI>().FirstOrDefault(f => f.label_Name.text == Club.Utility.GetStadiumName(stadium))) != null, 3), "no stadium to pick: " + Person.Shown());
                Host.Post(pick.OnClickItem);
                Assert.True(Person.WaitFor(() => Person.Labels<ClubOccupyHistoryBoxUI>().Contains("label_ClubName: " + club.clubBase.clubName), 5), "the stadium's record has not the club: " + Person.Labels<ClubOccupyHistoryBoxUI>());
                Person.Tap<ClubOccupyHistoryBoxUI>(nameof(ClubOccupyHistoryBoxUI.OnClose));

                // A quick play uses one club quick ticket (the one the club shop sells), on the server and in the box's count.
                int ticket = GameServer.ClubHandlers.clubGoods.First(g => g.category == GoodsCategory.ClubItem).itemID;
                Lobby.ByMail(ticket, 1);
                Lobby.Home();
                EnterClub();
                OpenOccupy();
                int tickets = Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.ClubQuickTicket);
                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Host.FindActive("ClubOccupyFieldMatchUserItemUI@uiHomeInfo") != null, 5), "no field: " + Person.Shown());
                Person.Tap("ClubOccupyFieldMatchUserItemUI@uiHomeInfo", nameof(ClubOccupyFieldMatchUserItemUI.OnClickUser));
                Person.Tap<ClubOccupyFieldBottomBarUI>(nameof(ClubOccupyFieldBottomBarUI.OnClickEnterGame));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchPlaySelectBoxUI>() != null, 3), "no play select box: " + Person.Shown());
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClickAutoQuickTab));
                Person.Tap<ClubOccupyMatchPlaySelectBoxUI>(nameof(ClubOccupyMatchPlaySelectBoxUI.OnClick1stBtn));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyMatchResultSceneUI>() != null, 120), "no occupy result of the quick play: " + Person.Shown());
                lock (Server.gate) Assert.Equal(tickets - 1, account.items.Where(i => i.itemID == ticket).Sum(i => i.count));
                Assert.Equal(tickets - 1, Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.ClubQuickTicket));
                Person.Tap<ClubOccupyMatchResultViewUI>(nameof(ClubOccupyMatchResultViewUI.OnClickNext));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubMainSceneUI>() != null || Person.Screen<ClubOccupyFieldSceneUI>() != null, 5), "not back in the club: " + Person.Shown());
            }
            finally
            {
                lock (Server.gate) clubData.occupySince = signedUp;
            }
            Lobby.Home();
        }
    
        /// <summary>In the war week Cubs, of the member's field, makes the field's next match from its
        /// device while the member's field screen stays open: the member's screen takes the next match
        /// (the round's count moves on) from the server's word of it.</summary>
        [Fact]
        public void NextMatchMadeByAnotherMemberMovesTheRoundOnTheMembersFieldScreen()
        {
            GameServer.ClubData clubData = SignedUpWithCubs(out GameServer.Account account, out GameServer.Account cubs);
            RegisterInAParty(account.userKey, clubData);
            DateTime signedUp;
            int field, round;
            lock (Server.gate)
            {
                signedUp = clubData.occupySince;
                clubData.occupySince = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7) - 1);   // the war week has come
                field = clubData.occupyParty[account.userKey][0];
                int free = Enumerable.Range(1, ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax)).First(x => !clubData.occupyParty.Any(p => p.Key != cubs.userKey && p.Value[0] == field && p.Value[1] == x));
                clubData.occupyParty[cubs.userKey] = new[] { field, free };
                clubData.occupyMatchNo.Remove(field);
            }
            try
            {
                Lobby.Home();
                EnterClub();
                OpenOccupy();
                Person.Tap("ClubMenuButtonUI@ClubOccupyMainSceneUI", nameof(ClubMenuButtonUI.OnAction));
                Assert.True(Person.WaitFor(() => Host.FindActive("ClubOccupyFieldMatchUserItemUI@uiHomeInfo") != null, 5), "no field: " + Person.Shown());
                Lobby.Settle();
                round = club.occupyMgr.matchInfo.GetMatchCount();
                string shown = Person.Run("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 5;click MainMenuSceneUI.OnClub;wait 6;click ClubMainWarInfoUI.OnMoveOccupy;wait 3;"
                    + "click ClubOccupyStadiumListItemUI.OnClickStadium;wait 2;click ClubMenuButtonUI@ClubOccupyMainSceneUI.OnAction;wait 3;click ClubOccupyFieldBottomBarUI.OnClickNewMatch;wait 1;"
                    + "click MessageBoxUI.OnOk;wait 3;quit", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "cubs"));
                lock (Server.gate) Assert.True(System.Collections.Generic.CollectionExtensions.GetValueOrDefault(clubData.occupyMatchNo, field) == round + 1, "Cubs made no next match: " + shown);
                Assert.True(Person.WaitFor(() => club.occupyMgr.matchInfo.GetMatchCount() == round + 1, 15), "the member's field screen stays at round " + club.occupyMgr.matchInfo.GetMatchCount() + " (field " + field + ", shown " + club.mainInfo.currOccupy.fieldID + "): " + Person.Shown());
            }
            finally
            {
                lock (Server.gate)
                {
                    clubData.occupySince = signedUp;
                    clubData.occupyParty.Remove(cubs.userKey);
                    clubData.occupyMatchNo.Remove(field);
                }
            }
            Lobby.Home();
        }

        /// <summary>Two clubs signed up for a stadium, the war week moved back so it is over: at the next club
        /// visit the stadium goes to the club with the most points, the result effect and the reward box show
        /// the club's rank, points and rewards, the rewards are paid (club gold to the club, diamonds to the
        /// member's mailbox), and the holding club buys the club shop's occupy goods.</summary>
        [Fact]
        public void WarWeekOverGivesTheStadiumToTheClubWithTheMostPointsAndPaysItsRewards()
        {
            EnterClub();
            Lobby.Home();
            int me = Lobby.Account.userKey, stadium = ClubOccupyInfoTBL.GetList()[0].stadiumID;
            GameServer.ClubData mine, other;
            long points, cash;
            int mail;
            lock (Server.gate)
            {
                mine = Server.store.FindClub(club.clubBase.clubKey);
                // the other club's one member has no account here
                other = new GameServer.ClubData { clubKey = Server.store.clubs.Max(c => c.clubKey) + 1000, name = "Dunmore Nine", created = DateTime.Now };
                other.AddMember(999999, 50);
                Server.store.clubs.Add(other);
                foreach (GameServer.ClubData c in new[] { mine, other })
                {
                    c.occupyStadium = stadium;
                    c.occupySince = DateTime.Today.AddDays(-14);
                    c.occupyRecord.Clear();
                }
                mine.occupyRecord[me] = new[] { 1, 0, 0, 1, 500 };     // wins, draws, losses, plays, points
                other.occupyRecord[999999] = new[] { 1, 0, 0, 1, 200 };
                points = mine.clubPoint;
                cash = Lobby.Account.cash;
                mail = Lobby.Account.nextMailUID;
            }
            try
            {
                Lobby.EnterClub();
                Assert.True(Person.WaitFor(() => Person.Screen<EffClubOccupyResult>() != null, 5), "no war result: " + Person.Shown());
                int[] rankReward = RewardOf(ClubOccupyRankRewardTBL.GetList()[0].rewards.Select(r => new[] { r.itemID, r.itemCount }));
                int[] pointReward = RewardOf(ClubOccupyPointRewardTBL.GetList().Find(r => r.minPoint <= 500 && 500 <= r.maxPoint).rewards.Select(r => new[] { r.itemID, r.itemCount }));
                lock (Server.gate)
                {
                    Assert.Equal(stadium, mine.heldStadium);
                    Assert.Equal(0, other.heldStadium);
                    Assert.Equal(0, mine.occupyStadium);   // the war is over
                    Assert.Equal(points + rankReward[0] + pointReward[0], mine.clubPoint);
                    Assert.Equal(cash, Lobby.Account.cash);   // the team's diamonds come by mail, as the reward box says
                    Assert.Equal(rankReward[1] + pointReward[1], Lobby.Account.mails.Where(x => x.uid >= mail && x.itemID == GameServer.ShopHandlers.ITEM_CASH).Sum(x => x.count));
                    // the other club ranks second with its own points
                    Assert.Equal(2, other.occupyResults[999999].rank);
                    Assert.Equal(200, other.occupyResults[999999].clubPoint);
                }
                Assert.Contains("label_Rank: " + Manage.Utility.GetStringFormat(970768, Manage.Utility.GetMoneyText(1)) + "/", Person.Labels<EffClubOccupyResult>());
                Assert.Contains("label_Point: " + Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(500)), Person.Labels<EffClubOccupyResult>());
                Person.Tap<EffClubOccupyResult>(nameof(EffClubOccupyResult.OnClickStep_1));
                Person.Tap<EffClubOccupyResult>(nameof(EffClubOccupyResult.OnClickStep_2));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubOccupyResultRewardBoxUI>() != null, 3), "no reward box: " + Person.Shown());
                // the box: the club's rank and its rewards, the team's points and their rewards
                string box = Person.Labels<ClubOccupyResultRewardBoxUI>() + " |";
                // its title, and the stadium held: no word of no reward
                Assert.True(box.Contains("Label_TItle: " + Manage.Utility.GetString(970767) + " |") && !box.Contains(Manage.Utility.GetString(970769)), "the reward box reads " + box);
                Assert.Contains("label_Rank: " + Manage.Utility.GetStringFormat(970768, 1) + " |", box);
                Assert.Contains("label_Rank: " + Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(500, false)) + " |", box);
                foreach (ClubOccupyRankRewardData.Reward r in ClubOccupyRankRewardTBL.GetList()[0].rewards)
                    Assert.True(box.Contains("label_ItemName: x " + r.itemCount + " |"), "the reward box reads " + box);
                Person.Tap<ClubOccupyResultRewardBoxUI>(nameof(ClubOccupyResultRewardBoxUI.OnClose));
                Lobby.Settle();

                // The holding club buys the occupy goods with its points.
                Person.Tap<ClubMainShopInfoUI>(nameof(ClubMainShopInfoUI.OnShopOpen));
                Assert.True(Person.WaitFor(() => Person.Screen<ClubShopPopupUI>() != null, 5), "no club shop: " + Person.Shown());
                Person.Tap<ClubShopPopupUI>(nameof(ClubShopPopupUI.OnClubOccupy));
                Assert.True(Person.WaitFor(() => Host.ActiveBehaviours().OfType<ElementShop>().Any(e => e.goodsData != null && e.goodsData.category == GoodsCategory.ClubOccupy), 5), "no occupy goods: " + Person.Shown());
                GoodsData goods = Host.ActiveBehaviours().OfType<ElementShop>().First(e => e.goodsData != null && e.goodsData.category == GoodsCategory.ClubOccupy).goodsData;
                long before = club.clubBase.clubPoint;
                Person.Tap<ElementShop>(nameof(ElementShop.OnClick_ShopElement));
                Assert.True(Person.WaitFor(() => Person.Screen<ShopProductUI>() != null, 3), "no product box: " + Person.Shown());
                Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
                Assert.True(Person.WaitFor(() => club.clubBase.clubPoint == before - goods.slotData[0].salePrice, 5), "the occupy goods were not bought: " + Person.Shown());
                Person.Tap<ClubShopPopupUI>(nameof(ClubShopPopupUI.OnClose));
            }
            finally
            {
                lock (Server.gate)
                {
                    Server.store.clubs.Remove(other);
                    mine.heldStadium = mine.heldWeeks = 0;
                }
            }
            Lobby.Home();
        }

        /// <summary>The club gold and the diamonds of a reward's items.</summary>
        static int[] RewardOf(System.Collections.Generic.IEnumerable<int[]> items)
        {
            int[] sum = new int[2];
            foreach (int[] item in items)
            {
                if (item[0] == 4) sum[0] += item[1];
                else if (item[0] == GameServer.ShopHandlers.ITEM_CASH) sum[1] += item[1];
            }
            return sum;
        }
}
}
