/*
 * Drives the three mission tabs (team, pitcher, batter). It sets their titles and tooltips,
 * selects a tab by TabType, and reports clicks through onChangeMissionTab with the TabType value.
 */
using System.Collections;
using UnityEngine;
using Manage;
using Unit;


public class SeasonMainMissionTabUI : UIBase
{
    [SerializeField] private UIToggleGx[]   uiToggleTab;
    [SerializeField] private UILabel[]      uiToggleTitle;

	public dgOnIndexEvent onChangeMissionTab;

    public override void Init()
    {
        base.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        // 토글 툴팁용
        UIUtil.SetToggle(uiToggleTab[0], true, Manage.Utility.GetString(911070));
        UIUtil.SetToggle(uiToggleTab[1], true, Manage.Utility.GetString(911301));
        UIUtil.SetToggle(uiToggleTab[2], true, Manage.Utility.GetString(911302));

        UIUtil.SetLabel(uiToggleTitle[0], 911070);  // 팀 미션
        UIUtil.SetLabel(uiToggleTitle[1], 911301);  // 투수 미션
        UIUtil.SetLabel(uiToggleTitle[2], 911302);  // 타자 미션
    }

    public void ActivePage(SeasonMainMissionUI.TabType type)
    {
        // Toggle slots start at 0, while TabType starts with None at 0. So TeamMission (1) maps to
        // slot 0, PitcherMission (2) to slot 1 and BatterMission (3) to slot 2.
        UIToggleGx toggle = uiToggleTab[(int)type - 1];
        if(toggle != null)
        {
            toggle.value = true;
        }
    }

    public void OnClickTeamMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.TeamMission);
    }

    public void OnClickPitcherMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.PitcherMission);
    }

    public void OnClickBatterMissionTab()
    {
        OnChangeTab((int)SeasonMainMissionUI.TabType.BatterMission);
    }

    private void OnChangeTab(int tab)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The click sound plays even when the component is disabled, but the tab change is
        // reported only while it is enabled.
        if (!this.enabled)
            return;

        if (onChangeMissionTab != null)
            onChangeMissionTab(tab);
    }
}
