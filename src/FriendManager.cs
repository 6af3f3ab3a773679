/*
 * Singleton that owns one FriendList per FriendType, indexed by the enum's integer value, plus
 * helpers for relationship state and friendship points. Every per-type call goes through
 * GetFriends, which logs an error, pauses the editor and returns null for a type outside the
 * array; its callers then return null or do nothing. By default AddFriend removes any entry with
 * the same friendIndex before appending, so each friend appears once per list. The
 * friendship-point properties forward to FriendshipPointManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendManager : Singleton<FriendManager>
{
    private FriendList[] arrFriends;
    private FriendRelationshipManager friendRelationshipMgr;
    private FriendshipPointManager friendshipPointMgr;

    public FriendManager( )
    {
        // Four lists, one for each FriendType value from 0 to 3, each with initial room for 50
        // entries. GetFriends rejects any type above 3.
        arrFriends = new FriendList[4];
        for( int i = 0; i < arrFriends.Length; i++)
        {
            arrFriends[i] = new FriendList((FriendType)i, 50);
        }
        friendRelationshipMgr = new FriendRelationshipManager();
        friendshipPointMgr = new FriendshipPointManager();
        
        // The constructor sets the reward uid to 1. The reward and gauge properties read that row
        // until SetFriendShipPointRewardUID is called again.
        SetFriendShipPointRewardUID(1);
    }

    public void Clear()
    {
        foreach(FriendList list in arrFriends)
        {
            list.Clear();
        }
    }

    public FriendList GetFriends( FriendType type )
    {
        if((int)type < 0 || arrFriends.Length <= (int)type)
        {
            Debug.LogErrorFormat("[FRIEND] friend type({0}) error ", type);
            UnityEngine.Debug.Break();
            return null;
        }

        return arrFriends[(int)type];
    }

    public void AddFriend( FriendType type, FriendData data, bool isCheckOverlap = true )
    {
        FriendList list = GetFriends(type);
        if(list == null)
        {
            return;
        }

        if(isCheckOverlap)
        {
            list.Remove(data.friendIndex);
        }

        list.Add(data);
    }

    public FriendData GetFriend( FriendType type, int friendIndex )
    {
        FriendList list = GetFriends(type);
        if(list == null)
        {
            return null;
        }

        return list.Find(friendIndex);
    }

    public FriendData RemoveFriend( FriendType type, int friendIndex )
    {
        FriendList list = GetFriends(type);
        if(list == null)
        {
            return null;
        }

        return list.Remove(friendIndex);
    }

    #region 우정관계 상태 (ex. 베프, 비밀베프, 단짝, 연인)
    public List<FriendRelationshipStateData> friendRelationshipStateDatalist{ get { return friendRelationshipMgr.GetList(); } }
    public int totalRelationshipPoint                                       { get { return friendRelationshipMgr.totalRelationshipPoint; } }

    public void RefreshRelationship()
    {
        // Relationship state is recomputed from the Accept list only.
        friendRelationshipMgr.Apply(GetFriends(FriendType.Accept));
    }

    #endregion

    #region 친밀도 (클럽전 보상)

    public int prevFriendPoint              { get { return friendshipPointMgr.prevFriendPoint; } }
    public int addFriendPoint               { get { return friendshipPointMgr.addFriendPoint; } }
    public int useFriendPoint               { get { return friendshipPointMgr.useFriendPoint; } }
    public int friendShipPoint              { get { return friendshipPointMgr.friendShipPoint; } }
    public FriendRewardData friendRewardData { get { return friendshipPointMgr.rewardData; } }
    public int maxFriendshipPoint           { get { return friendshipPointMgr.maxFriendshipPoint; } }
    public bool enableReceivePoint          { get { return friendshipPointMgr.enableReceivePoint; } }

    public void SetFriendShipPoint(int point)
    {
        friendshipPointMgr.SetFriendShipPoint(point);
    }

    public void SetFriendShipPointRewardUID(int UID)
    {
        friendshipPointMgr.SetRewardUID(UID);
    }
    #endregion
}
