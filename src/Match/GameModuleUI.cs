using UnityEngine;

namespace Match
{
	/// <summary>
	/// Holds the module UI of the running match. The UI comes from onGetModuleUI when set, else
	/// from the match scene UI (GamePlaySceneUI.CreateModuleUI).
	/// </summary>
	public class GameModuleUI
	{
		public ModuleUI			curModuleUI		{ get; private set; }
		public PlayModuleType	curModuleType	{ get; private set; }
		public dgOnGetModuleUI	onGetModuleUI	{ get; set; }

		public GameModuleUI()
		{
			curModuleType = PlayModuleType.Max;
		}

		ModuleUI CreateModuleUI(PlayModuleType type)
		{
			if (onGetModuleUI != null)
				return onGetModuleUI(type);

			GamePlaySceneUI sceneUI = null;
			GamePlayScene scene = (SceneType.GamePlayScene == AppScene.sceneType) ? AppScene.scene as GamePlayScene : null;
			if (scene == null)
				scene = GameObject.FindObjectOfType<GamePlayScene>();
			if (scene != null)
				sceneUI = scene.sceneUI;
			return (sceneUI != null) ? sceneUI.CreateModuleUI(type) : null;
		}

		/// <summary>Replaces the module UI when the type differs (or always with force).</summary>
		public void Change(PlayModuleType type, bool force = false)
		{
			if (type == PlayModuleType.Max)
				return;
			if (curModuleUI != null && curModuleType == type)
				return;

			ModuleUI ui = CreateModuleUI(type);
			if (curModuleUI != null)
				curModuleUI.Destroy();
			curModuleUI = ui;
			curModuleType = type;
			if (curModuleUI != null)
				curModuleUI.Initialize();
		}

		public void Enter(StateType state)	{ if (curModuleUI != null) curModuleUI.OnEnter(state); }
		public void Update(StateType state)	{ if (curModuleUI != null) curModuleUI.OnUpdate(state); }
		public void Exit(StateType state)	{ if (curModuleUI != null) curModuleUI.OnExit(state); }

		public void Destroy()
		{
			if (curModuleUI != null)
				curModuleUI.Destroy();
			curModuleUI = null;
			curModuleType = PlayModuleType.Max;
		}
	}
}
