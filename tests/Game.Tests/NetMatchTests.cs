using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Match;
using Net;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Network matches (issue 12): the match room of the server stand-in plays a versus simulation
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

        /// <summary>A one-inning versus simulation: matched with an AI team, played in the match
        /// room plate appearance by plate appearance, and its result shown and recorded.</summary>
        [Fact]
        public void VersusSimulationMatchReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusSimul, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Match.GameResult result = PlayToResult();
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Simulation);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Simulation + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            Lobby.Enter();
        }

        /// <summary>A one-inning versus action against an AI team: played in the play scene by the
        /// network module (the AI side and, once the person leaves it alone, the user's side too by
        /// the client's AI), each pitch thrown and judged through the room, to the result.</summary>
        [Fact]
        public void VersusActionMatchIsPlayedOnTheClientToItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.VersusAction, null);
            Assert.True(Person.WaitFor(() => Person.Scene == "VersusScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<VersusModeDetailInfoUI>(nameof(VersusModeDetailInfoUI.OnClick_ChangeRule_Inn1));
            Lobby.Settle();
            Person.Tap<VersusModeSceneUI>(nameof(VersusModeSceneUI.OnClickInGameStart));
            Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Match.Instance.gameMgr != null && Match.Instance.gameMgr.GetGameState() == Match.StateType.PitchAndSteal, 120), "no pitch: " + Person.Shown());
            Assert.True(Match.Instance.gameMgr.isNetworkGame && Match.Instance.gameMgr.homeTeam.isAI, "not played on the client with its AI");
            Match.GameResult result = PlayToResult(900);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Action);
            Assert.True(info.setInfo.btVersusType == (byte)Versus.eModeType.Action + 1 && info.noneResult == 0);
            Assert.True(result.awayTeamRecord != null && result.homeTeamRecord != null, "no team records in the result");
            Lobby.Enter();
        }

        /// <summary>The next packet of that kind (and test) on a match connection; others are passed over.</summary>
        static PacketRead Next(NetSession s, PROTOCOL_TYPE_AX id, Func<PacketRead, bool> test = null)
        {
            Task<PacketRead> next = Task.Run(() => { PacketRead r; while ((r = s.Receive()) != null && (r.id != (ushort)id || (test != null && !test(r)))) { } return r; });
            Assert.True(next.Wait(10000) && next.Result != null, "no " + id);
            return next.Result;
        }

        static void Status(NetSession s, MatchStatus status) { Next(s, PROTOCOL_TYPE_AX.E_MATCH_STATUS, r => r.ReadByte() == (byte)status); }

        static void Send(NetSession s, PROTOCOL_TYPE_AX id, params object[] fields)
        {
            PacketWriter w = new PacketWriter((ushort)id);
            foreach (object f in fields)
                switch (f) { case byte b: w.Serialize(b); break; case bool v: w.Serialize(v); break; case int i: w.Serialize(i); break; case float x: w.Serialize(x); break; case uint u: w.Serialize(u); break; case string a: w.SerializeA(a); break; }
            s.Send(w);
        }

        /// <summary>One pitch of the top half: the home side pitches (no base held), the away side
        /// bats and reports the result; the home side ends the play.</summary>
        static byte[] Pitch(NetSession away, NetSession home, HitResult result, params (PROTOCOL_TYPE_AX id, byte[] body)[] homeReports)
        {
            Next(away, PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);
            Send(home, PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE, 101, 140f, 0.5f, 1f, 1f, 0f, 0.5f, (byte)1, (byte)BaseType.Max, false);
            Next(away, PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE);
            Send(away, PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE, 0f, 0f, 0f, false, false, false);
            PacketRead pitch = Next(home, PROTOCOL_TYPE_AX.E_MATCH_THROW);
            Assert.Equal(101, pitch.ReadInt32());
            byte[] rest = pitch.ReadBytes(pitch.remain);
            Assert.Equal((byte)BaseType.Base_H, rest[40]);    // no base held: a pitch to the plate
            Send(away, result == HitResult.Strike || result == HitResult.Ball ? PROTOCOL_TYPE_AX.N_MATCH_THROWEND : PROTOCOL_TYPE_AX.N_MATCH_HIT, (byte)result);
            foreach (var report in homeReports)
            {
                Send(home, report.id, report.body.Cast<object>().ToArray());
                Next(away, report.id + 1);    // the defense's report reached the batting side
            }
            Send(home, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.InPlayEnd);
            PacketRead count = Next(away, PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT);
            byte[] outsStrikesBalls = { count.ReadByte(), count.ReadByte(), count.ReadByte() };
            Status(away, MatchStatus.TurnEnd);
            Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.TurnEndComplete);
            return outsStrikesBalls;
        }

        /// <summary>The room of an action match between two clients: what one side plays reaches
        /// the other, and the count, outs and runners follow the results and the base reports (a
        /// ball, a single the defense saw the batter reach first on, a fly out with no report: the
        /// batter caught, the runner kept).</summary>
        [Fact]
        public void ActionMatchRoomKeepsTheCountOutsAndRunnersThePlaysReport()
        {
            Lobby.Enter();
            var server = (GameServer.Server)typeof(GameServer.ServerHost).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            GameServer.Account a = server.store.all.First(x => x.teamName == Lobby.TeamName);
            var b = new GameServer.Account { pid = "room-rival", userKey = -7, teamName = "Rivals", teamNo = a.teamNo, cards = a.cards, equipment = a.equipment };
            uint id = GameServer.MatchRoomHandlers.Arrange(a, b, 1, 0, (byte)Versus.eInningType.Inning1, 0, -1, -1);
            using (NetSession away = NetSession.Connect("127.0.0.1", server.port, 0, 5000))
            using (NetSession home = NetSession.Connect("127.0.0.1", server.port, 0, 5000))
            {
                foreach (var (s, pid, side) in new[] { (away, a.pid, 0), (home, b.pid, 1) })
                {
                    Send(s, PROTOCOL_TYPE_AX.R_USER_JOIN, id, pid);
                    PacketRead join = Next(s, PROTOCOL_TYPE_AX.A_USER_JOIN);
                    Assert.True(join.ReadByte() == 0 && join.ReadByte() == side, "not joined on side " + side);
                    Status(s, MatchStatus.Buff);
                }
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM);
                Send(home, PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM);
                Status(away, MatchStatus.Ready);
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.Ready);
                Send(home, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.Ready);
                Status(away, MatchStatus.Start);
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.Start);
                Status(away, MatchStatus.Intro);
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.IntroComplete);
                PacketRead admission = Next(away, PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
                Assert.Equal(0, admission.ReadByte());
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.BatterAdmissionComplete);

                Assert.Equal(new byte[] { 0, 0, 1 }, Pitch(away, home, HitResult.Ball));
                Next(away, PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);    // the same batter
                // the batter (runner 0 of the reports) reached first: the next batter comes up with him on first
                var reached = (PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, new byte[] { 0, (byte)E_RUN_STATE.RunTo1B, 1 });
                Assert.Equal(new byte[] { 0, 0, 0 }, Pitch(away, home, HitResult.GroundBall, reached));
                admission = Next(away, PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
                Assert.Equal(1, admission.ReadByte());
                admission.ReadBytes(10);
                int onFirst = admission.ReadInt32();
                Assert.True(onFirst != 0 && admission.ReadInt32() == 0, "the batter is not on first");
                Send(away, PROTOCOL_TYPE_AX.N_MATCH_STATUS, (byte)MatchStatus.BatterAdmissionComplete);
                Assert.Equal(new byte[] { 1, 0, 0 }, Pitch(away, home, HitResult.FlyOut));
                admission = Next(away, PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);
                Assert.Equal(2, admission.ReadByte());
                admission.ReadBytes(10);
                Assert.Equal(onFirst, admission.ReadInt32());
            }
        }

        /// <summary>A survival match: the picked lineup joins, the match is found, played in the
        /// match room from the seventh inning, and the run's win or loss comes back with the result.</summary>
        [Fact]
        public void SurvivalMatchReachesItsResult()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
            Person.Tap<GameModeItemUI>(nameof(GameModeItemUI.OnSurvival));
            Assert.True(Person.WaitFor(() => Person.Scene == "SurvivalScene", 10), "not opened: " + Person.Shown());
            Lobby.Settle();
            SurvivalManager mgr = Singleton<SurvivalManager>.Inst;
            if (mgr.status < Survival.eStatus.EnablePlay)
            {
                // a run not started yet: the team, a player a step, the order and the lineup
                Person.Tap<SurvivalLobbySceneUI>(nameof(SurvivalLobbySceneUI.OnClickSelectScene));
                Assert.True(Person.WaitFor(() => Person.Screen<SurvivalSelectTeamUI>() != null, 5), "no team choice: " + Person.Shown());
                Person.Wait(1);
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
            Person.Tap<SurvivalMainSceneUI>(nameof(SurvivalMainSceneUI.OnClickPlay));
            Match.GameResult result = PlayToResult();
            Assert.Equal(Versus.eModeType.Survival, Singleton<VersusManager>.Inst.curModeType);
            VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(Versus.eModeType.Survival);
            bool won = result.gameScore.awayScore > result.gameScore.homeScore;   // the user's team is the away side
            Assert.True((won ? info.rateInfo.nWinCount : info.rateInfo.nLoseCount) >= 1, "the run's record did not come back");
            Lobby.Enter();
        }
    }
}
