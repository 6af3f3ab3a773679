/*
 * Holds one coaching-staff skill row as plain public fields. The three name strings start as
 * string.Empty and effectIDs as an empty list, so a row whose loader leaves them unset still reads
 * as empty rather than null.
 */
using System.Collections.Generic;

/// <summary>Row of StaffSkillListTBL: one coaching-staff skill and when and how it fires.</summary>
public class StaffSkillListData
{
	public int uniqueID;
	public int skillNO;
	public int grade;
	public StaffSkillGameMode gameMode;
	public StaffSkillPlayerPos playerPos;
	public StaffSkillBuffType buffType;
	public bool isPlayer;
	public int nameID;
	public int conditionID;
	public int effectID;
	public int simpleEffID;
	public string skillIconName = string.Empty;
	public string skillBuffName = string.Empty;
	public string skillImageName = string.Empty;
	public int level;
	public int maxLevel;
	public bool isForceSkill;
	public StaffSkiilApplyCase activeTimeType;
	public int activeTimeValue;
	public StaffSkillSituation situation;
	public int activeCount;
	public int activeRate;
	public int usePoint;
	public List<int> effectIDs = new List<int>();
}
