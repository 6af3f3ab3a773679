/*
 * Coordinates the season mission screen: the tab bar, the mission list and the reward panel. Tab
 * changes reach OnClickChangeTab, which ignores the already-current tab and maps the tab to a
 * mission group. It then refills the list, selects the group's first mission and shows that
 * mission's reward. Clicks on a list row only refresh the reward panel. currentType carries the
 * active tab between calls, and Clear resets it to None.
 */
using UnityEngine;
using System.Collections;

using Manage;
using Unit;



public class SeasonMainMissionUI : UIBase
{
    [SerializeField] private SeasonMainMissionTabUI uiMissionTab;
    [SerializeField] private SeasonMainMissionListUI uiMissionList;
    [SerializeField] private SeasonMainMissionRewardUI uiMissionReward;

    [SerializeField] private UILabel label_MissionDesc;
    [SerializeField] private UILabel label_MissionAchieve;
    [SerializeField] private UILabel label_RewardAchieve;

    private Season.MissionManager missionMgr;
    /// <summary>
    /// Stays None until the first tab change, so the first switch is never treated as a duplicate.
    /// </summary>
    private TabType currentType = TabType.None;

    public override void Init()
    {
        base.Init();

        uiMissionTab.Init();
        uiMissionTab.onChangeMissionTab = OnClickChangeTab;

        uiMissionList.Init();
        uiMissionList.onClickSeasonMission = OnClickSeasonMission;

        uiMissionReward.Init();
        
        SetDefaultUI();
    }

    public override void Clear()
    {
        uiMissionTab.Init();
        uiMissionList.Clear();
        uiMissionReward.Clear();
        currentType = TabType.None;
        
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetString(911079));
        UIUtil.SetLabel(label_MissionAchieve, Manage.Utility.GetString(911080));
        UIUtil.SetLabel(label_RewardAchieve, Manage.Utility.GetString(911081));
    }

    public void Apply(SeasonManager seasonMgr)
    {
        // Stored for later tab changes, which refill the list from it.
        missionMgr = seasonMgr.missionMgr;

        uiMissionList.Apply(SeasonMainMissionListUI.MissionGroup.TeamMission, seasonMgr.missionMgr);

        // Goes through the tab bar's handler, which reaches OnClickChangeTab only when that
        // component is enabled and the team tab is not already current. ActivePage then turns on
        // the team toggle.
        uiMissionTab.OnClickTeamMissionTab();
        uiMissionTab.ActivePage(TabType.TeamMission);
    }

    public void OnClickChangeTab(int tab)
    {
        // 중복 선택 막기
        if (currentType == (TabType)tab)
            return;

        currentType = (TabType)tab;
		SeasonMainMissionListUI.MissionGroup missionGroupType = SeasonMainMissionListUI.MissionGroup.TeamMission;
		// TabType and MissionGroup number the missions differently (PitcherMission is 2 here but 1
		// in MissionGroup), so a switch maps them instead of a cast. Any other value keeps
		// TeamMission.
		switch (currentType)
        {
            case TabType.TeamMission:
                missionGroupType = SeasonMainMissionListUI.MissionGroup.TeamMission;
                break;
            case TabType.PitcherMission:
                missionGroupType = SeasonMainMissionListUI.MissionGroup.PitcherMission;
                break;
            case TabType.BatterMission:
                missionGroupType = SeasonMainMissionListUI.MissionGroup.BatterMission;
                break;

        }

        uiMissionList.Apply(missionGroupType, missionMgr);

        // The group's first mission is selected so the reward panel shows the mission whose row is
        // marked.
        int missionID = Season.Utility.GetFirstSeasonMissionByGroup((int)missionGroupType);
        uiMissionList.OnClickSelectMission(missionID);
        uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(missionID));
    }

    private void OnClickSeasonMission(int missionID)
    {
        uiMissionReward.Apply(Season.Utility.GetSeasonMissionInfoByID(missionID));
    }

    public enum TabType
    {
        None            = 0,
        TeamMission     = 1,
        PitcherMission  = 2,
        BatterMission   = 3,
        Max             = 4,
    }
}
