using UnityEngine;

/// <summary>
/// Turn versus settings (정의): one value per Type, rows of "type, value".
/// </summary>
public class TurnVersusDefineTBL : Singleton<TurnVersusDefineTBL>, ITable
{
	public enum Type
	{
		ExtentionInningCount,		// innings a turn versus match may run to
		Max
	}

	private int[] data = new int[(int)Type.Max];

	public override string ToString()
	{
		return string.Format("TurnVersusDefineTBL({0})", data.Length);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TurnVersusDefineTBL");
	}

	public void Destroy()
	{
		System.Array.Clear(data, 0, data.Length);
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int type = int.Parse(cells[0]);
			if (0 <= type && type < data.Length)
				data[type] = int.Parse(cells[1]);
			else
				Debug.LogErrorFormat("[TBL] {0} : type({1}) is out of range!", ToString(), type);
		}
		reader.Close();
		return true;
	}

	public static int GetData(Type type)
	{
		return Inst.data[(int)type];
	}
}
