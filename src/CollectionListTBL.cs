using System.Collections.Generic;

/// <summary>
/// The cards of each collection (컬렉션 목록): card, exp and enchant it needs.
/// </summary>
public class CollectionListTBL : Singleton<CollectionListTBL>, ITable
{
	private List<int> lstCollectionID = new List<int>();
	private List<int[]> lstRow = new List<int[]>();

	public override string ToString()
	{
		return string.Format("CollectionListTBL({0})", lstRow.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CollectionListTBL");
	}

	public void Destroy()
	{
		lstCollectionID.Clear();
		lstRow.Clear();
	}

	/// <summary>
	/// Columns: collection ID, card uID, card exp, card enchant.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			lstCollectionID.Add(int.Parse(cells[0]));
			lstRow.Add(new int[] { int.Parse(cells[1]), int.Parse(cells[2]), int.Parse(cells[3]) });
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// New items each call, since the collection screen marks them active per user.
	/// </summary>
	public static List<CollectionListItemData> GetDataFromCollectionID(int collectionID)
	{
		List<CollectionListItemData> list = new List<CollectionListItemData>();
		for (int i = 0; i < Inst.lstRow.Count; ++i)
		{
			if (Inst.lstCollectionID[i] != collectionID)
				continue;

			CollectionListItemData data = new CollectionListItemData();
			data.CardUID = Inst.lstRow[i][0];
			data.CardExp = Inst.lstRow[i][1];
			data.CardEnchantValue = Inst.lstRow[i][2];
			list.Add(data);
		}
		return list;
	}
}
