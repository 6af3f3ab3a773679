using System;
using System.IO;
using UnityEngine.Internal;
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

	/// <summary>The taps of the tutorial match, step by step (TutorialStepTBL rows), from its first step to its end.</summary>
	const string TutorialMatch = "show TutorialUI;click TutorialItemUI.OnNext;wait 2;click TutorialItemUI.OnNext;wait 1;click TutorialItemUI.OnNext;wait 1;"
		// the stick picks the pitch; the pitch button throws it (the AI batter singles)
		+ "tap;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 1;click MatchControlButtonItem@ui_ButtonPitch.OnActionRelease;wait 10;show TutorialUI;"
		// the runner on first: a pickoff, then the catcher-lead pitch (a ground ball) thrown to second and on to first
		+ "click TutorialItemUI.OnNext;wait 2;show TutorialUI;click TutorialItemUI.OnNext;wait 5;show TutorialUI;click TutorialItemUI.OnNext;wait 2;"
		+ "click MatchControlButtonItem@ui_ButtonPitch.OnActionRelease;wait 10;show TutorialUI;click TutorialItemUI.OnNext;wait 3;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;wait 8;show TutorialUI;click TutorialItemUI.OnNext;wait 8;show TutorialUI;"
		// batting: the pitch stops in the zone and the swing step hits it; a steal, a zone swing, the runners sent
		+ "click TutorialItemUI.OnNext;wait 1;click TutorialItemUI.OnNext;wait 3;click TutorialItemUI.OnNext;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 8;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;wait 1;show TutorialUI;click TutorialItemUI.OnNext;wait 4;click TutorialItemUI.OnNext;wait 1;show TutorialUI;"
		+ "click TutorialItemUI.OnNext;click MatchControlButtonItem@button_Objects0.OnActionPress;wait 4;show TutorialUI;click TutorialItemUI.OnNext;wait 8;"
		// the last pitch: the home run ends the tutorial
		+ "click TutorialItemUI.OnNext;wait 4;show TutorialUI;click TutorialItemUI.OnNext;click MatchControlButtonItem@button_Objects0.OnActionPress;wait 6;"
		+ "show TutorialUI;click TutorialItemUI.OnNext;wait 5;";

	[Fact]
	public void NewAccountPlaysTheTutorialMatchToItsEndAndReachesTheLobby()
	{
		string shown = RunNewDevice("wait 15;click LoginSceneUI.OnClick_EnterGame;wait 3;click TeamSelectSceneUI_CPBL.OnSelectTeam1;"
			+ "click TeamSelectSceneUI_CPBL.OnCreateTeam_OK;wait 1;click TeamSelectBoxUI.OnOk;wait 30;" + TutorialMatch
			// back in team creation: name, players, staff, and the lobby
			+ "type Tigers;click TeamNameSelectSceneUI.OnNext;wait 2;click PlayerSelectSceneUI.OnClickPlayerCard 1010;click PlayerSelectSceneUI.OnNext;"
			+ "click PlayerSelectSceneUI.OnClickPlayerCard 1001;click PlayerSelectSceneUI.OnNext;wait 2;click TeamCreateStaffSceneUI.OnNext;wait 2;"
			+ "click TeamCreateFinalSceneUI.OnNext;wait 3;click MessageLogoBoxUI.OnOk;wait 5;click MainMenuSceneUI.OnMail;wait 3;show MailBoxSceneUI;quit");
		int match = shown.IndexOf("scene: GamePlayScene", StringComparison.Ordinal);
		Assert.True(match > 0, "no tutorial match: " + shown);
		string play = shown.Substring(match);
		Assert.DoesNotContain("[Exception]", play);
		// Each step shows in its turn: the pitching steps, the pickoff, the double play that ends the
		// inning, the batting steps and the home run that ends the tutorial.
		string[] steps = { "Top of the 7th", "Fastball it is.", "A runner is on first base", "Throw to first to catch him", "catcher lead",
			"A ground ball! Throw to second", "throw on to first", "Three outs", "Bottom of the 7th", "Now swing!", "A runner on base",
			"steal second", "Zone batting", "send every runner", "Go for the home run", "Home run! You have learned" };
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
		Assert.True(play.IndexOf("scene: MainMenuScene", back, StringComparison.Ordinal) > back, play.Substring(back));
		// The tutorial's reward (TutorialInfoTBL) waits in the mailbox.
		if (!AppTables.isValid) Assert.True(AppTables.Initialize());
		string mailbox = play.Substring(play.LastIndexOf("> show MailBoxSceneUI", StringComparison.Ordinal));
		Assert.Contains("x" + TutorialInfoTBL.GetData(TutorialInfoTBL.TYPE.InGame).RewardItemValue, mailbox);
	}

	/// <summary>Each tutorial done pays its TutorialInfoTBL reward once, by mail; the last one done
	/// also pays the reward for them all (TutorialCompleteRewardTBL's last row, as the options show it).</summary>
	[Fact]
	public void EachTutorialPaysItsRewardOnceAndTheLastPaysTheRewardForAll()
	{
		Lobby.Enter();
		GameServer.Account a = Lobby.Account;
		var tutorials = TutorialInfoTBL.GetData();
		int mails, left = tutorials.FindAll(t => !Singleton<TutorialManager>.Inst.IsComplete(t.type)).Count;
		Assert.True(left > 0, "the tutorials are done already");
		lock (Lobby.Server.gate) mails = a.mails.Count;
		foreach (TutorialInfoData t in tutorials)
		{
			Host.Post(() => DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE((int)t.type));
			Lobby.Settle();
		}
		Host.Post(() => DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE((int)tutorials[0].type));   // done again
		Lobby.Settle();
		var all = TutorialCompleteRewardTBL.GetData();
		lock (Lobby.Server.gate)
		{
			Assert.Equal(mails + left + 1, a.mails.Count);
			GameServer.Mail last = a.mails[a.mails.Count - 1];
			Assert.Equal(all[all.Count - 1].RewardItem, last.itemID);
			Assert.Equal(all[all.Count - 1].RewardItemValue, last.count);
		}
		Assert.True(Singleton<TutorialManager>.Inst.IsComplete(), "the tutorials are not all done");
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
