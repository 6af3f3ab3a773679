/*
 * Packs up to fifteen player record rankings into one long, four bits per record, so each ranking
 * holds 0 to 15. GetIndex maps a record type to its bit offset, and SetRanking and GetRanking mask
 * that nibble. ToString prints the raw value in hex, followed by each nonzero ranking.
 */
using UnityEngine;

public struct PlayerRecRank
{
	public long value;

	public PlayerRecRank(long value)
	{
		this.value = value;
	}

	/// <summary>
	/// Record types without an offset are ignored.
	/// </summary>
	public void SetRanking(UnitEnum.PlayerRecord recType, int ranking)
	{
		var index = GetIndex(recType);
		if (index < 0) return;

		// Clears the nibble before OR-ing the new one in, and only the low four bits of ranking
		// are kept. For example, B_HIT at offset 4 with ranking 3 contributes 0x30, while ranking
		// 17 is stored as 1.
		value &= ~(((long)0xF) << index);
		value |= (((long)(ranking & 0xF))) << index;
	}

	public int GetRanking(UnitEnum.PlayerRecord recType)
	{
		var index = GetIndex(recType);
		// Unmapped record types read as 0, the same as an unset ranking.
		if (index < 0) return 0;

		return (int)((value >> index) & 0xF);
	}

	/// <summary>
	/// Offsets step by 4 from 0 for B_AVG to 56 for P_Hold, leaving bits 60 to 63 unused; any other
	/// record type, including None, returns -1.
	/// </summary>
	private int GetIndex(UnitEnum.PlayerRecord recType)
	{
		switch(recType)
		{
			case UnitEnum.PlayerRecord.B_AVG:
				return 0;
			case UnitEnum.PlayerRecord.B_HIT:
				return 4;
			case UnitEnum.PlayerRecord.B_Homerun:
				return 8;
			case UnitEnum.PlayerRecord.B_StealSuccess:
				return 12;
			case UnitEnum.PlayerRecord.B_RBI:
				return 16;
			case UnitEnum.PlayerRecord.B_Runs:
				return 20;
			case UnitEnum.PlayerRecord.B_OBP:
				return 24;
			case UnitEnum.PlayerRecord.B_SLG:
				return 28;
			case UnitEnum.PlayerRecord.P_Win:
				return 32;
			case UnitEnum.PlayerRecord.P_Save:
				return 36;
			case UnitEnum.PlayerRecord.P_WHIP:
				return 40;
			case UnitEnum.PlayerRecord.P_Inning:
				return 44;
			case UnitEnum.PlayerRecord.P_PStrikeOut:
				return 48;
			case UnitEnum.PlayerRecord.P_ERA:
				return 52;
			case UnitEnum.PlayerRecord.P_Hold:
				return 56;
		}

		return -1;
	}

	public override string ToString()
	{
		string str = string.Empty;
		int ranking = 0;
		UnitEnum.PlayerRecord check = UnitEnum.PlayerRecord.None;

		check = UnitEnum.PlayerRecord.B_AVG;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_HIT;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_Homerun;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_StealSuccess;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_RBI;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_Runs;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_OBP;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.B_SLG;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_Win;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_Save;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_WHIP;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_Inning;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_PStrikeOut;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_ERA;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		check = UnitEnum.PlayerRecord.P_Hold;
		ranking = GetRanking(check);
		if (0 < ranking) { str += string.Format(", {0}({1})", check, ranking); }

		// Example: B_HIT 3 and P_Win 2 give "0x0000000200000030 , B_HIT(3), P_Win(2)", since each
		// entry carries its own leading comma.
		return string.Format("0x{0:X16} {1}", value, str);
	}
}
