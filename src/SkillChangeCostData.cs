/// <summary>Row of SkillChangeCostTBL: what changing the skill of a card kind at an enchant costs.</summary>
public class SkillChangeCostData
{
	public int cardKind;
	public int enchant;
	public long skillChangeMoney;
	public long skillChangeCash;
}
