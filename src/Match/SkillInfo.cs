namespace Match
{
	/// <summary>One skill (or synergy) of a player in the match and whether its situation holds now.</summary>
	public class SkillInfo
	{
		public SkillData	skillData	{ get; private set; }
		/// <summary>False for a synergy entry.</summary>
		public bool			isSkill		{ get; private set; }
		public bool			isActive	{ get; set; }

		public SkillInfo(SkillData skillData, bool isSkill)
		{
			this.skillData = skillData;
			this.isSkill = isSkill;
		}
	}
}
