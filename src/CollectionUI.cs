using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collection page: each series with how many of its cards are filled; the reward button
/// takes the reward of the first series waiting for one.
/// </summary>
public class CollectionUI : UIBase
{
    [SerializeField] UILabel label_Count;

    public Action<CollectionData> onClickReward { get; set; }

    List<CollectionData> lstData = new List<CollectionData>();

    public void Apply(List<CollectionData> list)
    {
        lstData = list ?? new List<CollectionData>();
        int complete = lstData.FindAll(x => x.State == CollectionSeriesData.State.Complete).Count;
        UIUtil.SetLabel(label_Count, string.Format("{0}/{1}", complete, lstData.Count));
    }

    public void OnClickReward()
    {
        CollectionData data = lstData.Find(x => x.State == CollectionSeriesData.State.NeedReward);
        if (data != null && onClickReward != null) onClickReward(data);
    }
}
