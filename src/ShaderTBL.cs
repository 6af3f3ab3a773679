using System.Collections.Generic;

/// <summary>
/// Stadium shaders by name: whether they blend day and night, and the names of their colour,
/// texture and value properties.
/// </summary>
public class ShaderTBL : Singleton<ShaderTBL>, ITable
{
	private Dictionary<string, ShaderData> dicData = new Dictionary<string, ShaderData>();

	public override string ToString()
	{
		return string.Format("ShaderTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ShaderTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static string[] ReadNames(string cell)
	{
		return string.IsNullOrEmpty(cell) ? new string[0] : cell.Split(',');
	}

	/// <summary>
	/// Columns: shader name, blend colour (1), colour property, texture properties and value
	/// properties (each a ','-separated list).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ShaderData data = new ShaderData();
			int i = 0;
			data.name = cells[i++];
			data.useBlendColor = int.Parse(cells[i++]) == 1;
			data.textureColorName = cells[i++];
			data.textureName = ReadNames(cells[i++]);
			data.valueName = ReadNames(cells[i++]);
			dicData[data.name] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for a shader the table does not list.
	/// </summary>
	public static ShaderData GetData(string name)
	{
		ShaderData data = null;
		if (name != null)
			Inst.dicData.TryGetValue(name, out data);
		return data;
	}
}
