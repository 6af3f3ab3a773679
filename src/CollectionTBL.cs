using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card collection series (컬렉션), keyed by collection ID in file order.
/// </summary>
public class CollectionTBL : Singleton<CollectionTBL>, ITable
{
	private Dictionary<int, CollectionSeriesData> dicData = new Dictionary<int, CollectionSeriesData>();
	private List<int> lstID = new List<int>();

	public override string ToString()
	{
		return string.Format("CollectionTBL({0})", lstID.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CollectionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
		lstID.Clear();
	}

	/// <summary>
	/// Columns: collection ID (further columns are the series' reward and are not read here).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int id = int.Parse(cells[0]);
			dicData.Add(id, new CollectionSeriesData());
			lstID.Add(id);
		}
		reader.Close();
		return true;
	}

	public static CollectionSeriesData GetDataFromCollectionID(int collectionID)
	{
		CollectionSeriesData data = null;
		if (!Inst.dicData.TryGetValue(collectionID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), collectionID);
		return data;
	}

	public static List<int> GetCollectionIDList()
	{
		return Inst.lstID;
	}
}
