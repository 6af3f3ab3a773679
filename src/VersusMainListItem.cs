using UnityEngine;

/// <summary>
/// A versus mode line of the versus main screen: the mode's point and record, and its buttons.
/// </summary>
public class VersusMainListItem : MonoBehaviour
{
	[SerializeField] UILabel label_Point = null;
	[SerializeField] UILabel label_Record = null;

	public dgOnClickRule onRule { get; set; }
	public dgOnClickPlayType onHistory { get; set; }
	public dgOnClickRoster onRotserChange { get; set; }
	public dgOnClickButton onModeManage { get; set; }
	public dgOnClickButton onMatchJoin { get; set; }
	public dgOnClickButton onPrevResult { get; set; }

	public VersusInfo vsInfo { get; private set; }

	public void Apply(VersusInfo info)
	{
		vsInfo = info;
		if (info == null) return;
		UIUtil.SetLabel(label_Point, info.rateInfo.currSeasonCurrPoint.ToString());
		UIUtil.SetLabel(label_Record, string.Format("{0}-{1}-{2}", info.rateInfo.nWinCount, info.rateInfo.nDrawCount, info.rateInfo.nLoseCount));
	}

	public void OnClickMatchJoin() { if (onMatchJoin != null && vsInfo != null) onMatchJoin(vsInfo.modeType); }
	public void OnClickModeManage() { if (onModeManage != null && vsInfo != null) onModeManage(vsInfo.modeType); }
	public void OnClickPrevResult() { if (onPrevResult != null && vsInfo != null) onPrevResult(vsInfo.modeType); }
}
