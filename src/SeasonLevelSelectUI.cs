/*
 * Builds and manages the scrollable list of season difficulties on the creation screen. Apply
 * clears the pooled rows, adds event seasons first in the order given by their comparer, then adds
 * the normal seasons, and enables scrolling only for longer lists. Each row reports clicks here;
 * the pick is forwarded to onSelectLevel and then every row's highlight is refreshed. A single
 * tooltip instance is shared by all rows and ticked from Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

/// <summary>
/// 시즌 생성, 시즌 타입 선택.
/// </summary>
public class SeasonLevelSelectUI : UIBase
{
    [SerializeField] UILabel label_LevelTitle = null;
    [SerializeField] UIScrollView uiScrollView = null;
    [SerializeField] UIGrid uiGrid = null;
    [SerializeField] UIBase prefab_ListItem = null;

    public dgOnUIEventArg2 onSelectLevel;

    GameObjectPool pool_ListItem;
    
    //tooltip
    ToolTipEX tooltip_EnchantBuff = new ToolTipEX();
    
    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_LevelTitle, 911001, null);

        // The pool is created once per object, so a repeated Init reuses it.
        if (pool_ListItem == null)
        {
            pool_ListItem = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 8, 1);
        }

        tooltip_EnchantBuff.Init(gameObject);
    }

    public override void Clear()
    {
        tooltip_EnchantBuff.Clear();

        base.Clear();
    }

    void Update()
    {
        if (tooltip_EnchantBuff != null)
            tooltip_EnchantBuff.Update();
    }

    /// <summary>
    /// Returns the pooled rows under the grid. The grid is repositioned only when Remove reports
    /// that something was removed.
    /// </summary>
    void ClearListItem()
    {
        if(pool_ListItem.Remove(uiGrid.gameObject))
        {
            uiGrid.Reposition();
        }
    }

    void RefreshUI()
    {
        if (uiScrollView != null)
            uiScrollView.ResetPosition();

        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Scrolling is on only with more than five rows: five rows leave it off, while six turn it
        // on.
        uiScrollView.enabled = uiGrid.transform.childCount > 5 ; //리스트 많으면 스크롤 가능 아니면 그리드오버 조정
    }

    /// <summary>
    /// A null info leaves the current list untouched. The event infos are copied into a list so
    /// they can be sorted before being added.
    /// </summary>
    public void Apply(Season.CreateInfo info)
    {
        if (info == null)
            return;

        ClearListItem();

        List<Season.CreateEventInfo> lstEvent = new List<Season.CreateEventInfo>();

        foreach (Season.CreateEventInfo cInfo in info.lstEventInfo.Values)
        {
            if (info != null)
            {
                lstEvent.Add(cInfo);
            }
        }

        //이벤트 정렬..
        lstEvent.Sort(Season.CreateEventInfo.GetSeasonEventCompare);

        //리소스 추가
        for(int i=0; i< lstEvent.Count; i++)
        {
            AddItem(lstEvent[i]);
        }

        //일반 시즌 추가
        foreach (Season.CreateBaseInfo cInfo in info.lstCreateInfo.Values)
        {
            if (info != null)
            {
                AddItem(cInfo);
            }
        }

        RefreshUI();
    }

    /// <summary>
    /// Each new row gets the shared tooltip, reports its clicks to OnSelectLevel and is named after
    /// its difficulty.
    /// </summary>
    void AddItem(Season.CreateBaseInfo info)
    {
        GameObject go = pool_ListItem.AddChild(uiGrid.gameObject);
        if (go != null)
        {
            SeasonLevelSelectListItem item = go.GetComponent<SeasonLevelSelectListItem>();
            if (item != null)
            {
                item.Apply(info, tooltip_EnchantBuff);
                item.onSelectLevel = OnSelectLevel;
                item.name = string.Format("SeasonLevelSelectListItem_{0}", info.difficult);
            }
        }
    }

    /// <summary>
    /// Expects every grid child to carry a SeasonLevelSelectListItem. A row is highlighted only
    /// when both its difficulty and its event index match: selecting (3, 0) highlights the row with
    /// difficulty 3 and event index 0, but not a row with difficulty 3 and event index 2.
    /// </summary>
    void RefreshListItem(int selectedLevel, int selectedEvtIndex)
    {
        int count = uiGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tr = uiGrid.GetChild(i);
            SeasonLevelSelectListItem sItem = tr.GetComponent<SeasonLevelSelectListItem>();
            sItem.RefreshSelectStateUI(sItem.SEASON_LEVEL == selectedLevel && sItem.SEASON_EVENT == selectedEvtIndex);
        }
    }

    /// <summary>
    /// The listener runs before the highlight refresh, so it sees the new pick while the rows still
    /// show the old one.
    /// </summary>
    public void OnSelectLevel(int level, int evtIndex)
    {
        if (onSelectLevel != null)
            onSelectLevel(level, evtIndex);

        RefreshListItem(level, evtIndex);
    }

}
