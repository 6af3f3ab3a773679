using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The skills a player brings into the match; ApplyTo checks each against the current
	/// situation (SkillCasting.IsSatisfySituation) and marks the ones that fire.
	/// </summary>
	public class SkillCaster
	{
		public List<SkillInfo> skills { get; private set; }
		readonly Player owner;

		public SkillCaster(Player owner)
		{
			this.owner = owner;
			skills = new List<SkillInfo>();
			if (owner != null && owner.playerBase != null && owner.playerBase.skillUID > 0)
				Add(owner.playerBase.skillUID, true);
		}

		public void Add(int skillUID, bool isSkill)
		{
			SkillData data = SkillListTBL.GetData(skillUID);
			if (data == null) return;
			if (skills.Exists(s => s.skillData.uniqueID == skillUID)) return;
			skills.Add(new SkillInfo(data, isSkill));
		}

		/// <summary>True when any skill is active; a skill-locked player has none active.</summary>
		public bool ApplyTo(Player player, SkillCasting casting)
		{
			bool any = false;
			foreach (SkillInfo info in skills)
			{
				info.isActive = !player.isSkillLock && casting.IsSatisfySituation(info.skillData, player);
				any |= info.isActive;
			}
			return any;
		}
	}
}
