using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collection page: the series complete of all, and a row for each series with how many of its
/// cards are filled; a row's reward button (or the page's, for the first series waiting) takes its
/// reward.
/// </summary>
public class CollectionUI : UIBase
{
    [SerializeField] UILabel label_Count;
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;

    public Action<CollectionData> onClickReward { get; set; }

    List<CollectionData> lstData = new List<CollectionData>();

    public void Apply(List<CollectionData> list)
    {
        lstData = list ?? new List<CollectionData>();
        int complete = lstData.FindAll(x => x.State == CollectionSeriesData.State.Complete).Count;
        UIUtil.SetLabel(label_Count, string.Format("{0}/{1}", complete, lstData.Count));
        if (unit_ScrollView == null) return;
        unit_ScrollView.RemoveAll();
        foreach (CollectionData data in lstData)
        {
            CollectionItemUI item = unit_ScrollView.AddItem<CollectionItemUI>();
            if (item == null) continue;
            item.Apply(data);
            item.onClickReward = OnClickRow;
        }
        unit_ScrollView.Reposition();
    }

    void OnClickRow(CollectionData data)
    {
        if (onClickReward != null) onClickReward(data);
    }

    public void OnClickReward()
    {
        CollectionData data = lstData.Find(x => x.State == CollectionSeriesData.State.NeedReward);
        if (data != null && onClickReward != null) onClickReward(data);
    }
}
