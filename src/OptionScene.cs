/*
 * MonoBehaviour root of the option scene. Start registers it with AppScene, then builds the
 * sub-scene manager, the scene UI and the protocol handler in that order. It switches to the
 * sub-scene held in AppScene.subSceneType, selects the matching tab and requests tutorial info
 * from the server. OnDestroy releases the protocol and manager, then clears the UIs.
 */
using UnityEngine;
using Net;
using Manage;
using System.Text;
using System;

public class OptionScene : MonoBehaviour, IScene
{
    public OptionSceneUI sceneUI { private set; get; }

    public OptionSceneProtocol sceneProtocol { private set; get; }

    public OptionSceneManager sceneMgr { private set; get; }

    void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    void OnDestroy()
    {
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    bool Initialize()
    {
        sceneMgr = new OptionSceneManager();
        if (false == sceneMgr.Initialize(this))
        {
        }

        Singleton<TutorialManager>.Inst.init();

        // sceneUI must be set before StateChange, because sub-scenes open their panels through
        // scene.sceneUI.
        sceneUI = MainUI.ActiveUI<OptionSceneUI>(UI.OptionScene, new UIResc("Option/OptionSceneUI"));
        sceneUI.SceneChangeAction = StateChange;
        sceneProtocol = new OptionSceneProtocol();
        sceneProtocol.Initialize(this);


        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(991030));
        MainTopUI.Active(true);

        // The sub-scene and the tab toggle are both set from the same stored value, so panel and
        // tab match.
        StateChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
        sceneUI.OnChange((OptionSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        // Sent after the protocol has registered its receive callback in Initialize, so the reply
        // reaches OnRecvMessage.
        sceneProtocol.OnSend_R_TUTORIAL_USER_INFO();

        return true;
    }

    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene)
    {

        return true;
    }

    public void StateChange(OptionSubScene.Type type)
    {
        sceneMgr.Change(type, true);
    }

    public void Refresh()
    {
        sceneUI.Refresh();
    }
}
