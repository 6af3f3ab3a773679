/*
 * A strip of three toggles that selects the team, pitcher or batter record panel. Each click goes
 * through OnChangeTab, which plays the menu sound and drops the click when the component is
 * disabled or the tab is already current. Otherwise it stores the index and reports it through
 * onChangeRecordTab. ActivePage only sets a toggle's value, and the same click handlers run from
 * code as well as from the UI.
 */
using UnityEngine;
using Manage;

//-------------------------------------------------------------------
// 시즌 메인 기록실 탭
//-------------------------------------------------------------------
public class SeasonMainRecordTabUI : UIBase
{
	/// <summary>
	/// Receives the tab index as an int matching eTabType, which SeasonMainRecordUI casts back to
	/// its own TabType.
	/// </summary>
	public dgOnIndexEvent onChangeRecordTab;
	public enum eTabType { None = -1, TeamRecord, PitcherRecord, BatterRecord }

    /// <summary>
    /// The order of the toggles must match eTabType: index 0 is team, 1 is pitcher and 2 is batter.
    /// </summary>
    [SerializeField] private UIToggleGx[] uiToggleTab;
	[SerializeField] private UILabel[] uiToggleTitle;

	/// <summary>
	/// Starts at -1 so the first click on any tab always reaches the listener.
	/// </summary>
	private int currentTab = -1;

	//===================================================================
	// override Functions
	//===================================================================
	public override void Init()
	{
		base.Init();

		SetDefaultUI();
	}
	public override void Clear()
	{
		base.Clear();			
	}

	void SetDefaultUI()
	{
		// Both the toggles and the separate title labels get the same three string IDs, so the two
		// arrays need at least three entries each.
		UIUtil.SetToggle(uiToggleTab[0], true, Utility.GetString(911070), null);	// 팀
		UIUtil.SetToggle(uiToggleTab[1], true, Utility.GetString(911301), null);	// 투수
		UIUtil.SetToggle(uiToggleTab[2], true, Utility.GetString(911302), null);	// 타자

		UIUtil.SetLabel(uiToggleTitle[0], 911070, null);	// 팀
		UIUtil.SetLabel(uiToggleTitle[1], 911301, null);	// 투수
		UIUtil.SetLabel(uiToggleTitle[2], 911302, null);	// 타자
	}

	/// <summary>
	/// The enum is cast straight to an array index, so type must be one of the three real tabs and
	/// not None.
	/// </summary>
	public void ActivePage(eTabType type)
	{
		var uiToggle = uiToggleTab[(int)type];
		if (uiToggle != null) {
			uiToggle.value = true;
		}
	}
	//===================================================================
	// events
	//===================================================================
	//-------------------------------------------------------------------
	public void OnClickTeamRecordTab()
	{
		OnChangeTab((int)eTabType.TeamRecord);
	}
	//-------------------------------------------------------------------
	public void OnClickPitcherRecordTab()
	{
		OnChangeTab((int)eTabType.PitcherRecord);
	}
	//-------------------------------------------------------------------
	public void OnClickBatterRecordTab()
	{
		OnChangeTab((int)eTabType.BatterRecord);
	}
	//-------------------------------------------------------------------
	private void OnChangeTab(int tab)
	{
		// The sound plays before the guards, so even an ignored click makes a sound.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(!enabled)
			return;

		// Clicking the current tab again does nothing, so listeners only hear actual changes.
		if (currentTab == tab)
			return;

		currentTab = tab;

		if (onChangeRecordTab != null)
			onChangeRecordTab.Invoke(tab);
	}
}
