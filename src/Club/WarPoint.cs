/*
 * Stores one side's war score next to a uID. Refresh replaces the score, and IsUserClub tests
 * whether a given uID equals the stored one.
 */
using UnityEngine;

namespace Club
{
	public class WarPoint
	{
		public int uID;
		public int point;

        public WarPoint()
        { 
        }

        public void Refresh(int point)
        {
            this.point = point;
        }

        public bool IsUserClub(int uID)
        {
            if(this.uID == uID)
            {
                return true;
            }

            return false;
        }
	}
}
