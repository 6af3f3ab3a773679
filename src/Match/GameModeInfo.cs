/*
 * Base class for describing a game mode: it holds away and home values, and the string properties
 * forward to virtual methods that subclasses override. The defaults return the Editor mode and
 * empty strings, and Apply does nothing.
 */
using UnityEngine;

namespace Match
{
////////////////////////////////////////////////////////////////////////////////
// GameMode Class
public class GameModeInfo
{
    public int      awayValue { get; protected set; }
    public int      homeValue { get; protected set; }

    /// <summary>
    /// Computed on every read from the virtual methods, so a subclass override shows up here with
    /// no further code.
    /// </summary>
    public string   modeString { get { return GetModeString(); } }
    public string   awayString { get { return GetValueString(true); } }
    public string   homeString { get { return GetValueString(false); } }

    public GameModeInfo()
    {
    }

    public virtual void Apply(params object[] parameters)
    {
    }

    public virtual GameMode GetGameMode()
    {
        return GameMode.Editor;
    }

    public virtual string GetModeString()
    {
        return string.Empty;
    }

    public virtual string GetValueString(bool isAway)
    {
        return string.Empty;
    }
}
}
