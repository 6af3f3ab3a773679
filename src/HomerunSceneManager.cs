/*
 * Registers the main and start homerun sub-scenes against the scene given to Initialize. The back
 * key goes to the current sub-scene first, and to Return only if that sub-scene does not take it.
 */
using UnityEngine;

/// <summary>
/// Registers the homerun sub-scenes.
/// </summary>
public class HomerunSceneManager : TSceneManager<HomerunSubScene.Type>
{
	public HomerunSceneManager() : base(null, 4)
	{
	}

	public HomerunScene scene { get; private set; }
	public HomerunSceneUI sceneUI { get { return scene.sceneUI; } }

	public bool Initialize(HomerunScene obj)
	{
		scene = obj;
		if (null == scene)
		{
			Debug.LogError("[Homerun] scene object is not!");
			return false;
		}

		base.Initialize();

		Add(HomerunSubScene.Type.HomerunMain, new HomerunMainScene(scene));
		Add(HomerunSubScene.Type.HomerunStart, new HomerunStartScene(scene));
		return true;
	}

	/// <summary>
	/// Runs base.Destroy only while a scene is bound, so a second call, or a call after a failed
	/// Initialize, does nothing.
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
		HomerunSubScene menu = currentObject as HomerunSubScene;
		if (menu != null && menu.OnBack()) return true;
		return Return();
	}
}
