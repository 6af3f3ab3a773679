/*
 * Serves as the base state for every mission sub-scene. It holds the owning scene, its type and
 * its root/back flags, and reads the UI and protocol through the scene on each access. Enter
 * reports the type to AppScene and opens the direct charge event box for this sub-scene. The other
 * hooks do nothing unless overridden, and OnBack returns false so the manager falls back to
 * Return.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
// Scene sub class
//
public class MissionSubScene : IState, TSceneManager<MissionSubScene.Type>.IScene
{
    #region 변수 & 프로퍼티
    
    // 타입
    public enum Type
    {
		/// <summary>
		/// These values are the UI slot indices in MissionSceneUI and the number passed to
		/// AppScene.Change. Max is only a count.
		/// </summary>
		Lobby = 0,
        Mission,
		Achievement,
		Collection,	
		HallofFame,
        ClubMission,
        Max,
    }

    public MissionScene scene { get; private set; }
    public MissionSceneUI sceneUI { get { return scene.sceneUI; } }
    public MissionSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public Type sceneType { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    public MissionSubScene(MissionScene root, Type eType, bool bRootScene, bool bBackScene) { scene = root; sceneType = eType; isRootScene = bRootScene; isBackScene = bBackScene; }
    #endregion

    #region IState
    // 상태s 지연 초기화 및 진입
    public virtual void Enter() 
    {
        AppScene.Change((int)sceneType);
        DirectChargeEventBoxUI.Open(SceneType.MissionScene, (int)sceneType);
    }

    // 상태를 종료
    public virtual void Exit() { }

    // 상태 갱신 - 매프레임 호출됨
    public virtual void Execute() { }
    #endregion
    #region 인터페이스

    //-------------------------------
    // 뒤로가기 버튼 누름
    //-------------------------------
    public virtual bool OnBack() { return false; }
    #endregion
}
