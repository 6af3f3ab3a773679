using System.Collections.Generic;

/// <summary>
/// The day mileage is reset in one month.
/// </summary>
public class MileageResetData
{
	public int year;
	public int month;
	public int day;
}

/// <summary>
/// Mileage reset days (마일리지 초기화), keyed by year and month.
/// </summary>
public class MileageResetTBL : Singleton<MileageResetTBL>, ITable
{
	private Dictionary<int, MileageResetData> dicData = new Dictionary<int, MileageResetData>();

	public override string ToString()
	{
		return string.Format("MileageResetTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MileageResetTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: year, month, day.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			MileageResetData data = new MileageResetData();
			data.year = int.Parse(cells[0]);
			data.month = int.Parse(cells[1]);
			data.day = int.Parse(cells[2]);
			dicData[data.year * 100 + data.month] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a month without a row.
	/// </summary>
	public static MileageResetData GetData(int year, int month)
	{
		MileageResetData data = null;
		Inst.dicData.TryGetValue(year * 100 + month, out data);
		return data;
	}
}
