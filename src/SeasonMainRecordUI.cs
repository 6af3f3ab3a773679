/*
 * Holds the record tab strip and the three record panels, and shows exactly one panel for the
 * selected tab. Init initializes the children and wires the tab strip's callback to
 * OnClickChangeTab. Apply pushes season data into all three panels and then simulates a click on
 * the team tab, setting its toggle too. The tab strip and this class each keep their own current
 * index, and each ignores a repeat of the same one.
 */
using UnityEngine;

public class SeasonMainRecordUI : UIBase
{
    [SerializeField] private SeasonMainRecordTabUI uiRecordTab;
    [SerializeField] private SeasonMainTeamRecordUI uiTeamRecord;
	[SerializeField] private SeasonMainPitcherRecordUI uiPitcherRecord;
	[SerializeField] private SeasonMainBatterRecordUI uiBatterRecord;

    public enum TabType { None = -1, TeamRecord, PitcherRecord, BatterRecord, Max }
	/// <summary>
	/// None means no panel has been chosen yet, so the first change is never ignored as a repeat.
	/// </summary>
	private TabType currentType = TabType.None;

	//===================================================================
	// override Functions
	//===================================================================
	public override void Init()
	{
		base.Init();

		uiRecordTab.Init();
		// The tab strip reports plain ints, which OnClickChangeTab casts to TabType, so the two
		// enums must keep the same order.
		uiRecordTab.onChangeRecordTab = OnClickChangeTab;

		uiTeamRecord.Init();
		uiPitcherRecord.Init();
		uiBatterRecord.Init();
	}
	public override void Clear()
	{
		uiRecordTab.Clear();

        uiTeamRecord.Clear();
        uiPitcherRecord.Clear();
        uiBatterRecord.Clear();

        base.Clear();
	}
	//===================================================================
	// local function
	//===================================================================
	bool Initialize()
	{
		return true;
	}
	//===================================================================
	// public Function
	//===================================================================
	public void Apply(SeasonManager seasonMgr)
	{
		// All three panels are filled up front, so switching tabs only toggles visibility and
		// never reloads data.
		uiTeamRecord.Apply(seasonMgr);
		uiPitcherRecord.Apply(seasonMgr.userTeam.recordInfo);
		uiBatterRecord.Apply(seasonMgr.userTeam.recordInfo);

		// The click goes through the tab strip's own guards and may be dropped if that strip is
		// disabled or already on the team tab; ActiveMainRecordPage also calls OnClickChangeTab
		// directly afterwards.
		uiRecordTab.OnClickTeamRecordTab();
		uiRecordTab.ActivePage(SeasonMainRecordTabUI.eTabType.TeamRecord);
	}
	//===================================================================
	// event
	//===================================================================
	//-------------------------------------------------------------------
	public void OnClickChangeTab(int tab)
	{
        // A repeated index is ignored. Values outside the three panels fall to the default case
        // and change nothing but currentType.
        if (currentType == (TabType)tab)
			return;

		currentType = (TabType)tab;
		switch(currentType)
		{
			case TabType.TeamRecord:
				uiBatterRecord.SetActive(false);
				uiPitcherRecord.SetActive(false);
				uiTeamRecord.SetActive(true);
				break;
			case TabType.PitcherRecord:
				uiTeamRecord.SetActive(false);
				uiBatterRecord.SetActive(false);
				uiPitcherRecord.SetActive(true);
				break;
			case TabType.BatterRecord:
				uiTeamRecord.SetActive(false);
				uiPitcherRecord.SetActive(false);
				uiBatterRecord.SetActive(true);
				break;
			default:
				break;
		}
	}
}
