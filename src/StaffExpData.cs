/// <summary>Row of StaffExpTBL: exp to fill a staff card of a position, kind and grade, and the exp it gives as material.</summary>
public class StaffExpData
{
	public int position;
	public int kind;
	public int grade;
	public int exp;
	public int materialExp;
}
