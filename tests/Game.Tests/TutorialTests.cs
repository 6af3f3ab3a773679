using System;
using System.IO;
using Xunit;

// The tutorial (issue 11): a new account takes the tutorial match offered at team creation; its steps
// (TutorialStepTBL, TutorialUI, TutorialAction_InGame) run in GamePlayScene on Match.TutorialModule.
namespace Game.Tests
{
public class TutorialTests
{
	/// <summary>Starts the player as a person on a new device (a new account), with typed commands.</summary>
	static string RunNewDevice(string commands)
	{
		string root = Path.Combine(Path.GetTempPath(), "game-tests-tutorial-" + Environment.ProcessId);
		try
		{
			return Person.Run(commands, Path.Combine(root, "player"), Path.Combine(root, "server"));
		}
		finally { try { Directory.Delete(root, true); } catch (Exception) { } }
	}

	[Fact]
	public void NewAccountTakesTheTutorialMatchAndItsStepsRun()
	{
		string shown = RunNewDevice("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;"
			+ "click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;click TeamSelectBoxUI.OnOk;wait 30;show TutorialUI;"
			+ "click TutorialItemUI.OnNext;wait 2;show TutorialUI;click TutorialItemUI.OnNext;wait 1;click TutorialItemUI.OnNext;wait 1;show TutorialUI;"
			+ "tap;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 1;show TutorialUI;quit");
		int match = shown.IndexOf("scene: GamePlayScene", StringComparison.Ordinal);
		Assert.True(match > 0, "no tutorial match: " + shown);
		string play = shown.Substring(match);
		Assert.Contains("ui: TutorialUI", play);
		// The first step (Init) takes the mound; the pitch choice steps follow it.
		int first = play.IndexOf("Top of the 7th", StringComparison.Ordinal);
		int second = play.IndexOf("Pick the pitch", StringComparison.Ordinal);
		int third = play.IndexOf("Drag the stick", StringComparison.Ordinal);
		// A touch on the aim stick picks the pitch (the first the pitcher has); the next step readies the throw.
		int picked = play.IndexOf("Fastball it is.", StringComparison.Ordinal);
		int pitch = play.IndexOf("Press the pitch button", StringComparison.Ordinal);
		Assert.True(0 < first && first < second && second < third && third < picked && picked < pitch, play);
		Assert.DoesNotContain("[Exception]", play);
	}

	[Fact]
	public void EveryInGameActionHasItsStepInOrder()
	{
		if (!AppTables.isValid) Assert.True(AppTables.Initialize());
		var steps = TutorialStepTBL.GetData(TutorialInfoTBL.TYPE.InGame);
		Assert.NotNull(steps);
		int actions = 0;
		for (int i = 0; i < steps.Count; ++i)
		{
			Assert.Equal(i, steps[i].Number);   // TutorialUI finds a step's item by its number
			if (steps[i].action == 1) ++actions;
		}
		// The n-th action step plays TutorialAction_InGame.Type n, Init to end.
		Assert.Equal((int)TutorialAction_InGame.Type.end + 1, actions);
		Assert.Equal(1, steps[steps.Count - 1].action);
		// The chosen pitch is written into step 4: the stick step (3) sits between it and the choice (2).
		Assert.Equal(1, steps[2].action);
		Assert.Equal(0, steps[3].action);
		Assert.Equal(1, steps[4].action);
	}
}
}
