/*
 * Registers four integrated record sub-scenes against the scene given to Initialize: an
 * inning-mode scene each for Season, VersusAction and VersusSimul, and a home-run race scene. All
 * four have bRootScene true and bBackScene false. The back key goes to the current sub-scene
 * before Return.
 */
using UnityEngine;

/// <summary>
/// Registers the integrated record sub-scenes: one inning-mode scene for each of the season and
/// the two versus modes, and the home-run race.
/// </summary>
public class IntegrationRecordSceneManager : TSceneManager<IntegrationRecordSubScene.Type>
{
	public IntegrationRecordSceneManager() : base(null, 4)
	{
	}

	public IntegrationRecordScene scene { get; private set; }

	public bool Initialize(IntegrationRecordScene obj)
	{
		scene = obj;
		if (null == scene)
		{
			Debug.LogError("[IntegrationRecord] scene object is not!");
			return false;
		}

		base.Initialize();

		// The three inning modes share one class and differ only by the type passed in, which
		// becomes their sceneType.
		Add(IntegrationRecordSubScene.Type.Season, new IntegrationRecordInningModeScene(scene, IntegrationRecordSubScene.Type.Season, true, false));
		Add(IntegrationRecordSubScene.Type.VersusAction, new IntegrationRecordInningModeScene(scene, IntegrationRecordSubScene.Type.VersusAction, true, false));
		Add(IntegrationRecordSubScene.Type.VersusSimul, new IntegrationRecordInningModeScene(scene, IntegrationRecordSubScene.Type.VersusSimul, true, false));
		Add(IntegrationRecordSubScene.Type.HomerunRace, new IntegrationRecordHomerunRaceScene(scene, IntegrationRecordSubScene.Type.HomerunRace, true, false));
		return true;
	}

	/// <summary>
	/// Tears down only while a scene is bound. A failed Initialize leaves scene null.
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
		IntegrationRecordSubScene menu = currentObject as IntegrationRecordSubScene;
		if (menu != null && menu.OnBack()) return true;
		return Return();
	}
}
