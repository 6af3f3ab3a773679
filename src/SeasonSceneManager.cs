/*
 * Builds the season's sub-scene state machine. SeasonScene passes itself to Initialize, which
 * registers one sub-scene object for every SeasonSubScene.Type below Max, all sharing that scene.
 * Through the scene they reach the protocol, the UI and this manager. The manager also routes the
 * back key to the current sub-scene first and tears the machine down in Destroy.
 */
using UnityEngine;

/// <summary>
/// Registers the season sub-scenes; the protocol moves between them with ChangeState.
/// </summary>
public class SeasonSceneManager : TSceneManager<SeasonSubScene.Type>
{
	public SeasonSceneManager() : base(null, 8)
	{
	}

	public SeasonScene scene { get; private set; }
	public SeasonSceneUI sceneUI { get { return scene.sceneUI; } }

	public bool Initialize(SeasonScene obj)
	{
		scene = obj;
		// On a null scene the property stays null and nothing is registered, so a later Destroy
		// skips base.Destroy.
		if (null == scene)
		{
			Debug.LogError("[Season] scene object is not!");
			return false;
		}

		base.Initialize();

		// Each sub-scene gets the same SeasonScene, which is how its sceneMgr, sceneUI and
		// sceneProtocol properties resolve.
		Add(SeasonSubScene.Type.SeasonLoad, new SeasonLoadScene(scene));
		Add(SeasonSubScene.Type.SeasonCreate, new SeasonCreateScene(scene));
		Add(SeasonSubScene.Type.SeasonMain, new SeasonMainScene(scene));
		Add(SeasonSubScene.Type.MatchSimul, new SeasonMatchSimulScene(scene));
		Add(SeasonSubScene.Type.MatchFinish, new SeasonMatchFinishScene(scene));
		Add(SeasonSubScene.Type.MatchResult, new SeasonMatchResultScene(scene));
		Add(SeasonSubScene.Type.SeasonFinish, new SeasonFinishScene(scene));
		Add(SeasonSubScene.Type.SeasonResult, new SeasonResultScene(scene));
		Add(SeasonSubScene.Type.HRDerbyFinish, new SeasonHRDerbyFinishScene(scene));
		Add(SeasonSubScene.Type.HRDerbyResult, new SeasonHRDerbyResultScene(scene));
		Add(SeasonSubScene.Type.AllStarGame, new SeasonAllStarGameScene(scene));
		return true;
	}

	/// <summary>
	/// Hides the base Destroy; the scene check makes a second call, or one after a failed
	/// Initialize, do nothing.
	/// </summary>
	public new void Destroy()
	{
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

	/// <summary>
	/// The current sub-scene gets the back key first, then the manager returns to the last one.
	/// </summary>
	public bool OnBack()
	{
		// A null current object, or one that is not a SeasonSubScene, goes straight to Return.
		SeasonSubScene menu = currentObject as SeasonSubScene;
		if (menu != null && menu.OnBack()) return true;
		return Return();
	}
}
