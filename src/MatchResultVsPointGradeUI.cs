using UnityEngine;
/// <summary>The versus grade and points after a versus match.</summary>
public class MatchResultVsPointGradeUI : UIBase
{
	[SerializeField] UILabel label_Point;

	public VersusInfo info { get; private set; }

	public void Apply(VersusInfo vsInfo, bool isWatch)
	{
		info = vsInfo;
		SetActive(vsInfo != null && !isWatch);
		// the rank points after the match, as the grade steps show them (MatchResultVsEffGradeUI)
		if (vsInfo != null) UIUtil.SetLabel(label_Point, string.Format("{0}P", Manage.Utility.GetMoneyText(vsInfo.nowRankPoint)));
	}
}
