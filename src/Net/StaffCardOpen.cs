/*
 * Holds the staff cards from one pack opening and looks them up by unique id.
 */
using System.Collections.Generic;

namespace Net
{
	/// <summary>Staff cards obtained by opening a staff pack.</summary>
	public class StaffCardOpen
	{
		public int openItemID;
		public int openCount;
		public List<StaffBase> obtainCards;

		public StaffCardOpen(int capacity)
		{
			obtainCards = new List<StaffBase>(capacity);
		}

		/// <summary>
		/// Returns the first card with that id, or null if none matches.
		/// </summary>
		public StaffBase Find(int uniqueID)
		{
			return obtainCards.Find(staff => staff.uniqueID == uniqueID);
		}
	}
}
