using System;
using System.Collections.Generic;

/// <summary>
/// Scouts of the recruit lobby: the scouters dispatched (one per kind 1..4) with the players
/// they found, the lobby summary of each kind, the free and event offers, and the option events.
/// </summary>
public class ScoutManager : Singleton<ScoutManager>
{
    public const int KindCount = 4;

    /// <summary>When each kind's detail (m_EnterSceneTime) or lobby info (m_EnterLobbySceneTime) arrived, by kind-1.</summary>
    public DateTime[] m_EnterSceneTime;
    public DateTime[] m_EnterLobbySceneTime;

    public List<Scouter> lstLobbyScouter = new List<Scouter>();
    public List<Scouter> lstScouter = new List<Scouter>();

    private readonly Dictionary<byte, ScouterEvent> dicEvent = new Dictionary<byte, ScouterEvent>();
    private readonly Dictionary<byte, ScoutFreeEvent> dicFreeEvent = new Dictionary<byte, ScoutFreeEvent>();
    private readonly Dictionary<SCOUTER_OPTION_TYPE, bool> dicOptionEvent = new Dictionary<SCOUTER_OPTION_TYPE, bool>();
    private readonly Dictionary<SCOUTER_OPTION_TYPE, bool> dicOptionSelect = new Dictionary<SCOUTER_OPTION_TYPE, bool>();

    public byte selectScoutKind { get; private set; }
    public int selectPlayerIndex { get; set; }

    public void Initialize()
    {
        m_EnterSceneTime = new DateTime[KindCount];
        m_EnterLobbySceneTime = new DateTime[KindCount];
        lstLobbyScouter.Clear();
        lstScouter.Clear();
        dicEvent.Clear();
        dicFreeEvent.Clear();
        dicOptionEvent.Clear();
        dicOptionSelect.Clear();
        selectScoutKind = 0;
        selectPlayerIndex = 0;
    }

    public void Destroy()
    {
        Initialize();
    }

    public void AddScoutOptionEventInfo(SCOUTER_OPTION_TYPE type, byte isNotify)
    {
        dicOptionEvent[type] = isNotify != 0;
    }

    public bool IsActiveScoutOptionEvent()
    {
        foreach (bool on in dicOptionEvent.Values) if (on) return true;
        return false;
    }

    public void SetScouterEventInfo(byte kind, ScouterEvent scouterEvent) { dicEvent[kind] = scouterEvent; }

    public void SetScoutFreeEvent(byte kind, ScoutFreeEvent freeEvent) { dicFreeEvent[kind] = freeEvent; }

    public bool IsActiveFreeEventByAllKind()
    {
        foreach (ScoutFreeEvent e in dicFreeEvent.Values) if (e != null && e.isActive) return true;
        return false;
    }

    /// <summary>True while any kind runs a dispatch sale event.</summary>
    public bool IsActiveScoutDispatchSaleByAllKind()
    {
        foreach (ScouterEvent e in dicEvent.Values) if (e != null && e.isActive) return true;
        return false;
    }

    /// <summary>Replaces the lobby summary of the scouter's kind.</summary>
    public void RefreshLobbyScouterInfo(Scouter scouter)
    {
        if (scouter == null) return;
        RemoveLobbyScouterInfo(scouter.btScoutKind);
        lstLobbyScouter.Add(scouter);
    }

    public void RemoveLobbyScouterInfo(byte kind)
    {
        lstLobbyScouter.RemoveAll(x => x.btScoutKind == kind);
    }

    public int CompareByScoutKind(Scouter lhs, Scouter rhs)
    {
        return lhs.btScoutKind.CompareTo(rhs.btScoutKind);
    }

    /// <summary>Keeps the scouter of its kind, replacing an older one.</summary>
    public void AddScouterInfo(Scouter scouter)
    {
        if (scouter == null) return;
        lstScouter.RemoveAll(x => x.btScoutKind == scouter.btScoutKind);
        lstScouter.Add(scouter);
    }

    public Scouter GetScouterByKind(byte kind)
    {
        return lstScouter.Find(x => x.btScoutKind == kind);
    }

    public void SetSelectScouter(byte kind)
    {
        selectScoutKind = kind;
        selectPlayerIndex = 0;
    }

    /// <summary>The picked player of the selected scouter, or its first player not yet recruited.</summary>
    public ScouterPlayer GetSelectedScoutPlayer()
    {
        Scouter scouter = GetScouterByKind(selectScoutKind);
        if (scouter == null || scouter.lstPlayerData.Count == 0) return null;
        ScouterPlayer player = scouter.lstPlayerData.Find(x => x.btPlayerIndex == selectPlayerIndex);
        return player ?? scouter.lstPlayerData.Find(x => x.IsScoutComplete == 0);
    }

    public void ResetSelectedScouterOptionState()
    {
        dicOptionSelect.Clear();
    }

    /// <summary>Marks a found player recruited.</summary>
    public void CompleteScoutPlayer(byte kind, byte playerIndex)
    {
        Scouter scouter = GetScouterByKind(kind);
        if (scouter == null) return;
        ScouterPlayer player = scouter.lstPlayerData.Find(x => x.btPlayerIndex == playerIndex);
        if (player != null) player.IsScoutComplete = 1;
    }

    /// <summary>A scouter whose pick was made breaks up: its players are gone and the kind is free.</summary>
    public void SetScoutListBreak(byte kind)
    {
        Scouter scouter = GetScouterByKind(kind);
        if (scouter != null)
        {
            scouter.lstPlayerData.Clear();
            scouter.btScoutCount = 0;
            scouter.IsEmpty = 1;
        }
        lstScouter.RemoveAll(x => x.btScoutKind == kind);
    }
}
