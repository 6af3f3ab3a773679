/*
 * Pairs a club's base data with its war score. Both are created once in the constructor and are
 * read-only from outside, so RefreshPoint updates the existing WarPoint in place.
 */
using UnityEngine;

namespace Club
{
	public class WarClub 
	{
        public WarClub()
        {
            warPoint = new WarPoint();
            clubBase = new ClubBase();
        }

        public WarPoint warPoint { get; private set; }
        public ClubBase clubBase { get; private set; }

        public void Setting()
        {
        }

        public void RefreshPoint(int point)
        {
            warPoint.Refresh(point);
        }
	}
}
