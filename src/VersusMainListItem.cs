using UnityEngine;

/// <summary>
/// A versus mode line of the versus main screen: the mode's name, point, record and play roster, and
/// its buttons (join, manage, last week's result, the rule, the ranking history and the roster change).
/// </summary>
public class VersusMainListItem : MonoBehaviour, IVersusMode
{
	[SerializeField] UILabel label_Mode = null;
	[SerializeField] UILabel label_Point = null;
	[SerializeField] UILabel label_Record = null;
	[SerializeField] UILabel label_Roster = null;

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
		// the mode's name as the mode's own screen names it (VersusModeDetailInfoUI)
		UIUtil.SetLabel(label_Mode, info.modeType == Versus.eModeType.Action ? 912013 : 912012);
		UIUtil.SetLabel(label_Point, info.rateInfo.currSeasonCurrPoint.ToString());
		UIUtil.SetLabel(label_Record, string.Format("{0}-{1}-{2}", info.rateInfo.nWinCount, info.rateInfo.nDrawCount, info.rateInfo.nLoseCount));
		SetRoster(info.playRoster);
	}

	/// <summary>
	/// The play roster, as the mode's screen shows it: roster 1 "A", any other "B".
	/// </summary>
	public void SetRoster(int roster)
	{
		UIUtil.SetLabel(label_Roster, Manage.Utility.GetStringFormat(912017, roster != 1 ? "B" : "A"));
	}

	public void OnClickMatchJoin() { if (onMatchJoin != null && vsInfo != null) onMatchJoin(vsInfo.modeType); }
	public void OnClickModeManage() { if (onModeManage != null && vsInfo != null) onModeManage(vsInfo.modeType); }
	public void OnClickPrevResult() { if (onPrevResult != null && vsInfo != null) onPrevResult(vsInfo.modeType); }
	public void OnClickHistory() { if (onHistory != null && vsInfo != null) onHistory(vsInfo.playType); }
	public void OnClickRosterChange() { if (onRotserChange != null && vsInfo != null) onRotserChange(vsInfo.modeType, this); }

	// the rule buttons, as the mode's screen has them
	public void OnClick_ChangeRule_Fullcount() { if (onRule != null && vsInfo != null) onRule(vsInfo.modeType, Match.GameRule.FullCount, Versus.eInningType.Inning9); }
	public void OnClick_ChangeRule_Inn1() { if (onRule != null && vsInfo != null) onRule(vsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning1); }
	public void OnClick_ChangeRule_Inn4() { if (onRule != null && vsInfo != null) onRule(vsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning4); }
	public void OnClick_ChangeRule_Inn9() { if (onRule != null && vsInfo != null) onRule(vsInfo.modeType, Match.GameRule.Normal, Versus.eInningType.Inning9); }
}
