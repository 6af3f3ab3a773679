/*
 * Copies one friend-relationship table row into read-only properties and multiplies its per-friend
 * relationship point by the caller-set friendCount to give a total.
 */
using UnityEngine;

public class FriendRelationshipStateData
{
    public int friendCount;
    
    public FriendRelationshipStateData(FriendRelationshipData tblData)
    {
        UID = tblData.UID;
        stringID = tblData.stringID;
        relationshipPoint = tblData.relationshipPoint;
        rewardBonus = tblData.RewardValue;
    }

    public int UID { get; private set; }
    public int stringID { get; private set; }
    public int rewardBonus { get; private set; }
    public int relationshipPoint { get; private set; }
    // total point
    public int totalRelationshipPoint
    {
        // With friendCount 3 and relationshipPoint 10 the total is 30; with zero friends it is 0,
        // whatever the point value.
        get { return friendCount * relationshipPoint; }
    }
}
