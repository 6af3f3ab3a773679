using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What buying one more occupy war match costs, by the match count it would be.
/// </summary>
public class ClubOccupyBuyMatchingCountTBL : Singleton<ClubOccupyBuyMatchingCountTBL>, ITable
{
	private Dictionary<long, ClubOccupyBuyMatchingCountData> dicData = new Dictionary<long, ClubOccupyBuyMatchingCountData>();

	public override string ToString()
	{
		return string.Format("ClubOccupyBuyMatchingCountTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyBuyMatchingCountTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: match count, club point cost.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyBuyMatchingCountData data = new ClubOccupyBuyMatchingCountData();
			int i = 0;
			int count = int.Parse(cells[i++]);
			data.buyCP = int.Parse(cells[i++]);
			dicData[count] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static ClubOccupyBuyMatchingCountData GetData(int count)
	{
		ClubOccupyBuyMatchingCountData data = null;
		if (!Inst.dicData.TryGetValue(count, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), count);
		return data;
	}
}
