/*
 * Shows the season's pitcher ranking as a sortable list with two sets of eight columns, chosen by
 * isNextRecord. Apply fills the column headers first, then the rows, then the title and
 * description labels. RefreshRecordTitle assigns the sort tags and picks a default sort when none
 * is set. RefreshRecordList then asks the season manager to rebuild its ranking and reads the
 * pitcher list in the current sort. The rows are reversed when sortLesser is set and kept to the
 * user's team when that view is on. All of this is read through the shared SeasonManager singleton
 * rather than from the Apply argument.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class SeasonMainPitcherRecordUI : SeasonPlayerRecordListGroupUI
{
	protected SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
	protected Season.PlayerRecRanking seasonRecRanking { get { return seasonMgr.playerRecRanking; } }

	/// <summary>
	/// Headers must be set before the list, because RefreshRecordTitle may replace sortType None
	/// with a default that RefreshRecordList then reads.
	/// </summary>
	public void Apply(TeamRecord teamRecord)
	{
		RefreshRecordTitle();
		RefreshRecordList();
		SetTitle(900307); // 투수 기록
		SetDescLabel(911084);
	}

	//===================================================================
	// refresh
	//===================================================================
	protected override void RefreshRecordTitle()
	{
		// The first page sets the eight headers at slots 0 to 7 with the main pitching stats and
		// defaults to ERA; the other page uses strikeouts, hits and similar totals and defaults to
		// strikeouts.
		if (!isNextRecord)
		{
			SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Utility.GetString(900143));
			SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Utility.GetString(900146));
			SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Utility.GetString(900121));
			SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Utility.GetString(900123));
			SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Utility.GetString(900124));
			SetSortTag(5, UnitEnum.PlayerRecord.P_Hold, Utility.GetString(900147));
			SetSortTag(6, UnitEnum.PlayerRecord.P_Inning, Utility.GetString(900133));
			SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Utility.GetString(900137));
			// The default only applies while no sort has been chosen, so a column the user picked
			// survives a refresh or a page switch whose stat it shares.
			if (sortType == UnitEnum.PlayerRecord.None)
			{
				sortType = UnitEnum.PlayerRecord.P_ERA;
				sortLesser = false;
			}
		}
		else
		{
			SetSortTag(0, UnitEnum.PlayerRecord.P_PStrikeOut, Utility.GetString(900129));
			SetSortTag(1, UnitEnum.PlayerRecord.P_PHit, Utility.GetString(900126));
			SetSortTag(2, UnitEnum.PlayerRecord.P_PHomerun, Utility.GetString(900127));
			SetSortTag(3, UnitEnum.PlayerRecord.P_PRuns, Utility.GetString(900128));
			SetSortTag(4, UnitEnum.PlayerRecord.P_Balls, Utility.GetString(900110));
			SetSortTag(5, UnitEnum.PlayerRecord.P_CG, Utility.GetString(900131));
			SetSortTag(6, UnitEnum.PlayerRecord.P_SHO, Utility.GetString(900132));
			SetSortTag(7, UnitEnum.PlayerRecord.P_QS, Utility.GetString(900139));
			if (sortType == UnitEnum.PlayerRecord.None)
			{
				sortType = UnitEnum.PlayerRecord.P_PStrikeOut;
				sortLesser = false;
			}
		}

		SortList(sortType, sortLesser);
	}
	protected override void RefreshRecordList()
	{
		// Rows are rebuilt from scratch on every refresh, so the ranking must be recomputed before
		// it is read.
		ClearRecords();

		seasonMgr.RefreshPlayerRecRanking();
		// The inning requirement flag is only passed for the all-teams view; the user-team view
		// always passes false, so every one of the user's pitchers can appear even on ERA or WHIP.
		List<PitcherRecord> list = seasonRecRanking.GetPitcherRecordRanking(sortType, !isUserTeam ? IsRequireInning(sortType) : false, true);
		if (sortLesser)
			list.Reverse();

		// Rank counts only the rows that are shown. For example, with five records where the
		// user's pitchers sit at indices 1 and 3 and the user-team view is on, they get ranks 1
		// and 2.
		int rank = 0;
		int count = list.Count;
		for (int i = 0; i < count; ++i)
		{
			PitcherRecord record = list[i];
			// This local shadows the field: it says whether this record's team is the user's,
			// while this.isUserTeam is the view filter.
			bool isUserTeam = seasonMgr.IsUserTeam(record.teamID);
			if (this.isUserTeam && !isUserTeam)
				continue;

			ApplyRecord(++rank, record, true, isUserTeam);
		}

		this.RefreshUI();
	}

	/// <summary>
	/// Only ERA and WHIP return true, because those are the ratio stats. Every listed counting stat
	/// and any unlisted type returns false.
	/// </summary>
	private bool IsRequireInning(UnitEnum.PlayerRecord type)
	{
		switch (type)
		{
		case UnitEnum.PlayerRecord.P_ERA: case UnitEnum.PlayerRecord.P_WHIP:
			return true;

		case UnitEnum.PlayerRecord.P_PStrikeOut:case UnitEnum.PlayerRecord.P_Game: 
		case UnitEnum.PlayerRecord.P_Win:	case UnitEnum.PlayerRecord.P_Lose: case UnitEnum.PlayerRecord.P_Hold: 
		case UnitEnum.PlayerRecord.P_Save: case UnitEnum.PlayerRecord.P_Inning: case UnitEnum.PlayerRecord.P_PHit: 
		case UnitEnum.PlayerRecord.P_PHomerun: case UnitEnum.PlayerRecord.P_PRuns: case UnitEnum.PlayerRecord.P_Balls: 
		case UnitEnum.PlayerRecord.P_BallD: case UnitEnum.PlayerRecord.P_CG: case UnitEnum.PlayerRecord.P_SHO: 
		case UnitEnum.PlayerRecord.P_QS:
			return false;

		default:
			return false;
		}
	}

	//===================================================================
	// event
	//===================================================================
	public void OnClickSoundChoice()
	{
	}
}
