/*
 * Tracks the friendship point total and the change made by the latest update. It reads the reward
 * data and the gauge cap for the current reward uid.
 */
using UnityEngine;

public class FriendshipPointManager
{
    public FriendshipPointManager()
    {

    }

    public int prevFriendPoint { get; private set; }
    public int addFriendPoint { get; private set; }
    public int useFriendPoint { get; private set; }
    public int friendShipPoint { get; private set; }
    public int rewardUID { get; private set; }

    public FriendRewardData rewardData { get { return Singleton<FriendRewardTBL>.Inst.GetData(rewardUID); } }
    public int maxFriendshipPoint { get { return FriendRewardTBL.GetMaxGaugePoint(rewardUID); } }
    public bool enableReceivePoint { get { return friendShipPoint < maxFriendshipPoint ? true : false; } }

    public void SetFriendShipPoint(int point)
    {
        // The two deltas have opposite signs. Going from 40 to 55 gives add 15 and use -15; going
        // from 55 to 40 gives add -15 and use 15.
        prevFriendPoint = friendShipPoint;
        addFriendPoint = point - prevFriendPoint;
        useFriendPoint = prevFriendPoint - point;
        friendShipPoint = point;
    }

    public void SetRewardUID(int UID)
    {
        rewardUID = UID;
    }
}
