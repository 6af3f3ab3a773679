using Match;
using UnityEngine.Internal;
using Xunit;

// The match's own tables (issue 19): the in-game directions and the AI situations they test.
namespace Game.Tests
{
public class MatchDataTests
{
	/// <summary>Rule: a direction plays the row whose AI situation holds: at the game's end the
	/// batting side ahead, tied or behind (AISituationTBL's score trend and margin) gets its own
	/// camera; a situation that holds for none plays nothing.</summary>
	[Fact]
	public void GameEndDirectionFollowsTheBattingSidesScoreSituation()
	{
		SeasonTests.EnterNewSeason();
		Person.Tap<SeasonMainInfoUI>(nameof(SeasonMainInfoUI.OnMatchStart));
		Person.Wait(1);
		Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClickPlayAllTab));
		Person.Tap<SeasonMatchPlaySelectBoxUI>(nameof(SeasonMatchPlaySelectBoxUI.OnClick1stBtn));
		Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene", 10), "no match: " + Person.Shown());
		GameManager game = Instance.gameMgr;
		int frames = 0; // the person taps the screen past the line-up and player views
		Assert.True(Person.WaitFor(() => { if (++frames % 30 == 0) Host.Post(UnityEngine.Input.Tap); return game.GetGameState() == StateType.PitchAndSteal; }, 60),
			"no first pitch: " + game.GetGameState() + " " + Person.Shown());

		CameraType Ending(int batting, int fielding)
		{
			bool homeBats = game.attackTeam == game.homeTeam;
			game.gameInfo.homeScore = homeBats ? batting : fielding;
			game.gameInfo.awayScore = homeBats ? fielding : batting;
			Assert.True(game.PlayDirection(IngameDirectionType.GameEnd), "no direction at " + batting + ":" + fielding);
			return game.gameCamera.cameraType;
		}
		Assert.Equal(CameraType.GameEnd_Win_Normal, Ending(3, 1));
		Assert.Equal(CameraType.GameEnd_Draw_R, Ending(2, 2));
		Assert.Equal(CameraType.GameEnd, Ending(0, 4));
		Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
		Lobby.Enter();
	}
}
}
