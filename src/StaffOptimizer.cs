/*
 * Picks a recommended staff line-up for a roster and compares it with the line-up currently
 * assigned. StaffInfo scores each staff by how many roster players its effect applies to and by
 * its total stat, and its Compare defines the ranking both rankers use. OptimizeStaff feeds owned
 * staff and roster players to AllStaffRanker, which takes staff in rank order while keeping at
 * most one per position and one per staffNO. CompareStaff then checks a line-up against the roster
 * position by position.
 */
using System.Collections.Generic;

public class StaffOptimizer
{
	public class StaffInfo
	{
		/***********************************************************
 		* public : property
 		***********************************************************/
		public StaffBase	staff		{get; private set;}
		public int staffNO { get { return staff.staffNO; } }
		public int staffID { get { return staff.staffID; } }
		public int uniqueID { get { return staff.uniqueID; } }
		public StaffPosition position { get { return staff.enum_position; } }
		public int kind { get { return staff.kind; } }
		public int apply { get; private set; }
		public int	ability		{get; private set;}
		
		public StaffInfo(StaffBase staff, List<PlayerBase> players)
		{
			this.staff	= staff;
			// Both scores are computed once here against the given players, so a StaffInfo does
			// not follow later roster changes.
			apply		= GetApplyCount(staff, players);
			ability		= GetStatAbility(staff);
		}
		
		/***********************************************************
 		* private : Method
 		***********************************************************/
		private int GetApplyCount(StaffBase staff, List<PlayerBase> players)
		{
			int totCnt = 0;
			int reCnt = 0;
			Staff.Utility.GetEffectApplyCount(staff, players, ref totCnt, ref reCnt);
			// Adds both counts filled by GetEffectApplyCount into a single apply score.
			return totCnt + reCnt;
		}
		
		private int GetStatAbility(StaffBase staff)
		{
			return staff.totalStat;
		}
		
		/***********************************************************
 		* static : sorting method
 		***********************************************************/
		public static int Compare(StaffInfo left, StaffInfo right)
		{
			if(left.apply < right.apply)		return 1;
			if(left.apply > right.apply)		return -1;
			if(left.ability < right.ability)	return 1;
			if(left.ability > right.ability)	return -1;
			if(left.kind < right.kind)			return 1;
			if(left.kind > right.kind)			return -1;
			if(left.staffID > right.staffID)	return 1;
			if(left.staffID < right.staffID)	return -1;
			if(left.uniqueID > right.uniqueID)	return 1;
			if(left.uniqueID < right.uniqueID)	return -1;
			return 0;
		}
	}


	/***********************************************************
 	* public
 	***********************************************************/
	public static bool OptimizeStaff(out List<StaffBase> staffs, int rosterNo)
	{
		List<StaffBase> hasStaffs		= Singleton<StaffManager>.Inst.GetStaffs();
		List<PlayerBase> rosterPlayers	= Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo);
		
		IStaffRanker ranker = new AllStaffRanker();
		staffs = ranker.GetTopStaffs(hasStaffs, rosterPlayers);
		// Returns false when no staff could be chosen; staffs still holds the empty list.
		return 0 < staffs.Count ? true : false;
	}

	public static bool CompareStaff(List<StaffBase> staffs, int rosterNo)
	{
		List<StaffBase> rosterStaffs = Singleton<StaffManager>.Inst.GetRosterList(rosterNo);
		// A size mismatch already shows the line-ups differ.
		if(rosterStaffs.Count != staffs.Count)
			return false;

		if(false == IsEqualStaff(StaffPosition.Manager, staffs, rosterStaffs))
			return false;

		if(false == IsEqualStaff(StaffPosition.Head, staffs, rosterStaffs))
			return false;

		if(false == IsEqualStaff(StaffPosition.Pitcher, staffs, rosterStaffs))
			return false;

		if(false == IsEqualStaff(StaffPosition.Batter, staffs, rosterStaffs))
			return false;

		return true;
	}
	
	/***********************************************************
 	* private
 	***********************************************************/
	private static bool IsEqualStaff(StaffPosition pos, List<StaffBase> lstLeft, List<StaffBase> lstRight)
	{
		// Only the first staff for the position in each list is compared. Two empty positions
		// count as equal, and one empty with one filled counts as different.
		StaffBase left = GetPosStaff(pos, lstLeft);
		StaffBase right = GetPosStaff(pos, lstRight);
		if(left == null && right == null)			return true;
		else if(left == null || right == null)		return false;
		return left.uniqueID == right.uniqueID ? true : false;
	}

	private static StaffBase GetPosStaff(StaffPosition pos, List<StaffBase> staffs)
	{
		foreach(StaffBase staff in staffs)
		{
			if(staff.enum_position != pos)
				continue;
			return staff;
		}
		return null;
	}

	/***********************************************************
 	* interface
 	***********************************************************/
	public interface IStaffRanker
	{
		List<StaffBase> GetTopStaffs(List<StaffBase> allStaffs, List<PlayerBase> players);
	}
	
	
	/***********************************************************
 	* staff single position ranker
 	***********************************************************/
	public class PosStaffRanker : IStaffRanker
	{
		/// <summary>
		/// Cached in a static field, so every Sort call reuses one delegate.
		/// </summary>
		static System.Comparison<StaffInfo> comparsionFunc = (left, right) => StaffInfo.Compare(left, right);
		/// <summary>
		/// Reused by each Apply call, so its contents describe only the position applied last.
		/// </summary>
		List<StaffInfo> lstStaff = new List<StaffInfo>(100);

		private bool Apply(StaffPosition pos, List<StaffBase> staffs, List<PlayerBase> players)
		{
			if(null == staffs || null == players)
				return false;

			lstStaff.Clear();
			foreach(StaffBase staff in staffs)
			{
				if(null == staff)
					continue;
				if(pos != staff.enum_position)
					continue;
				lstStaff.Add(new StaffInfo(staff, players));
			}
			lstStaff.Sort(comparsionFunc);
			return 0 < lstStaff.Count ? true : false;
		}

		/// <summary>
		/// Takes the highest-ranked staff whose staffNO is not already selected, so one staffNO
		/// cannot fill two positions. Returns false if every candidate clashes.
		/// </summary>
		private bool Picking(List<StaffBase> selectedStaffs)
		{
			foreach(StaffInfo staffInfo in lstStaff)
			{
				bool isOverlap = false;
				foreach(StaffBase staff in selectedStaffs)
				{
					if(staffInfo.staffNO != staff.staffNO)
						continue;
					
					isOverlap = true;
					break;
				}
				if(true == isOverlap)
					continue;
				
				selectedStaffs.Add(staffInfo.staff);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Fills positions in the fixed order Manager, Head, Pitcher, Batter, so earlier positions
		/// get first claim on a shared staffNO.
		/// </summary>
		public List<StaffBase> GetTopStaffs(List<StaffBase> allStaffs, List<PlayerBase> players)
		{
			List<StaffBase> selectedStaffs = new List<StaffBase>(4);
			
			if(true == Apply(StaffPosition.Manager, allStaffs, players))
				Picking(selectedStaffs);
			if(true == Apply(StaffPosition.Head, allStaffs, players))
				Picking(selectedStaffs);
			if(true == Apply(StaffPosition.Pitcher, allStaffs, players))
				Picking(selectedStaffs);
			if(true == Apply(StaffPosition.Batter, allStaffs, players))
				Picking(selectedStaffs);
			return selectedStaffs;
		}
	}
	
	
	
	/***********************************************************
 	* staff position overlap possible ranker
 	***********************************************************/
	public class AllStaffRanker : IStaffRanker
	{
		static System.Comparison<StaffInfo> comparsionFunc = (left, right) => StaffInfo.Compare(left, right);
		List<StaffInfo> lstStaff = new List<StaffInfo>(100);

		private bool Apply(List<StaffBase> staffs, List<PlayerBase> players)
		{
			if(null == staffs || null == players)
				return false;

			lstStaff.Clear();
			foreach(StaffBase staff in staffs)
			{
				if(null == staff)
					continue;
				lstStaff.Add(new StaffInfo(staff, players));
			}
			lstStaff.Sort(comparsionFunc);
			return 0 < lstStaff.Count ? true : false;
		}

		private bool Picking(List<StaffBase> selectedStaffs)
		{
			// Marks taken positions, using the position's integer value as the bit index.
			Bit32Flag occupied = new Bit32Flag(0);
			selectedStaffs.Clear();
			
			foreach(StaffInfo staffInfo in lstStaff)
			{
				// A staff is skipped if its position is taken or its staffNO is already chosen, so
				// a lower-ranked staff can still win a position. Example: if the top two are both
				// Pitchers, the second is skipped and the next non-Pitcher is considered.
				if(true == occupied.IsActive((int)staffInfo.position))
					continue;

				bool isOverlap = false;
				foreach(StaffBase staff in selectedStaffs)
				{
					if(staffInfo.staffNO != staff.staffNO)
						continue;
					
					isOverlap = true;
					break;
				}
				if(true == isOverlap)
					continue;
				
				occupied.Active((int)staffInfo.position);
				selectedStaffs.Add(staffInfo.staff);
			}
			return true;
		}
		
		/// <summary>
		/// Returns an empty list when either input is null or there are no staff.
		/// </summary>
		public List<StaffBase> GetTopStaffs(List<StaffBase> allStaffs, List<PlayerBase> players)
		{
			List<StaffBase> selectedStaffs = new List<StaffBase>(4);
			if(true == Apply(allStaffs, players))
				Picking(selectedStaffs);
			return selectedStaffs;
		}
	}
}
