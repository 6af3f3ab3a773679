using System.Collections.Generic;

public class CommonBroadCastData
{
	public int type;
	public int state;
	public string msgFormat;
}

/// <summary>
/// Broadcast message formats, keyed by obtain type and state (e.g. a compose result).
/// </summary>
public class CommonBroadCastTBL : Singleton<CommonBroadCastTBL>, ITable
{
	private Dictionary<int, CommonBroadCastData> dicData = new Dictionary<int, CommonBroadCastData>();

	public override string ToString()
	{
		return string.Format("CommonBroadCastTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonBroadCastTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static int MakeKey(int type, int state)
	{
		return (type << 16) | (state & 0xFFFF);
	}

	/// <summary>
	/// Columns: type, state, format ("\n" becomes a new line).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			CommonBroadCastData data = new CommonBroadCastData();
			int i = 0;
			data.type = int.Parse(cells[i++]);
			data.state = int.Parse(cells[i++]);
			data.msgFormat = cells[i++].Replace(@"\n", System.Environment.NewLine);
			dicData.Add(MakeKey(data.type, data.state), data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// An unknown pair gives string.Empty, which callers treat as "no format".
	/// </summary>
	public static string GetMsgFormat(int type, int state)
	{
		CommonBroadCastData data = null;
		if (Inst.dicData.TryGetValue(MakeKey(type, state), out data))
			return data.msgFormat;
		return string.Empty;
	}
}
