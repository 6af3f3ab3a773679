using System.Collections.Generic;

/// <summary>
/// One step of an equipment set: the number of set pieces needed (setCount) and the stat it
/// adds. On a card, setCount is the pieces worn and accAddStats the stats of every step reached.
/// </summary>
public class EquipSetUnit
{
	public int setCount;
	public AddStatData addStats;
	public List<AddStatData> accAddStats = new List<AddStatData>();

	public EquipSetUnit(int setCount, AddStatData addStats)
	{
		this.setCount = setCount;
		this.addStats = addStats;
	}

	public bool isEffect { get { return 0 < accAddStats.Count; } }
}
