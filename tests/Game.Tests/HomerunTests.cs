using System.Linq;
using System.Reflection;
using Match;
using Xunit;

// The homerun mode (issue 12): a run played in the play scene, its balls told to the server and
// its result recorded by it.
namespace Game.Tests
{
public class HomerunTests
{
	/// <summary>Mode select, homerun, select player, start; the person swings at each pitch until the
	/// clock runs out; back in the homerun scene the server's record of the run is shown.</summary>
	[Fact]
	public void HomerunModeRunReachesItsResultWithTheServersRecord()
	{
		Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
		Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.Homerun, null);
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", 10), "not opened: " + Person.Shown());
		Lobby.Settle();
		Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
		Person.Wait(1);
		int batter = Singleton<CardManager>.Inst.GetRosterBatters()[0].uniqueID;
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickLineupCard), batter);
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickStartGame));
		Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && !Instance.isLoading && Instance.gameMgr.GetGameState() == StateType.MatchInfo, 20), "no play scene: " + Person.Shown());
		Person.Tap<GameHRModePlayUI>(nameof(GameHRModePlayUI.OnClickStart));
		int swings = 0;
		for (int pitch = 0; Person.Scene == "GamePlayScene" && pitch < 60; ++pitch)
		{
			float timing = 0.1f * (pitch % 10);   // the person tries his timing over the pitches
			if (!Person.WaitFor(() => Person.Scene != "GamePlayScene" || Instance.gameMgr.GetGameState() == StateType.Throw && Instance.gameMgr.ballMgr.pitchRatio >= timing, 10) || Person.Scene != "GamePlayScene") break;
			Person.Tap<MatchBatterUI>(nameof(MatchBatterUI.OnSwing));
			if (Instance.gameMgr.gameInfo.isSwing) ++swings;
			Person.WaitFor(() => Person.Scene != "GamePlayScene" || Instance.gameMgr.GetGameState() != StateType.Throw, 5);
		}
		Assert.True(swings > 0, "no swing taken");   // the swing is taken at the pitched ball
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene" && (Person.Screen<MessageItemBoxUI>() != null || Person.Screen<MessageBoxUI>() != null), 30), "no result: " + Person.Shown());
		var server = (GameServer.Server)typeof(GameServer.ServerHost).GetField("running", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		GameServer.Account account = server.store.all.First(a => a.teamName == Lobby.TeamName);
		Homerun.ResultInfo result = Singleton<HomerunManager>.Inst.GetResult();
		Assert.False(account.inMatch);
		Assert.Equal(batter, account.homerunPlayer);
		Assert.True(result.hrCount <= account.Record("homerun")[0] && result.distance <= account.Record("homerun")[2] && result.point <= account.progress.homerunPoint, "not recorded");
		Assert.True(Person.Thrown() == "", Person.Thrown());
		Lobby.Settle();
		Lobby.Home();
	}
}
}
