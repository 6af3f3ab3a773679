namespace Werewolf
{
	/// <summary>
	/// Names the play modules use for the staff skill caster kinds; each is the match's own
	/// Match.StaffSkillCasterType value.
	/// </summary>
	public static class StatusIndicators
	{
		public static class StaffSkillCasterType
		{
			public const Match.StaffSkillCasterType Manual = Match.StaffSkillCasterType.Manual;
			public const Match.StaffSkillCasterType Auto = Match.StaffSkillCasterType.Auto;
		}
	}
}
