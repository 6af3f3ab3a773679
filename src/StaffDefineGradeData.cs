/// <summary>Row of the staff grade definitions: grade names and the icons a card of that grade shows.</summary>
public class StaffDefineGradeData
{
	public int grade;
	public int shortNameID;
	public bool isGradeSprite;
	public string gradeIconName = string.Empty;
	public string mainIcon_S = string.Empty;
	public string mainIcon_L = string.Empty;
	public string decoIcon_S = string.Empty;
	public string decoIcon_L = string.Empty;
	public string effectMainIcon_S = string.Empty;
	public string effectMainIcon_L = string.Empty;
	public string effectDecoIcon_S = string.Empty;
	public string effectDecoIcon_L = string.Empty;
}
