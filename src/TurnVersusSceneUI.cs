/// <summary>
/// Owns the scene's three sub-scene panels and shows or hides them by sub-scene type. Each type
/// maps to a fixed slot and prefab path, and the panels are parented under this object.
/// </summary>
public class TurnVersusSceneUI : UIManager
{
    public enum UIType
    {
        VersusMain   = 0,
        MatchStart  = 1,
        MatchResult = 2,

        Max,
    }

    public override void Init()
    {
        // Sizes the slot array from UIType.Max, which gives 3 slots.
        NewBases((int)UIType.Max);

        base.Init();
    }
    
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns the panel for the given sub-scene type, or null for any type without a mapping, such
    /// as Max. Callers cast the result to the concrete panel type.
    /// </summary>
    public UIBase ActiveUI(TurnVersusSubScene.Type type)
    {
        switch(type)
        {
            case TurnVersusSubScene.Type.Main:              return this.Active<TurnVersusMainUI>((int)UIType.VersusMain,     new UIResc("TurnVersus/TurnVersusMain"), gameObject);
            case TurnVersusSubScene.Type.MatchStart:        return this.Active<TurnVersusStartUI>((int)UIType.MatchStart,   new UIResc("TurnVersus/TurnVersusStart"), gameObject);
            case TurnVersusSubScene.Type.MatchResult:       return this.Active<TurnVersusResultUI>((int)UIType.MatchResult, new UIResc("TurnVersus/TurnVersusResultUI"), gameObject);
        }

        return null;
    }

    /// <summary>
    /// Hides the panel in the slot for the given type. It does nothing for any type without a
    /// mapping.
    /// </summary>
    public void InActiveUI(TurnVersusSubScene.Type type)
    {
        switch(type)
        {
            case TurnVersusSubScene.Type.Main:              this.Inactive<TurnVersusMainUI>((int)UIType.VersusMain);        break;
            case TurnVersusSubScene.Type.MatchStart:        this.Inactive<TurnVersusStartUI>((int)UIType.MatchStart);        break;
            case TurnVersusSubScene.Type.MatchResult:       this.Inactive<TurnVersusResultUI>((int)UIType.MatchResult);        break;
        }
    }
}
