/// <summary>Row of EquipGradeTBL: an equipment grade and the grade it transcends into.</summary>
public class EquipGradeData
{
	public int gradeNo;
	public string gradeName = string.Empty;
	public string gradeIcon = string.Empty;
	public int gradeEquipNext;
}
