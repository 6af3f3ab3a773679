/// <summary>Row of EquipGradeRelieveTBL: cost to take off equipment of a grade (type 1 game money, else cash).</summary>
public class EquipGradeRelieveData
{
	public int grade;
	public int gradeRelieveCostType;
	public int gradeRelieveCostValue;
}
