/// <summary>Row of StaffReleaseTBL: what releasing a staff card of a position, kind and grade pays.</summary>
public class StaffReleaseData
{
	public int position;
	public int kind;
	public int grade;
	public E_GAME_MONEY moneyType;
	public long moneyValue;
}
