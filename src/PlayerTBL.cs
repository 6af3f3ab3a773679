using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player cards (PlayerData), keyed by player ID.
/// </summary>
public class PlayerTBL : Singleton<PlayerTBL>, ITable
{
	private Dictionary<int, PlayerData> dicData = new Dictionary<int, PlayerData>();

	public override string ToString()
	{
		return string.Format("PlayerTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Fills values from a cell of comma-separated numbers; an empty cell leaves the array as is.
	/// </summary>
	static void ReadArray(string cell, int[] values)
	{
		if (string.IsNullOrEmpty(cell))
			return;
		string[] parts = cell.Split(',');
		for (int i = 0; i < parts.Length && i < values.Length; ++i)
			values[i] = int.Parse(parts[i]);
	}

	/// <summary>
	/// Pitches cell: "type:pitchID:control:speed:move:power" entries separated by ',', type being
	/// the PitchType slot; a slot with no pitch holds pitch 0, as StatUnit.Build reads every slot.
	/// </summary>
	static void ReadPitches(string cell, PlayerPitchStat[] pitches)
	{
		for (int t = 0; t < pitches.Length; ++t)
			pitches[t] = new PlayerPitchStat();
		if (string.IsNullOrEmpty(cell))
			return;
		foreach (string entry in cell.Split(','))
		{
			string[] v = entry.Split(':');
			int type = int.Parse(v[0]);
			if (type < 0 || pitches.Length <= type)
				continue;
			PlayerPitchStat s = new PlayerPitchStat();
			s.pitchID = int.Parse(v[1]);
			s.control = int.Parse(v[2]);
			s.speed = int.Parse(v[3]);
			s.move = int.Parse(v[4]);
			s.power = int.Parse(v[5]);
			pitches[type] = s;
		}
	}

	/// <summary>
	/// Columns: playerID, playerNO, year, teamID, teamNO, kind, subKind, monthly, main position,
	/// batter hand, pitcher hand, foreigner, human, partsID, report pitcher ID, stat special ID,
	/// safe enchant, good card (1), special motion (1), name, full name, first name, last name,
	/// photo, sign, cheer song, then four list cells: stats (by PlayerAddStat), position stats
	/// (by PlayerPosition), pitches, base record (by PlayerBaseRecord).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerData data = new PlayerData();
			int i = 0;
			data.playerID = int.Parse(cells[i++]);
			data.playerNO = int.Parse(cells[i++]);
			data.year = int.Parse(cells[i++]);
			data.teamID = int.Parse(cells[i++]);
			data.teamNO = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.subKind = int.Parse(cells[i++]);
			data.monthly = int.Parse(cells[i++]);
			data.mainPosition = int.Parse(cells[i++]);
			data.batterHand = int.Parse(cells[i++]);
			data.pitcherHand = int.Parse(cells[i++]);
			data.foreigner = int.Parse(cells[i++]);
			data.human = int.Parse(cells[i++]);
			data.partsID = int.Parse(cells[i++]);
			data.reportPitcherID = int.Parse(cells[i++]);
			data.statSpecialID = int.Parse(cells[i++]);
			data.safeEnchant = int.Parse(cells[i++]);
			data.isGoodCard = int.Parse(cells[i++]) == 1;
			data.isSpecialMotion = int.Parse(cells[i++]) == 1;
			data.name = cells[i++];
			data.fullName = cells[i++];
			data.firstName = cells[i++];
			data.lastName = cells[i++];
			data.playerPhoto = cells[i++];
			data.playerSign = cells[i++];
			data.cheerSong = cells[i++];
			ReadArray(cells[i++], data.stats);
			ReadArray(cells[i++], data.positionStats);
			ReadPitches(cells[i++], data.pitchStat);
			ReadArray(cells[i++], data.baseRecord);
			if (i < cells.Length && 0 < cells[i].Length) data.backNO = int.Parse(cells[i]);	// optional last column: back number
			dicData.Add(data.playerID, data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) for an unknown player.
	/// </summary>
	public static PlayerData GetData(int playerID)
	{
		PlayerData data = null;
		if (!Inst.dicData.TryGetValue(playerID, out data))
			Debug.LogErrorFormat("[TBL] {0} : player({1}) is not exists!", Inst.ToString(), playerID);
		return data;
	}

	public static Dictionary<int, PlayerData> GetPlayerDataList()
	{
		return Inst.dicData;
	}

	public static int GetCount()
	{
		return Inst.dicData.Count;
	}
}
