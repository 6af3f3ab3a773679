/*
 * Index i of each label array is PitchType i. label_PitchValue sets the row count, and name labels
 * past their array's end are skipped.
 */
using UnityEngine;

namespace Unit
{
	/// <summary>The pitches of a pitcher card, each with its name and average rating.</summary>
	public class PlayerPitchRankUI : UIBase
	{
		public UILabel[] label_PitchName = null;
		public UILabel[] label_PitchValue = null;

		public void Apply(PlayerBase player)
		{
			for (int i = 0; i < label_PitchValue.Length; ++i)
			{
				// A null player gives pitch ID 0, which hides both labels, so player is only used
				// later when the ID is positive.
				int pitchID = null != player ? player.GetPitchID((PitchType)i) : 0;
				if (i < label_PitchName.Length) UIUtil.SetActive(label_PitchName[i], 0 < pitchID);
				PlayerDefinePitch pitch = PlayerDefinePitchTBL.GetData(pitchID);
				if (i < label_PitchName.Length && null != pitch) UIUtil.SetLabel(label_PitchName[i], pitch.stringID);
				UIUtil.SetActive(label_PitchValue[i], 0 < pitchID);
				if (0 < pitchID) UIUtil.SetLabel(label_PitchValue[i], player.GetPitchAverage(pitchID).ToString());
			}
		}
	}
}
