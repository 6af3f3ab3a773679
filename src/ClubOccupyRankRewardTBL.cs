using System.Collections.Generic;

/// <summary>
/// The reward items of one rank range of the occupy war.
/// </summary>
public class ClubOccupyRankRewardData
{
	public class Reward
	{
		public int itemID;
		public int itemCount;
	}

	public int		minRank;
	public int		maxRank;
	public Reward[]	rewards;
}

/// <summary>
/// Occupy war rank rewards, in file order.
/// </summary>
public class ClubOccupyRankRewardTBL : Singleton<ClubOccupyRankRewardTBL>, ITable
{
	private List<ClubOccupyRankRewardData> lstData = new List<ClubOccupyRankRewardData>();

	public int length { get { return lstData.Count; } }

	public override string ToString()
	{
		return string.Format("ClubOccupyRankRewardTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyRankRewardTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: min rank, max rank, then item and count pairs.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyRankRewardData data = new ClubOccupyRankRewardData();
			int i = 0;
			data.minRank = int.Parse(cells[i++]);
			data.maxRank = int.Parse(cells[i++]);
			data.rewards = new ClubOccupyRankRewardData.Reward[(cells.Length - i) / 2];
			for (int r = 0; r < data.rewards.Length; ++r)
			{
				data.rewards[r] = new ClubOccupyRankRewardData.Reward();
				data.rewards[r].itemID = int.Parse(cells[i++]);
				data.rewards[r].itemCount = int.Parse(cells[i++]);
			}
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<ClubOccupyRankRewardData> GetList()
	{
		return Inst.lstData;
	}
}
