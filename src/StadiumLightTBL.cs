using System.Collections.Generic;

/// <summary>
/// Day, sunset and night light of each stadium.
/// </summary>
public class StadiumLightTBL : Singleton<StadiumLightTBL>, ITable
{
	private Dictionary<int, StadiumLightConfigData> dicData = new Dictionary<int, StadiumLightConfigData>();

	public override string ToString()
	{
		return string.Format("StadiumLightTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StadiumLightTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static StadiumLightConfigColorData ReadColor(string[] cells, ref int i)
	{
		StadiumLightConfigColorData color = new StadiumLightConfigColorData();
		color.colorR = int.Parse(cells[i++]);
		color.colorG = int.Parse(cells[i++]);
		color.colorB = int.Parse(cells[i++]);
		return color;
	}

	/// <summary>
	/// Columns: stadium uID, time (0 day, 1 sunset, 2 night), sky RGB, equator RGB, ground RGB,
	/// light RGB (0..255), intensity, shadow strength, rotation x y z.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int i = 0;
			int stadiumID = int.Parse(cells[i++]);
			int time = int.Parse(cells[i++]);

			StadiumLightData light = new StadiumLightData();
			light.skyColorData = ReadColor(cells, ref i);
			light.equatorColorData = ReadColor(cells, ref i);
			light.groundColorData = ReadColor(cells, ref i);
			light.lightColorData = ReadColor(cells, ref i);
			light.lightIntensity = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			light.shadowStrength = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			light.lightRotationX = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			light.lightRotationY = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			light.lightRotationZ = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);

			StadiumLightConfigData data;
			if (!dicData.TryGetValue(stadiumID, out data))
				dicData.Add(stadiumID, data = new StadiumLightConfigData());

			if (time == 0)
				data.dayData = light;
			else if (time == 1)
				data.sunsetData = light;
			else
				data.nightData = light;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a stadium without light rows (the stadium keeps its default light).
	/// </summary>
	public StadiumLightConfigData GetData(int stadiumID)
	{
		StadiumLightConfigData data = null;
		dicData.TryGetValue(stadiumID, out data);
		return data;
	}
}
