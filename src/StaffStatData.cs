/// <summary>Row of StaffStatTBL: the stat a staff card of a position, kind and grade gives at its last level.</summary>
public class StaffStatData
{
	public int position;
	public int kind;
	public int grade;
	public int lastStat;
}
