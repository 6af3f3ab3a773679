/*
 * Turns a team's pitcher or batter records into text rows, one per player in list order, and shows
 * them joined by line breaks in one label. Either Apply overload replaces rows with a new list, so
 * rows only ever holds the last list applied.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>The match records of a team's pitchers or batters, one row a player.</summary>
public class MatchPlayerRecordListUI : UIBase
{
	[SerializeField] UILabel label_List;

	/// <summary>
	/// Rebuilt by each Apply call and kept for callers that read the rows after the label is set.
	/// </summary>
	public List<string> rows { get; private set; }

	public void Apply(List<PitcherRecord> records)
	{
		rows = new List<string>();
		// A null list leaves rows empty, so the label is cleared. Each row fills eleven slots: the
		// player name, then five pairs of a record name and its value.
		if (records != null)
			foreach (PitcherRecord r in records)
				rows.Add(string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10}", Manage.Utility.GetPlayerNameText(r.playerUID),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Inning), r.InningString,
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PHit), r.GetRecord(PitcherRecord.Type.PHit),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PRuns), r.GetRecord(PitcherRecord.Type.PRuns),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.P_Balls), r.GetRecord(PitcherRecord.Type.Balls),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.P_PStrikeOut), r.GetRecord(PitcherRecord.Type.PStrikeOut)));
		SetLabel(label_List, string.Join("\n", rows));
	}

	public void Apply(List<BatterRecord> records)
	{
		rows = new List<string>();
		if (records != null)
			foreach (BatterRecord r in records)
				rows.Add(string.Format("{0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10}", Manage.Utility.GetPlayerNameText(r.playerUID),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_AB), r.AB,
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_HIT), r.HIT,
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Homerun), r.GetRecord(BatterRecord.Type.Homerun),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_RBI), r.GetRecord(BatterRecord.Type.RBI),
					Manage.Utility.GetRecordName(UnitEnum.PlayerRecord.B_Balls), r.BSD));
		SetLabel(label_List, string.Join("\n", rows));
	}
}
