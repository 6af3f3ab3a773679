using System.Collections.Generic;

/// <summary>
/// Stadium settings: day/night blending speed and innings, the default stadium per project, and
/// the blend values of each inning.
/// </summary>
public class StadiumConfigData
{
	public float	blendSpeed = 0.001f;
	public int		transInningNo = 5;
	public int		endInningNo = 9;
	public int		defaultStadiumID_CPBL;
	public int		defaultStadiumID_CYVERA;
	public int		defaultStadiumID_SYVIZO;
	public Dictionary<int, StadiumInningBlendingData> dicBlending = new Dictionary<int, StadiumInningBlendingData>();

	/// <summary>
	/// Null for an inning without a blending row.
	/// </summary>
	public StadiumInningBlendingData GetBlendingInningData(int inning)
	{
		StadiumInningBlendingData data = null;
		dicBlending.TryGetValue(inning, out data);
		return data;
	}
}

/// <summary>
/// Reads StadiumConfigTBL (one settings row) and StadiumBlendingTBL (inning, top, bottom blend).
/// </summary>
public class StadiumConfigTBL : Singleton<StadiumConfigTBL>, ITable
{
	private StadiumConfigData data = new StadiumConfigData();

	public override string ToString()
	{
		return string.Format("StadiumConfigTBL({0})", data.dicBlending.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StadiumConfigTBL") && LoadBlending("TBL", "StadiumBlendingTBL");
	}

	public void Destroy()
	{
		data = new StadiumConfigData();
	}

	/// <summary>
	/// Columns: blend speed, night inning, end inning, default stadium CPBL, CYVERA, SYVIZO.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		if (reader.ReadLine(out cells))
		{
			int i = 0;
			data.blendSpeed = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.transInningNo = int.Parse(cells[i++]);
			data.endInningNo = int.Parse(cells[i++]);
			data.defaultStadiumID_CPBL = int.Parse(cells[i++]);
			data.defaultStadiumID_CYVERA = int.Parse(cells[i++]);
			data.defaultStadiumID_SYVIZO = int.Parse(cells[i++]);
		}
		reader.Close();
		return true;
	}

	bool LoadBlending(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StadiumInningBlendingData blend = new StadiumInningBlendingData();
			blend.InningNo = int.Parse(cells[0]);
			blend.inningTop = float.Parse(cells[1], System.Globalization.CultureInfo.InvariantCulture);
			blend.inningBot = float.Parse(cells[2], System.Globalization.CultureInfo.InvariantCulture);
			data.dicBlending[blend.InningNo] = blend;
		}
		reader.Close();
		return true;
	}

	public static StadiumConfigData GetData()
	{
		return Inst.data;
	}
}
