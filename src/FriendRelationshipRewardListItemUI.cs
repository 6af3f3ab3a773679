/*
 * Fills one reward-table row with the point range, the gauge value and the reward item's name with
 * its amount. For example, min 100 and max 199 show as "100 ~ 199", and an amount of 3 shows as
 * "<name> x3".
 */
using UnityEngine;
using Manage;

public class FriendRelationshipRewardListItemUI : UIBase
{
    [SerializeField]
    private UILabel label_Range;

    [SerializeField]
    private UILabel label_MaxGauge;

    [SerializeField]
    private UILabel label_RewardItem;

    //------------------------------------------------------------------------------------------------------------
    public void Apply(FriendRewardData data)
    {
        // A null entry leaves the row's previous texts unchanged.
        if(null == data)
            return;

        UIUtil.SetLabel(label_Range, string.Format("{0} ~ {1}", data.minPoint, data.maxPoint));
        UIUtil.SetLabel(label_MaxGauge, data.maxFriendshipPoint.ToString());

        ItemTBLData itemData = ItemTBL.GetData(data.rewardID);
        string textRewardItem = string.Format("{0} x{1}", Utility.GetString(itemData.itemName), data.rewardAmount);
        UIUtil.SetLabel(label_RewardItem, textRewardItem);
    }
}
