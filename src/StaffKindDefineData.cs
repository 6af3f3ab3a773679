/// <summary>Row of StaffKindDefineTBL: what a staff card of a position and kind may do and which players its ability covers.</summary>
public class StaffKindDefineData
{
	public int position;
	public int kind;
	public AbilityCondition condition;
	public bool isTranscent;
	public bool isTranscentMtrl;
	public bool isTraining;
	public bool isUpgrade;
	public bool isExpupeMtrl;
}
