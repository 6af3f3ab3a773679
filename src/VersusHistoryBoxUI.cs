/*
 * Draws one of two pages in the versus history box. OpenRank and OpenRecord both go through Open,
 * set the page kind and the mode, write the title, and then draw. A rank page reuses pooled rows,
 * one per ranked team. A record page shows the record tabs and exactly one of the team, pitcher
 * and batter panels. Tab clicks draw nothing themselves; they pass the request to the owner's
 * callbacks.
 */
using System;
using UnityEngine;

/// <summary>
/// Versus history box: the ranking page of a rank kind (a row a team), or the record of a mode
/// (the team's record and latest matches, its pitchers' and batters' lines); its tabs ask for
/// other pages.
/// </summary>
public class VersusHistoryBoxUI : UIBase
{
	/// <summary>
	/// Records which of the two pages the box is showing.
	/// </summary>
	public enum eTabType
	{
		Rank = 0,
		Record,
		Max,
	}

	[SerializeField] UILabel label_Title = null;
	[SerializeField] UIGrid grid_Rank = null;
	[SerializeField] VersusHistoryRecordTabUI uiRecordTab = null;
	[SerializeField] VersusHistoryRecordTeamInfoUI uiTeamInfo = null;
	[SerializeField] VersusHistoryRecordPitcherInfoUI uiPitcherInfo = null;
	[SerializeField] VersusHistoryRecordPlayerInfoUI uiBatterInfo = null;

	/// <summary>
	/// Pooled rank rows; each rank page returns the old rows to the pool before adding new ones.
	/// </summary>
	GameObjectPool rankPool;

	/// <summary>
	/// Its arguments are the mode's default play type, the list order and the clicked page as an
	/// eRankKind number.
	/// </summary>
	public Action<Match.PlayType, Versus.eRankType, int> onChangeRankTab { get; set; }
	public Action<Versus.eModeType> onClickHistory { get; set; }
	public Action<int, byte> onLineupView { get; set; }

	// The title of each rank kind's page (Versus.eRankKind order), and of a mode's record.
	static readonly int[] rankKindTitle = { 912260, 912261, 912262, 912263, 912264 };
	/// <summary>
	/// A format string that takes the mode's name.
	/// </summary>
	const int recordTitle = 912265;

	public eTabType tabType { get; private set; }
	public Versus.UserRankList rankList { get; private set; }
	public Versus.eRankKind rankKind { get; private set; }
	public Versus.eModeType modeType { get; private set; }

	public override void Init()
	{
		base.Init();
		// Must run before ApplyRank, since this creates the pool that ApplyRank draws rows from.
		rankPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusModeWeeklyRankItem")), 20, 20);
		if (uiRecordTab != null) { uiRecordTab.Init(); uiRecordTab.onChangeRecordTab = OnChangeRecordTab; }
		if (uiTeamInfo != null) uiTeamInfo.Init();
		if (uiPitcherInfo != null) uiPitcherInfo.Init();
		if (uiBatterInfo != null) uiBatterInfo.Init();
	}

	/// <summary>
	/// OpenRank and OpenRecord skip all setup when this returns null, and they pass the null on.
	/// </summary>
	static VersusHistoryBoxUI Open()
	{
		return MainUI.ActiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox, new UIResc("Versus/VersusHistoryBoxUI"));
	}

	public static VersusHistoryBoxUI OpenRank(Versus.UserRankList info, Versus.eRankKind kind)
	{
		VersusHistoryBoxUI ui = Open();
		// A kind past the title table, such as eRankKind.Max (5), falls back to 912234; the mode
		// comes from the rank list.
		if (ui != null) { ui.tabType = eTabType.Rank; ui.rankList = info; ui.rankKind = kind; ui.modeType = info.modeType; UIUtil.SetLabel(ui.label_Title, (int)kind < rankKindTitle.Length ? rankKindTitle[(int)kind] : 912234); ui.ApplyRank(); }
		return ui;
	}

	public static VersusHistoryBoxUI OpenRecord(Versus.eModeType mode)
	{
		VersusHistoryBoxUI ui = Open();
		// Action mode uses name 912013 and any other mode uses 912012; the team record tab (0)
		// opens first.
		if (ui != null) { ui.tabType = eTabType.Record; ui.modeType = mode; UIUtil.SetLabel(ui.label_Title, Manage.Utility.GetStringFormat(recordTitle, Manage.Utility.GetString(mode == Versus.eModeType.Action ? 912013 : 912012))); ui.OnChangeRecordTab(0); }
		return ui;
	}

	/// <summary>
	/// A row a ranked team.
	/// </summary>
	void ApplyRank()
	{
		UIUtil.SetActive(grid_Rank, true);
		UIUtil.SetActive(uiRecordTab, false);
		UIUtil.SetActive(uiTeamInfo, false);
		UIUtil.SetActive(uiPitcherInfo, false);
		UIUtil.SetActive(uiBatterInfo, false);
		// Without this, a new page's rows would be added under the previous page's rows.
		rankPool.Remove(grid_Rank.gameObject);
		foreach (Versus.UserRankInfo info in rankList.userRankList)
		{
			GameObject go = rankPool.AddChild(grid_Rank.gameObject);
			if (go != null) go.GetComponent<VersusModeWeeklyRankItemUI>().Apply(info);
		}
		// Called once after all rows are added, so the grid is laid out a single time.
		grid_Rank.Reposition();
	}

	/// <summary>
	/// The record page of a tab: the team's record and latest matches, its pitchers, its batters.
	/// </summary>
	void OnChangeRecordTab(int tab)
	{
		// The panels are switched before the null check, so with no info the chosen panel stays
		// visible with its previous content.
		VersusInfo info = Singleton<VersusManager>.Inst.GetVersusInfo(modeType);
		UIUtil.SetActive(grid_Rank, false);
		UIUtil.SetActive(uiRecordTab, true);
		uiRecordTab.Apply((VersusHistoryRecordTabUI.eTabType)tab);
		UIUtil.SetActive(uiTeamInfo, tab == 0);
		UIUtil.SetActive(uiPitcherInfo, tab == 1);
		UIUtil.SetActive(uiBatterInfo, tab == 2);
		if (info == null) return;
		// Tab 0 gets the whole info, tab 1 gets the user's records, and the batter panel takes no
		// argument.
		if (tab == 0) uiTeamInfo.Apply(info);
		else if (tab == 1) uiPitcherInfo.Apply(info.userRecords);
		else uiBatterInfo.Apply();
	}

	public void OnClickRankTab(int page)
	{
		// Only page 2 (MaxSuccessive) asks for the streak order; for example, page 3 (HomeRun)
		// asks for RankPoint order.
		if (onChangeRankTab != null) onChangeRankTab(Versus.Utility.GetDefaultPlayType(modeType), page == (int)Versus.eRankKind.MaxSuccessive ? Versus.eRankType.MaxSuccessive : Versus.eRankType.RankPoint, page);
	}

	public void OnClickRecordTab()
	{
		// Passes the mode currently shown on to the owner.
		if (onClickHistory != null) onClickHistory(modeType);
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<VersusHistoryBoxUI>(UI.VersusHistoryBox);
	}
}
