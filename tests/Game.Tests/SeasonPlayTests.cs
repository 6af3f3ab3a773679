using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The season played (issue 20): a quick play of several games run one after another to their
    /// results, the standings box of the season the server keeps, and the person's own pitch.
    /// </summary>
    public class SeasonPlayTests
    {
        static SeasonManager Season => Singleton<SeasonManager>.Inst;

        /// <summary>Job: quick play of three games chosen on the play selection's ticket slider plays
        /// the three rounds one after another, each to its result on the server, with a ticket each;
        /// the run is over after the third and leaves its result to the person.</summary>
        [Fact]
        public void QuickPlayOfThreeGamesPlaysThreeResults()
        {
            SeasonTests.GetTickets(3);
            SeasonTests.EnterNewSeason();
            int tickets = Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket);
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
            Person.Wait(1);
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickTeamAutoQuickTab));
            Unit.SliderSelectUI slider = Person.Screen<Unit.SliderSelectUI>();
            Assert.True(slider.max >= 3, "tickets to choose: " + slider.max);
            Person.Tap<Unit.SliderSelectUI>(nameof(Unit.SliderSelectUI.OnDragFinish), 2f / (slider.max - slider.min)); // the slider dragged to 3
            Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
            Assert.True(Person.WaitFor(() => !Singleton<Season.AutoPlayer>.Inst.isPlaying && Person.Screen<SeasonMatchResultSceneUI>() != null, 180),
                "round " + SeasonTests.ServerAccount().progress.seasonRound + ": " + Person.Shown());
            Person.Wait(3);
            Assert.Equal(3, SeasonTests.ServerAccount().progress.seasonRound);
            GameServer.ModeProgress p = SeasonTests.ServerAccount().progress;
            Assert.Equal(3, p.seasonWin + p.seasonLose + p.seasonDraw);
            Assert.Equal(tickets - 3, Singleton<ItemManager>.Inst.GetItemCountByEffCategory((int)ITEM_EFFECT_CATEGORY.QuickTicket));
            Lobby.Enter();
        }

        /// <summary>Job: after a round played the standings box (the season screen's progress button)
        /// shows a row a team with the wins, losses and draws the server keeps, and the round's
        /// matches with their scores.</summary>
        [Fact]
        public void StandingsBoxShowsTheServersRanking()
        {
            SeasonTests.GetTickets(1);
            SeasonTests.EnterNewSeason();
            SeasonTests.QuickPlay();
            Lobby.EnterSeason();
            Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnSeasonProgressInfo));
            Lobby.Settle();
            SeasonProgressBoxUI box = Person.Screen<SeasonProgressBoxUI>();
            Assert.NotNull(box);
            var rows = box.GetComponentsInChildren<SeasonPennantRaceProgressRankUI>(false);
            GameServer.Account server = SeasonTests.ServerAccount();
            Assert.Equal(server.seasonStandings.Count, rows.Length);
            var records = rows.Select(row => row.GetComponentsInChildren<UILabel>(false).Select(l => l.text).ToList()).ToList();
            foreach (int team in server.seasonStandings.Keys)
            {
                int[] st = server.seasonStandings[team];
                Assert.Contains(records, texts => texts.Contains(st[0] + "-" + st[1] + "-" + st[2]) && texts.Contains(Manage.Utility.GetTeamNameFromID(team == GameServer.SeasonHandlers.TeamID(server.teamNo) ? Season.userTeamID : team, Config.isCYVERA ? UnitEnum.Language.English : UnitEnum.Language.Korean, UnitEnum.Length.Full)));
            }
            int[] first = server.seasonGames.First(g => g[0] == 1);
            Assert.Contains(box.GetComponentsInChildren<UILabel>(false), l => l.text.Contains(first[3] + " : " + first[4]));
            Lobby.Enter();
        }
    }
}
