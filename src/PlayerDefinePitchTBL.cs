using System.Collections.Generic;

/// <summary>
/// Pitches (PlayerDefinePitch), keyed by pitch ID.
/// </summary>
public class PlayerDefinePitchTBL : Singleton<PlayerDefinePitchTBL>, ITable
{
	private Dictionary<int, PlayerDefinePitch> dicData = new Dictionary<int, PlayerDefinePitch>();

	public override string ToString()
	{
		return string.Format("PlayerDefinePitchTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefinePitchTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: pitch ID, detail kind (PitchDetailType), name string, common name string, turn,
	/// then the turn counts for averages 40-55, 56-70, 71-85, 86-100, 101-120, 121-150.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			PlayerDefinePitch data = new PlayerDefinePitch();
			int i = 0;
			data.pitchID = int.Parse(cells[i++]);
			data.pitchDetailID = (PlayerDefinePitch.PitchDetailType)int.Parse(cells[i++]);
			data.stringID = int.Parse(cells[i++]);
			data.commonStrID = int.Parse(cells[i++]);
			data.pitchTurn = byte.Parse(cells[i++]);
			data.pitchTurnCount4055 = byte.Parse(cells[i++]);
			data.pitchTurnCount5670 = byte.Parse(cells[i++]);
			data.pitchTurnCount7185 = byte.Parse(cells[i++]);
			data.pitchTurnCount86100 = byte.Parse(cells[i++]);
			data.pitchTurnCount101120 = byte.Parse(cells[i++]);
			data.pitchTurnCount121150 = byte.Parse(cells[i++]);
			dicData.Add(data.pitchID, data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for pitch 0 or an unknown pitch.
	/// </summary>
	public static PlayerDefinePitch GetData(int pitchID)
	{
		PlayerDefinePitch data = null;
		Inst.dicData.TryGetValue(pitchID, out data);
		return data;
	}

	/// <summary>
	/// The first pitch (lowest ID) of a detail kind; null when none has it.
	/// </summary>
	public static PlayerDefinePitch GetDataByDetailPitch(PlayerDefinePitch.PitchDetailType type)
	{
		PlayerDefinePitch ret = null;
		foreach (PlayerDefinePitch data in Inst.dicData.Values)
		{
			if (data.pitchDetailID == type && (ret == null || data.pitchID < ret.pitchID))
				ret = data;
		}
		return ret;
	}
}
