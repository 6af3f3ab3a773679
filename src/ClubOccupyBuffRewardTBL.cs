using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stat bonus a club gets for holding an occupy war stadium.
/// </summary>
public class ClubOccupyBuffRewardTBL : Singleton<ClubOccupyBuffRewardTBL>, ITable
{
	private Dictionary<long, ClubOccupyBuffRewardData> dicData = new Dictionary<long, ClubOccupyBuffRewardData>();

	public override string ToString()
	{
		return string.Format("ClubOccupyBuffRewardTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyBuffRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: occupy stadium uID, buff type, buff effect value, stat type (AddStatType), stat value.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyBuffRewardData data = new ClubOccupyBuffRewardData();
			int i = 0;
			int stadiumID = int.Parse(cells[i++]);
			data.type = int.Parse(cells[i++]);
			data.buffEffValue = int.Parse(cells[i++]);
			data.addStat = new AddStatData((AddStatType)int.Parse(cells[i++]), int.Parse(cells[i++]));
			dicData[stadiumID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static ClubOccupyBuffRewardData GetData(int stadiumID)
	{
		ClubOccupyBuffRewardData data = null;
		if (!Inst.dicData.TryGetValue(stadiumID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), stadiumID);
		return data;
	}
}
