/*
 * Keeps the list of club wars and answers lookups by club key or by war uID. IsWarEnd stops at the
 * first war with a matching uID, while RefreshMatchPoint updates every war that shares it. An
 * unknown key gives false or makes no change.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Club
{
	public class WarManager
	{
        public WarManager()
        {
            wars = new List<War>();
        }

        public List<Club.War> wars { get; private set; }

		public void Clear()
		{
            wars.Clear();	
		}

        public bool IsMyTerritory(int clubKey)
        {
            if(wars == null || wars.Count < 1)
            {
                return false;
            }

            foreach(var war in wars)
            {
                // Compares against each war's owning club, read through clubInfo.clubBase, and not
                // against its home or away sides.
                if(war.clubBase.clubKey == clubKey)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsWarEnd(int uID)
        {
            if(wars == null)
            {
                return false;
            }

            foreach(var war in wars)
            {
                if(war.uID == uID)
                {
                    return war.IsWarEnd();
                }
            }

            return false;
        }

        public void RefreshMatchPoint(int uID, int point)
        {
            if(wars == null)
            {
                return;
            }

            foreach(var war in wars)
            {
                if(war.uID == uID)
                {
                    war.RefreshPoint(point);
                }
            }
        }
	}
}
