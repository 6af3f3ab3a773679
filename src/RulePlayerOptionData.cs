/// <summary>Row of the option card pack rules: which option filters a pack offers and the discount of each.</summary>
public class RulePlayerOptionData
{
	public int uID;
	public byte optionType;
	public byte leagueSale;
	public byte divisionSale;
	public byte positionSale;
	public byte overallSale;
}
