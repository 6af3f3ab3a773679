using UnityEngine;
using System.Collections.Generic;

/// <summary>The match records of a team's pitchers or batters, one row a player.</summary>
public class MatchPlayerRecordListUI : UIBase
{
	[SerializeField] UILabel label_List;

	public List<string> rows { get; private set; }

	public void Apply(List<PitcherRecord> records)
	{
		rows = new List<string>();
		if (records != null)
			foreach (PitcherRecord r in records)
				rows.Add(string.Format("{0} IP {1}.{2} H {3} R {4} BB {5} K {6}", r.playerUID,
					r.GetRecord(PitcherRecord.Type.Outs) / 3, r.GetRecord(PitcherRecord.Type.Outs) % 3,
					r.GetRecord(PitcherRecord.Type.PHit), r.GetRecord(PitcherRecord.Type.PRuns),
					r.GetRecord(PitcherRecord.Type.Balls), r.GetRecord(PitcherRecord.Type.PStrikeOut)));
		SetLabel(label_List, string.Join("\n", rows));
	}

	public void Apply(List<BatterRecord> records)
	{
		rows = new List<string>();
		if (records != null)
			foreach (BatterRecord r in records)
				rows.Add(string.Format("{0} {1}-{2} HR {3} RBI {4} BB {5}", r.playerUID, r.HIT, r.AB,
					r.GetRecord(BatterRecord.Type.Homerun), r.GetRecord(BatterRecord.Type.RBI), r.BSD));
		SetLabel(label_List, string.Join("\n", rows));
	}
}
