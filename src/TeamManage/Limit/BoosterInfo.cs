/*
 * Computes a limit-break booster total for a target from a list of material players. Each
 * material's value comes from a basic point table plus overall-based and enchant-based
 * percentages. Values are grouped by material kind, each group is capped at its max, and the
 * capped groups are summed. Apply clears the previous result first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TeamManage.Limit
{
	public class BoosterInfo
	{
		public BoosterInfo()
		{
			dicData = new Dictionary<int, PointGroupInfo>();
		}

		public int keepBooster { get; private set; }
		public byte keepTargetBreakValue { get; private set; }
		/// <summary>
		/// Looks up the next break step, the target's break value + 1, using the summed booster.
		/// </summary>
		public LimitBreakBoosterData boosterData { get { return LimitBreakBoosterTBL.GetData((byte)(keepTargetBreakValue + 1), keepBooster); } }

		public Dictionary<int, PointGroupInfo> dicData { get; private set; }

		public int Apply(PlayerBase target, List<PlayerBase> materials)
		{
			Reset();
			if(null != target && null != materials && 0 < materials.Count)
			{
				foreach(var material in materials)
				{
					AddData(target, material);
				}
				foreach(var a in dicData)
				{
					keepBooster += a.Value.keepBooster;
				}
				keepTargetBreakValue = target.breakValue;
			}
			return keepBooster;
		}

		private void Reset()
		{
			keepBooster = 0;
			dicData.Clear();
		}

		private void AddData(PlayerBase target, PlayerBase mat)
		{
			var basicData = LimitBreakBasicPointTBL.GetData(target.cardKind, mat.cardKind);
			var ovrData = LimitBreakOVRPointTBL.GetData(mat.cardKind, target.overall, mat.overall);
			var enchData = LimitBreakEnchantPointTBL.GetData(mat.cardKind, mat.playerEnchant);

			// Example: basic 100, ovr 0.2 and enchant 0.1 give 100 * 1.3 = 130. The cast truncates
			// any fraction toward zero.
			var val = CalcBoosterValue(basicData.addPoint, ovrData.GetPerent(), enchData.GetPersent());
			PointGroupInfo group = null;
			// The first material of a kind fixes the group's cap from its maxPoint. Later
			// materials of that kind only add to the total.
			if(dicData.TryGetValue(basicData.materialKind, out group))
			{
				group.Add(val);
			}else{
				dicData.Add(basicData.materialKind, new PointGroupInfo(val, basicData.maxPoint));
			}
		}

		private int CalcBoosterValue(int basic, float ovrPoint, float enchant)
		{
			return (int)(basic * (1 + ovrPoint + enchant));
		}

		public class PointGroupInfo
		{
			public int playerKind;
			private int keep;
			private int max;

			/// <summary>
			/// Reset clears max, so it has to run before max is assigned.
			/// </summary>
			public PointGroupInfo(int val, int max)
			{
				Reset();
				this.max = max;
				Add(val);
			}

			/// <summary>
			/// Example: keep 150 with max 120 gives 120.
			/// </summary>
			public int keepBooster { get { return (max < keep) ? max : keep; } }

			public void Reset()
			{
				keep = 0;
				max = 0;
			}					

			public void Add(int val)
			{
				keep += val; 
			}
		}
	}
}
