namespace Net
{
	/// <summary>A player card's skill change: the skill it had and the one it has now.</summary>
	public class PlayerSkillResultInfo
	{
		public PlayerBase player;
		public int oldSkill;

		public PlayerSkillResultInfo(PlayerBase player)
		{
			this.player = player;
			oldSkill = player.skillUID;
		}

		public void SetSkill(int skillUID)
		{
			oldSkill = player.skillUID;
			player.skillUID = skillUID;
		}
	}
}
