using UnityEngine;

namespace Unit
{
	/// <summary>The pitches of a pitcher card, each with its average rating.</summary>
	public class PlayerPitchRankUI : UIBase
	{
		public UILabel[] label_PitchName = new UILabel[0];
		public UILabel[] label_PitchValue = new UILabel[0];

		public void Apply(PlayerBase player)
		{
			for (int i = 0; i < label_PitchValue.Length; ++i)
			{
				int pitchID = null != player ? player.GetPitchID((PitchType)i) : 0;
				if (i < label_PitchName.Length) UIUtil.SetActive(label_PitchName[i], 0 < pitchID);
				UIUtil.SetActive(label_PitchValue[i], 0 < pitchID);
				if (0 < pitchID) UIUtil.SetLabel(label_PitchValue[i], player.GetPitchAverage(pitchID).ToString());
			}
		}
	}
}
