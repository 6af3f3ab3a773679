using UnityEngine;

namespace Unit
{
	/// <summary>A batter card's rating at each fielding position (one label per PlayerPosition).</summary>
	public class PlayerPositionRankUI : UIBase
	{
		public UILabel[] label_Position = null;

		public void Apply(PlayerBase player)
		{
			for (int i = 0; i < label_Position.Length; ++i)
			{
				int value = null != player && PlayerPosition.DH != (PlayerPosition)i ? player.GetPositionStat((PlayerPosition)i) : 0;
				UIUtil.SetLabel(label_Position[i], 0 < value ? value.ToString() : "-");
			}
		}
	}
}
