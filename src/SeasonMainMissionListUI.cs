/*
 * Shows the season missions of one group as a pooled, scrollable list and reports clicks on them.
 * Apply empties the grid and keeps missions from the mission table whose group matches and for
 * which the mission manager has info. It adds one pooled row for each and resets the scroll. A row
 * click forwards the mission id to onClickSeasonMission, then moves the selection mark to that
 * row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Unit;


public class SeasonMainMissionListUI : UIBase
{
	public dgOnUIEventArg1 onClickSeasonMission;

	[SerializeField] UIScrollView uiScrollView;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIBase prefab_ListItem;
	private GameObjectPool pool_ListItem;

    public override void Init()
    {
        base.Init();

        // The pool is created only once, so repeated Init calls reuse it.
        if (pool_ListItem == null)
        {
			pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 30, 5);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is re-laid-out only when the pool reports it removed something.
        if (pool_ListItem.Remove(uiGrid.gameObject))
            uiGrid.Reposition();
    }

    public void Apply(MissionGroup groupType, Season.MissionManager missionMgr)
    {
        ClearListItem();

        Dictionary<int, SeasonMissionData> dic = SeasonMissionTBL.GetDataList();
        foreach (var missionData in dic.Values)
        {
            // Table groups are plain ints, compared against the enum values 1 to 3.
            if (missionData.group != (int)groupType)
                continue;

            Season.MissionInfo info = missionMgr.GetMissionInfo(missionData.uID);
            if (info == null)
                continue;

            AddItem(info);
        }

        RefreshScrollUI();
    }

    private void AddItem(Season.MissionInfo missionInfo)
    {
		var go = pool_ListItem.AddChild(uiGrid.gameObject);
        if (go != null)
        {
            var item = go.GetComponent<SeasonMissionListItem>();
            if (item != null)
            {
                item.Apply(missionInfo);
                item.onClickSeasonMission = OnClickSelectMission;
            }
        }
    }

    private void RefreshScrollUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
            uiGrid.repositionNow = true;

        // Scrolling is turned off when the list has five rows or fewer.
        uiScrollView.enabled = (uiGrid.transform.childCount <= 5 ? false : true);
    }


    private void RefreshMissionItems(int selectedMissionID)
    {
        int childCount = uiGrid.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            bool isSelected = false;
            var item = uiGrid.GetChild(i).GetComponent<SeasonMissionListItem>();
            // Only the row whose id matches gets the mark; every other row has it cleared.
            if (item.SEASON_MISSON_UID == selectedMissionID)
            {
                isSelected = true;
            }
            item.RefreshSelectMark(isSelected);
        }
    }

    public void OnClickSelectMission(int missionID)
    {
        if (onClickSeasonMission != null)
            onClickSeasonMission(missionID);

        // 선택 마크 갱신
        RefreshMissionItems(missionID);
    }

    /// <summary>
    /// These values are compared directly with the group numbers in the mission table.
    /// </summary>
    public enum MissionGroup
    {
        PitcherMission          = 1,
        BatterMission           = 2,
        TeamMission             = 3,
    }

}
