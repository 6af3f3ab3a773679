/*
 * Base class for the team-creation steps, holding the owning scene and the step's Type. Its
 * accessors read the UI and protocol through that scene, and its state hooks do nothing by
 * default.
 */
using UnityEngine;

public class TeamCreateSubScene : IState
{
	public enum Type {
		TeamSelect,
		TeamName,
		PlayerSelect,
		TeamStaff,
		TeamNation,
		Final,
		/// <summary>
		/// Marks the end of the list; the manager registers no sub-scene for it.
		/// </summary>
		Max,
	}

	public TeamCreateSubScene(TeamCreateScene root, Type eType)		{ scene = root; sceneType = eType; }

	public TeamCreateScene			scene		{ get; private set; }

	public TeamCreateSceneUI		sceneUI		{ get { return scene.sceneUI; } }

	public TeamCreateSceneProtocol	sceneProtocol	{ get { return scene.sceneProtocol; } }

	public Type						sceneType	{ get; private set; }

	public virtual void Enter() {}

	public virtual void Exit() {}

	public virtual void Execute() {}

	public virtual bool OnBack() {
		// By default a sub-scene does not handle back.
		return false;
	}
}
