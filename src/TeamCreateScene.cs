/*
 * Scene component for team creation. Start registers it with AppScene and builds the shared UI,
 * the sub-scene state manager and the protocol, then enters the sub-scene type stored in AppScene.
 * Update drives the state manager every frame. OnDestroy tears down the protocol, the manager and
 * the UIs. Sub-scenes reach all three parts through their scene property.
 */
using UnityEngine;

// 팀 생성 연출 씬

public class TeamCreateScene : MonoBehaviour, IScene
{
	public TeamCreateSceneProtocol	sceneProtocol	{ get; private set; }
	public TeamCreateSceneUI		sceneUI		{ get; private set; }
	public TeamCreateSceneManager	sceneMgr	{ get; private set; }

    // Use this for initialization
    void Start()
    {
		AppSound.PlayRandomBGM();

        AppScene.Push(this);

		// The UI is created first because sub-scenes read scene.sceneUI as soon as they enter.
		Initialize();
    }

	void OnDestroy()
	{
		if ( null != sceneProtocol )
		{
			sceneProtocol.Destroy();
			sceneProtocol	= null;
		}
		if ( null != sceneMgr )
		{
			sceneMgr.Destroy();
			sceneMgr	= null;
		}
		if ( null != sceneUI )
		{
			sceneUI		= null;

			// Only the reference is dropped here; the UI objects are removed by the MainUI
			// cleanup.
			MainUI.CleanUIs();
		}
	}

    // Update is called once per frame
    void Update()
    {
		if ( null != sceneMgr )
		{
			sceneMgr.Update();
		}
    }

	bool Initialize()
    {
		// UI Generate
		sceneUI		= MainUI.ActiveUI<TeamCreateSceneUI>(UI.TeamCreateScene, new UIResc("TeamCreate/TeamCreateSceneUI"));
		MainTopUI.Active(false);

		// FSM 
		sceneMgr		= new TeamCreateSceneManager();
		if ( null == sceneMgr || !sceneMgr.Initialize(this) )
		{	
		}

		sceneProtocol	= new TeamCreateSceneProtocol();
		// The protocol exists before the first state change, so the first sub-scene can use it.
		sceneProtocol.Initialize(this);

		StateChange((TeamCreateSubScene.Type)Singleton<AppScene>.Inst.subSceneType);

        return true;
    }

    public bool OnBack()
    {
        // A back request on this scene opens the game-exit prompt and always reports it as
        // handled.
        AppMaster.ShowGameExit();

        return true;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

	public void StateChange(TeamCreateSubScene.Type type)
	{
		sceneMgr.ChangeState(type);
	}
}
