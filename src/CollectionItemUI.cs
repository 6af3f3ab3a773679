using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One series of the collection page: the players it needs, how many of its cards are there, and
/// its reward button while the reward waits (a series rewarded already reads complete).
/// </summary>
public class CollectionItemUI : UIBase
{
    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Count;
    [SerializeField] UILabel label_State;
    [SerializeField] UIButton button_Reward;

    public Action<CollectionData> onClickReward { get; set; }

    CollectionData data;

    public void Apply(CollectionData _data)
    {
        data = _data;
        List<string> names = data.GetCardInfo().ConvertAll(card =>
        {
            PlayerData player = PlayerTBL.GetData(card.CardUID);
            return null != player ? player.name : card.CardUID.ToString();
        });
        float percent;
        UIUtil.SetLabel(label_Name, string.Join(", ", names.ToArray()));
        UIUtil.SetLabel(label_Count, string.Format("{0}/{1}", data.HaveCardCount2Collection(out percent), data.CardListCount));
        UIUtil.SetActive(label_State, data.State == CollectionSeriesData.State.Complete);
        UIUtil.SetLabel(label_State, 938042);
        UIUtil.SetActive(button_Reward, data.State == CollectionSeriesData.State.NeedReward);
        UIUtil.SetButton(button_Reward, data.State == CollectionSeriesData.State.NeedReward, 960202);
    }

    public void OnClickReward()
    {
        if (data != null && onClickReward != null) onClickReward(data);
    }
}
