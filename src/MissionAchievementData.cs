/// <summary>
/// One achievement row of MissionAchievementTBL: groups, name/text strings, type, and per level
/// the condition and reward.
/// </summary>
public class MissionAchievementData
{
	/// <summary>
	/// Levels a row holds; the file has this many conditions and reward pairs.
	/// </summary>
	public const int maxLevel = 5;

	public int		UID;
	public int[]	nMission_Group;
	public int		szMission_Small_Name;
	public int		szMission_Text;
	public int		nMission_Type;
	public int		nMission_TypeValue;
	public int[]	nMission_Condition;
	public int[]	nReward_Item;
	public int[]	nReward_Count;
	public string	szLarge_Image;
	public int		szLarge_String;
	public string	szNormal_Image;
	public int		szNormal_String;
}
