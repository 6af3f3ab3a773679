namespace Match
{
	/// <summary>
	/// The tutorial match: played by hand like a single match; the tutorial actions
	/// (TutorialAction_InGame) pause it and point at the controls.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		/// <summary>The tutorial step watching this match.</summary>
		public TutorialAction_InGame tutorialAction { get; set; }
		/// <summary>Set by the tutorial when its step runs on the play clock.</summary>
		public bool bTime { get; set; }

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.Tutorial;
		}
	}
}
