/*
 * State machine for the team-creation sub-scenes. Initialize stores the owning scene and registers
 * one sub-scene object for each of the six Type values from TeamSelect to Final, all sharing the
 * same scene. ChangeState from the base class then switches between them by type.
 */
using UnityEngine;

public class TeamCreateSceneManager : TStateManager<TeamCreateSubScene.Type>
{
	public TeamCreateScene				scene		{ get; set; }
	public TeamCreateSceneUI			sceneUI		{ get { return scene.sceneUI; } }

	public TeamCreateSubScene			currentScene	{ get { return currentObject as TeamCreateSubScene; } }


	public bool Initialize(TeamCreateScene obj)
	{
		scene 		= obj;
		if ( null == scene )
		{
			return false;
		}

        // The base state machine is initialised before any state is added.
        Initialize();

		Add(TeamCreateSubScene.Type.TeamSelect, new TeamSelectScene(scene));
		Add(TeamCreateSubScene.Type.TeamName, new TeamNameSelectScene(scene));
        Add(TeamCreateSubScene.Type.PlayerSelect, new PlayerSelectScene(scene));
        Add(TeamCreateSubScene.Type.TeamStaff, new TeamCreateStaffScene(scene));
        Add(TeamCreateSubScene.Type.TeamNation, new TeamNationSelectScene(scene));
		Add(TeamCreateSubScene.Type.Final, new TeamCreateFinalScene(scene));

		return true;
	}
    public void Destroy() {
		// The scene check makes a second Destroy call do nothing.
		if ( null != scene ) { 
            base.Destroy();

			scene	= null;
		}
    }

	public bool OnBack()
	{
		// With no active sub-scene, back tears down the state machine and returns false, meaning
		// the request was not handled.
		if ( null == currentScene )
		{
			base.Destroy();
			scene = null;
			
			return false;
		}
		return currentScene.OnBack();
	}
}
