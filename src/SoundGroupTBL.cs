using System.Collections.Generic;

/// <summary>
/// Volume of each sound group (1 is full), before the player's own volume setting.
/// </summary>
public class SoundGroupTBL : Singleton<SoundGroupTBL>, ITable
{
	private Dictionary<SoundGroupType, float> dicData = new Dictionary<SoundGroupType, float>();

	public override string ToString()
	{
		return string.Format("SoundGroupTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SoundGroupTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: group (SoundGroupType), volume.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			dicData[(SoundGroupType)int.Parse(cells[0])] = float.Parse(cells[1], System.Globalization.CultureInfo.InvariantCulture);
		reader.Close();
		return true;
	}

	/// <summary>
	/// A group without a row plays at full volume (1).
	/// </summary>
	public static float GetData(SoundGroupType group)
	{
		float volume;
		return Inst.dicData.TryGetValue(group, out volume) ? volume : 1.0f;
	}
}
