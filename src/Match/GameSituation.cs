/*
 * Keeps an ordered log of play situations for a match. Each GameSituationInfo records the inning,
 * half, player and an event type, plus the attacking player's card details. GameSituation numbers
 * the entries in sequence as they are added, keeping positive sequence numbers from saved data and
 * continuing after the highest one. Its queries search by player or by inning and return entries
 * sorted by sequence, or null when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
////////////////////////////////////////////////////////////////////////////////
// GameSituationInfo
public class GameSituationInfo
{
    public int                      sequence;
    public int                      inning;
    public InningType               inningType;
    public int                      playerID;       //선수UID(임시)
    public GameSituationType        situation;
    // attackPlayer
    public int                      enchant;
    public int                      limitBreak;
    public PlayerPosition           position;
    public int                      index;
    public int                      overall;
    public int                      extraValue;

    public GameSituationInfo() {}

    /// <summary>
    /// A field-by-field copy, so the clone can be changed without affecting the original.
    /// </summary>
    public GameSituationInfo Clone()
    {
        GameSituationInfo       info = new GameSituationInfo();
        info.sequence               = sequence;
        info.inning                 = inning;
        info.inningType             = inningType;
        info.playerID               = playerID;
        info.situation              = situation;
        info.enchant                = enchant;
        info.limitBreak             = limitBreak;
        info.position               = position;
        info.index                  = index;
        info.overall                = overall;
        info.extraValue                = extraValue;
        return info;
    }

    public string ToString() {
        return string.Format("{0} : {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}",
                             sequence, inning, inningType, playerID, situation,
                             enchant, limitBreak, position, index, overall, extraValue);
    }

    /// <summary>
    /// Ascending comparison by sequence, used by the sorts below.
    /// </summary>
    public static int CompareBySequence(GameSituationInfo left, GameSituationInfo right) {
        if (left.sequence > right.sequence) {
            return 1;
        } else if (left.sequence < right.sequence) {
            return -1;
        }

        return 0;
    }
}

////////////////////////////////////////////////////////////////////////////////
// GameSituation
public class GameSituation
{
    private List<GameSituationInfo>  lstInfo;
    /// <summary>
    /// The highest sequence number seen or assigned; it is the base for numbering new entries.
    /// </summary>
    private int                      index;

    public GameSituation(int cacacity = 0) {
        index = 0;
        // The capacity is never below 16: a requested 0 still reserves 16 slots.
        lstInfo = new List<GameSituationInfo>(Mathf.Max(16, cacacity));
    }

    public int count {
        get { return lstInfo.Count; }
    }

    public GameSituationInfo this[int index] {
        // An out-of-range position returns null instead of throwing.
        get { return (0 <= index && index < count) ? lstInfo[index] : null; }
    }

    public void Initialize()
    {
        index = 0;
        lstInfo.Clear();
    }

    public void Destroy()
    {
        index = 0;
        lstInfo.Clear();
    }

    public GameSituation Clone()
    {
        // The clone's entries keep their sequence numbers, because Happend leaves positive
        // sequences unchanged.
        GameSituation       situation = new GameSituation(0);
        situation.index = index;

        foreach (GameSituationInfo info in lstInfo) {
            situation.Happend(info.Clone());
        }
        return situation;
    }

    /// <summary>
    /// A null entry is ignored. An entry with a positive sequence keeps it and raises the counter
    /// to it if higher; any other entry gets the next number. Example: after saved entries numbered
    /// 1 to 5, the counter is 5, so a new entry with sequence 0 becomes 6.
    /// </summary>
    public void Happend(GameSituationInfo info)
    {
        if (info != null) {
            // 임시 추가
            if (0 < info.sequence) {
                index = Mathf.Max(index, info.sequence);
            } else {
                info.sequence = ++index;
            }
            
            // 상황 추가
            lstInfo.Add(info);
        }
    }

    public void Sort()
    {
        if (1 < lstInfo.Count)
            lstInfo.Sort(GameSituationInfo.CompareBySequence);
    }

    /// <summary>
    /// Scans from the end of the list, so it returns the most recently added match for that player
    /// and half, or null.
    /// </summary>
    public GameSituationInfo FindFromDesc(int playerID, InningType inningType)
    {
        for (int i=count-1; 0 <= i; i--) {
            if (lstInfo[i].playerID == playerID && lstInfo[i].inningType == inningType) {
                return lstInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects the entries of one half inning, sorts them by sequence and returns null rather than
    /// an empty list when there are none.
    /// </summary>
    public List<GameSituationInfo> GetListToInning(int inning, InningType inningType)
    {
        List<GameSituationInfo> list = new List<GameSituationInfo>();
        for (int i=count-1; 0 <= i; i--) {
            if (lstInfo[i].inning == inning && lstInfo[i].inningType == inningType) {
                list.Add(lstInfo[i]);
            }
        }
        if (0 < list.Count) {
            list.Sort(GameSituationInfo.CompareBySequence);
        }
        return (0 < list.Count) ? list : null;
    }

    /// <summary>
    /// Same as GetListToInning but filtered by player and half; null when there are no matches.
    /// </summary>
    public List<GameSituationInfo> GetListFromPlayerID(int playerID, InningType inningType)
    {
        List<GameSituationInfo> list = new List<GameSituationInfo>();
        for (int i=0; i < count; i++) {
            if (lstInfo[i].playerID == playerID && lstInfo[i].inningType == inningType) {
                list.Add(lstInfo[i]);
            }
        }
        if (0 < list.Count) {
            list.Sort(GameSituationInfo.CompareBySequence);
        }
        return (0 < list.Count) ? list : null;
    }
}
}
