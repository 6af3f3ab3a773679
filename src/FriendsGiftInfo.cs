using System;
using System.Collections.Generic;

/// <summary>
/// Reply of sending or receiving friendship gifts: the friends touched and the points left.
/// </summary>
public class FriendsGiftInfo
{
    public List<FriendData> friends = new List<FriendData>();
    public int remainFriendShipPoint;
    public int giftCount;

    /// <summary>A reply that touched no friend is not valid.</summary>
    public bool isValid { get { return friends != null && 0 < friends.Count; } }
}
