/// <summary>What a staff skill does: the effect, its value and whom it applies to (team, position, hand).</summary>
public class StaffSkillEffectData
{
	public int uniqueID;
	public StaffSkillEffectType effectType;
	public int effectValue;
	public int adjustTeam;
	public int adjustPosition;
	public int adjustHand;
	public StaffSkillBuffType buffType;
}
