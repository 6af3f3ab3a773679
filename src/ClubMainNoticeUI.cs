/*
 * Shows the first club community notice in a label. It falls back to a fixed string id when there
 * is no community, no notice list, an empty list, a null first entry or an empty description.
 * OnOKSound plays the UI OK sound.
 */
using UnityEngine;
using Manage;
using Club;

public class ClubMainNoticeUI : UIBase 
{
	[SerializeField]
	UILabel label_Notice;

	public void Apply()
	{
		if (null == label_Notice) 
		{
			return ;
		}

		if (null == Singleton<ClubManager>.Inst.community || null == Singleton<ClubManager>.Inst.community.notice || Singleton<ClubManager>.Inst.community.notice.Count <= 0 || null == Singleton<ClubManager>.Inst.community.notice [0]) {
			UIUtil.SetLabel(label_Notice, 970129); // none value
			return ;
		}

		string notice =  Singleton<ClubManager>.Inst.community.notice [0].desc;
		if (string.IsNullOrEmpty (notice)) {
			UIUtil.SetLabel (label_Notice, 970129); // none value
		} else {
			UIUtil.SetLabel (label_Notice, notice);
		}
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
	}
}
