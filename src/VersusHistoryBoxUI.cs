using System;
using UnityEngine;

/// <summary>
/// Versus history box: the ranking page of a rank kind, or the record of a mode; its tabs ask
/// for other pages.
/// </summary>
public class VersusHistoryBoxUI : UIBase
{
	public enum eTabType
	{
		Rank = 0,
		Record,
		Max,
	}

	[SerializeField] UILabel label_Title = null;

	public Action<Match.PlayType, Versus.eRankType, int> onChangeRankTab { get; set; }
	public Action<Versus.eModeType> onClickHistory { get; set; }
	public Action<int, byte> onLineupView { get; set; }

	public eTabType tabType { get; private set; }
	public Versus.UserRankList rankList { get; private set; }
	public Versus.eRankKind rankKind { get; private set; }
	public Versus.eModeType modeType { get; private set; }

	static VersusHistoryBoxUI Open()
	{
		return MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox, new UIResc("Versus/VersusHistoryBoxUI"));
	}

	public static VersusHistoryBoxUI OpenRank(Versus.UserRankList info, Versus.eRankKind kind)
	{
		VersusHistoryBoxUI ui = Open();
		if (ui != null) { ui.tabType = eTabType.Rank; ui.rankList = info; ui.rankKind = kind; UIUtil.SetLabel(ui.label_Title, kind.ToString()); }
		return ui;
	}

	public static VersusHistoryBoxUI OpenRecord(Versus.eModeType mode)
	{
		VersusHistoryBoxUI ui = Open();
		if (ui != null) { ui.tabType = eTabType.Record; ui.modeType = mode; UIUtil.SetLabel(ui.label_Title, mode.ToString()); }
		return ui;
	}

	public void OnClickRankTab(int page)
	{
		if (onChangeRankTab != null) onChangeRankTab(Match.PlayType.Play, Versus.eRankType.RankPoint, page);
	}

	public void OnClickRecordTab()
	{
		if (onClickHistory != null) onClickHistory(modeType);
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox);
	}
}
