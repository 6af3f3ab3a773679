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
		/// <summary>Set by the batting steps: the clock stops when the pitch reaches the hitting point.</summary>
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
			if (tutorialUI.IsHide() && IsStepState(NextStep(), state))
				tutorialUI.Play();
		}

		public override void OnUpdate(StateType state)
		{
			if (bTime && state == StateType.Throw && 1f <= ballMgr.pitchRatio + Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed)
			{
				bTime = false;
				gameInterface.OnTime(true, false);
				if (tutorialAction != null)
					tutorialAction.SetResume();
				if (tutorialUI.IsHide())
					tutorialUI.Play();
				return;
			}
			// A shown step holds the match until the player acts on it, but for a batting step
			// waiting on the pitch.
			if (tutorialUI != null && !tutorialUI.IsHide() && !bTime)
				return;
			base.OnUpdate(state);
		}

		/// <summary>The action of the step to show next (-1 for a step without one).</summary>
		static TutorialAction_InGame.Type NextStep()
		{
			var steps = TutorialStepTBL.GetData(TutorialInfoTBL.TYPE.InGame);
			int sub = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex;
			if (steps == null || sub >= steps.Count || steps[sub].action != 1)
				return (TutorialAction_InGame.Type)(-1);
			int n = 0;
			for (int i = 0; i < sub; ++i)
				if (steps[i].action == 1) ++n;
			return (TutorialAction_InGame.Type)n;
		}

		/// <summary>The match situation a step explains.</summary>
		static bool IsStepState(TutorialAction_InGame.Type step, StateType state)
		{
			switch (step)
			{
				case TutorialAction_InGame.Type.Base2:
				case TutorialAction_InGame.Type.Base1:			return state == StateType.Control;
				case TutorialAction_InGame.Type.InningChange:	return state == StateType.ChangeInning;
				case TutorialAction_InGame.Type.end:			return state == StateType.HomeRun || state == StateType.Score || state == StateType.GameEnd;
				default:										return state == StateType.PlayerStatusView || state == StateType.PitchAndSteal;
			}
		}
	}
}
