using System.Linq;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The season past its first match: quick play with the quick tickets of the shop, the
    /// result recorded by the server and shown in the standings, and the season going on over its
    /// rounds to the homerun derby, the all-star game and the pennant race's result.
    /// </summary>
    public class SeasonTests
    {
        static SeasonManager Season => Singleton<SeasonManager>.Inst;

        internal static GameServer.Account ServerAccount() => Lobby.Account;

        static int Tickets => Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket);

        /// <summary>Quick tickets as a person gets them: bought with gold on the shop's item tab, taken
        /// from the mail they come in.</summary>
        internal static void GetTickets(int count)
        {
            while (Tickets < count)
            {
                Lobby.Enter();
                Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
                Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
                Lobby.Settle();
                Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_3));
                Lobby.Settle();
                ElementShop row = Host.ActiveBehaviours().OfType<ElementShop>().FirstOrDefault(e => e.goodsData.itemUID == GameServer.ShopHandlers.ITEM_QUICK_TICKET);
                Assert.True(row != null, "no quick tickets in the shop: " + Person.Shown());
                Host.Post(() => row.OnClick_ShopElement());
                Person.Wait(1);
                Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
                Lobby.Settle();
                Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));
                Person.Wait(1);
                Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
                FieldInfo mail = typeof(MailListItem).GetField("maildata", BindingFlags.NonPublic | BindingFlags.Instance);
                MailListItem item = Host.ActiveBehaviours().OfType<MailListItem>().First(m => ((MailData)mail.GetValue(m)).nItemUID == GameServer.ShopHandlers.ITEM_QUICK_TICKET);
                Host.Post(() => item.OnReceive());
                Lobby.Settle();
                Lobby.Home();
            }
        }

        /// <summary>A new season of level 1 (Lobby.NewSeason), as the server has it.</summary>
        internal static void EnterNewSeason()
        {
            Lobby.NewSeason();
            int round;
            lock (Lobby.Server.gate) round = ServerAccount().progress.seasonRound;
            Assert.True(Person.Screen<SeasonMainInfoUI>() != null && round == 0, "no new season: round " + Season.roundNumber + " " + Season.seriesType + " " + Person.Shown());
        }

        /// <summary>The round's match played quick with one ticket, to its result screen; then home. The all-star
        /// game is played through, so it is watched to its result instead.</summary>
        internal static void QuickPlay()
        {
            if (Season.isPlayAllStar) { PostSeasonTests.PlayAllStar(nameof(SeasonMatchPlaySelectBoxUI.OnClickAutoSimulTab)); Lobby.Enter(); return; }
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchResultSceneUI>() != null, 60), "no result: " + Person.Shown());
            Lobby.Enter();
        }

        static Season.TeamRankInfo Rank(int teamID) => Season.teamMgr.FindTeam(teamID).rankInfo;

        /// <summary>The text of the match mission the server gives the user's next game.</summary>
        static string MatchMissionText()
        {
            int id;
            lock (Lobby.Server.gate) id = GameServer.SeasonHandlers.MatchMission(ServerAccount());
            SeasonGameMissionData mission = SeasonGameMissionTBL.GetData(id);
            Assert.True(mission != null, "no match mission " + id);
            return Manage.Utility.GetStringFormat(mission.stringID, 0, 0, Season.seasonLevel);
        }

        /// <summary>Job: a quick ticket from the shop plays the season's first match at once
        /// (simulated); the server records its result and the standings the season screen shows
        /// hold it for every team of the round. The season screen shows the match mission the server
        /// gives each game; the record tab the team's pitching and its pitchers.</summary>
        [Fact]
        public void QuickPlayedMatchIsRecordedAndTheStandingsShowIt()
        {
            GetTickets(1);
            EnterNewSeason();
            int tickets = Tickets, me = Season.userTeamID;
            Assert.Equal(0, Rank(me).gameCount);
            string mission = MatchMissionText();
            Assert.Contains(mission, Labels(Person.Screen<SeasonMatchMissionUI>()));
            // the match box names the roster that plays (the team has roster A only); its lineup view
            // names each pitcher's slot as team manage does
            Assert.Contains("Label_Name: " + Manage.Utility.GetStringFormat(912017, "A"), Person.Labels<SeasonMatchWaitingStateUI>());
            Person.Tap<SeasonMatchWaitingStateUI>(nameof(SeasonMatchWaitingStateUI.OnLineupView));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonLineupViewBoxUI>() != null, 5), "no lineup view: " + Person.Shown());
            Person.Tap("LineupSelectTapUI@SeasonLineupViewBoxUI/root_object", nameof(LineupSelectTapUI.OnClickPitcher));
            LineupViewCardItemUI[] cards = Person.Screen<SeasonLineupViewBoxUI>().GetComponentsInChildren<LineupViewCardItemUI>(false).Where(c => c.playerBase != null).ToArray();
            Assert.Equal(11, cards.Length);
            Assert.Equal(cards.Select(c => c.playerBase.pitcherIndex + " " + TeamManage.Utility.GetLineupItemPitcherName(c.playerBase.pitcherIndex)),
                cards.Select(c => c.playerBase.pitcherIndex + " " + c.GetComponentsInChildren<UILabel>(false).First(l => l.name == "label_LineupPosition").text));
            Person.Tap<SeasonLineupViewBoxUI>(nameof(SeasonLineupViewBoxUI.OnClose));
            // the mission's box shows the combo's reward steps of the season's level
            Person.Tap<SeasonCommonInfoUI>(nameof(SeasonCommonInfoUI.OnClickMatchMission));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchMissionBoxUI>() != null, 5), "no mission box: " + Person.Shown());
            string steps = Labels(Person.Screen<SeasonMatchMissionComboUI>());
            foreach (SeasonGameMissionComboRewardData step in SeasonGameMissionComboRewardTBL.GetMissionRewards(Season.seasonLevel))
                Assert.Contains(Manage.Utility.GetStringFormat(911034, step.missionCombo.ToString()), steps);
            Person.Tap<SeasonMatchMissionBoxUI>(nameof(SeasonMatchMissionBoxUI.OnClickClose));
            QuickPlay();
            Assert.Equal(tickets - 1, Tickets);

            byte[] record;
            lock (Lobby.Server.gate)
            {
                GameServer.ModeProgress p = ServerAccount().progress;
                Assert.Equal(1, p.seasonRound);
                Assert.Equal(2, ServerAccount().seasonGames.Count(g => g[0] == 1));
                record = new[] { p.seasonWin, p.seasonLose, p.seasonDraw };
            }
            Lobby.EnterSeason();
            Assert.Equal(2, Season.roundNumber); // the second round is up
            Assert.Equal(record, new[] { Rank(me).winCount, Rank(me).loseCount, Rank(me).drawCount }.Select(x => (byte)x));
            foreach (Season.Team team in Season.teamMgr.teams) Assert.Equal(1, team.rankInfo.gameCount);
            Assert.NotEqual(mission, MatchMissionText()); // the second game's mission
            Assert.Contains(MatchMissionText(), Labels(Person.Screen<SeasonMatchMissionUI>()));
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonProgressInfo));
            Lobby.Settle();
            Assert.NotNull(Person.Screen<SeasonProgressBoxUI>());

            // the record tab: the team's ERA and strikeouts from the lines of the team's pitchers in the
            // game, each of whom the Pitchers tab lists for the team
            int runs, outs, ks, pitchers;
            lock (Lobby.Server.gate)
            {
                GameServer.Account a = ServerAccount();
                int[][] lines = a.seasonPitchLines.Where(e => a.FindCard(e.Key) != null).Select(e => e.Value).ToArray();
                int team = GameServer.SeasonHandlers.TeamID(a.teamNo);
                runs = a.seasonGames.Where(g => g[1] == team || g[2] == team).Sum(g => g[1] == team ? g[4] : g[3]);
                outs = lines.Sum(v => v[(int)PitcherRecord.Type.Outs]);
                ks = lines.Sum(v => v[(int)PitcherRecord.Type.PStrikeOut]);
                pitchers = lines.Length;
            }
            Person.Tap<SeasonMainTabUI>(nameof(SeasonMainTabUI.OnClickSeasonRecordTab));
            Lobby.Settle();
            UILabel[] shown = (UILabel[])typeof(SeasonMainTeamRecordUI).GetField("Label_RegularValueArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<SeasonMainTeamRecordUI>());
            Assert.True(outs > 0 && ks > 0, "no pitching kept: " + outs + " outs, " + ks + " strikeouts");
            Assert.Equal(new[] { (27f * runs / outs).ToString("0.00"), ks.ToString() }, new[] { shown[10].text, shown[13].text });
            UILabel[] titles = (UILabel[])typeof(SeasonMainTeamRecordUI).GetField("Label_RegularRecordArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<SeasonMainTeamRecordUI>());
            Assert.Equal("Runs per game", titles[5].text);   // the column of runs over games
            Person.Tap<SeasonMainRecordTabUI>(nameof(SeasonMainRecordTabUI.OnClickPitcherRecordTab));
            Person.Tap<SeasonMainPitcherRecordUI>(nameof(SeasonMainPitcherRecordUI.OnClickTeamTitle));   // my team
            Assert.Equal(pitchers, Person.Screen<SeasonMainPitcherRecordUI>().GetComponentsInChildren<SeasonPlayerRecordListItem>(false).Length);
            Lobby.Enter();
        }

        /// <summary>Job: the season goes on over its rounds (quick play) to the homerun derby (before
        /// the schedule's round 3), the all-star game (before round 4) and its last three rounds in one
        /// quick run that ends on the season screen with the pennant race's result: its panel (its six games played), then
        /// its reward with the team's rank and the gold in the top bar; the post-season (or the
        /// season's end) comes next.</summary>
        [Fact]
        public void SeasonGoesOnToItsDerbyAllStarGameAndResult()
        {
            GetTickets(7);
            using var random = Person.FixedRandom(7);   // the games and the derby of a fixed sequence
            EnterNewSeason();
            bool derby = false, allStar = false;
            for (int i = 0; i < 12 && Season.seriesType == SeasonSeries.PennantRace && !(derby && allStar); i++)
            {
                if (Season.isPlayHRDerby)
                {
                    Assert.Equal(3, Season.roundNumber);
                    derby = true;
                    HRDerbyTests.PlayDerby();
                    lock (Lobby.Server.gate) Assert.Equal(0, ServerAccount().progress.seasonHRDerby);
                    Lobby.Enter();
                }
                else if (Season.isPlayAllStar)
                {
                    Assert.Equal(4, Season.roundNumber);
                    allStar = true;
                    QuickPlay(); // the all-star game
                    lock (Lobby.Server.gate) Assert.Equal(0, ServerAccount().progress.seasonAllStar);
                }
                else QuickPlay();
                Lobby.EnterSeason();
            }
            Assert.True(derby && allStar, "derby " + derby + ", all-star " + allStar);
            Assert.Equal(4, Season.roundNumber);
            SeasonPlayTests.QuickRun(3);   // rounds 4 to 6
            lock (Lobby.Server.gate) Assert.Equal(6, ServerAccount().progress.seasonRound);
            Assert.Equal(SeasonSeries.PennantResult, Season.seriesType);
            SeasonResultStateUI panel = Person.Screen<SeasonResultStateUI>();
            Assert.True(panel != null && Labels(panel).Contains(Manage.Utility.GetStringFormat(911045, Manage.Utility.GetString(900422))), "no pennant result: " + Person.Shown());
            string progress = Labels(Person.Screen<SeasonPennantRaceInfoUI>());   // the season's games: the six rounds played
            Assert.True(progress.Contains(Manage.Utility.GetStringFormat(911221, Manage.Utility.GetString(911038), 6, 6, 6)), progress);

            long gold;
            lock (Lobby.Server.gate) gold = ServerAccount().point;
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Assert.True(Person.WaitFor(() => Person.Screen<MessageItemBoxUI>() != null, 10), "no reward shown: " + Person.Shown());
            int rank;
            long point;
            lock (Lobby.Server.gate)
            {
                GameServer.Account a = ServerAccount();
                int me = GameServer.SeasonHandlers.TeamID(a.teamNo);
                rank = 1 + a.seasonStandings.Count(t => t.Key != me && t.Value[0] > a.seasonStandings[me][0]);
                point = a.point;
            }
            string shown = Labels(Person.Screen<MessageItemBoxUI>());
            Assert.True(point > gold && shown.Contains(Manage.Utility.GetStringFormat(911248, rank)) && shown.Contains((point - gold).ToString()), "reward of " + (point - gold) + ", rank " + rank + " not in " + shown);
            Assert.True(Person.WaitFor(() => TopBarGold() == point, 5), "top bar: " + TopBarGold() + ", server: " + point);
            Person.Tap<MessageItemBoxUI>(nameof(MessageItemBoxUI.OnClick_Ok));
            Assert.True(Person.WaitFor(() => { lock (Lobby.Server.gate) return ServerAccount().progress.seasonSeriesType > 1 && (Person.Screen<SeasonMainInfoUI>() != null || Person.Screen<MessageBoxUI>() != null); }, 10),
                "the pennant race did not end: " + Person.Shown()); // the post-season or the season's end
            Lobby.Enter();
        }

        /// <summary>The round's match played quick to its result, paged to its rewards (the person picks the
        /// first card), where the person opens the season missions it cleared: the box's texts; then home.
        /// The match (its rewards and box score) and the texts of the rewards' match missions row come back with them.</summary>
        static string QuickPlayToSeasonMissions(out Season.MatchPlay game, out string matchMission)
        {
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), 0f);   // one game
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchResultViewUI>() != null, 60), "no result: " + Person.Shown());
            Lobby.Settle();
            Assert.DoesNotContain("label_NoneRank", Person.Labels<SeasonMatchResultViewUI>());   // no versus grade part on a season result
            Person.Tap<SeasonMatchResultViewUI>(nameof(SeasonMatchResultViewUI.OnClickNext));
            if (Person.Screen<SeasonMatchResultMVPBoxUI>() != null) Person.Tap<SeasonMatchResultMVPBoxUI>(nameof(SeasonMatchResultMVPBoxUI.OnClickOk)); // the user's MVP first
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchRewardPickUI>()?.uiRewardPick.isPicking == true, 10), "no reward pick: " + Person.Shown());
            Person.Tap<MatchRewardPickSlotUI>(nameof(MatchRewardPickSlotUI.OnClick));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchRewardPickUI>().uiRewardPick.isPicked, 10), "no card picked: " + Person.Shown());
            Person.Tap<SeasonMatchRewardPickUI>(nameof(SeasonMatchRewardPickUI.OnClickNext));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchRewardViewUI>() != null, 10), "no rewards: " + Person.Shown());
            matchMission = Labels((UnityEngine.Component)typeof(SeasonMatchRewardViewUI).GetField("uiRewardMatchMission", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<SeasonMatchRewardViewUI>()));
            Person.Tap<SeasonMatchRewardViewUI>(nameof(SeasonMatchRewardViewUI.OnClickSeasonMission));
            Assert.True(Person.WaitFor(() => Person.Screen<SeasonMatchSeasonMissionBoxUI>() != null, 5), "no season missions: " + Person.Shown());
            string shown = Labels(Person.Screen<SeasonMatchSeasonMissionBoxUI>());
            game = Season.GetUserMatchPlay();
            Person.Tap<SeasonMatchSeasonMissionBoxUI>(nameof(SeasonMatchSeasonMissionBoxUI.OnClickOk));
            Lobby.Enter();
            return shown;
        }

        /// <summary>Job: a season mission clears in the match that reaches its goal: "Strike out 10 batters"
        /// in the match where a pitcher's strikeouts reach 10 (the season's lines stand at 9 for each
        /// pitcher of the lineup, then the box scores add), "Win 3 games" in the first match once the
        /// season stands at 3 wins. That match's season missions show each with its player and its gold,
        /// which comes with the match's rewards; no later match shows or pays it again, and the season's
        /// mission page shows its player. A won match has done its match mission (MatchMission.ApplyMission):
        /// its gold of SeasonGameMissionTBL at the season level shows in the match missions row, is paid
        /// with the rewards and the top bar shows the server's gold.</summary>
        [Fact]
        public void SeasonMissionClearsInTheMatchOfItsGoalAndPaysOnce()
        {
            GetTickets(6);
            using var random = Person.FixedRandom(3);   // the games of a fixed sequence, one of them won
            EnterNewSeason();
            SeasonMissionData wins = SeasonMissionTBL.GetDataList()[1], strikeouts = SeasonMissionTBL.GetDataList()[4];
            string Text(SeasonMissionData m) => Manage.Utility.GetStringFormat(m.stringID, m.goals);
            var ks = new System.Collections.Generic.Dictionary<int, int>();   // a pitcher's season strikeouts
            lock (Lobby.Server.gate)
            {
                GameServer.Account a = ServerAccount();
                int me = GameServer.SeasonHandlers.TeamID(a.teamNo);
                if (!a.seasonStandings.ContainsKey(me)) a.seasonStandings[me] = new int[4];
                a.seasonStandings[me][0] = a.progress.seasonWin = (byte)wins.goals;
                a.seasonLinesNo = a.seasonNo;
                a.seasonLines = new System.Collections.Generic.Dictionary<int, int[]>();
                a.seasonPitchLines = new System.Collections.Generic.Dictionary<int, int[]>();
                foreach (GameServer.Card c in a.cards.Where(c => c.position >= (int)PlayerPosition.SP && c.position <= (int)PlayerPosition.CP))
                {
                    a.seasonPitchLines[c.uniqueID] = new int[18];
                    a.seasonPitchLines[c.uniqueID][(int)PitcherRecord.Type.PStrikeOut] = ks[c.uniqueID] = strikeouts.goals - 1;
                }
            }
            Assert.NotEmpty(ks);
            var players = new System.Collections.Generic.Dictionary<int, string>();   // mission, player
            int after = 0, missionsPaid = 0;
            for (int i = 0; i < 12 && Season.seriesType == SeasonSeries.PennantRace && after < 2; i++)
            {
                if (Season.isPlayHRDerby) HRDerbyTests.PlayDerby();
                else if (Season.isPlayAllStar) QuickPlay();
                else
                {
                    long before;
                    int mission, wonBefore;
                    lock (Lobby.Server.gate) { before = ServerAccount().point; mission = GameServer.SeasonHandlers.MatchMission(ServerAccount()); wonBefore = ServerAccount().progress.seasonWin; }
                    string shown = QuickPlayToSeasonMissions(out Season.MatchPlay game, out string matchMission);
                    Season.MissionClear[] clears = Season.missionMgr.lstClear.ToArray();
                    long paid;
                    int won;
                    lock (Lobby.Server.gate) { paid = ServerAccount().point - before; won = ServerAccount().progress.seasonWin; }
                    int missionGold = won > wonBefore ? SeasonGameMissionTBL.GetData(mission).GetLevel(Season.seasonLevel).itemValue : 0;
                    Assert.True(missionGold == game.matchReward.missionPoint && matchMission.Contains(missionGold > 0 ? Manage.Utility.GetItemName(GameServer.ShopHandlers.ITEM_GOLD, missionGold, true) : "-"),
                        "match mission " + mission + (won > wonBefore ? " done" : " not done") + ": its gold " + missionGold + ", the result's " + game.matchReward.missionPoint + ", row " + matchMission);
                    if (missionGold > 0) missionsPaid++;
                    Assert.Equal(game.matchReward.matchPoint + game.matchReward.pickItem.itemCount + game.matchReward.missionPoint + clears.Where(c => c.data.reward.itemID == GameServer.ShopHandlers.ITEM_GOLD).Sum(c => c.data.reward.itemCount), paid);
                    TeamRecord mine = new[] { game.matchResult.awayTeamRecord, game.matchResult.homeTeamRecord }.First(t => t.teamID == Season.userTeamID);
                    foreach (PitcherRecord p in mine.pitcherRecords) ks[p.uniqueID] = System.Collections.Generic.CollectionExtensions.GetValueOrDefault(ks, p.uniqueID) + p.GetRecord(PitcherRecord.Type.PStrikeOut);
                    foreach (SeasonMissionData m in new[] { wins, strikeouts })
                    {
                        bool reached = m == wins ? won >= m.goals : ks.Values.Any(k => k >= m.goals);
                        bool clearsNow = reached && !players.ContainsKey(m.uID);
                        Assert.True(shown.Contains(Text(m)) == clearsNow, Text(m) + (clearsNow ? " not shown: " : " shown again: ") + shown);
                        if (!clearsNow) continue;
                        Season.MissionClear clear = clears.Single(c => c.data.uID == m.uID);
                        Assert.True(shown.Contains(clear.player.name) && shown.Contains(Manage.Utility.GetItemName(m.reward.itemID, m.reward.itemCount, true)), shown);
                        players[m.uID] = clear.player.name;
                    }
                    if (players.Count == 2) after++;
                }
                Lobby.EnterSeason();
                long point;
                lock (Lobby.Server.gate) point = ServerAccount().point;
                Assert.True(Person.WaitFor(() => TopBarGold() == point, 5), "top bar: " + TopBarGold() + ", server: " + point);
            }
            Assert.True(players.Count == 2 && after == 2, "cleared: " + string.Join(", ", players.Keys) + ", matches after both: " + after);
            Assert.True(missionsPaid > 0, "no match won, no match mission paid");
            Person.Tap<SeasonMainTabUI>(nameof(SeasonMainTabUI.OnClickSeasonMissionTab));
            Lobby.Settle();
            Assert.Contains(players[wins.uID], Labels(Person.Screen<SeasonMainMissionRewardUI>())); // the team missions' first
            Person.Tap<SeasonMainMissionTabUI>(nameof(SeasonMainMissionTabUI.OnClickPitcherMissionTab));
            string page = Labels(Person.Screen<SeasonMainMissionRewardUI>());   // its players, not "No players yet."
            Assert.True(page.Contains(players[strikeouts.uID]) && !page.Contains(Manage.Utility.GetString(911083)), page);
            Lobby.Enter();
        }

        /// <summary>Job: the match missions' combo on the result: after a second mission done in a row, the
        /// combo's step reached the match before shows as reached, not as a step still to go.</summary>
        [Fact]
        public void AComboStepReachedTheMatchBeforeShowsReached()
        {
            Assert.True(AppTables.Initialize());
            var mission = new Season.MatchMission();
            for (int i = 0; i < 3; i++) mission.ApplyMission(1, 1, 0, 0, 0, 1);   // a mission, then two done in a row: combo 1, then 2
            var steps = new System.Collections.Generic.List<SeasonGameMissionComboRewardData>
                { new SeasonGameMissionComboRewardData { missionCombo = 1 }, new SeasonGameMissionComboRewardData { missionCombo = 2 } };
            SeasonMatchMissionItemSlotUI slot = new UnityEngine.GameObject("step").AddComponent<SeasonMatchMissionItemSlotUI>();
            slot.ApplyResult(0, mission, steps, UnityEngine.Vector3.zero);
            UILabel round = (UILabel)typeof(SeasonMatchMissionItemSlotUI).GetField("label_Round", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slot);
            UnityEngine.Object.Destroy(slot.gameObject);
            Assert.Equal((UnityEngine.Color)CustomColor.Color_20, round.color);
        }

        /// <summary>The texts of the labels shown under a screen.</summary>
        internal static string Labels(UnityEngine.Component screen) => string.Join(" | ", screen.GetComponentsInChildren<UILabel>(false).Select(l => l.text));

        /// <summary>The gold the top bar shows.</summary>
        internal static long TopBarGold() => TopBar(Person.Screen<MainTopUI>().label_Gold);
        internal static long TopBar(UITweenNumber money) => long.Parse(money.GetComponent<UILabel>().text.Trim(), System.Globalization.NumberStyles.Currency | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture);
    }
}
