/*
 * Fills one relationship-state row from FriendRelationshipStateData: the state name with its
 * points, the friend count, the total points and a bonus line. Two RewardLabelUI blocks share the
 * bonus slot. Apply shows exactly one of them, depending on whether the bonus is positive.
 */
using UnityEngine;
using Manage;

public class FriendRelationshipStateListItemUI : UIBase
{
    [SerializeField]
    private UILabel label_RelationshipName;

    [SerializeField]
    private UILabel label_FriendCount;

    [SerializeField]
    private UILabel label_CurrentRelationShipPoint;

    [SerializeField]
    private RewardLabelUI bonusReward;

    [SerializeField]
    private RewardLabelUI bonusRewardEmpty;

    //------------------------------------------------------------------------------------------------------------
    public void Apply(FriendRelationshipStateData data)
    {
        if(null == data)
            return;

        // The same format text is used for the points in the name and for the total label below,
        // each filled with its own value.
        string friendship = string.Format(Utility.GetString(961064), data.relationshipPoint);

        // The name label reads as "<state name> (<formatted points>)".
        UIUtil.SetLabel(label_RelationshipName, string.Format("{0} ({1})", Utility.GetString(data.stringID), friendship));

        UIUtil.SetLabel(label_FriendCount, string.Format(Utility.GetString(961065), data.friendCount));
        UIUtil.SetLabel(label_CurrentRelationShipPoint, string.Format(Utility.GetString(961064), data.totalRelationshipPoint));

        // A zero or negative bonus shows the empty block instead. Its Apply call does nothing for
        // such values, so that block keeps whatever texts it already has.
        if(data.rewardBonus > 0)
        {
            bonusReward.Apply(data.rewardBonus);
            bonusReward.SetActive(true);
            bonusRewardEmpty.SetActive(false);
        }
        else
        {
            bonusRewardEmpty.Apply(data.rewardBonus);
            bonusRewardEmpty.SetActive(true);
            bonusReward.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------------------------------
    [System.Serializable ]
    public class RewardLabelUI
    {
        [SerializeField]
        private GameObject rootUI;

        [SerializeField]
        private UILabel label_Name;

        [SerializeField]
        private UILabel label_Reward;

        //------------------------------------------------------------------------------------------------------------
        public void Apply(int point)
        {
            // Only positive points change the labels; for zero or less the call leaves them as
            // they are.
            if(point > 0)
            {
                UIUtil.SetLabel(label_Name, 961066, null);
                UIUtil.SetLabel(label_Reward, string.Format(Utility.GetString(961067), point));
            }
        }

        //------------------------------------------------------------------------------------------------------------
        public void SetActive(bool active)
        {
            UIUtil.SetActive(rootUI, active);
        }
    }
}
