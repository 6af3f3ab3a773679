using System.Linq;
using System.Reflection;
using Match;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>Turn versus: the turns of a match played by hand in the match scene.</summary>
    public class TurnVersusTests
    {
        /// <summary>The hits of a side's lines (card to BatterRecord values).</summary>
        static int Hits(System.Collections.Generic.Dictionary<int, int[]> lines)
        {
            return lines.Values.Sum(v => v[(int)BatterRecord.Type.Hit1] + v[(int)BatterRecord.Type.Hit2] + v[(int)BatterRecord.Type.Hit3] + v[(int)BatterRecord.Type.Homerun]);
        }

        /// <summary>A batter's plate appearances, walks and hits.</summary>
        static int[] Line(Player p)
        {
            return new[] { p.batterRec.GetRecord(BatterRecord.Type.Bat), p.batterRec.GetRecord(BatterRecord.Type.Balls), p.batterRec.HIT };
        }

        /// <summary>The match's record box (the lobby's view of the match in play, or the result's game
        /// record): its line naming both teams about the score, its plays, the first one naming the team's
        /// leadoff batter, and a row for each of the team's batters with his name, at-bats and hits as the
        /// server kept the match's lines.</summary>
        static void RecordBoxShows(GameServer.Account account, GameServer.TurnMatch match, int plays, string leadoff, string rival)
        {
            Assert.True(Person.WaitFor(() => Person.Screen<TurnVersusHistoryBoxUI>() != null, 10), "no record box: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the record box threw: " + Person.Thrown());
            TurnVersusHistoryBoxUI box = Person.Screen<TurnVersusHistoryBoxUI>();
            string labels = Person.Labels<TurnVersusHistoryBoxUI>();
            Assert.True(System.Text.RegularExpressions.Regex.IsMatch(labels, "label_Score: " + System.Text.RegularExpressions.Regex.Escape(Lobby.TeamName) + " \\d+:\\d+ " + System.Text.RegularExpressions.Regex.Escape(rival) + "( \\||$)"),
                "the match's line does not name both teams: " + labels);
            Person.Tap<TurnVersusHistoryBoxUI>(nameof(TurnVersusHistoryBoxUI.OnToggle_MatchRecord));
            Assert.Equal(plays, box.uiSituationRec.lines.Count);
            Assert.Contains(Lobby.TeamName + " " + leadoff + " ", box.uiSituationRec.lines[0]);
            Person.Tap<TurnVersusHistoryBoxUI>(nameof(TurnVersusHistoryBoxUI.OnToggle_BatterRecord));
            lock (Lobby.Server.gate)
                foreach (var e in match.bat)
                {
                    int[] v = e.Value;
                    if (v[(int)BatterRecord.Type.Bat] == 0) continue;   // a player who did not come up
                    int atBats = v[(int)BatterRecord.Type.Bat] - v[(int)BatterRecord.Type.SacrificeHit] - v[(int)BatterRecord.Type.Balls] - v[(int)BatterRecord.Type.BallD];
                    int hits = v[(int)BatterRecord.Type.Hit1] + v[(int)BatterRecord.Type.Hit2] + v[(int)BatterRecord.Type.Hit3] + v[(int)BatterRecord.Type.Homerun];
                    string row = PlayerTBL.GetData(account.FindCard(e.Key).playerID).name + " " + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AB) + " " + atBats
                        + " " + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT) + " " + hits + " ";
                    Assert.True(box.uiBatterRec.rows.Exists(r => r.StartsWith(row)), "no row " + row + " in " + string.Join(" / ", box.uiBatterRec.rows));
                }
            Person.Tap<TurnVersusHistoryBoxUI>(nameof(TurnVersusHistoryBoxUI.OnClose));
        }

        /// <summary>Plays the turn opened (the person lets the rival's AI pitch, then pitches), each half's
        /// reward closed, back to the lobby.</summary>
        static void PlayTurn()
        {
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
            GameManager game = Instance.gameMgr;
            GameTurnVersusPlayUI turnUI = null;
            TurnVersus.MatchReward top = null;
            Assert.True(Person.WaitFor(() =>
            {
                StateType state = game.GetGameState();
                if (state == StateType.PlayerStatusView || state == StateType.MatchInfo) Host.Post(Input.Tap);
                if (state == StateType.PitchAndSteal && Person.Screen<MatchControlButtonItem>() != null && game.defenseTeam.isControl)
                    Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnReleasePitching));
                turnUI = Person.Screen<GameTurnVersusPlayUI>();
                if (top == null && turnUI != null && turnUI.resultUI.isOpen) { top = turnUI.resultUI.reward; Host.Post(turnUI.OnClickResultOK); }
                return top != null && turnUI.resultUI.isOpen && turnUI.resultUI.reward != top;
            }, 900), "the turn does not end: " + game.GetGameState() + " " + Person.Shown() + " " + Person.Thrown());
            Person.Tap<GameTurnVersusPlayUI>(nameof(GameTurnVersusPlayUI.OnClickResultOK));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene" && Person.Screen<TurnVersusMainUI>() != null, 20), "not back: " + Person.Shown());
            Lobby.Settle();
        }

        /// <summary>A match's score: the team's runs (it bats first), the rival's.</summary>
        static string Score(GameServer.TurnMatch m)
        {
            return m.halfScores.Where((r, h) => h % 2 == 0).Sum() + ":" + m.halfScores.Where((r, h) => h % 2 == 1).Sum();
        }

        /// <summary>The lobby's rows as the server's running matches make them: number, rival, inning to play, score.</summary>
        static string[] Rows(GameServer.Account account)
        {
            lock (Lobby.Server.gate)
                return account.turnMatches.Select((m, i) => (i + 1) + ". " + GameServer.TurnVersusHandlers.Opponent(Lobby.Server.GameSession(account.userKey), m.opponentKey).teamName
                    + " " + Manage.Utility.GetStringFormat(m.inningType == 0 ? 915021 : 915022, m.inning) + " " + Score(m) + " ").ToArray();
        }

        /// <summary>Job: several matches run at once: while a match waits for the rival's turn, the start
        /// button starts another one; the lobby shows each running match on its row (rival, inning, score,
        /// time left), and the new match's row opens its record and plays its next turn while the first
        /// match waits as it was.</summary>
        [Fact]
        public void ASecondMatchIsPlayedFromItsOwnRow()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            GameServer.Account account = Lobby.Account;
            if (Rows(account).Length == 0)
            {
                Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
                PlayTurn();
            }
            GameServer.TurnMatch first;
            string waiting;
            int row;
            lock (Lobby.Server.gate)
            {
                first = account.turnMatches[0];
                waiting = Rows(account)[0];
                row = account.turnMatches.Count;
            }
            Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            PlayTurn();
            for (int turn = 0; turn < 2; ++turn)
            {
                string[] rows = Rows(account);
                Assert.True(rows.Length == row + 1 && rows[0] == waiting, "the start did not start another match: " + string.Join(" / ", rows));
                string list = Person.Labels<TurnVersusMainUI>();
                Assert.Contains("label_MatchCount: " + rows.Length, list);
                foreach (string line in rows)
                    Assert.True(System.Text.RegularExpressions.Regex.IsMatch(list, "(label_MatchList: |\n)" + System.Text.RegularExpressions.Regex.Escape(line) + "\\S"), "the lobby shows no " + line + "(time left): " + list);
                GameServer.TurnMatch second;
                lock (Lobby.Server.gate) second = account.turnMatches[row];
                Assert.True(second != first && second.inning == turn + 2 && second.halfScores.Count == 2 * turn + 2, "the second match is at " + second.inning);
                Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchInfo), row);
                Assert.True(Person.WaitFor(() => Person.Screen<TurnVersusHistoryBoxUI>() != null, 10), "no record box: " + Person.Shown());
                Assert.Contains("label_Score: " + Lobby.TeamName + " " + Score(second) + " ", Person.Labels<TurnVersusHistoryBoxUI>());
                Person.Tap<TurnVersusHistoryBoxUI>(nameof(TurnVersusHistoryBoxUI.OnClose));
                if (turn == 0)
                {
                    Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchPlay), row);
                    PlayTurn();
                }
            }
            Lobby.Home();
        }

        /// <summary>The record box names a play's player from the record of the team that batted in the
        /// play's half (the user's team bats in the half of its name), though card ids repeat from team to
        /// team: each account numbers its cards from 1.</summary>
        [Fact]
        public void ThePlaysNameThePlayersOfTheTeamThatBatted()
        {
            Assert.True(AppTables.Initialize());
            TeamRecord mine = new TeamRecord(1, 1), rival = new TeamRecord(2, 2);
            mine.MakeBatterRecord(3, 1010, 1);
            rival.MakeBatterRecord(3, 1001, 2);
            GameSituation plays = new GameSituation();
            foreach (InningType half in new[] { InningType.Top, InningType.Bottom })
                plays.Happend(new GameSituationInfo { inning = 1, inningType = half, playerID = 3, situation = GameSituationType.SO });
            MatchSituationRecordUI box = new GameObject("plays").AddComponent<MatchSituationRecordUI>();
            box.Apply(plays, mine, rival, Singleton<UserBase>.Inst.TeamName, "Kestrels", false);
            Object.Destroy(box.gameObject);
            Assert.Contains(" " + Manage.Utility.GetPlayerNameText(1010) + " ", box.lines[0]);
            Assert.Contains(" " + Manage.Utility.GetPlayerNameText(1001) + " ", box.lines[1]);
        }

        /// <summary>Job: the head staff's skill (a staff training gives a head staff the skill of its grade)
        /// comes with the team into a turn versus match; used from the match menu, the server answers it
        /// and it goes into action with its event shown.</summary>
        [Fact]
        public void AStaffSkillUsedInATurnShowsItsEvent()
        {
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);
            Lobby.Home();
            StaffBase head = Singleton<StaffManager>.Inst.FindRoster(Roster.defRosterNo)[StaffPosition.Head];
            string[] Skills() => Enumerable.Range(0, 3).Select(i => head.skill.FindToSlot(i)?.tblData).Where(x => x != null).Select(x => Manage.Utility.GetString(x.nameID)).ToArray();
            string[] before = Skills();
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.StaffTraining);
            Lobby.Settle();
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickSelect));
            Person.Wait(1);
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnClickStaff), head.uniqueID);
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnClickStat_00));
            Person.Tap<StaffTrainingSettingBoxUI>(nameof(StaffTrainingSettingBoxUI.OnOk));
            Person.Wait(1);
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickStart));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            Person.Tap<StaffTrainingListItemUI>(nameof(StaffTrainingListItemUI.OnClickQuick));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Assert.True(Person.WaitFor(() => Person.Screen<StaffTrainingCompleteUI>() != null, 10), "no training result: " + Person.Shown());
            StaffSkillListData skill = head.skill.FindToSlot(0)?.tblData;
            Assert.True(skill != null, "the head staff has no skill");
            // the result shows the head staff's skills before and after (one gained named after only), no stat rows
            string result = Person.Labels<StaffTrainingCompleteUI>();
            foreach (string held in Skills())
                Assert.True(result.Split("label_SkillName: " + held + " |").Length == (before.Contains(held) ? 3 : 2), held + " is not shown before and after as held: " + result);
            Assert.True(Person.Screen<StaffTrainingCompleteUI>().GetComponentsInChildren<Unit.StaffStatUI>().Length == 0, "the head staff's result shows stat rows: " + result);
            Person.Tap<StaffTrainingCompleteUI>(nameof(StaffTrainingCompleteUI.OnClose));

            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
            GameManager game = Instance.gameMgr;
            StaffSkillInfo used = null;
            Assert.True(Person.WaitFor(() =>
            {
                if (game.GetGameState() == StateType.PlayerStatusView || game.GetGameState() == StateType.MatchInfo) Host.Post(Input.Tap);   // skips the intro and status screens
                used = game.myTeam.sSkillMgr.Get(skill.uniqueID);
                return used != null && used.state == StaffSkillState.Ready && game.GetGameState() == StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() != null;
            }, 60), "the head staff's skill is not ready: " + (used == null ? "none" : used.state.ToString()) + " " + Person.Shown());
            Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnStaffSkill_00));
            string name = Manage.Utility.GetString(skill.nameID), shown = "";
            Assert.True(Person.WaitFor(() =>
            {
                if (Person.Screen<GameStaffSkillEventUI>() != null) shown = Person.Labels<GameStaffSkillEventUI>();
                return shown.Contains("label_SkillName: " + name);
            }, 60), "no event of the skill: " + used.state + " " + game.GetGameState() + " " + shown);
            Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
        }

        /// <summary>Job: each turn (an inning: the person bats, swinging in the zone, then pitches to the
        /// rival's AI) is played in the match scene, its halves told to the server, each half's reward
        /// seen and closed (the top half's with its hit gold when he hit), back to the lobby; the batting order goes on from turn to turn; a batter walked (the first the person
        /// pitches to) has one plate appearance more and no hit; the match's record box shows its plays
        /// and lines; the last turn ends the game, the server records it and the result screen shows,
        /// with the game record. The match menu holds only what keeps the turn (pause, camera, the staff
        /// skills and the switch between them): no Simulation, View or Manual, and their taps leave the turn as it is.</summary>
        [Fact]
        public void ATurnReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            GameServer.Account account = Lobby.Account;
            int played;
            bool started;
            lock (Lobby.Server.gate) { played = account.Record("turnversus").Take(3).Sum(); started = account.turnMatches.Count > 0; }
            if (!started) Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchStart));
            else Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchPlay), 0);
            string leadoff = null, rivalName = null;
            GameServer.TurnMatch match = null;  // the match of the first row
            Player walked = null;           // the first batter the team pitches to: the person walks him
            int[] before = null, after = null;
            int hitTurns = 0;               // turns whose top half had a hit, and its reward showed hit gold
            string menu = null;             // the buttons of the turn's main and skill menus
            for (int turn = 0; ; ++turn)
            {
                Assert.True(turn < 12, "the match does not end");
                Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 20), "the turn is not played: " + Person.Shown());
                GameManager game = Instance.gameMgr;
                Assert.True(Person.WaitFor(() => game.curModuleType == PlayModuleType.TurnVersus, 10), "not the turn versus module: " + game.curModuleType);
                int inning;
                lock (Lobby.Server.gate) inning = (match = match ?? account.turnMatches[0]).inning;
                Assert.True(game.awayTeam.isMyTeam && game.gameInfo.inning == inning && game.gameInfo.inningType == InningType.Top, "turn " + turn + " starts at " + game.gameInfo.inning + game.gameInfo.inningType);
                // the turn goes on from the match's lines: the team's batters hold the at-bats of the turns before
                int atBats;
                lock (Lobby.Server.gate) atBats = match.bat.Values.Sum(v => v[(int)BatterRecord.Type.Bat]);
                Assert.Equal(atBats, game.awayTeam.batters.Where(p => p != null).Distinct().Sum(p => p.batterRec.GetRecord(BatterRecord.Type.Bat)));
                Assert.Equal(atBats % 9, game.awayTeam.curBattingOrder);   // the batter after the last one up
                leadoff = game.awayTeam.batters[0].playerBase.name;
                GameTurnVersusPlayUI turnUI = Person.Screen<GameTurnVersusPlayUI>();
                int hitsBefore = game.awayTeam.batters.Where(p => p != null).Distinct().Sum(p => p.batterRec.HIT);
                string top = null;              // the top half's reward box, as the person read it
                bool topOK = false;             // and tapped its OK, a frame later
                Assert.True(Person.WaitFor(() =>
                {
                    StateType state = game.GetGameState();
                    if (state == StateType.PlayerStatusView || state == StateType.MatchInfo) Host.Post(Input.Tap);   // skips the intro and status screens
                    if (state == StateType.Throw && game.attackTeam.isControl && !game.gameInfo.isSwing && Person.Screen<MatchBatterUI>() != null && HomerunTests.ZoneRatio() >= 0f && HomerunTests.ZoneRatio() <= 1f)
                        Host.Post(() => Person.Screen<MatchBatterUI>().OnSwing());                                    // swings in the zone
                    if (top != null && !topOK)
                    {
                        Assert.True(turnUI.resultUI.isOpen, "the top half's reward went before its OK: " + state);
                        Host.Post(turnUI.OnClickResultOK);
                        topOK = true;
                    }
                    if (top == null && turnUI.resultUI.isOpen && state == StateType.ChangeInningEnd && game.gameInfo.inning == inning && game.gameInfo.inningType == InningType.Bottom)
                    {
                        int hits = game.awayTeam.batters.Where(p => p != null).Distinct().Sum(p => p.batterRec.HIT) - hitsBefore;
                        top = Person.Labels<GameTurnVersusPlayUI>();
                        Assert.Contains("label_HitReward: " + turnUI.resultUI.reward.hitReward, top.Split(" | "));
                        if (hits > 0) { Assert.True(turnUI.resultUI.reward.hitReward > 0, hits + " hits: " + top); ++hitTurns; }
                    }
                    if (state == StateType.PitchAndSteal && Person.Screen<MatchControlButtonItem>() != null && game.defenseTeam.isControl)
                    {
                        if (walked == null) { walked = game.attackTeam.curBatter; before = Line(walked); game.gameInterface.OnBallsThrow(); }   // an intentional walk
                        else Person.Tap<MatchPitcherUI>(nameof(MatchPitcherUI.OnReleasePitching));                     // the pitch button
                    }
                    if (walked != null && after == null && game.attackTeam.curBatter != walked) after = Line(walked);  // his plate appearance is over
                    if (menu == null && state == StateType.PitchAndSteal && Person.Screen<MatchGameMenuUI>() is MatchGameMenuUI menuUI)
                    {
                        menu = string.Join(" ", menuUI.GetComponentsInChildren<MatchGameMenuItemUI>(true).Where(m => m.menuType == GameMenuType.TurnVersus).SelectMany(m => m.buttonItems).Select(b => b.type));
                        Host.Post(() => { menuUI.OnClickSimulation(); menuUI.OnClickView(); menuUI.OnClickManual(); });   // the taps of Simulation, View and Manual: no button, no switch
                    }
                    return turnUI.resultUI.isOpen && game.GetGameState() != StateType.ChangeInningEnd || turnUI.resultUI.isOpen && game.gameInfo.inning > inning;
                }, 900), "the turn does not end: " + game.GetGameState() + " " + game.gameInfo.inning + game.gameInfo.inningType + " " + Person.Shown());
                Assert.True(Person.Thrown() == "", "the match threw: " + Person.Thrown());
                Assert.Equal(PlayModuleType.TurnVersus, game.curModuleType);
                Assert.Equal("Time ChangeCam ModeChange StaffSkill0 StaffSkill1 ModeChange", menu);
                Assert.True(top != null || game.GetGameState() == StateType.GameEnd && game.gameInfo.inningType == InningType.Top, "the top half's reward was not seen");
                bool end = turnUI.resultUI.reward.isMatchEnd;
                Person.Tap<GameTurnVersusPlayUI>(nameof(GameTurnVersusPlayUI.OnClickResultOK));
                Assert.True(turnUI.GetComponentsInChildren<UILabel>(false).Length == 0, "the reward stays on screen after OK");
                Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene", 20), "not back: " + Person.Shown());
                Lobby.Settle();
                if (end) break;
                int plays;
                lock (Lobby.Server.gate)
                {
                    Assert.Equal(inning + 1, match.inning);      // the server moved the match on by the inning
                    Assert.Equal(2 * inning, match.halfScores.Count);
                    plays = match.situations.Count;
                }
                if (turn == 0)
                {
                    // the lobby lists the running match: its rival, the inning to play, the score and the turn's time left
                    string line, rival;
                    lock (Lobby.Server.gate)
                    {
                        GameServer.TurnMatch m = match;
                        int away = 0, home = 0;
                        for (int i = 0; i < m.halfScores.Count; ++i) if (i % 2 == 0) away += m.halfScores[i]; else home += m.halfScores[i];
                        rival = GameServer.TurnVersusHandlers.Opponent(Lobby.Server.GameSession(account.userKey), m.opponentKey).teamName;
                        Assert.False(string.IsNullOrEmpty(rival), "the rival has no name");
                        line = "label_MatchList: 1. " + rival + " " + Manage.Utility.GetStringFormat(915021, m.inning) + " " + away + ":" + home + " ";
                    }
                    string list = Person.Labels<TurnVersusMainUI>();
                    Assert.True(list.Split(" | ").Any(l => l.StartsWith(line) && l.Length > line.Length), "the lobby's match list shows no " + line + "(time left): " + list);
                    Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchInfo), 0);
                    RecordBoxShows(account, match, plays, leadoff, rivalName = rival);
                }
                Person.Tap<TurnVersusMainUI>(nameof(TurnVersusMainUI.OnClickMatchPlay), 0);
            }
            Assert.True(hitTurns > 0, "no turn with a hit");
            // the walk: one plate appearance, one walk, no hit
            Assert.Equal(new[] { before[0] + 1, before[1] + 1, before[2] }, after);
            lock (Lobby.Server.gate)
            {
                Assert.DoesNotContain(match, account.turnMatches);
                Assert.Equal(played + 1, account.Record("turnversus").Take(3).Sum());
            }
            Assert.True(Person.WaitFor(() => Person.Screen<TurnVersusMatchResultViewUI>() != null && Person.Screen<MatchResultBoardUI>() != null, 10), "no result: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the result threw: " + Person.Thrown());
            // the result's hits are those of every turn, as the server kept each side's lines
            GameScore score = Singleton<TurnVersusManager>.Inst.matchDataMgr.gameResult.gameScore;
            lock (Lobby.Server.gate)
            {
                Assert.Equal(Hits(match.bat), score.awayRecord.hits);
                Assert.Equal(Hits(match.rivalBat), score.homeRecord.hits);
            }
            Person.Tap<TurnVersusMatchResultViewUI>(nameof(TurnVersusMatchResultViewUI.OnClickGameRecord));
            RecordBoxShows(account, match, Singleton<TurnVersusManager>.Inst.matchDataMgr.gameResult.gameSituation.count, leadoff, rivalName);
            Lobby.Home();
            // the week of the match ends (the team's turn versus week moved back): the next visit pays the week's grade
            // its reward (TurnVersusActivePointGradeTBL's gold and item), the closing box shows the week, its point and
            // grade, the gold, the item and the week's record, the top bar the gold, and the new week starts afresh
            int week, activePoint;
            long gold, cash;
            int[] record;
            string[] grade;
            lock (Lobby.Server.gate)
            {
                week = --account.turnWeek;
                activePoint = account.progress.turnVersusActivePoint;
                record = (int[])account.turnWeekRecord.Clone();
                gold = account.point;
                cash = account.cash;
                grade = GameServer.Tables.Rows("TurnVersusActivePointGradeTBL").FindLast(x => GameServer.Tables.Int(x, 0) <= activePoint);
            }
            Assert.True(activePoint > 0 && record.Sum() > 0, "the match left no week: point " + activePoint + ", record " + string.Join(" ", record));
            int rewardGold = GameServer.Tables.Int(grade, 4), itemID = GameServer.Tables.Int(grade, 5), itemCount = GameServer.Tables.Int(grade, 6);
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnTurnVersus));
            Assert.True(Person.WaitFor(() => Person.Scene == "TurnVersusScene" && Person.Screen<TurnVersusGradeResultBoxUI>() != null, 10), "no week's closing box: " + Person.Shown());
            Lobby.Settle();
            string box = Person.Labels<TurnVersusGradeResultBoxUI>();
            string recordLine = "label_Record: " + Manage.Utility.GetString(917054) + ": " + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT) + " " + record[0] + " "
                + Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Homerun) + " " + record[1];
            foreach (string label in new[] { "label_Weekly: " + Manage.Utility.GetStringFormat(914033, week), "label_Point: " + activePoint,
                "label_Grade: " + Manage.Utility.GetString(901010) + " " + Manage.Utility.GetString(TurnVersusActivePointGradeTBL.GetDataByPoint(activePoint).GradeName),
                "label_Gold: " + Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(rewardGold)),
                "label_Reward: " + Manage.Utility.GetItemName(itemID) + " x" + Manage.Utility.GetMoneyText(itemCount), recordLine })
                Assert.True(box.Contains(label), "the closing box shows no " + label + ": " + box);
            Assert.Equal(record, Singleton<TurnVersusManager>.Inst.weeklyResult.weeklyRecord);
            lock (Lobby.Server.gate)
                Assert.True(account.point == gold + rewardGold && account.cash == cash + itemCount && account.progress.turnVersusActivePoint == 0 && account.turnWeekRecord.Sum() == 0,
                    "paid " + (account.point - gold) + " gold, " + (account.cash - cash) + " cash, point " + account.progress.turnVersusActivePoint);
            Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == gold + rewardGold, 5), "top bar: " + SeasonTests.TopBarGold());
            Assert.True(Person.WaitFor(() => Person.Labels<TurnVersusMainUI>().Contains("label_ActivePoint: 0"), 5), "the new week's point: " + Person.Labels<TurnVersusMainUI>());
            Person.Tap<TurnVersusGradeResultBoxUI>(nameof(TurnVersusGradeResultBoxUI.OnClickClose));
            Assert.True(Person.Thrown() == "", Person.Thrown());
            Lobby.Home();
        }
    }
}
