/*
 * Holds the state shared by the occupation history box and its panels. SetInfo carries the page
 * index, a turn count, the selected step and history tab, and one of each record kind. FieldRecord
 * and StadiumRecord hold the per-stadium data that the panels display.
 */
using System.Collections.Generic;

namespace ClubOccupyHistory
{
	public class SetInfo
	{
		public int pageIndex;

		public int turningCount;

		public FieldRecord fieldRecord;

		public Club.OccupyMatchRecords matchRecord;

		public StadiumRecord stadiumRecord;

		public bool isPrevRecord
		{
			get
			{
				// Only page index 1 counts as the previous record; 0 and every other value give
				// false.
				return (pageIndex == 1) ? true : false;
			}
		}

		public StepType stepType
		{
			get;
			private set;
		}

		public ClubHistoryTabType historyTabType
		{
			get;
			private set;
		}

		public SetInfo()
		{
			fieldRecord = new FieldRecord();
			matchRecord = new Club.OccupyMatchRecords();
			stadiumRecord = new StadiumRecord();
		}

		public void SetHistoryTab(ClubHistoryTabType type)
		{
			historyTabType = type;
		}

		public void SetStepType(StepType type)
		{
			stepType = type;
		}
	}

	public class FieldRecord
	{
		public int stadiumID;

		public int rank;

		public long point;

		public List<Club.OccupyUser> users;

		public List<Club.OccupyField> fields;

		public FieldRecord()
		{
			stadiumID = 0;
			rank = 0;
			point = 0L;
		}

		/// <summary>
		/// The constructor leaves users and fields null, so both must be assigned before Clear is
		/// called or it throws.
		/// </summary>
		public void Clear()
		{
			stadiumID = 0;
			rank = 0;
			point = 0L;
			users.Clear();
			fields.Clear();
		}
	}

	public class StadiumRecord
	{
		public int stadiumID;

		public Club.OccupyStadiumRecords records;

		public StadiumRecord()
		{
			stadiumID = 0;
		}
	}
}
