/*
 * Shows one season mission's reward item and the players who achieved it, in a pooled, scrollable
 * list. Apply sets the reward slot and the empty-list text for the mission's group, hides both
 * notice groups and clears the rows. It then either shows the empty notice or adds one row per
 * achieving player. Team missions also show a team notice with a non-empty list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Unit;


public class SeasonMainMissionRewardUI : UIBase
{
	[SerializeField] ItemUnitUX uxItemSlot;

    [SerializeField] UIScrollView uiScrollView;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UIBase prefab_ListItem;
	private GameObjectPool pool_ListItem;

    [SerializeField] GameObject achievePlayerEmptyGroup;
    [SerializeField] UILabel label_PlayerEmptyDesc;

    [SerializeField] GameObject achieveTeamNotiGroup;
    [SerializeField] UILabel label_TeamNotiDesc;


    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
			pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 10, 10);
        }

        // The reward slot is set up with its icon resource and the shared tooltip before any
        // Apply.
        uxItemSlot.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_TeamNotiDesc, 911207);
        UIUtil.SetActive(achieveTeamNotiGroup, false);
        UIUtil.SetActive(achievePlayerEmptyGroup, false);
    }

    private void ClearListItem()
    {
        if (pool_ListItem.Remove(uiGrid.gameObject))
            uiGrid.Reposition();
    }

    public void Apply(Season.MissionInfo info)
    {
        SetMissionRewardInfo(info.data.reward);
        SetMissionAchievePlayerEmptyDesc(info.data.group);

        // Both notices start hidden on each Apply, so state from the previous mission does not
        // linger.
        UIUtil.SetActive(achievePlayerEmptyGroup, false);
        UIUtil.SetActive(achieveTeamNotiGroup, false);

        ClearListItem();

        int playerCount = info.players.Count;
        if (playerCount == 0)
        {
            UIUtil.SetActive(achievePlayerEmptyGroup, true);
        }
        else
        {
            // Group 3 is TeamMission in SeasonMainMissionListUI.MissionGroup.
            if (info.data.group == 3)
            {
                UIUtil.SetActive(achieveTeamNotiGroup, true);
            }

            for (int i = 0; i < playerCount; ++i)
            {
                AddItem(info.players[i]);
            }
            RefreshScrollUI();
        }
    }

    private void AddItem(PlayerBase player)
    {
		var go = pool_ListItem.AddChild(uiGrid.gameObject);
        if (go != null)
        {
            var item = go.GetComponent<SeasonMissionAchievePlayerListItem>();
            if (item != null)
            {
                item.Apply(player);
            }
        }
    }

    private void RefreshScrollUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
            uiGrid.repositionNow = true;

        // Scrolling is turned off at four rows or fewer.
        uiScrollView.enabled = (uiGrid.transform.childCount <= 4 ? false : true);
    }

    private void SetMissionRewardInfo(ItemUnit itemInfo)
    {
        uxItemSlot.Apply(itemInfo);
    }

    private void SetMissionAchievePlayerEmptyDesc(int missionGroup)
    {
        int emptyDescTblID = 911083;
        // Team missions use a different empty text from pitcher and batter missions.
        if (missionGroup == (int)SeasonMainMissionListUI.MissionGroup.TeamMission)
        {
            emptyDescTblID = 911082;
        }

        UIUtil.SetLabel(label_PlayerEmptyDesc, emptyDescTblID);
    }
}
