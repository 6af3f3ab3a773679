/*
 * Wraps the FriendData list for one FriendType, with lookup, removal and sorting. Add refuses null
 * entries. Find and Remove act on the first entry with the given friendIndex, or return null when
 * none matches; Remove returns the entry it removed.
 */
using System.Collections.Generic;

public class FriendList
{
    public List<FriendData> friends { get; private set; }
    public FriendType friendType { get; private set; }
    public int friendCount { get { return friends.Count; } }

    public FriendData this[int idx]
    {
        // An index at or past the end gives null instead of throwing.
        get { return idx < friendCount ? friends[idx] : null; }
    }

    public FriendList(FriendType type)
    {
        friends = new List<FriendData>();
        friendType = type;
    }

    public FriendList(FriendType type, int capacity)
    {
        friends = new List<FriendData>(capacity);
        friendType = type;
    }

    public void Add(FriendData friendData)
    {
        if (friendData == null)
            return;

        friends.Add(friendData);
    }

    public void Clear()
    {
        friends.Clear();
    }

    public FriendData Find(int friendIndex)
    {
        for (int i = 0; i < friends.Count; ++i)
            if (friends[i].friendIndex == friendIndex)
                return friends[i];

        return null;
    }

    public FriendData Remove(int friendIndex)
    {
        for (int i = 0; i < friends.Count; ++i)
        {
            var friend = friends[i];
            if (friend.friendIndex == friendIndex)
            {
                friends.RemoveAt(i);
                return friend;
            }
        }

        return null;
    }

    public FriendData Remove(FriendData friendData)
    {
        if (friendData == null)
            return null;

        return Remove(friendData.friendIndex);
    }

    public void Sort(FriendSortType type)
    {
        // Any FriendSortType other than Added or Login leaves the order unchanged. List.Sort is
        // not stable, so entries that compare equal may swap places.
        switch (type)
        {
            case FriendSortType.Added:
                friends.Sort(FriendData.CompareByAdded);
                break;
            case FriendSortType.Login:
                friends.Sort(FriendData.CompareByLogin);
                break;
        }
    }
}
