/*
 * Holds a list of synergy ids and, for a given player, returns the synergy rows from
 * PlayerSynergyTBL whose player list includes that player.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Synergy
{
	public struct IDs
	{
		/// <summary>
		/// Created on first Add. A copy of the struct made before then gets its own list on its own
		/// Add, while copies made afterwards share this one.
		/// </summary>
		private List<int> synergyIDs;

		//---------------------------------------------------------------------
		public bool isValid { get { return (null != synergyIDs && 0 < synergyIDs.Count)? true : false; } }
		public int Count { get { return (null != synergyIDs)? synergyIDs.Count : 0; } }
		public int this[int idx] { get { return (isValid)? synergyIDs[idx] : 0; } }

		public void Add(int _ID)
		{
			if (null == synergyIDs) { synergyIDs = new List<int>(); }
			synergyIDs.Add (_ID);
		}

		public bool Remove(int _ID)
		{
			if ( false == isValid ) { return false; }
			return synergyIDs.Remove(_ID);
		}

		public List<SynergyData> GetAdjustSynergyList(int playerID)
		{
			if (false == isValid ) { return null; }
			List<SynergyData> pList = new List<SynergyData>();
			// The break adds each synergy at most once, ids with no row are skipped, and an empty
			// result comes back as null. Example: for ids 10 and 20, with the player listed only
			// in row 20, the result holds row 20 alone.
			for (int i = 0; i < Count; ++i)
			{
				SynergyData pData = PlayerSynergyTBL.GetData(synergyIDs[i]);
				if ( null != pData )
				{
					for (int p = 0; p < pData.lstPlayers.Count; ++p)
					{
						if ( pData.lstPlayers[p].playerID == playerID)
						{
							pList.Add(pData);
							break;
						}
					}
				}
			}
			return (0 < pList.Count)? pList : null;
		}

	}

}
