/// <summary>Row of StaffEnchantDeckTBL: a staff enchant deck bonus and its range.</summary>
public class StaffEnchantDeckData
{
	public int uID;
	public AddStatData statData = new AddStatData(AddStatType.None, 0);
	public int minValue;
	public int maxValue;
}
