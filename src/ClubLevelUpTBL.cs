using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a club gets at one level: members, buff slots, a reward item, and the exp to reach it.
/// </summary>
public class ClubLevelUpData
{
	public class Reward
	{
		public int itemID;
		public int itemCount;
	}

	public int		level;
	public long		levelUpExp;
	public long		accLevelupExp;
	public int		memberCount;
	public int		buffSlotCount;
	public Reward	reward = new Reward();
}

/// <summary>
/// Club levels, keyed by level; maxLevel is the highest level in the file.
/// </summary>
public class ClubLevelUpTBL : Singleton<ClubLevelUpTBL>, ITable
{
	private Dictionary<int, ClubLevelUpData> dicData = new Dictionary<int, ClubLevelUpData>();

	public int maxLevel { get; private set; }

	public override string ToString()
	{
		return string.Format("ClubLevelUpTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubLevelUpTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		maxLevel = 0;
	}

	/// <summary>
	/// Columns: level, exp to reach it, member count, buff slots, reward item, reward count.
	/// The accumulated exp is summed in level order.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		long acc = 0;
		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubLevelUpData data = new ClubLevelUpData();
			int i = 0;
			data.level = int.Parse(cells[i++]);
			data.levelUpExp = long.Parse(cells[i++]);
			data.memberCount = int.Parse(cells[i++]);
			data.buffSlotCount = int.Parse(cells[i++]);
			data.reward.itemID = int.Parse(cells[i++]);
			data.reward.itemCount = int.Parse(cells[i++]);
			acc += data.levelUpExp;
			data.accLevelupExp = acc;
			dicData.Add(data.level, data);
			maxLevel = Mathf.Max(maxLevel, data.level);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null above the last level.
	/// </summary>
	public static ClubLevelUpData GetData(int level)
	{
		ClubLevelUpData data = null;
		Inst.dicData.TryGetValue(level, out data);
		return data;
	}
}
