using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pitch flights (BallData) by pitch ID, for players and for the AI.
/// </summary>
public class BallDataTBL : Singleton<BallDataTBL>, ITable
{
	private Dictionary<int, BallData> dicData = new Dictionary<int, BallData>();

	public override string ToString()
	{
		return string.Format("BallDataTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "BallDataTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static int MakeKey(int pitchID, bool isAI)
	{
		return (pitchID << 1) | (isAI ? 1 : 0);
	}

	/// <summary>
	/// Control points: "x:y:z" entries separated by ','.
	/// </summary>
	static Vector3[] ReadPoints(string cell)
	{
		if (string.IsNullOrEmpty(cell))
			return new Vector3[0];
		string[] entries = cell.Split(',');
		Vector3[] points = new Vector3[entries.Length];
		for (int i = 0; i < entries.Length; ++i)
		{
			string[] v = entries[i].Split(':');
			points[i] = new Vector3(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[2], System.Globalization.CultureInfo.InvariantCulture));
		}
		return points;
	}

	/// <summary>
	/// Columns: pitch ID, AI (1), zero-position time at min and at max release, throw view ratio,
	/// control points at min release, control points at max release (local to the release, +z
	/// toward the plate).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			BallData data = new BallData();
			int i = 0;
			data.pitchID = int.Parse(cells[i++]);
			data.isAI = int.Parse(cells[i++]) == 1;
			data.zeroPosTimeMin = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.zeroPosTimeMax = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.throwViewThrowRatio = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.SPMin = ReadPoints(cells[i++]);
			data.SPMax = ReadPoints(cells[i++]);
			dicData[MakeKey(data.pitchID, data.isAI)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// The AI's flight when the table has one, else the players' flight; null for an unknown
	/// pitch.
	/// </summary>
	public static BallData GetBallData(int pitchID, bool isAI = false)
	{
		BallData data = null;
		if (isAI && Inst.dicData.TryGetValue(MakeKey(pitchID, true), out data))
			return data;
		if (!Inst.dicData.TryGetValue(MakeKey(pitchID, false), out data))
			Debug.LogErrorFormat("[TBL] {0} : pitch({1}) is not exists!", Inst.ToString(), pitchID);
		return data;
	}
}
