using System;
using System.IO;
using UnityEngine.Internal;
using Xunit;

// The tutorial: a new account takes the tutorial match offered at team creation; its steps
// (TutorialStepTBL, TutorialUI, TutorialAction_InGame) run in GamePlayScene on Match.TutorialModule.
// The options' tutorial tab replays them and runs the others (TutorialAction_Roaster, _Enchant, _Training).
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

	/// <summary>The taps of the tutorial match, step by step (TutorialStepTBL rows), from its first step to its end; swing is
	/// what the person does after the tap of the zone and the home run steps (a swing some frames later, or none): the ball
	/// stops in the zone and "Swing!" hits it.</summary>
	static string TutorialMatch(string swing) => "show TutorialUI;click TutorialItemUI.OnNext;wait 2;click TutorialItemUI.OnNext;wait 1;click TutorialItemUI.OnNext;wait 1;"
		// the stick picks the pitch; the pitch button throws it (the AI batter singles)
		+ "tap;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 1;click MatchControlButtonItem@ui_ButtonPitch.OnActionRelease;wait 10;show TutorialUI;"
		// the runner on first: a pickoff, then the catcher-lead pitch (a ground ball) thrown to second and on to first
		+ "click TutorialItemUI.OnNext;wait 2;show TutorialUI;click TutorialItemUI.OnNext;wait 5;show TutorialUI;click TutorialItemUI.OnNext;wait 2;"
		+ "click MatchControlButtonItem@ui_ButtonPitch.OnActionRelease;wait 10;show TutorialUI;click TutorialItemUI.OnNext;wait 3;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;wait 8;show TutorialUI;click TutorialItemUI.OnNext;wait 8;show TutorialUI;"
		// batting: the pitch stops in the zone and the swing step hits it; a steal, a zone swing, the runners sent
		+ "click TutorialItemUI.OnNext;wait 1;click TutorialItemUI.OnNext;wait 3;click TutorialItemUI.OnNext;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 8;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 4;click TutorialItemUI.OnNext;wait 1;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;" + swing + "wait 4;show TutorialUI;click TutorialItemUI.OnNext;wait 4;show TutorialUI;click TutorialItemUI.OnNext;wait 2;show TutorialUI;click TutorialItemUI.OnNext;wait 8;"
		// the last pitch: the home run ends the tutorial
		+ "click TutorialItemUI.OnNext;wait 4;show TutorialUI;click TutorialItemUI.OnNext;" + swing + "wait 4;show TutorialUI;click TutorialItemUI.OnNext;wait 6;"
		+ "show TutorialUI;click TutorialItemUI.OnNext;wait 3;show TutorialUI;click TutorialItemUI.OnNext;wait 5;";

	/// <summary>A step of the overlay tapped, and the step it shows next.</summary>
	const string Step = "click TutorialItemUI.OnNext;wait 2;show TutorialUI;";

	/// <summary>The options' tutorial row n (TutorialInfoTBL's order) played: its steps tapped from
	/// the first to the end, which brings the options back. An enchant's result holds the steps for
	/// seven seconds on the clock (EffectPlayerEnchant.IsClose); the training result for two.</summary>
	static string FromTheOptions(int n, string steps) =>
		"click OptionTutorialItemUI#" + n + ".OnTutorialPlay;wait 1;click MessageBoxUI.OnOk;wait 5;show TutorialUI;" + steps;

	static string Steps(int n) => string.Concat(System.Linq.Enumerable.Repeat(Step, n));

	/// <summary>The back key in the lobby (where the events pop up once a run): the box that asks
	/// to quit, cancelled.</summary>
	const string Quit = "click EventPopupUI.OnClose;wait 1;key Escape;wait 1;show MessageBoxUI;click MessageBoxUI.OnCancel;wait 1;";

	[Fact]
	public void NewAccountPlaysEachTutorialToItsEndAndIsPaidForEachOnce()
	{
		string shown = RunNewDevice("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;"
			+ "click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;click TeamSelectBoxUI.OnOk;wait 30;" + TutorialMatch("wait 0.3;click MatchControlButtonItem@button_Objects0.OnActionPress;")
			// back in team creation: name, players, staff, and the lobby
			+ "type Tigers;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
			+ "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;"
			+ "click TeamCreateFinalSceneUI.OnNext;wait 3;click MessageLogoBoxUI.OnOk;wait 5;"
			// the options' tutorials: roster and lineup, enchant, training, and roster and lineup again
			+ "click MainMenuScene.OnOption;wait 3;click OptionSceneUI.OnChangeTutorialTab;wait 2;" + FromTheOptions(2, Steps(12))
			+ FromTheOptions(3, Steps(5) + "wait 150;show TutorialUI;" + Steps(3) + "wait 150;show TutorialUI;" + Steps(1))
			+ FromTheOptions(4, Steps(10) + "wait 3;show TutorialUI;" + Steps(2)) + FromTheOptions(2, Steps(12))
			+ "click QuickMenuUI.OnClickMainMenu;wait 3;" + Quit
			// the tutorial match replayed from the options (row 1), and the back key: to the lobby
			+ "click MainMenuScene.OnOption;wait 3;click OptionSceneUI.OnChangeTutorialTab;wait 2;" + FromTheOptions(1, "wait 25;" + TutorialMatch("")) + "key Escape;wait 3;" + Quit
			+ "click MainMenuSceneUI.OnMail;wait 3;show MailBoxSceneUI;quit");
		int match = shown.IndexOf("scene: GamePlayScene", StringComparison.Ordinal);
		Assert.True(match > 0, "no tutorial match: " + shown);
		string play = shown.Substring(match);
		Assert.DoesNotContain("[Exception]", play);
		// Each step shows in its turn: the pitching steps, the pickoff, the double play that ends the
		// inning, the batting steps (the zone swing and the home run pressed late: "Swing!" hits them) and the home run that ends the tutorial.
		string[] steps = { "Top of the 7th", "Fastball it is.", "A runner is on first base", "Throw to first to catch him", "catcher lead",
			"A ground ball! Throw to second", "throw on to first", "Three outs", "Bottom of the 7th", "Now swing!", "A runner on base",
			"steal second", "Zone batting", "Swing!", "A hit! Now the runners go", "send every runner", "Go for the home run", "Swing!", "That ball is gone",
			"Home run! You have learned" };
		int at = 0;
		foreach (string step in steps)
		{
			int next = play.IndexOf(step, at, StringComparison.Ordinal);
			Assert.True(next > at, "step \"" + step + "\" not shown after the one before it: " + play.Substring(at));
			at = next;
		}
		// The end hands back to team creation, which the player finishes into the lobby.
		int back = play.IndexOf("scene: TeamCreateScene", at, StringComparison.Ordinal);
		Assert.True(back > at, play.Substring(at));
		at = play.IndexOf("scene: MainMenuScene", back, StringComparison.Ordinal);
		Assert.True(at > back, play.Substring(back));
		// Each tutorial of the options shows its steps in their turn and ends back in the options.
		if (!AppTables.isValid) Assert.True(AppTables.Initialize());
		foreach (TutorialInfoTBL.TYPE type in new[] { TutorialInfoTBL.TYPE.Roaster, TutorialInfoTBL.TYPE.Enchant, TutorialInfoTBL.TYPE.Training, TutorialInfoTBL.TYPE.Roaster })
		{
			foreach (TutorialStepData step in TutorialStepTBL.GetData(type))
			{
				int next = play.IndexOf(": " + StringTBL.GetString(step.nString, (int)GameSetting.LANGUAGE.ENG) + "\n", at, StringComparison.Ordinal);
				Assert.True(next > at, type + " step " + step.Number + " not shown after the one before it: " + play.Substring(at));
				at = next;
			}
			int end = play.IndexOf("scene: OptionScene", at, StringComparison.Ordinal);
			Assert.True(end > at, type + " does not end: " + play.Substring(at));
			at = end;
		}
		// After the first tutorial match (whose end opened the loading image) the back key in the
		// lobby asks to quit; after its replay it steps back from the options to the lobby, which asks.
		string quit = "Message: " + StringTBL.GetString(999044, (int)GameSetting.LANGUAGE.ENG) + "\n";
		foreach (string step in new[] { "scene: MainMenuScene", quit, "scene: GamePlayScene", "scene: OptionScene", "> key Escape", "scene: MainMenuScene", quit })
		{
			int next = play.IndexOf(step, at, StringComparison.Ordinal);
			Assert.True(next > at, step.Trim() + " not after: " + play.Substring(at));
			at = next;
		}
		// Each tutorial's reward (TutorialInfoTBL) waits in the mailbox once, and the reward for them
		// all (TutorialCompleteRewardTBL's last row, as the options show it) once.
		string mailbox = play.Substring(play.LastIndexOf("> show MailBoxSceneUI", StringComparison.Ordinal));
		var paid = new System.Collections.Generic.List<int>(TutorialInfoTBL.GetData().ConvertAll(t => t.RewardItemValue));
		var all = TutorialCompleteRewardTBL.GetData();
		paid.Add(all[all.Count - 1].RewardItemValue);
		foreach (int value in paid)
			Assert.True(paid.FindAll(v => v == value).Count == mailbox.Split("x" + value + "\n").Length - 1, "not paid once each: " + mailbox);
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
		// A hit on the zone or home run step skips its swing step by two rows (TutorialAction_InGame.OnSwing):
		// a text row sits between the swing step and the next action.
		var row = new System.Collections.Generic.List<int>();
		for (int i = 0; i < steps.Count; ++i)
			if (steps[i].action == 1) row.Add(i);
		Assert.Equal(row[(int)TutorialAction_InGame.Type.swing2] + 2, row[(int)TutorialAction_InGame.Type.field]);
		Assert.Equal(row[(int)TutorialAction_InGame.Type.homerunSwing] + 2, row[(int)TutorialAction_InGame.Type.end]);
	}
}
}
