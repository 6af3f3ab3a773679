/// <summary>
/// Keeps the mailbox's mail, inventory and exchange sub-scenes in a state manager keyed by
/// MailBoxSubScene.Type, each built around the same MailBoxScene, and forwards back presses to
/// whichever one is current.
/// </summary>
public class MailBoxSceneManager : TStateManager<MailBoxSubScene.Type>
{
    public MailBoxSceneManager() : base(null)
    {
    }

    private MailBoxSubScene currentScene { get { return this.currentObject as MailBoxSubScene; } }
    public MailBoxScene scene
    {
        get;
        set;
    }

    public MailBoxSceneUI sceneUI { get { return this.scene.sceneUI; } }

    /// <summary>
    /// Returns false without registering anything when obj is not a MailBoxScene.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        this.scene = obj as MailBoxScene;
        if(null == this.scene)
        {
            return false;
        }

        base.Initialize();

        base.Add(MailBoxSubScene.Type.Mail, new MailGroupScene(this.scene));
        base.Add(MailBoxSubScene.Type.Inventory, new InventoryGroupScene(this.scene));
        base.Add(MailBoxSubScene.Type.Exchange, new ItemExchangeScene(this.scene));
        return true;
    }

    public void Destroy()
    {
        if(null != this.scene)
        {
            base.Destroy();
            this.scene = null;
        }
    }

    /// <summary>
    /// With no current sub-scene, the manager tears itself down and returns false; otherwise it
    /// returns the sub-scene's answer.
    /// </summary>
    public bool OnBack()
    {
        if(null == this.currentScene)
        {
            base.Destroy();
            this.scene = null;
            return false;
        }

        return this.currentScene.OnBack();
    }
}
