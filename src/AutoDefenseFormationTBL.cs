using System.Collections.Generic;
using Match;

/// <summary>
/// Automatic defence formations: the situation each row covers (score difference, inning, count,
/// runners and their speed, batter speed, power and hand) and the formation group it sets. The
/// row with the lowest uID that fits wins.
/// </summary>
public class AutoDefenseFormationTBL : Singleton<AutoDefenseFormationTBL>, ITable
{
	private List<AutoFormationData> lstData = new List<AutoFormationData>();

	public override string ToString()
	{
		return string.Format("AutoDefenseFormationTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AutoDefenseFormationTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: uID, formation group, auto icon (1), then scoreMin, scoreMax, inningMin, inningMax, outCountMin, outCountMax, strikeCountMin, strikeCountMax, ballCountMin, ballCountMax, runnerEmpty, runner1B, runner2B, runner3B, runner1B2B, runner1B3B, runner2B3B, runnerFull, runner1BSpeedMin, runner1BSpeedMax, runner2BSpeedMin, runner2BSpeedMax, runner3BSpeedMin, runner3BSpeedMax, hitterSpeedMin, hitterSpeedMax, hitterPowerMin, hitterPowerMax, HitType.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			AutoFormationData data = new AutoFormationData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.formationGroupID = int.Parse(cells[i++]);
			data.isAutoIcon = int.Parse(cells[i++]) == 1;
			data.scoreMin = int.Parse(cells[i++]);
			data.scoreMax = int.Parse(cells[i++]);
			data.inningMin = int.Parse(cells[i++]);
			data.inningMax = int.Parse(cells[i++]);
			data.outCountMin = int.Parse(cells[i++]);
			data.outCountMax = int.Parse(cells[i++]);
			data.strikeCountMin = int.Parse(cells[i++]);
			data.strikeCountMax = int.Parse(cells[i++]);
			data.ballCountMin = int.Parse(cells[i++]);
			data.ballCountMax = int.Parse(cells[i++]);
			data.runnerEmpty = int.Parse(cells[i++]);
			data.runner1B = int.Parse(cells[i++]);
			data.runner2B = int.Parse(cells[i++]);
			data.runner3B = int.Parse(cells[i++]);
			data.runner1B2B = int.Parse(cells[i++]);
			data.runner1B3B = int.Parse(cells[i++]);
			data.runner2B3B = int.Parse(cells[i++]);
			data.runnerFull = int.Parse(cells[i++]);
			data.runner1BSpeedMin = int.Parse(cells[i++]);
			data.runner1BSpeedMax = int.Parse(cells[i++]);
			data.runner2BSpeedMin = int.Parse(cells[i++]);
			data.runner2BSpeedMax = int.Parse(cells[i++]);
			data.runner3BSpeedMin = int.Parse(cells[i++]);
			data.runner3BSpeedMax = int.Parse(cells[i++]);
			data.hitterSpeedMin = int.Parse(cells[i++]);
			data.hitterSpeedMax = int.Parse(cells[i++]);
			data.hitterPowerMin = int.Parse(cells[i++]);
			data.hitterPowerMax = int.Parse(cells[i++]);
			data.HitType = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		lstData.Sort((a, b) => a.uID.CompareTo(b.uID));
		return true;
	}

	public static List<AutoFormationData> GetDataList()
	{
		return Inst.lstData;
	}

	/// <summary>
	/// The row of uID; an uID past the rows (no row fitted) gives the last row, the default
	/// formation. Null only when the table is empty.
	/// </summary>
	public static AutoFormationData GetFormationData(int uID)
	{
		AutoFormationData ret = null;
		foreach (AutoFormationData data in Inst.lstData)
		{
			if (data.uID <= uID)
				ret = data;
		}
		return ret;
	}
}
