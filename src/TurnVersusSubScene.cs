/// <summary>
/// Base class for the turn-versus sub-scenes run by TSceneManager. It stores the owning scene, its
/// own sub-scene type and the two flags given at construction. The sceneUI and sceneProtocol
/// accessors go through that scene, so they need a non-null root.
/// </summary>
public class TurnVersusSubScene : IState, TSceneManager<TurnVersusSubScene.Type>.IScene
{
    public enum Type
    {
        Main            = 0,
        MatchStart      = 1,
        MatchResult     = 2,

        Max,
    }

    public TurnVersusScene scene { get; private set; }

    /// <summary>
    /// These accessors read from the owning scene each time, so a sub-scene sees the scene's
    /// current UI and protocol and not a copy taken at construction.
    /// </summary>
    public TurnVersusSceneUI        sceneUI         { get { return scene.sceneUI;           } }
    public TurnVersusSceneProtocol  sceneProtocol   { get { return scene.sceneProtocol;     } }
    public TurnVersusManager        turnVsMgr       { get { return Singleton<TurnVersusManager>.Inst; } }
    
    public            TurnVersusSubScene(TurnVersusScene root, TurnVersusSubScene.Type eType, bool bRootScene, bool bBackScene)
    {
        scene           = root;
        sceneType       = eType;
        isRootScene     = bRootScene;
        isBackScene     = bBackScene;
    }

    public TurnVersusSubScene.Type sceneType   { get; private set; }
    public bool             isRootScene { get; private set; }
    public bool             isBackScene { get; private set; }
    
    /// <summary>
    /// Tells AppScene which sub-scene is active by passing the numeric value of sceneType.
    /// </summary>
    public virtual void Enter()             
    {
        AppScene.Change((int)sceneType);
    }
    
    public virtual void Exit()              
    {
    }
    
    public virtual void Execute()           
    {
    }
    
    /// <summary>
    /// By default the back press is reported as unhandled. Subclasses override this to take the
    /// press.
    /// </summary>
    public virtual bool OnBack()            
    {
        return false; 
    }
}
