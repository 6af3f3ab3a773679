/*
 * Lists a team's notable game records in label slots under a title. Apply empties the slots, then
 * SetLabels checks four pitcher categories and five batter categories in a fixed order. Each
 * category whose leader has a non-zero value yields one line, built by GetPitcherMainRecord or
 * GetBatterMainRecord. Those methods sort the team's record list by that category and name up to
 * three players. When no category qualifies, one fallback line is shown. With isWatch set, an
 * overlay and a mask are also shown.
 */
using UnityEngine;

public class MatchResultTeamRecUI : UIBase
{
	/// <summary>
	/// Slot indices used by ClearLabels; SetLabels instead writes slots through a running counter
	/// that starts at 0.
	/// </summary>
	enum StringUIS_Index
	{
		TEAM_REC_1 = 0,
		TEAM_REC_2 = 1,
		TEAM_REC_3 = 2,
	}

	[SerializeField]
	private UILabel				label_title;
	[SerializeField]
	private Unit.StringUIs		unit_records;
	[SerializeField]
	private GameObject			noonResultGroup;
	[SerializeField]
	private UISprite			uiMask;

	#region global members

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	#endregion
	/// <summary>
	/// ClearLabels must run before SetLabels, which writes only as many slots as it finds
	/// categories. Without it, lines from an earlier Apply would stay visible.
	/// </summary>
	public void Apply(int title, TeamRecord record, bool isWatch = false)
	{
		SetNoneResult(isWatch);

		// 타이틀
		UIUtil.SetLabel(label_title, title);

		// 레이블 클리어
		ClearLabels();

		// 결과 레이블 셋팅
		SetLabels(record);
	}

	public void ClearLabels()
	{
		Unit.StringUIs.SetLabel(unit_records, (int)StringUIS_Index.TEAM_REC_1, string.Empty);
		Unit.StringUIs.SetLabel(unit_records, (int)StringUIS_Index.TEAM_REC_2, string.Empty);
		Unit.StringUIs.SetLabel(unit_records, (int)StringUIS_Index.TEAM_REC_3, string.Empty);
	}
	
	void SetLabels(TeamRecord record)
	{

		// _index is the next slot to fill and grows by one for each category found, in the order
		// below.
		int _index = 0;
		string _desc = string.Empty;

		// The Get methods append to desc instead of replacing it, so _desc is reset after each
		// written line. Otherwise the next category would repeat this text.
		if (GetPitcherMainRecord(record, PitcherRecord.Type.SHO, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}

		if (GetPitcherMainRecord(record, PitcherRecord.Type.CG, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}

		if (GetPitcherMainRecord(record, PitcherRecord.Type.QS, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}

		if (GetPitcherMainRecord(record, PitcherRecord.Type.PStrikeOut, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}
		
		if (GetBatterMainRecord(record, BatterRecord.Type.Homerun, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}
		
		if (GetBatterMainRecord(record, BatterRecord.Type.Hit3, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}
		
		if (GetBatterMainRecord(record, BatterRecord.Type.Hit2, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}
		
		if (GetBatterMainRecord(record, BatterRecord.Type.StealSuccess, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}

		if (GetBatterMainRecord(record, BatterRecord.Type.Hit1, ref _desc))
		{
			unit_records.Apply(_index, _desc);
			_index++;
			_desc = string.Empty;
		}
		
		// No category had a non-zero leader, so slot 0 gets fallback text 911635.
		if (_index == 0)
		{
			_desc = Manage.Utility.GetString(911635);
			unit_records.Apply(_index, _desc);
		}

	}

	/// <summary>
	/// isWatch turns on both noonResultGroup and uiMask and fills the child label
	/// Label_NoneResultDesc. When false, both are hidden and that label is left unchanged.
	/// </summary>
	void SetNoneResult(bool isWatch)
	{
		UIUtil.SetActive(noonResultGroup, isWatch);

		if (isWatch)
		{
			UIUtil.SetLabel(transform, ("Label_NoneResultDesc"), 972013);
		}

		UIUtil.SetActive(uiMask, isWatch);
	}


	/// <summary>
	/// Maps the type to its name text and wraps it with format 911636. A type outside the switch
	/// still gets wrapped, with an empty name.
	/// </summary>
	string GetBatterRecordTitle(BatterRecord.Type type)
	{
		string _type = string.Empty;

		switch (type)
		{
		case BatterRecord.Type.Homerun:			
			_type = Manage.Utility.GetString(900106);
			break;
		case BatterRecord.Type.RBI:				
			_type = Manage.Utility.GetString(900107);
			break;
		case BatterRecord.Type.Hit3:			
			_type = Manage.Utility.GetString(900105);
			break;
		case BatterRecord.Type.Hit2:			
			_type = Manage.Utility.GetString(900104);
			break;
		case BatterRecord.Type.StealSuccess:	
			_type = Manage.Utility.GetString(900112);
			break;
		case BatterRecord.Type.Hit1:			
			_type = Manage.Utility.GetString(900114);
			break;
		}

		return Manage.Utility.GetStringFormat(911636, _type);
	}

	string GetPitcherRecordTitle(PitcherRecord.Type type)
	{
		string _type = string.Empty;

		switch (type)
		{
		case PitcherRecord.Type.SHO:			
			_type = Manage.Utility.GetString(900132);
			break;
		case PitcherRecord.Type.CG:				
			_type = Manage.Utility.GetString(900131);
			break;
		case PitcherRecord.Type.QS:				
			_type = Manage.Utility.GetString(900139);
			break;
		case PitcherRecord.Type.PStrikeOut:		
			_type = Manage.Utility.GetString(900129);
			break;
		}

		return Manage.Utility.GetStringFormat(911636, _type);	
	}

	/// <summary>
	/// Sorts record.batterRecords in place with the comparer for the type, which reorders the
	/// TeamRecord's own list. If the first entry is non-zero, it appends the title, then walks
	/// entries until the first zero, so the comparer must place non-zero values ahead of zeros. The
	/// first three positions each add one name and value through format 915058; positions after
	/// that only add to leftCount.
	/// </summary>
	bool GetBatterMainRecord(TeamRecord record, BatterRecord.Type type, ref string desc)
	{
		if (record.batterRecords == null)
		{
			return false;
		}

		switch (type)
		{
		case BatterRecord.Type.Homerun:			
			record.batterRecords.Sort(BatterRecord.CompareByHomerun);
			break;
		case BatterRecord.Type.RBI:				
			record.batterRecords.Sort(BatterRecord.CompareByRBI);
			break;
		case BatterRecord.Type.Hit3:			
			record.batterRecords.Sort(BatterRecord.CompareByHit3);
			break;
		case BatterRecord.Type.Hit2:			
			record.batterRecords.Sort(BatterRecord.CompareByHit2);
			break;
		case BatterRecord.Type.StealSuccess:	
			record.batterRecords.Sort(BatterRecord.CompareByStealSuccess);
			break;
		case BatterRecord.Type.Hit1:			
			record.batterRecords.Sort(BatterRecord.CompareByHit1);
			break;
		}

		// Example: home runs of 2, 1, 1, 1, 0 give three names, stop at the zero and leave
		// leftCount at 1, so the text is wrapped by format 910908 with 1. An entry with playerUID
		// 0 or no table row still uses up one of the three positions but adds no name.
		int leftCount = 0;

		// Index 0 is read only when the list holds at least one entry.
		if (0 < record.batterRecords.Count && record.batterRecords[0].GetRecord(type) != 0)
		{
			desc += GetBatterRecordTitle(type);

			for (int i = 0; i < record.batterRecords.Count; i++)
			{
				if (record.batterRecords[i].GetRecord(type) == 0)
				{
					break;
				}
				if (3 <= i)
				{
					leftCount++;
				}
				else
				{				
					PlayerData player = (0 < record.batterRecords[i].playerUID) ? PlayerTBL.GetData(record.batterRecords[i].playerUID) : null;
					if (player != null)
					{
						desc += " ";
						desc += Manage.Utility.GetStringFormat(915058, player.name, record.batterRecords[i].GetRecord(type));
					}
				}
			}

			desc = (0 < leftCount) ? Manage.Utility.GetStringFormat(910908, desc, leftCount) : desc;	
			return true;
		}		
		
		// Reached when the list is empty or its top value is zero. Returns true only if the
		// caller's desc already held text, which it never does from SetLabels.
		return string.IsNullOrEmpty(desc) ? false : true;
	}

	/// <summary>
	/// Walks pitcherRecords the same way as GetBatterMainRecord, but joins entries with two spaces,
	/// and both paths share the final return.
	/// </summary>
	bool GetPitcherMainRecord(TeamRecord record, PitcherRecord.Type type, ref string desc)
	{
		if (record.pitcherRecords == null)
		{
			return false;
		}

		switch (type)
		{
		case PitcherRecord.Type.SHO:			
			record.pitcherRecords.Sort(PitcherRecord.CompareBySHO);
			break;
		case PitcherRecord.Type.CG:				
			record.pitcherRecords.Sort(PitcherRecord.CompareByCG);
			break;
		case PitcherRecord.Type.QS:				
			record.pitcherRecords.Sort(PitcherRecord.CompareByQS);
			break;
		case PitcherRecord.Type.PStrikeOut:	
			record.pitcherRecords.Sort(PitcherRecord.CompareByPStrikeOut);
			break;
		}

		int leftCount = 0;

		if (0 < record.pitcherRecords.Count && record.pitcherRecords[0].GetRecord(type) != 0)
		{
			desc += GetPitcherRecordTitle(type);
			
			for (int i = 0; i < record.pitcherRecords.Count; i++)
			{
				if (record.pitcherRecords[i].GetRecord(type) == 0)
				{
					break;
				}
				if (3 <= i)
				{
					leftCount++;
				}
				else
				{
					PlayerData player = (0 < record.pitcherRecords[i].playerUID) ? PlayerTBL.GetData(record.pitcherRecords[i].playerUID) : null;

					if (player != null)
					{
						// SHO, CG and QS show only the player name inside a color tag that [-]
						// closes; PStrikeOut adds the value through format 915059.
						switch (type)
						{
						case PitcherRecord.Type.QS:
						case PitcherRecord.Type.CG:
						case PitcherRecord.Type.SHO:
							desc	= string.Format("{0}  [{1}]{2}[-]", desc, "8E97A7", player.name);
							break;
						case PitcherRecord.Type.PStrikeOut:
							desc	= string.Format("{0}  {1}", desc, Manage.Utility.GetStringFormat(915059, player.name, record.pitcherRecords[i].GetRecord(type)));
							break;
						default:
							desc	= string.Format("{0}  {1}", desc, Manage.Utility.GetStringFormat(915058, player.name, record.pitcherRecords[i].GetRecord(type)));
							break;
						}
					}
				}
			}
			
			// After this, desc holds at least the title, so the shared return below reports true.
			desc = (0 < leftCount) ? Manage.Utility.GetStringFormat(910908, desc, leftCount) : desc;	
		}

		return string.IsNullOrEmpty(desc) ? false : true;
	}
}
