/// <summary>
/// State machine over the three turn-versus sub-scenes. Initialize keeps the scene and registers a
/// Main, MatchStart and MatchResult object. The scene later switches between them with Change, and
/// back presses go through OnBack.
/// </summary>
public class TurnVersusSceneManager : TSceneManager<TurnVersusSubScene.Type>
{
    public TurnVersusSceneManager() : base (null, 8)
    {
    }

    public TurnVersusScene scene { get; set; }
    public TurnVersusSceneUI sceneUI { get { return scene.sceneUI; }}

    #region Interface
    public bool Initialize(TurnVersusScene obj)
    {
        scene = obj;

        if (null == scene)
        {
            return false;
        }
        
        Initialize();
        
        Add(TurnVersusSubScene.Type.Main, new TurnVersusMain(scene, false, true));
        Add(TurnVersusSubScene.Type.MatchStart, new TurnVersusStart(scene, false, true));
        // MatchResult is the only sub-scene registered with bBackScene false. Main and MatchStart
        // pass true.
        Add(TurnVersusSubScene.Type.MatchResult, new TurnVersusResult(scene, false, false));

        return true;
    }
    
    public void Destroy()
    {
        if (null != scene)
        {
            base.Destroy();
            scene = null;
        }
    }
    
    /// <summary>
    /// During the MatchStart countdown the sub-scene's own handler blocks the back press. In every
    /// other state, the base Return handles it.
    /// </summary>
    public bool OnBack()
    {
        if(currentScene == TurnVersusSubScene.Type.MatchStart)
        {
            return ((TurnVersusStart)currentObject).OnBack();
        }
        else
            return Return();
    }
    #endregion
}
