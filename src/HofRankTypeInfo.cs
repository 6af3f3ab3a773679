/// <summary>
/// Which hall of fame ranking a rank reply is about: total or weekly, the record kind and the week.
/// </summary>
public class HofRankTypeInfo
{
	public HallofFameManager.TYPE type;
	public int subType;
	public int weekly;
}
