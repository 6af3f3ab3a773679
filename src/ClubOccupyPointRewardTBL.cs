using System.Collections.Generic;

/// <summary>
/// The reward items of one point range of the occupy war.
/// </summary>
public class ClubOccupyPointRewardData
{
	public class Reward
	{
		public int itemID;
		public int itemCount;
	}

	public int		minPoint;
	public int		maxPoint;
	public Reward[]	rewards;
}

/// <summary>
/// Occupy war point rewards, in file order.
/// </summary>
public class ClubOccupyPointRewardTBL : Singleton<ClubOccupyPointRewardTBL>, ITable
{
	private List<ClubOccupyPointRewardData> lstData = new List<ClubOccupyPointRewardData>();

	public int length { get { return lstData.Count; } }

	public override string ToString()
	{
		return string.Format("ClubOccupyPointRewardTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyPointRewardTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: min point, max point, then item and count pairs.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyPointRewardData data = new ClubOccupyPointRewardData();
			int i = 0;
			data.minPoint = int.Parse(cells[i++]);
			data.maxPoint = int.Parse(cells[i++]);
			data.rewards = new ClubOccupyPointRewardData.Reward[(cells.Length - i) / 2];
			for (int r = 0; r < data.rewards.Length; ++r)
			{
				data.rewards[r] = new ClubOccupyPointRewardData.Reward();
				data.rewards[r].itemID = int.Parse(cells[i++]);
				data.rewards[r].itemCount = int.Parse(cells[i++]);
			}
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<ClubOccupyPointRewardData> GetList()
	{
		return Inst.lstData;
	}
}
