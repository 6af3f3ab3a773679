/*
 * Plain data holder pairing an ID with a rank and point value.
 */
using UnityEngine;

namespace Club
{

	public class WarDetail
	{
		public int			uID;
		public int			rank;
		public int			point;
	}
}
