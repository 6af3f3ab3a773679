using System.Collections.Generic;

/// <summary>
/// Rewards for completing the tutorials; the last row is the reward for finishing them all.
/// </summary>
public class TutorialCompleteRewardTBL : Singleton<TutorialCompleteRewardTBL>, ITable
{
	private List<TutorialCompleteData> lstData = new List<TutorialCompleteData>();

	public override string ToString()
	{
		return string.Format("TutorialCompleteRewardTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialCompleteRewardTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: reward item, reward count.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialCompleteData data = new TutorialCompleteData();
			int i = 0;
			data.RewardItem = int.Parse(cells[i++]);
			data.RewardItemValue = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TutorialCompleteData> GetData()
	{
		return Inst.lstData;
	}
}
