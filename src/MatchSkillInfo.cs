/*
 * Shows a skill icon from its table row, or hides itself when the skill id has no row.
 */
using UnityEngine;
using Match;

/// <summary>A player's skill or synergy icon in the match, lit when it is active now.</summary>
public class MatchSkillInfo : UIBase
{
	[SerializeField] UISprite sprite_Icon;
	[SerializeField] UILabel label_Name;

	public bool isActiveSkill { get; private set; }

	public void ApplySkill(Player player, SkillCasting skillCasting, int skillUID, bool showName = false)
	{
		SkillData data = SkillListTBL.GetData(skillUID);
		SetActive(data != null);
		if (data == null) return;
		// The icon is lit only when a player and a casting are given, the player's skills are not
		// locked, and the casting's situation check passes.
		isActiveSkill = player != null && skillCasting != null && !player.isSkillLock && skillCasting.IsSatisfySituation(data, player);
		UIUtil.SetSprite(sprite_Icon, data.skillIconName);
		// Without showName, the name label keeps its old text.
		if (showName) SetLabel(label_Name, data.nameID);
	}

	public void ApplySynergy(Player player, SkillCasting skillCasting, Synergy.IDs synergyIDs)
	{
		isActiveSkill = false;
		SetActive(true);
	}
}
