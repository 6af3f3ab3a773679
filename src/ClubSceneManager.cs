/*
 * State manager keyed by ClubSubScene.Type that registers one sub-scene object per Type except
 * Max, each bound to the owning ClubScene. ClubScene calls Initialize with itself, then switches
 * sub-scenes through the inherited ChangeState.
 */
using UnityEngine;

using Manage;

public class ClubSceneManager : TStateManager<ClubSubScene.Type>
{
    public ClubScene scene { get; private set; }
    public ClubSceneUI sceneUI { get { return scene.sceneUI; } }

    public ClubSceneManager() : base(null)
    {
    }

    public bool Initialize(ClubScene obj)
    {
        this.scene = obj;
        // With a null scene it logs an error and returns false before registering anything.
        if (null == this.scene)
        {
            Debug.LogError("[CLUB] scene object is not!");
            return false;
        }

        // The base Initialize runs before the Add calls that register the states.
        this.Initialize();
        this.Add(ClubSubScene.Type.Main, new ClubMainScene(this.scene));
        this.Add(ClubSubScene.Type.Search, new ClubSearchScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyMain, new ClubOccupyMainScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyField, new ClubOccupyFieldScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyMatchStart, new ClubOccupyMatchStartScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyMatchSimul, new ClubOccupyMatchSimulScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyMatchFinish, new ClubOccupyMatchFinishScene(this.scene));
        this.Add(ClubSubScene.Type.OccupyMatchResult, new ClubOccupyMatchResultScene(this.scene));

        return true;
    }

    public void Destroy()
    {
        // The base Destroy runs only when a scene was set. A manager whose Initialize failed, or
        // that was already destroyed, skips it.
        if (this.scene != null)
        {
            base.Destroy();

            this.scene = null;
        }
    }
}
