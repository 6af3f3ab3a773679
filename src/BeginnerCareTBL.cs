using System.Collections.Generic;

/// <summary>
/// Batted balls a beginner's early games force (a hit or an out): angle and force of each.
/// </summary>
public class BeginnerCareTBL : Singleton<BeginnerCareTBL>, ITable
{
	private Dictionary<ForcedType, List<BeginnerCareData>> dicData = new Dictionary<ForcedType, List<BeginnerCareData>>();
	private System.Random random = new System.Random();

	public override string ToString()
	{
		return string.Format("BeginnerCareTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "BeginnerCareTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, forced type (ForcedType), degree x, degree y, hit force.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			BeginnerCareData data = new BeginnerCareData();
			data.uID = int.Parse(cells[0]);
			ForcedType type = (ForcedType)int.Parse(cells[1]);
			data.degreeX = float.Parse(cells[2], System.Globalization.CultureInfo.InvariantCulture);
			data.degreeY = float.Parse(cells[3], System.Globalization.CultureInfo.InvariantCulture);
			data.hitForce = float.Parse(cells[4], System.Globalization.CultureInfo.InvariantCulture);

			List<BeginnerCareData> list;
			if (!dicData.TryGetValue(type, out list))
				dicData.Add(type, list = new List<BeginnerCareData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// One row of the type at random; null when the type has none.
	/// </summary>
	public static BeginnerCareData GetRandomData(ForcedType type)
	{
		List<BeginnerCareData> list;
		if (!Inst.dicData.TryGetValue(type, out list) || list.Count == 0)
			return null;
		return list[Inst.random.Next(list.Count)];
	}
}
