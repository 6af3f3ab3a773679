namespace Match
{
	/// <summary>
	/// The tutorial match: played by hand like a single match; the tutorial actions
	/// (TutorialAction_InGame) pause it and point at the controls.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.Tutorial;
		}
	}
}
