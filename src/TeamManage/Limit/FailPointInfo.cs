/*
 * Sums a fail point for a target over its materials. Each material adds an enchant-based value for
 * the target's break value, plus overall-based and level-based fail points from separate tables.
 * nextPoint is zeroed on each Apply, so a null target or an empty list returns 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeamManage.Limit
{
	public class FailPointInfo
	{
		public int nextPoint;

		public FailPointInfo()
		{			
			
		}

		public int Apply(PlayerBase target, List<PlayerBase> materials)
		{
			nextPoint = 0;
			if(null != target && null != materials && 0 < materials.Count)
			{
				foreach(var material in materials)
				{
					nextPoint += CalcFailPoint(target, material);
				}				
			}
			return nextPoint;
		}

		private int CalcFailPoint(PlayerBase target, PlayerBase mat)
		{
			var enchantData = LimitBreakFailEnchantPointTBL.GetData(target.cardKind, mat.cardKind, target.breakValue);
			var ovrData = LimitBreakFailOVRPointTBL.GetData(mat.cardKind, target.overall, mat.overall);
			var levelData = LimitBreakFailLevelPointTBL.GetData(mat.cardKind, mat.playerLevel);

			return enchantData.GetEnchant(mat.playerEnchant) + ovrData.failPoint + levelData.failPoint;
		}
	}	
}
