/*
 * Shows the club missions of the tab in curType, which holds the enum's default value until a tab
 * is tapped. Apply reads the mission data from the ClubManager singleton, writes the cleared
 * counts of both tabs, rebuilds the scroll view items, and wires each item to OnClickItemReward
 * and onClickMove. Reward clicks become one-element uID lists, which go to the daily or weekly
 * callback chosen by curType; the owner of this UI supplies those callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Club;

/// <summary>
/// The club mission page of the mission screen: the daily or weekly club missions (one item each,
/// with its progress and reward) and how many are cleared; a cleared mission's reward is taken one
/// by one or all at once.
/// </summary>
public class ClubMissionUI : UIBase
{
    [SerializeField] UILabel label_DailyCount;
    [SerializeField] UILabel label_WeeklyCount;
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;

    public Action<List<int>> onClickReward_Daily { get; set; }
    public Action<List<int>> onClickReward_Weekly { get; set; }
    public Action<int, int> onClickMove { get; set; }
    public Action<Club.Mission.ClubMissionType> onClickRecieveAll { get; set; }

    public Club.Mission.ClubMissionType curType { get; private set; }

    Club.Mission mission { get { return Singleton<ClubManager>.Inst.mission; } }

    public void Apply()
    {
        // Without mission data nothing is drawn, not even the counts.
        if (mission == null) return;
        UIUtil.SetLabel(label_DailyCount, CountCleared(mission.GetMissionList(Club.Mission.ClubMissionType.Daily)).ToString());
        UIUtil.SetLabel(label_WeeklyCount, CountCleared(mission.GetMissionList(Club.Mission.ClubMissionType.Weekly)).ToString());
        if (unit_ScrollView == null) return;
        // RemoveAll before adding keeps a tab switch from stacking the items of both tabs.
        unit_ScrollView.RemoveAll();
        List<IMission> lst = mission.GetMissionList(curType);
        if (lst != null)
        {
            foreach (IMission m in lst)
            {
                ClubMissionItem item = unit_ScrollView.AddItem<ClubMissionItem>();
                if (item == null) continue;
                item.Init();
                // An IMission of neither kind still gets an item, left only initialized.
                if (m is Club.MissionDailyData daily) item.Apply(daily);
                else if (m is Club.MissionWeeklyData weekly) item.Apply(weekly);
                item.onClickRecieve = OnClickItemReward;
                item.onClickMove = onClickMove;
            }
        }
        unit_ScrollView.Reposition();
    }

    void OnClickItemReward(int uID)
    {
        List<int> one = new List<int>() { uID };
        // Any type other than Daily goes to the weekly callback; a null callback drops the click.
        if (curType == Club.Mission.ClubMissionType.Daily) { if (onClickReward_Daily != null) onClickReward_Daily(one); }
        else if (onClickReward_Weekly != null) onClickReward_Weekly(one);
    }

    static int CountCleared(List<IMission> lst)
    {
        int count = 0;
        // Counts missions in MissionState.Reward; for example, three missions of which two are in
        // Reward give 2.
        if (lst != null) foreach (IMission m in lst) if (m.state == MissionState.Reward) ++count;
        return count;
    }

    public void OnClickDailyTap() { curType = Club.Mission.ClubMissionType.Daily; Apply(); }
    public void OnClickWeeklyTap() { curType = Club.Mission.ClubMissionType.Weekly; Apply(); }

    /// <summary>Takes the first reward waiting in the current tab.</summary>
    public void OnClickReward()
    {
        if (mission == null) return;
        List<int> uIDs = mission.GetClearReward(curType);
        if (uIDs == null || uIDs.Count == 0) return;
        // Only uIDs[0] is sent, so waiting uIDs 5 and 8 send just 5; taking all rewards goes
        // through OnClickRecieveAll.
        List<int> one = new List<int>() { uIDs[0] };
        if (curType == Club.Mission.ClubMissionType.Daily) { if (onClickReward_Daily != null) onClickReward_Daily(one); }
        else if (onClickReward_Weekly != null) onClickReward_Weekly(one);
    }

    public void OnClickRecieveAll()
    {
        if (onClickRecieveAll != null) onClickRecieveAll(curType);
    }
}
