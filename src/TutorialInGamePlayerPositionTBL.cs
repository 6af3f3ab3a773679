using System.Collections.Generic;

/// <summary>
/// The position ratings a tutorial match player gets at one position (by PlayerPosition).
/// </summary>
public class TutorialInGamePlayerPositionData
{
	public int side;
	public int position;
	public int[] stats = new int[(int)PlayerPosition.Max];
}

/// <summary>
/// Tutorial position ratings by side (1 away, 2 home) and position.
/// </summary>
public class TutorialInGamePlayerPositionTBL : Singleton<TutorialInGamePlayerPositionTBL>, ITable
{
	private Dictionary<int, TutorialInGamePlayerPositionData> dicData = new Dictionary<int, TutorialInGamePlayerPositionData>();

	public override string ToString()
	{
		return string.Format("TutorialInGamePlayerPositionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGamePlayerPositionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: side, position, then one rating a position (PlayerPosition order).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialInGamePlayerPositionData data = new TutorialInGamePlayerPositionData();
			data.side = int.Parse(cells[0]);
			data.position = int.Parse(cells[1]);
			for (int p = 0; p < data.stats.Length && p + 2 < cells.Length; ++p)
				data.stats[p] = int.Parse(cells[p + 2]);
			dicData[data.side * 100 + data.position] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// A missing pair gives empty ratings (never null).
	/// </summary>
	public static TutorialInGamePlayerPositionData GetData(int side, int position)
	{
		TutorialInGamePlayerPositionData data = null;
		if (!Inst.dicData.TryGetValue(side * 100 + position, out data))
		{
			data = new TutorialInGamePlayerPositionData();
			data.side = side;
			data.position = position;
		}
		return data;
	}
}
