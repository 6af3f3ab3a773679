using System.Collections.Generic;

/// <summary>
/// Friendship relationship states (FriendRelationshipTBL rows) with how many accepted friends
/// are in each, which gives the total relationship point.
/// </summary>
public class FriendRelationshipManager
{
    private readonly List<FriendRelationshipStateData> lstState = new List<FriendRelationshipStateData>();

    public List<FriendRelationshipStateData> GetList()
    {
        return lstState;
    }

    public int totalRelationshipPoint
    {
        get
        {
            int total = 0;
            foreach (FriendRelationshipStateData state in lstState) total += state.totalRelationshipPoint;
            return total;
        }
    }

    /// <summary>Counts the friends of each relationship state from their relation uid.</summary>
    public void Apply(FriendList friends)
    {
        lstState.Clear();
        foreach (FriendRelationshipData data in Singleton<FriendRelationshipTBL>.Inst.GetDataList())
            lstState.Add(new FriendRelationshipStateData(data));

        if (friends == null) return;
        foreach (FriendData friend in friends.friends)
        {
            FriendRelationshipStateData state = lstState.Find(x => x.UID == friend.relationUID);
            if (state != null) state.friendCount++;
        }
    }
}
