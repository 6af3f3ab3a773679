/*
 * Shows an overall rating as label text and as the fill of a progress bar. The type field selects
 * the player or team path. When isUseTable is set, that path looks the rating up in its own table
 * and colours the label with the table's colour ID. SetLabel and SetUseTable let code change the
 * label and the table setting after serialization.
 */
using System;

using UnityEngine;

namespace Unit
{
	[Serializable]
	public class OverallUI
	{
		//--------------------------------------------------------------------
		[SerializeField]
		OVRType		type;
		[SerializeField]
		bool		isUseTable;
		//--------------------------------------------------------------------
		[SerializeField]
		UILabel			label_Overall;
		[SerializeField]
		UIProgressBar	progress_bar;
		//--------------------------------------------------------------------
		//--------------------------------------------------------------------
		public void 		Apply(int ovr)
		{
			// The label changes only for positive ratings, so zero or a negative value leaves the
			// previous text, but the bar is still updated below.
			if (null != label_Overall && 0 < ovr)
			{
				switch (type)
				{
				case OVRType.Player:	SetPlayerOVR(ovr);	break;
				case OVRType.Team:		SetTeamOVR(ovr);	break;
				}
			}

			SetProgressBar(ovr);
		}
		//--------------------------------------------------------------------
		public void		SetLabel(UILabel ui)
		{
			label_Overall = ui;
		}

		public void 	SetUseTable(bool active)
		{
			isUseTable = active;
		}
		//--------------------------------------------------------------------
		private void		SetPlayerOVR(int ovr)
		{
			UIUtil.SetLabel(label_Overall, ovr.ToString());

			if (isUseTable == true)
			{
				// The colour is looked up by rating value; when no data matches, the label keeps
				// its current colour.
				PlayerOVRShowData data = PlayerOVRShowTBL.GetData(ovr);
				if (data != null && null != label_Overall)
				{
					UIUtil.SetColor(label_Overall, ContentsColorTBL.GetColor(data.colorID));
				}
			}
		}

		private void		SetTeamOVR(int ovr)
		{
			UIUtil.SetLabel(label_Overall, ovr.ToString());

			if (isUseTable == true)
			{
				// Same steps as the player path, but using the team table.
				TeamOVRShowData data = TeamOVRShowTBL.GetData(ovr);
				if (data != null && null != label_Overall)
				{
					UIUtil.SetColor(label_Overall, ContentsColorTBL.GetColor(data.colorID));
				}
			}
		}

		private void		SetProgressBar(int ovr)
		{
			// Fill is the rating divided by 150, so 75 gives 0.5.
			UIUtil.SetProgressBar(progress_bar, ovr / 150.0f, true);
		}
		//--------------------------------------------------------------------
	}
}
