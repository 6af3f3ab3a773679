using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Match;
using Net;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Network matches: the match room of the server stand-in plays a versus simulation
    /// and a survival match through to the result the client shows, and leads a versus action
    /// match played on the client (its play relayed and counted by the room), from the lobby with
    /// the taps a person makes.
    /// </summary>
    [Collection("Survival run")]
    public class NetMatchTests
    {
        /// <summary>Waits for the match played in the play scene to end on the versus result screen.</summary>
        static Match.GameResult PlayToResult(float seconds = 240)
        {
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 40), "no match: " + Person.Shown());
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusMatchResultSceneUI>() != null, seconds),
                "no result: " + Person.Shown());
            Match.GameResult result = Singleton<VersusManager>.Inst.matchDataMgr.gameResult;
            Assert.NotNull(result.gameScore);
            Assert.True(result.gameScore.inning >= 9, "the match ended in inning " + result.gameScore.inning);
            return result;
        }

        /// <summary>Through the result pages with their Next buttons (a card picked on the pick
        /// page) until done(); the reward page's labels as they were shown.</summary>
        static string PageThroughResult(Func<bool> done)
        {
            string rewards = "";
            for (int page = 0; page < 8 && !done(); ++page)
            {
                if (Person.Screen<VersusMatchResultViewUI>() != null) Person.Tap<VersusMatchResultViewUI>(nameof(VersusMatchResultViewUI.OnClickNext));
                else if (Person.Screen<VersusMatchRewardPickUI>() != null)
                {
                    MatchRewardPickUI pick = Person.Screen<VersusMatchRewardPickUI>().uiRewardPick;
                    Assert.True(Person.WaitFor(() => pick.isPicking, 5), "the cards are not laid out to pick: " + Person.Shown());
                    Person.Tap<MatchRewardPickSlotUI>(nameof(MatchRewardPickSlotUI.OnClick));
                    Assert.True(pick.isPicked, "the card tapped was not picked");
                    Person.Tap<VersusMatchRewardPickUI>(nameof(VersusMatchRewardPickUI.OnClickNext));
                }
                else if (Person.Screen<VersusMatchRewardViewUI>() != null)
                {
                    rewards = Person.Labels<VersusMatchRewardViewUI>();
                    Person.Tap<VersusMatchRewardViewUI>(nameof(VersusMatchRewardViewUI.OnClickNext));
                }
                else if (Person.Screen<VersusMatchResultGrowUI>() != null) Person.Tap<VersusMatchResultGrowUI>(nameof(VersusMatchResultGrowUI.OnClickNext));
                Person.WaitFor(done, 2);
            }
            Assert.True(done(), "the result pages do not lead on: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the result pages threw: " + Person.Thrown());
            return rewards;
        }

        /// <summary>The box score (on its plays tab): each play names a batter of its team, and the
        /// user's (away) batters' lines and the team's R H B on the score board agree with their plays.</summary>
        static void CheckBoxScore(Match.GameResult result)
        {
            // the lines a screen's labels of that name show
            Func<string, string, string[]> shown = (labels, label) => string.Join("\n", Array.ConvertAll(Array.FindAll(labels.Split(" | "),
                l => l.StartsWith(label + ": ") && l.Length > label.Length + 2), l => l.Substring(label.Length + 2))).Split('\n');
            string[] plays = shown(Person.Labels<VersusMatchRecordBoxUI>(), "label_Text");
            Match.TeamManager teams = Singleton<VersusManager>.Inst.matchDataMgr.teamMgr;
            var lines = new System.Collections.Generic.Dictionary<string, int[]>();   // a batter's plate appearances, hits, walks, sacrifice flies
            int homeHits = 0;   // the other side's hits: its last play, a walk-off too, is in the list
            for (int i = 0; i < result.gameSituation.count; ++i)
            {
                GameSituationInfo info = result.gameSituation[i];
                bool away = info.inningType == InningType.Top;
                string team = " " + (away ? teams.awayTeam : teams.homeTeam).teamName + " ", tail = " " + Unit.Utility.GetResultFromSituationType(info.situation, info.extraValue);
                int at = plays[i].IndexOf(team) + team.Length;
                string name = at >= team.Length && plays[i].EndsWith(tail) ? plays[i].Substring(at, plays[i].Length - at - tail.Length) : null;
                Assert.True((away ? result.awayTeamRecord : result.homeTeamRecord).batterRecords.Exists(r => Manage.Utility.GetPlayerNameText(r.playerUID) == name), "no batter named in: " + plays[i]);
                if (!away && info.situation <= GameSituationType.HR) homeHits++;
                if (!away || info.situation >= GameSituationType.SB && info.situation <= GameSituationType.PKO) continue;   // a runner's play is no plate appearance
                if (!lines.ContainsKey(name)) lines[name] = new int[4];
                lines[name][0]++;
                if (info.situation <= GameSituationType.HR) lines[name][1]++;
                else if (info.situation <= GameSituationType.HBP) lines[name][2]++;
                else if (info.situation == GameSituationType.SF) lines[name][3]++;
            }
            Person.Tap<MatchRecordTapUI>(nameof(MatchRecordTapUI.OnClickBatterRecord));
            string[] rows = shown(Person.Labels<VersusMatchRecordBoxUI>(), "label_List");
            foreach (var e in lines)
            {
                string row = Array.Find(rows, r => r.StartsWith(e.Key + " "));
                Assert.True(row != null && row.StartsWith(e.Key + " " + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AB) + " " + (e.Value[0] - e.Value[2] - e.Value[3])
                    + " " + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT) + " " + e.Value[1] + " ") && row.EndsWith(" " + e.Value[2]),
                    "the line " + row + " for " + string.Join(", ", Array.FindAll(plays, p => p.Contains(" " + e.Key + " "))));
            }
            string board = shown(Person.Labels<VersusMatchResultViewUI>(), "label_AwayRHE")[0];
            Assert.True(board.StartsWith(result.gameScore.awayScore + " " + lines.Values.Sum(c => c[1]) + " " + lines.Values.Sum(c => c[2]) + " "), board + " for " + string.Join(", ", plays));
            board = shown(Person.Labels<VersusMatchResultViewUI>(), "label_HomeRHE")[0];
            Assert.True(board.StartsWith(result.gameScore.homeScore + " " + homeHits + " "), board + " for " + string.Join(", ", plays));
        }

        /// <summary>A one-inning versus simulation: matched with an AI team (a ticket of those the
        /// top bar shows taken), played in the match room plate appearance by plate appearance, its
        /// result shown with its box score and recorded, its rewards paid (the top bar shows the
        /// gold the server holds after); the ticket comes back
        /// once its refill time has passed.</summary>
        [Fact]
        public void VersusSimulationMatchReachesItsResult()
        {
            Lobby.Enter();
            // the team at the foot of the second class (its demotion zone): the result plays the grade steps
            lock (Lobby.Server.gate) Lobby.Account.progress.simulRankPoint = VersusUserGroupPointTBL.GetDataByClassID(Versus.eModeType.Simulation, 2).pointMin;
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            VersusManager versus = Singleton<VersusManager>.Inst;
            GameServer.Account account = Lobby.Account;
            int tickets;
            long point;
            lock (Lobby.Server.gate) { tickets = account.versusTickets; point = account.point; }
            Assert.True(tickets > 0 && versus.vsDescInfo.ticketCount == tickets, "tickets shown " + versus.vsDescInfo.ticketCount + ", held " + tickets);
            Assert.True(versus.vsDescInfo.seasonExpireTime.totalSeconds > 0 && versus.vsDescInfo.seasonExpireTime.totalDays <= 7,
                "the week ends in " + versus.vsDescInfo.seasonExpireTime.totalDays + " days");
            // the lineup the match plays, in its box (its pitchers' tab): the team's starters
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClickLineupView));
            Assert.True(Person.WaitFor(() => Person.Screen<VersusLineupViewBoxUI>() != null, 5), "no lineup box: " + Person.Shown());
            Assert.Contains("label_Position: SP", Person.Labels<VersusLineupViewBoxUI>());
            Assert.Contains("label_Position: " + StaffCard.Utility.GetPosition((int)StaffPosition.Manager) + " | label_EffectInfo: ", Person.Labels<VersusLineupViewBoxUI>());   // the staff effects' manager row
            Person.Tap<VersusLineupViewBoxUI>(nameof(VersusLineupViewBoxUI.OnClose));
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            // the start screen names the match by its balance and the simulation as such
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMatchingUI>() != null, 20), "no start screen: " + Person.Shown());
            string start = Person.Labels<VersusMatchingUI>(), balance = versus.vsCurrent.GetBalance() switch
            {
                Versus.eBalanceType.Challenger => "Promotion match",
                Versus.eBalanceType.Demotion => "Demotion match",
                _ => "Ranked match",
            };
            Assert.True(start.Contains("label_title: " + balance + " |") && start.Contains("label_playtype: Simulation mode |"), "the start screen reads: " + start);
            // both teams' overalls count up and their prices show
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMatchingUI>() != null && !new[] { "label_pitcherOVR: 0 |", "label_batterOVR: 0 |", "label_Overall: 0 |", "label_price: 0 |" }.Any((start = Person.Labels<VersusMatchingUI>()).Contains), 5)
                && System.Text.RegularExpressions.Regex.Matches(start, "label_price: [1-9]").Count == 2, "the start screen reads: " + start);
            // the team's rank and rank point as the mode page shows them
            Assert.True(versus.vsCurrent.rateInfo.currRankUser > 0 && start.Contains("label_ranking: " + Manage.Utility.GetStringFormat(EString.ui_fun_191, Manage.Utility.GetMoneyText(versus.vsCurrent.rateInfo.currRankUser))
                + " | label_point: " + Manage.Utility.GetStringFormat(EString.ui_fun_183, Manage.Utility.GetMoneyText(versus.vsCurrent.rateInfo.currSeasonCurrPoint)) + " |"), "the start screen reads: " + start);
            // the walk-off ceremony of the batting side (the batters not on the field yet among them)
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && Instance.gameMgr.playerMgr != null
                && Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER) != null, 60), "no batter: " + Person.Shown());
            bool ceremony = false;
            Host.Post(() => { Instance.gameMgr.playerMgr.OnWalkOff_ATK(true, false); ceremony = true; });
            Assert.True(Person.WaitFor(() => ceremony, 5) && Person.Thrown() == "", "the walk-off threw: " + Person.Thrown());
            Match.GameResult result = PlayToResult();
            VersusInfo info = versus.GetVersusInfo(Versus.eModeType.Simulation);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Simulation + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            // the score board's innings hold the runs of each half
            MatchScoreBoardItemUI[] innings = Person.Screen<VersusMatchResultViewUI>().GetComponentsInChildren<MatchScoreBoardItemUI>(true);
            Assert.True(innings.Length >= result.gameScore.inning, "the score board has " + innings.Length + " innings");
            for (int i = 1; i <= result.gameScore.inning; i++)
                Assert.Contains("label_TopValue: " + result.gameScore.GetInningScore(i, InningType.Top), string.Join(" | ", innings[i - 1].GetComponentsInChildren<UILabel>(true).Select(l => l.name + ": " + l.text)));
            // the game took a ticket; it paid its gold and the picked card
            GameReward reward = versus.matchDataMgr.gameReward;
            Assert.True(reward.matchPoint > 0 && reward.activePoint > 0 && reward.pickItem.isValid, "no rewards: " + reward.matchPoint + " " + reward.activePoint);
            lock (Lobby.Server.gate)
            {
                Assert.Equal(tickets - 1, account.versusTickets);
                Assert.Equal(point + reward.matchPoint + reward.activePoint + reward.additionPoint + reward.pickItem.itemCount + reward.winStreakItemCount, account.point);
            }
            Assert.Equal(tickets - 1, versus.vsDescInfo.ticketCount);
            // the grade steps play on past the rank point to the grade: the rank reached shows
            MatchResultVsEffGradeUI grade = null;
            Assert.True(Person.WaitFor(() => (grade = Host.ActiveBehaviours().OfType<MatchResultVsEffGradeUI>().FirstOrDefault(g => g.stateMgr != null)) != null && grade.stateMgr.currentState == MatchResultVsEffGradeUI.EffectStep.GradeIcon, 10),
                "the grade steps stop at " + grade?.stateMgr?.currentState + ": " + Person.Shown());
            Assert.True(info.nowRank > 0, "no rank after the match");
            Assert.Contains(Manage.Utility.GetStringFormat(900414, Manage.Utility.GetMoneyText(info.nowRank)), grade.GetComponentsInChildren<UILabel>(false).Select(l => l.text));
            // the box score
            Person.Tap<VersusMatchResultViewUI>(nameof(VersusMatchResultViewUI.OnClickGameRecord));
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMatchRecordBoxUI>() != null, 5) && Person.Thrown() == "", "no box score: " + Person.Shown() + Person.Thrown());
            CheckBoxScore(result);
            Host.Post(() => AppMaster.OnBack());
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMatchRecordBoxUI>() == null, 5), "the box score does not close");
            string rewards = PageThroughResult(() => Person.Screen<MatchResultGrowthUI>() != null);
            // the players who played gained exp, kept on their cards: the growth page lists the
            // pitchers and the batters, and a row's button opens its player
            lock (Lobby.Server.gate)
                Assert.True(reward.addExpList.Count > 9 && reward.addExpList.All(e => e.addExp > 0 && e.totalExp == account.FindCard(e.uID).trainingExp), "exp gained: " + reward.addExpList.Count);
            string[] grown = Person.Screen<MatchResultGrowthUI>().GetComponentsInChildren<MatchPlayerGrowthListItemUI>().Select(r => Host.PathOf(r.gameObject)).Where(r => r.EndsWith("/grid/prefab")).ToArray();
            Assert.True(grown.Length == reward.addExpList.Count && grown.Any(r => r.Contains("/uiPitchers/")) && grown.Any(r => r.Contains("/uiBatters/")), "growth rows: " + string.Join(", ", grown));
            string name = ((MatchPlayerGrowthListItemUI)Host.FindActive("MatchPlayerGrowthListItemUI@grid#2")).GetComponentsInChildren<UILabel>().First(l => l.name == "label_Name").text;
            Person.Tap("MatchPlayerGrowthListItemUI@grid#2", nameof(MatchPlayerGrowthListItemUI.OnClickGrow));
            Assert.True(Person.WaitFor(() => Person.Screen<PlayerDetailBoxUI>() != null, 5), "no player detail: " + Person.Shown());
            Assert.Contains("label_Name: " + name + " |", Person.Labels<PlayerDetailBoxUI>());
            Person.Tap<PlayerDetailBoxUI>(nameof(PlayerDetailBoxUI.OnClose));
            PageThroughResult(() => Person.Screen<VersusModeSceneUI>() != null);
            Assert.Contains("label_Value: " + Manage.Utility.GetStringFormat(911319, Manage.Utility.GetMoneyText(reward.matchPoint)), rewards);
            Lobby.Settle();
            // the top bar holds the gold the server holds after paying
            lock (Lobby.Server.gate) point = account.point;
            Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == point, 5), "top bar: " + SeasonTests.TopBarGold() + ", server: " + point);
            // the ticket's refill time passes: the count shown comes back to the server's, one more
            lock (Lobby.Server.gate) account.versusTicketFrom = DateTime.Now.AddSeconds(-Versus.Utility.ticketRefilleTime);
            Host.Post(() => versus.vsDescInfo.ticketRefillTime.Active(0));
            Assert.True(Person.WaitFor(() => versus.vsDescInfo.ticketCount == tickets && !Person.Awaiting(2), 10), "no ticket back: " + versus.vsDescInfo.ticketCount);
            lock (Lobby.Server.gate) Assert.Equal(tickets, account.versusTickets);
            // the week ends with the team's matches (this one, and those of other tests of the week), short of VersusDefineTBL's
            // count: the next visit shows the ended week, its rank, points and matches in the weekly box, pays nothing, and the new
            // week's points start at 0
            int rank = info.nowRank, rankPoint = info.nowRankPoint, week = versus.vsDescInfo.seasonNo, count = VersusDefineTBL.GetData().playCountForDefaultReward, plays;
            lock (Lobby.Server.gate) plays = account.Record("versus1").Take(3).Sum() - account.versusWeekPlays[1];
            Assert.True(0 < plays && plays < count, "a week of " + plays + " matches earns the base reward");
            Func<string> weekEnds = () =>
            {
                Lobby.Enter();
                Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
                Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
                Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene" && Person.Screen<VersusWeeklyRewardBoxUI>() != null, 10), "no weekly reward: " + Person.Shown());
                return Person.Labels<VersusWeeklyRewardBoxUI>();
            };
            lock (Lobby.Server.gate) { account.versusWeek[1]--; point = account.point; }
            string box = weekEnds();
            foreach (string label in new[] { "label_Title: " + Manage.Utility.GetStringFormat(914033, week - 1), "label_Rank: " + Manage.Utility.GetStringFormat(900414, rank),
                "label_Point: " + Manage.Utility.GetString(913013) + " " + Manage.Utility.GetMoneyText(rankPoint), "label_PlayCount: " + Manage.Utility.GetStringFormat(913064, plays, count) })
                Assert.True(box.Contains(label), "the weekly box shows no " + label + ": " + box);
            Assert.True(info.rewardInfo.rewardItems.Count == 0 && !box.Contains(Manage.Utility.GetString(912260)), "a short week's rewards: " + box);
            lock (Lobby.Server.gate) Assert.True(account.point == point && account.progress.simulRankPoint == 0, "a short week paid " + (account.point - point) + ", points " + account.progress.simulRankPoint);
            Assert.True(Person.WaitFor(() => info.nowRankPoint == 0 && info.prevRank == rank, 5), "shown " + info.nowRankPoint + " points, last rank " + info.prevRank);
            Person.Tap<VersusWeeklyRewardBoxUI>(nameof(VersusWeeklyRewardBoxUI.OnClickClose));
            // a week of the count's matches (the team's week moved back as if it had played them) ends: the next visit pays its
            // base reward and the rows its class (of the week's points), its point rank and its win streak rank reach, under
            // their kinds, and the box lists them
            rank = info.nowRank;
            int streakRank;
            lock (Lobby.Server.gate) streakRank = GameServer.LobbyInfoHandlers.RankOf(Lobby.Server.GameSession(account.userKey), x => x.Record("versus1")[4], "versus1");
            var rows = new[] { (Versus.RewardInfo.Type.PointRank, VersusNewWeeklyResultRewardTBL.GetData(Versus.eModeType.Simulation, Versus.eRankKind.UserRank, rank)),
                (Versus.RewardInfo.Type.PlayCount, VersusNewWeeklyResultRewardTBL.GetData(Versus.eModeType.Simulation, Versus.eRankKind.UserClass, VersusUserGroupPointTBL.GetData(Versus.eModeType.Simulation, info.nowRankPoint).classID)),
                (Versus.RewardInfo.Type.SuccessiveRank, VersusNewWeeklyResultRewardTBL.GetData(Versus.eModeType.Simulation, Versus.eRankKind.MaxSuccessive, streakRank)) };
            Assert.True(rows.All(r => r.Item2 != null), "no reward row of the team's place in each kind");
            long baseGold = VersusDefineTBL.GetData().rewardGoldWeekly, paidGold = baseGold + rows.Sum(r => r.Item2.rewardMoney);
            lock (Lobby.Server.gate) { account.versusWeek[1]--; account.versusWeekPlays[1] = account.Record("versus1").Take(3).Sum() - count; point = account.point; }
            box = weekEnds();
            string gold = Manage.Utility.GetItemName(GameServer.ShopHandlers.ITEM_GOLD) + " ";
            foreach (string line in rows.Select(r => Manage.Utility.GetString(912260 + (int)Versus.RewardInfo.GetRankKind(r.Item1)) + ": " + gold + Manage.Utility.GetMoneyText(r.Item2.rewardMoney))
                .Append(Manage.Utility.GetString(912261) + ": " + gold + Manage.Utility.GetMoneyText(baseGold)).Append("label_PlayCount: " + Manage.Utility.GetStringFormat(913064, count, count)))
                Assert.True(box.Contains(line), "the weekly box shows no " + line + ": " + box);
            foreach (var (type, kindRow) in rows)
                Assert.True(info.rewardInfo.rewardItems.Exists(r => r.type == type && r.item.itemCount == kindRow.rewardMoney), "no " + type + " reward of " + kindRow.rewardMoney);
            lock (Lobby.Server.gate) Assert.True(account.point == point + paidGold, "paid " + (account.point - point) + ", the rows " + paidGold);
            Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == point + paidGold, 5), "top bar: " + SeasonTests.TopBarGold());
            Person.Tap<VersusWeeklyRewardBoxUI>(nameof(VersusWeeklyRewardBoxUI.OnClickClose));
            // the ranking box's row of the team reads the rank the ended week left, as the versus screen's list
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickRecordHistory));
            Lobby.Settle();
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickRankTab), (int)Versus.eRankKind.UserRank);
            Lobby.Settle();
            VersusModeWeeklyRankItemUI row = Person.Screen<VersusHistoryBoxUI>().GetComponentsInChildren<VersusModeWeeklyRankItemUI>(false)
                .FirstOrDefault(r => r.GetComponentsInChildren<UILabel>(false).Any(l => l.name == "label_UserName" && l.text == Lobby.TeamName));
            Assert.True(row != null, "no row of the team: " + Person.Labels<VersusHistoryBoxUI>());
            string prev = "label_PrevRank: " + Manage.Utility.GetStringFormat(913061, Manage.Utility.GetMoneyText(rank));
            Assert.True(row.GetComponentsInChildren<UILabel>(false).Any(l => l.name + ": " + l.text == prev), "the team's row shows no " + prev + ": " + Person.Labels<VersusHistoryBoxUI>());
            Person.Tap<VersusHistoryBoxUI>(nameof(VersusHistoryBoxUI.OnClickClose));
            Lobby.Enter();
        }

        /// <summary>Another person (a second device, the team "Herons") plays a four-inning versus
        /// simulation; this team, on line, finds it in the versus screen's watch list, sees its
        /// detail box under its kind with both teams' overalls and prices as the matching screen shows
        /// them, and watches it: the play screen follows the match as a watcher to the result the
        /// player sees, and the result pages lead back to the versus screen, with nothing of the
        /// match kept or paid to this team. The Herons' team is taken off the server's lists at the
        /// end, so no other test finds it.</summary>
        [Fact]
        public void VersusSimulationOfAnotherTeamIsWatchedToItsResult()
        {
            Lobby.Enter();
            GameServer.Account account = Lobby.Account;
            int[] record;
            long point;
            lock (Lobby.Server.gate) { record = (int[])account.Record("versus1").Clone(); point = account.point; }
            string device = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "herons");
            var start = new System.Diagnostics.ProcessStartInfo("dotnet") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
            start.Environment["UNITY_PERSISTENT_PATH"] = device;
            foreach (string a in new[] { System.IO.Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--tail", "0" }) start.ArgumentList.Add(a);
            using (var player = System.Diagnostics.Process.Start(start))
            {
                var output = new System.Text.StringBuilder();
                player.OutputDataReceived += (o, e) => { lock (output) output.AppendLine(e.Data); };
                player.BeginOutputReadLine();
                Func<string> shown = () => { lock (output) return output.ToString(); };
                // frames here while the Herons' device works on the clock, until done()
                Func<Func<bool>, int, bool> real = (done, seconds) =>
                {
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    while (!done() && clock.Elapsed.TotalSeconds < seconds) { Person.Wait(0.1f); System.Threading.Thread.Sleep(10); }
                    return done();
                };
                // the Herons' row in this team's friend list: whether its watch and friendly match buttons show
                int heron = 0;
                BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
                Func<string> HeronsRow = () =>
                {
                    Lobby.Open(nameof(MainMenuSceneUI.OnFriend), "FriendScene");
                    Person.Tap<FriendSceneUI>(nameof(FriendSceneUI.OnClickListTab));
                    FriendListItem row = null;
                    Person.WaitFor(() => (row = Host.ActiveBehaviours().OfType<FriendListItem>().FirstOrDefault(i => ((FriendData)typeof(FriendListItem).GetField("data", field).GetValue(i))?.friendName == "Herons")) != null, 3);
                    Assert.True(row != null, "the Herons are not in the friend list: " + Person.Shown());
                    object buttons = typeof(FriendListItem).GetField("uiDummy", field).GetValue(row);
                    Func<string, bool> shows = name => ((UIButton)buttons.GetType().GetField(name, field).GetValue(buttons)).gameObject.activeInHierarchy;
                    return "watch " + shows("button_Detail") + ", match " + shows("button_Match") + ", watch text " + row.GetComponentsInChildren<UILabel>(false).Any(l => l.text == Manage.Utility.GetString(972005));
                };
                // once watched, the Herons' frames run on through the match: a wait is typed whenever they have begun the last
                int typed = 0, begun = 0;
                player.OutputDataReceived += (o, e) => { if (e.Data == "> wait 6") System.Threading.Interlocked.Increment(ref begun); };
                Func<bool> play = () => { if (System.Threading.Volatile.Read(ref begun) >= typed) { player.StandardInput.WriteLine("wait 6"); typed++; } return true; };
                try
                {
                    // the Herons make their team and start a four-inning simulation; they stay on line
                    foreach (string line in ("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;"
                        + "click TeamSelectBoxUI.OnClose;wait 1;type Herons;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
                        + "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;click TeamCreateFinalSceneUI.OnNext;wait 3;"
                        + "click MessageLogoBoxUI.OnOk;wait 5;click MessageItemBoxExUI.OnClick_Ok;click DailyCheckBoxUI.OnClickClose;wait 2;click MainMenuSceneUI.OnPlayMode;wait 3;"
                        + "click GameModeItemUI.OnVersusSimul;wait 4;click VersusModeDetailInfoUI.OnClick_ChangeRule_Inn4;wait 2;click VersusModeSceneUI.OnClickInGameStart").Split(';'))
                        player.StandardInput.WriteLine(line);
                    Assert.True(real(() => shown().Contains("scene: GamePlayScene"), 180), "the Herons do not play: " + shown());
                    GameServer.MatchRoomHandlers.Room room;
                    lock (Lobby.Server.gate) room = GameServer.MatchRoomHandlers.Playing(Lobby.Server.store.all.First(a => a.teamName == "Herons").userKey, 0);
                    Assert.NotNull(room);
                    // the Herons are this team's friend: while they play, their row offers the watch button, not a friendly match
                    lock (Lobby.Server.gate) { heron = Lobby.Server.store.all.First(a => a.teamName == "Herons").userKey; account.friends.Add(heron); }
                    Assert.Equal("watch True, match False, watch text True", HeronsRow());

                    Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
                    Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
                    Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
                    Lobby.Settle();
                    Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickWatch));
                    Assert.True(Person.WaitFor(() => Person.Screen<WatchingRankUserItemUI>() != null, 10), "no match in the watch list: " + Person.Shown());
                    Assert.Contains("label_TeamName: Herons", Person.Labels<WatchingRankListBoxUI>());
                    // matches that other tests left in play are listed too: the Herons' row is the one tapped
                    int herons = Host.ActiveBehaviours().OfType<WatchingRankUserItemUI>().ToList().FindIndex(i => i.GetComponentsInChildren<UILabel>(false).Any(l => l.text == "Herons")) + 1;
                    Person.Tap("WatchingRankUserItemUI#" + herons, nameof(WatchingRankUserItemUI.OnClickEnterWatch));
                    Assert.True(Person.WaitFor(() => Person.Screen<WatchingVersusDetailBoxUI>() != null, 10), "no detail box: " + Person.Shown());
                    string detail = Person.Labels<WatchingVersusDetailBoxUI>();
                    Assert.Contains("label_GameType: " + Manage.Utility.GetString(880003) + " " + Manage.Utility.GetString(900823), detail);

                    // watching: the play screen as a watcher, to the result the Herons see
                    Person.Tap<WatchingVersusDetailBoxUI>(nameof(WatchingVersusDetailBoxUI.OnClickWatch));
                    Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Match.Instance.gameMgr != null, 60), "not watching: " + Person.Shown());
                    Assert.True(Singleton<VersusManager>.Inst.matchDataMgr.isWatch && Match.Instance.gameMgr.isWatch, "not a watcher");
                    // the box read each team's overall and price as the matching screen shows the teams the watcher was sent (the AI's too)
                    TeamManager teams = Singleton<VersusManager>.Inst.matchDataMgr.teamMgr;
                    Assert.Equal(new[] { teams.awayTeam, teams.homeTeam }.SelectMany(t => new[] { "label_Overal: " + Manage.Utility.GetLimitStat(t.GetLineupTotalOverall()), "label_Price: " + Manage.Utility.GetMoneyText(t.userInfo.teamPrice) }),
                        detail.Split(" | ").Where(l => l.StartsWith("label_Overal: ") || l.StartsWith("label_Price: ")));
                    // a watcher's screen has the watch panels of a simulation: its chat picker sends a line, which the match's watchers are shown
                    Assert.True(real(() => play() && Person.Screen<WatchChatUI>() != null && Person.Screen<WatchSimulUI>() != null, 120), "no watch panels: " + Person.Shown());
                    Person.Tap<WatchChatUI>(nameof(WatchChatUI.OnClickOnOff));
                    Assert.True(real(() => play() && Person.Screen<WatchChatItemUI>() != null, 60), "no chat picker: " + Person.Shown());
                    Person.Tap<WatchChatItemUI>(nameof(WatchChatItemUI.OnClickChatIcon));
                    string cheer = "(" + Lobby.TeamName + ")       [ffffff]" + WatchChatTBL.GetData(1).text;
                    Assert.True(real(() => play() && Person.Screen<WatchChatWindowUI>() != null && Person.Labels<WatchChatWindowUI>().Contains(cheer), 30), "the chat is not shown: " + Person.Shown());
                    Assert.True(real(() => play() && Person.Scene == "VersusScene" && Person.Screen<VersusMatchResultSceneUI>() != null, 600), "no result: " + Person.Shown());
                    Match.GameResult result = Singleton<VersusManager>.Inst.matchDataMgr.gameResult;
                    Assert.True(result.gameScore != null && result.gameScore.inning >= 9, "the match did not reach its last inning");
                    Assert.True(real(() => play() && shown().Contains("ui: VersusMatchResultViewUI"), 120), "the Herons saw no result: " + shown());
                    int from = shown().Length;
                    player.StandardInput.WriteLine("show VersusMatchResultViewUI");
                    Assert.True(real(() => shown().Substring(from).Contains("label_HomeRHE"), 30), "the Herons' result not shown: " + shown());
                    string theirs = shown().Substring(from), mine = Person.Labels<VersusMatchResultViewUI>();
                    lock (Lobby.Server.gate) Assert.True(room.ended && result.gameScore.awayScore == room.score.awayScore && result.gameScore.homeScore == room.score.homeScore,
                        "watched " + result.gameScore.awayScore + "-" + result.gameScore.homeScore + ", played " + room.score.awayScore + "-" + room.score.homeScore);
                    foreach (string board in new[] { "label_AwayRHE", "label_HomeRHE" })
                    {
                        string line = mine.Split(" | ").First(l => l.StartsWith(board + ": "));
                        Assert.True(theirs.Split('\n').Any(l => l.TrimEnd().EndsWith("/" + line)), "watched " + line + ", the Herons: " + theirs);
                    }
                    PageThroughResult(() => Person.Screen<VersusModeSceneUI>() != null);
                    Assert.Equal("watch False, match True, watch text False", HeronsRow());
                    lock (Lobby.Server.gate)
                    {
                        Assert.Equal(record, account.Record("versus1"));
                        Assert.Equal(point, account.point);
                    }
                    player.StandardInput.WriteLine("quit");
                    if (!player.WaitForExit(60000)) player.Kill(true);
                    Assert.False(shown().Contains("[Exception]"), "the match threw on the Herons' device: " + shown());
                }
                finally
                {
                    if (!player.HasExited) player.Kill(true);
                    // the Herons' team leaves the server's lists (friends' recommendations, rankings, the turn versus rival)
                    lock (Lobby.Server.gate) { foreach (GameServer.Account a in Lobby.Server.store.all) if (a.teamName == "Herons") a.teamCreated = false; account.friends.Remove(heron); }
                }
            }
            Lobby.Enter();
        }

        /// <summary>A four-inning versus action against an AI team: played in the play scene by the
        /// network module (the AI side and, once the person leaves it alone, the user's side too by
        /// the client's AI), each pitch thrown and judged through the room, to the result; the room
        /// counts the bases the runners reached, so its box score agrees with the plays.</summary>
        [Fact]
        public void VersusActionMatchIsPlayedOnTheClientToItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusAction, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn4));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 120), "no pitch: " + Person.Shown());
            Assert.True(Match.Instance.gameMgr.isNetworkGame && Match.Instance.gameMgr.homeTeam.isAI, "not played on the client with its AI");
            // the emoticon panel offers VersusEmoticonTBL's four; one is sent, and when its time is up the panel opens again
            GameEmoticonUI emoticons = Person.Screen<GameEmoticonUI>();
            Assert.True(emoticons != null, "no emoticons: " + Person.Shown());
            GameEmoticonItem[] items = emoticons.GetComponentsInChildren<GameEmoticonItem>(true).Where(i => i.gameObject.activeSelf).ToArray();
            Assert.Equal(4, items.Length);
            GameObject open = (GameObject)typeof(GameEmoticonUI).GetField("group_Open", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(emoticons);
            Host.Post(() => { emoticons.OnOpen(); items[0].OnClickEvent(); });
            Assert.True(Person.WaitFor(() => !open.activeSelf, 2), "the emoticon was not sent");
            Assert.True(Person.WaitFor(() => open.activeSelf, 10), "the emoticon panel does not open again");
            Match.GameResult result = PlayToResult(900);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Action);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Action + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            Person.Tap<VersusMatchResultViewUI>(nameof(VersusMatchResultViewUI.OnClickGameRecord));
            Assert.True(Person.WaitFor(() => Person.Screen<VersusMatchRecordBoxUI>() != null, 5) && Person.Thrown() == "", "no box score: " + Person.Shown() + Person.Thrown());
            CheckBoxScore(result);
            Lobby.Enter();
        }

        /// <summary>A survival match: the picked lineup joins, the match is found, played in the
        /// match room from the seventh inning, and the run's win, draw or loss comes back with the
        /// result and its rewards (the top bar shows the gold the server holds after); the result
        /// pages lead back to survival, whose win rewards mark
        /// the steps reached and not taken.</summary>
        [Fact]
        public void SurvivalMatchReachesItsResult()
        {
            Lobby.Enter();
            GameServer.Account account = Lobby.Account;
            // a win another test recorded leaves its reward untaken, which blocks play ("Take your win rewards first.")
            lock (Lobby.Server.gate) account.progress.survivalBasicRecv = (byte)Math.Min(255, account.Record("survival")[0]);
            SurvivalManager mgr = Lobby.EnterSurvival();
            int wins, losses, draws;
            long point;
            lock (Lobby.Server.gate) { wins = account.progress.survivalWin; losses = account.progress.survivalLose; draws = account.Record("survival")[2]; point = account.point; }
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickPlay));
            Match.GameResult result = PlayToResult();
            Assert.Equal(Versus.eModeType.Survival, Singleton<VersusManager>.Inst.curModeType);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Survival);
            int mine = result.gameScore.awayScore, other = result.gameScore.homeScore;   // the user's team is the away side
            GameReward reward = Singleton<VersusManager>.Inst.matchDataMgr.gameReward;
            lock (Lobby.Server.gate)
            {
                Assert.Equal(wins + (mine > other ? 1 : 0), account.progress.survivalWin);
                Assert.Equal(losses + (mine < other ? 1 : 0), account.progress.survivalLose);    // a draw is no loss
                Assert.Equal(draws + (mine == other ? 1 : 0), account.Record("survival")[2]);
                Assert.Equal(point + reward.matchPoint + reward.activePoint + reward.additionPoint + reward.pickItem.itemCount, account.point);
                Assert.True(info.rateInfo.nWinCount == account.progress.survivalWin && info.rateInfo.nLoseCount == account.progress.survivalLose
                    && info.rateInfo.nDrawCount == account.Record("survival")[2], "the run's record did not come back");
            }
            Assert.True(reward.matchPoint > 0 && reward.pickItem.isValid, "no survival reward");
            PageThroughResult(() => Person.Scene == "SurvivalScene" && Person.Screen<SurvivalMainSceneUI>() != null);
            Lobby.Settle();
            lock (Lobby.Server.gate) point = account.point;
            Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == point, 5), "top bar: " + SeasonTests.TopBarGold() + ", server: " + point);
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnBasic));
            Assert.True(Person.WaitFor(() => Person.Screen<SurvivalRewardPopupItem>() != null, 5), "no win rewards: " + Person.Shown());
            int marked = Person.Screen<SurvivalRewardPopupUI>().GetComponentsInChildren<UILabel>(false).Count(l => l.name == "label_Acqu");
            Assert.Equal(mgr.basicRewardInfo.lstBase.Count(b => b.isGet && b.data.itemUID > 0), marked);
            Lobby.Enter();
        }
    }
}
