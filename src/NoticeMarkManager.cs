/*
 * Keeps the notice badge data for two key families, menu notices (NoticeType) and club notices
 * (ClubNoticeType), each as a count table and an on/off table, plus a list of registered badges.
 * Setters only overwrite one entry and never refresh the badges themselves. Getters treat a key
 * that was never set as 0 or off, so no entry has to be seeded. InitNoticeMarkManager wipes the
 * data but keeps the registered badges, while Destroy wipes both.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Counts and on/off states of the menu and club notice badges, and the badges on screen. Each
/// change is followed by CheckNoticeMark, which makes every badge read its state again.
/// </summary>
public class NoticeMarkManager : Singleton<NoticeMarkManager>
{
    private readonly Dictionary<NoticeType, int> notiCount = new Dictionary<NoticeType, int>();
    private readonly Dictionary<NoticeType, bool> notiState = new Dictionary<NoticeType, bool>();
    private readonly Dictionary<ClubNoticeType, int> clubCount = new Dictionary<ClubNoticeType, int>();
    private readonly Dictionary<ClubNoticeType, bool> clubState = new Dictionary<ClubNoticeType, bool>();
    private readonly List<INoticeMark> marks = new List<INoticeMark>();

    /// <summary>
    /// Clears only the four data tables; the registered badges stay and will read 0 or off until
    /// new data arrives.
    /// </summary>
    public void InitNoticeMarkManager()
    {
        notiCount.Clear();
        notiState.Clear();
        clubCount.Clear();
        clubState.Clear();
    }

    /// <summary>
    /// Also forgets every registered badge, so badges must register again before CheckNoticeMark
    /// reaches them.
    /// </summary>
    public void Destroy()
    {
        InitNoticeMarkManager();
        marks.Clear();
    }

    /// <summary>
    /// A null badge or one already in the list is ignored, so registering twice still refreshes it
    /// once.
    /// </summary>
    public void AddNoticeMarkUI(INoticeMark mark)
    {
        if (mark != null && !marks.Contains(mark))
            marks.Add(mark);
    }

    public void DeleteNoticeMarkUI(INoticeMark mark)
    {
        marks.Remove(mark);
    }

    /// <summary>
    /// Overwrites any earlier count for the type; badges only show it after CheckNoticeMark.
    /// </summary>
    public void SetNotiData(NoticeType type, int count) { notiCount[type] = count; }
    public void SetNotiData(ClubNoticeType type, int count) { clubCount[type] = count; }

    public int GetNotiData(NoticeType type)
    {
        // A type never set reads as 0 instead of throwing.
        int count;
        return notiCount.TryGetValue(type, out count) ? count : 0;
    }

    public int GetNotiData(ClubNoticeType type)
    {
        int count;
        return clubCount.TryGetValue(type, out count) ? count : 0;
    }

    public void OnMarkState(NoticeType type, bool active) { notiState[type] = active; }
    public void OnMarkState(ClubNoticeType type, bool active) { clubState[type] = active; }

    public bool GetActiveNoticeState(NoticeType type)
    {
        bool active;
        // Both a missing key and a stored false give false.
        return notiState.TryGetValue(type, out active) && active;
    }

    public bool GetActiveNoticeState(ClubNoticeType type)
    {
        bool active;
        return clubState.TryGetValue(type, out active) && active;
    }

    /// <summary>
    /// Makes each registered badge show its current state; badges whose object is gone are dropped.
    /// </summary>
    public void CheckNoticeMark()
    {
        // The loop walks a snapshot, so marks can be removed during the walk without breaking the
        // enumeration; a mark that isn't a UnityEngine.Object casts to null and is simply
        // refreshed.
        foreach (INoticeMark mark in marks.ToArray())
        {
            UnityEngine.Object obj = mark as UnityEngine.Object;
            if (obj != null && !obj)
            {
                marks.Remove(mark);
                continue;
            }
            mark.Refresh();
        }
    }
}
