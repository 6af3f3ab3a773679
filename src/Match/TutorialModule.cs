using UnityEngine;

namespace Match
{
	/// <summary>
	/// The tutorial match: played by hand like a single match; the tutorial actions
	/// (TutorialAction_InGame) pause it and point at the controls. The overlay (TutorialUI, the InGame
	/// rows of TutorialStepTBL) opens when the first batter is announced. While a step shows, the match
	/// waits for the player; once a step has handed the play back (TutorialUI.IsHide), the next step
	/// shows when the match reaches the situation it explains.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		/// <summary>The tutorial step watching this match.</summary>
		public TutorialAction_InGame tutorialAction { get; set; }
		/// <summary>Set by the batting steps: the clock stops when the pitch reaches the middle of the batting zone unhit, for the step that swings at it.</summary>
		public bool bTime { get; set; }

		TutorialUI tutorialUI;

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.Tutorial;
		}

		public override void OnEnter(StateType state)
		{
			base.OnEnter(state);
			Debug.LogFormat("[TUTORIAL] {0}: step {1}, hidden {2}", state, Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex, tutorialUI != null && tutorialUI.IsHide());
			if (tutorialUI == null)
			{
				if (state == StateType.PlayerStatusView)
					tutorialUI = TutorialUI.Open(this);
				return;
			}
			if (state == StateType.Control)
				controlOuts = gameInfo.outCount;
			// The steps before a pitch the person swings at (the runner off, then the zone step; the home run step, which
			// PitchAndSteal3 shows at once) show as the ball leaves the hand, so that their tap hands the whole pitch over.
			if ((tutorialUI.IsHide() || state == StateType.Throw) && IsStepState(NextStep(), state))
				Show(NextStep());
		}

		/// <summary>Shows the next step; the steps that hand the play back (a throw, the runners, the pitch the person swings at) stop the clock until then.</summary>
		void Show(TutorialAction_InGame.Type step)
		{
			if (step == TutorialAction_InGame.Type.Base2 || step == TutorialAction_InGame.Type.Base1 || step == TutorialAction_InGame.Type.field
				|| step == TutorialAction_InGame.Type.steal2 || step == TutorialAction_InGame.Type.homerun)
				gameInterface.OnTime(true, false);
			tutorialUI.Play();
		}

		/// <summary>Outs when the play (Control) began: the throw on to first follows the out at second.</summary>
		int controlOuts;

		public override void OnUpdate(StateType state)
		{
			if (bTime && state == StateType.Throw && !gameInfo.isHit && 0.5f <= SwingZoneRatio())
			{
				bTime = false;
				gameInterface.OnTime(true, false);
				if (tutorialAction != null)
					tutorialAction.SetResume();
				if (tutorialUI.IsHide())
					tutorialUI.Play();
				return;
			}
			if (state == StateType.Control && tutorialUI.IsHide() && NextStep() == TutorialAction_InGame.Type.Base1 && controlOuts < gameInfo.outCount)
			{
				Show(TutorialAction_InGame.Type.Base1);
				return;
			}
			// A shown step holds the match until the player acts on it, but for a batting step
			// that waits on the pitch (its action is still running, so it is acted on at the pitch).
			if (tutorialUI != null && !tutorialUI.IsHide() && !(bTime && tutorialAction != null && !tutorialAction.IsEnd()))
				return;
			base.OnUpdate(state);
		}

		/// <summary>Where a swing now would meet the ball in the batting zone (0 its front, 1 its back), as PlayerManager.OnSwing judges it.</summary>
		float SwingZoneRatio()
		{
			Vector3 contact = ballMgr.splineBall.FindPosition(ballMgr.pitchRatio + Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed);
			float distance = Mathf.Abs(contact.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));
			return Utility.Ratio(GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone), GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone), distance);
		}

		/// <summary>The action of the step to show next; a step without one (its text) shows with the action after it (-1: none).</summary>
		static TutorialAction_InGame.Type NextStep()
		{
			var steps = TutorialStepTBL.GetData(TutorialInfoTBL.TYPE.InGame);
			int sub = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex;
			int n = 0;
			for (int i = 0; steps != null && i < steps.Count; ++i)
			{
				if (steps[i].action != 1) continue;
				if (sub <= i) return (TutorialAction_InGame.Type)n;
				++n;
			}
			return (TutorialAction_InGame.Type)(-1);
		}

		/// <summary>The match situation a step explains.</summary>
		static bool IsStepState(TutorialAction_InGame.Type step, StateType state)
		{
			switch (step)
			{
				case TutorialAction_InGame.Type.Base2:
				case TutorialAction_InGame.Type.field:			return state == StateType.Control;
				case TutorialAction_InGame.Type.Base1:			return false;
				case TutorialAction_InGame.Type.steal2:
				case TutorialAction_InGame.Type.homerun:		return state == StateType.Throw;
				case TutorialAction_InGame.Type.InningChange:	return state == StateType.ChangeInning;
				case TutorialAction_InGame.Type.end:			return state == StateType.HomeRun || state == StateType.Score || state == StateType.GameEnd;
				default:										return state == StateType.PlayerStatusView || state == StateType.PitchAndSteal;
			}
		}
	}
}
