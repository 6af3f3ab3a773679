/*
 * Shows one season mission row and reports clicks through onClickSeasonMission with the mission
 * uID. The description is formatted from the mission's string ID and its goal, the achiever count
 * is shown over a colored background, and a mark shows whether the row is selected.
 */
using System;
using UnityEngine;


public class SeasonMissionListItem : UIBase
{
    public dgOnUIEventArg1  onClickSeasonMission;

    [SerializeField] private UILabel    label_MissionDesc;
    [SerializeField] private UILabel    label_AchieveCount;
    [SerializeField] private UISprite   sprite_AchieveBG;
    [SerializeField] private GameObject go_SelectMark;

    private Season.MissionInfo currMissionInfo;
    private bool isSelected;

    public int SEASON_MISSON_UID
    {
        get { return currMissionInfo.uID; }
    }

    public void Apply(Season.MissionInfo info)
    {
        currMissionInfo = info;
        SetMissionDesc(info.data.stringID, info.data.goals);
        SetAchievePlayerCount(info.players.Count);
    }

    private void SetMissionDesc(int missionStringID, int goal)
    {
        UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetStringFormat(missionStringID, goal));
    }

    private void SetAchievePlayerCount(int count)
    {
        // Zero achievers gives an empty label on the Color_09 background. Any positive count shows
        // the number on a green background.
        UIUtil.SetLabel(label_AchieveCount, count == 0 ? string.Empty : count.ToString());
        UIUtil.SetColor(sprite_AchieveBG, count > 0 ? new UIColor(21, 180, 0) : CustomColor.Color_09);
    }

    public void RefreshSelectMark(bool isSelected)
    {
        this.isSelected = isSelected;
        UIUtil.SetActive(go_SelectMark, isSelected);
    }

    public void OnClickSelectMission()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // isSelected is set only by RefreshSelectMark, so the owner must call it for this guard to
        // block repeat clicks.
        if (isSelected)
            return;

        if (onClickSeasonMission != null)
            onClickSeasonMission(currMissionInfo.uID);
    }
}
