using Match;
using UnityEngine.Internal;
using Xunit;

// The match's own data: the in-game directions and the AI situations they test, the
// in-match menu the prefab holds.
namespace Game.Tests
{
public class MatchDataTests
{
	/// <summary>A new season's first match played by hand, at its first pitch.</summary>
	internal static GameManager HandPlayedMatch()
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
		return game;
	}

	/// <summary>Rule: a direction plays the row whose AI situation holds: at the game's end the
	/// batting side ahead, tied or behind (AISituationTBL's score trend and margin) gets its own
	/// camera.</summary>
	[Fact]
	public void GameEndDirectionFollowsTheBattingSidesScoreSituation()
	{
		GameManager game = HandPlayedMatch();
		game.gameCamera.SetLock(false);   // as the hand-played module keeps it (the AI module locks its own view)
		CameraType Ending(int batting, int fielding)
		{
			bool homeBats = game.attackTeam == game.homeTeam;
			game.gameInfo.homeScore = homeBats ? batting : fielding;
			game.gameInfo.awayScore = homeBats ? fielding : batting;
			Assert.True(game.PlayDirection(IngameDirectionType.GameEnd), "no direction at " + batting + ":" + fielding + " in " + game.curModuleType);
			return game.gameCamera.cameraType;
		}
		Assert.Equal(CameraType.GameEnd_Win_Normal, Ending(3, 1));
		Assert.Equal(CameraType.GameEnd_Draw_R, Ending(2, 2));
		Assert.Equal(CameraType.GameEnd, Ending(0, 4));
		Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
		Lobby.Enter();
	}

	/// <summary>Job: in a match played by hand the person's menu holds the simulation button, and
	/// a tap on it hands the rest of the match to the AI (SingleAI) with the simulation screen in place
	/// of the hand-played panels, whose
	/// play-by-play names each play's half inning, player and play in words.</summary>
	[Fact]
	public void HandPlayedMatchIsHandedToTheAIFromTheMenu()
	{
		GameManager game = HandPlayedMatch();
		Assert.Equal(PlayModuleType.Single, game.curModuleType);
		// a pitcher's bad release: the error banner marks him by name
		Player pitcher = game.defenseTeam.pitcher;
		Host.Post(() => game.gameInterface.OnShowExclamationError(pitcher, true));
		Assert.True(Person.WaitFor(() => Person.Screen<GameErrorUI>() != null, 2), "no error banner: " + Person.Shown());
		Assert.Equal("label_Error: ! " + pitcher.playerBase.name, Person.Labels<GameErrorUI>());
		Person.Tap<MatchGameMenuUI>(nameof(MatchGameMenuUI.OnClickSimulation));
		Assert.True(Person.WaitFor(() => game.curModuleType == PlayModuleType.SingleAI && Person.Screen<MatchSimulPlayUI>() != null, 10),
			"not handed to the AI: " + game.curModuleType + " " + Person.Shown());
		// the hand-played module's panels are closed
		Assert.True(Person.Screen<MatchActionPlayUI>() == null && Person.Screen<MatchBatterUI>() == null && Person.Screen<MatchRunnerUI>() == null
			&& Person.Screen<MatchPitcherUI>() == null && Person.Screen<MatchDefenderUI>() == null, "the hand-played panels stay: " + Person.Shown());
		// the simulation's play-by-play reads the last play in words, with its half inning and player
		string line = null, expected = null;
		Assert.True(Person.WaitFor(() =>
		{
			MatchSimulSituationUI situation = Person.Screen<MatchSimulSituationUI>();
			if (situation == null || game.gameSituation.count == 0) return false;
			GameSituationInfo p = game.gameSituation[game.gameSituation.count - 1];
			Player player = (p.inningType == InningType.Top ? game.awayTeam : game.homeTeam).FindPlayer(p.playerID);
			expected = Manage.Utility.GetStringFormat(911043, p.inning, Manage.Utility.GetString(p.inningType == InningType.Top ? 910020 : 910021))
				+ " " + player.playerBase.name + " " + Unit.Utility.GetResultFromSituationType(p.situation, p.extraValue);
			line = Person.Labels<MatchSimulSituationUI>();
			return true;
		}, 60), "no play shown: " + Person.Shown());
		Assert.Equal("label_Situation: " + expected, line);
		Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
		Lobby.Enter();
	}
}
}
