/*
 * Builds the versus sub-scene state machine. Initialize needs the root scene and registers the
 * eight sub-scenes against their types. Back presses go first to the current sub-scene and
 * otherwise to the base Return.
 */
using System;
using UnityEngine;

/// <summary>
/// Registers the versus sub-scenes: the mode list, the action and simulation lobbies, the
/// friendly match room and the match start, finish and result screens.
/// </summary>
public class VersusSceneManager : TSceneManager<VersusSubScene.Type>
{
	public VersusSceneManager() : base(null, 8)
	{
	}

	public VersusScene scene { get; private set; }
	public VersusSceneUI sceneUI { get { return scene.sceneUI; } }

	public bool Initialize(VersusScene obj)
	{
		scene = obj;
		if (null == scene)
		{
			// Without a scene no sub-scene is registered, and Initialize returns false.
			Debug.LogError("[Versus] scene object is not!");
			return false;
		}

		base.Initialize();

		Add(VersusSubScene.Type.VersusMain, new VersusMainScene(scene));
		// Action and simulation use the same class and differ only by mode type.
		Add(VersusSubScene.Type.VersusAction, new VersusModeScene(scene, Versus.eModeType.Action));
		Add(VersusSubScene.Type.VersusSimul, new VersusModeScene(scene, Versus.eModeType.Simulation));
		Add(VersusSubScene.Type.FriendShipMain, new FriendShipMatchMain(scene));
		Add(VersusSubScene.Type.MatchStart, new VersusMatchStartScene(scene));
		Add(VersusSubScene.Type.MatchFinish, new VersusMatchFinishScene(scene));
		Add(VersusSubScene.Type.MatchResult, new VersusMatchResultScene(scene));
		Add(VersusSubScene.Type.FriendShipResult, new FriendShipMatchResultScene(scene));
		return true;
	}

	/// <summary>
	/// The scene is cleared after the first call, so a second call does nothing.
	/// </summary>
	public new void Destroy()
	{
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

	public bool OnBack()
	{
		VersusSubScene menu = currentObject as VersusSubScene;
		if (menu != null && menu.OnBack()) return true;
		// Reached only when the current sub-scene did not handle the back press itself.
		return Return();
	}
}
