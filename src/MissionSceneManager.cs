/*
 * Acts as the state machine for the mission sub-scenes. Initialize stores the owning MissionScene,
 * runs the base initialization and registers one sub-scene object per type, with only Lobby marked
 * as the root. OnBack offers the back key to the current sub-scene and otherwise falls back to the
 * base Return. Destroy runs the base teardown only while a scene is attached.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
// Scene Manager
//
public class MissionSceneManager : TSceneManager<MissionSubScene.Type>
{
    #region 변수 & 프로퍼티
    public MissionScene         scene           { get; set; }
    /// <summary>
    /// Read through scene on every access, so it is unusable once Destroy has cleared scene.
    /// </summary>
    public MissionSceneUI       sceneUI         { get { return scene.sceneUI; } }
    #endregion

    #region 생성자
    public MissionSceneManager() : base(null, 8) { }
    #endregion

    #region TMultiton 인터페이스
    public bool Initialize(MissionScene obj)
    {
        // 초기화 조건 체크
        scene = obj;
        // Returns before the base Initialize and before any Add, so no states are registered.
        if (null == scene) { return false; }

        // 스테이트 초기화
        Initialize();
        Add(MissionSubScene.Type.Lobby, new MissionLobby(scene, true, true));
        Add(MissionSubScene.Type.Mission, new DailyMission(scene, false, true));
        Add(MissionSubScene.Type.Achievement, new Achievement(scene, false, true));
        Add(MissionSubScene.Type.Collection, new Collection(scene, false, true));
		Add(MissionSubScene.Type.HallofFame, new HallofFame(scene, false, true));
        Add(MissionSubScene.Type.ClubMission, new ClubMission(scene, false, true));
        return true;
    }

    public void Destroy() 
    {
        // The guard makes a second Destroy call do nothing.
        if (null != scene) 
        {
            base.Destroy();
            scene = null;
        }
    }
    #endregion

    #region 인터페이스
    public bool OnBack()
    {
        MissionSubScene subScene = currentObject as MissionSubScene;
        if (subScene != null)
        {
            if (subScene.OnBack()) { return true; }
        }
        return Return();
    }
    #endregion
}
