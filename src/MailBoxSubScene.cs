/*
 * Base state for the mailbox sub-scenes, holding the root MailBoxScene and its own Type and
 * reaching the scene's UI and protocol through that root. Exit, Execute and OnBack do nothing by
 * default.
 */
using UnityEngine;

public class MailBoxSubScene : IState
{
    public enum Type
    {
        Mail,
        Inventory,
        Exchange,
        Max
    }

    public MailBoxScene scene { get; private set; }

    public MailBoxSceneUI sceneUI
    {
        get
        {
            return this.scene.sceneUI;
        }
    }

    public MailBoxSceneProtocol sceneProtocol
    {
        get
        {
            return this.scene.sceneProtocol;
        }
    }

    public MailBoxSubScene.Type sceneType { get; private set; }

    public MailBoxSubScene(MailBoxScene root, MailBoxSubScene.Type eType)
    {
        this.scene = root;
        this.sceneType = eType;
    }

    /// <summary>
    /// Entering reports the type's int value to AppScene and opens the direct-charge event box for
    /// this scene and sub-scene.
    /// </summary>
    public virtual void Enter()
    {
        AppScene.Change((int)this.sceneType);

        DirectChargeEventBoxUI.Open(SceneType.MailBoxScene, (int)this.sceneType);
    }

    public virtual void Exit()
    {
    }

    public virtual void Execute()
    {
    }

    public virtual bool OnBack()
    {
        return false;
    }
}
