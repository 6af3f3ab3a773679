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
    }
}
