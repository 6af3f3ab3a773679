/*
 * Reads the position name table into a dictionary keyed by position number, then answers lookups
 * by int or by PlayerPosition. Initialize must run before GetData, which reads the singleton's
 * dictionary and logs any miss.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Position names.
/// </summary>
public class PlayerDefinePositionIdTBL : Singleton<PlayerDefinePositionIdTBL>, ITable
{
	private Dictionary<long, PlayerDefinePositionIdData> dicData = new Dictionary<long, PlayerDefinePositionIdData>();

	public override string ToString()
	{
		return string.Format("PlayerDefinePositionIdTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePositionIdTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position (PlayerPosition), name string, common name string.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerDefinePositionIdData data = new PlayerDefinePositionIdData();
			int i = 0;
			// The position number is only the key and is not kept on the row. A repeated number
			// overwrites the earlier row, so the last one wins.
			int position = int.Parse(cells[i++]);
			data.stringID = int.Parse(cells[i++]);
			data.commonStrID = int.Parse(cells[i++]);
			dicData[position] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static PlayerDefinePositionIdData GetData(int position)
	{
		PlayerDefinePositionIdData data = null;
		// On a miss, the error names the table with its row count, e.g.
		// "PlayerDefinePositionIdTBL(9)", and the caller gets null to check.
		if (!Inst.dicData.TryGetValue(position, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), position);
		return data;
	}

	public static PlayerDefinePositionIdData GetData(PlayerPosition position)
	{
		// Casts the enum to its number, so both overloads share one lookup and one error log.
		return GetData((int)position);
	}
}
