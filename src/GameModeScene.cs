/*
 * Controls the game-mode lobby scene. On Start it pushes itself onto AppScene, creates a
 * GameModeSceneProtocol bound to itself, opens GameModeSceneUI, and sends the lobby info request.
 * The reply comes back through the protocol into ApplyLobby, which hands it to the UI. Taps travel
 * the other way: from GameModeItemUI through GameModeSelectUI and GameModeSceneUI into
 * OnClickAction, which loads the chosen mode's scene. OnDestroy tears down the protocol and the
 * UIs.
 */
using UnityEngine;

public class GameModeScene : MonoBehaviour, IScene
{

    public GameModeSceneProtocol sceneProtocol { get; private set; }
    public GameModeSceneUI sceneUI { get; private set; }


    #region Unity Functions

    void Start()
    {
        AppScene.Push(this);


        // 초기화 함수 호출
        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    #endregion

    #region IScene(메인신 스텍) 함수들

    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    #endregion

    // 초기화
    bool Initialize()
    {
        // 프로토콜 생성
        sceneProtocol = new GameModeSceneProtocol();
        // Has to run before the request below, because this is where the scene's receive handler
        // is registered for the lobby reply.
        sceneProtocol.Initialize(this);



        // UI 프리팹 인스턴싱
        sceneUI = MainUI.ActiveUI<GameModeSceneUI>(UI.GameModeScene, new UIResc("GameMode/GameModeSceneUI"));
        // Wired before the request goes out, so the click path is ready by the time lobby data
        // fills the cards.
        sceneUI.onClickAction = OnClickAction;

        MainTopUI.Active(true);
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(916000));


        // The request byte is 1 when SeasonManager's lobbyInfo is already initialized, and 0 when
        // it is not or when the manager is missing.
        bool isSsn = false;
        SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
        if (seasonMgr != null)
            isSsn = seasonMgr.lobbyInfo.isInitialzed;

        // 프로토콜 호출.
        sceneProtocol.OnSend_R_GAMEMODE_LOBBY_INFO((byte)(isSsn ? 1 : 0));

        return true;
    }

    // 해제
    void Destroy()
    {
        // The protocol's Destroy puts the global receive handler back. MainUI.CleanUIs then
        // removes the UIs opened for this scene.
        if (sceneProtocol != null)
        {
            // 프로토콜 종료
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;

            MainUI.CleanUIs();
        }
    }

    public void ApplyLobby(Net.GameModeLobbyInfo info)
    {
        // Opens the event box each time lobby info arrives, before the cards are refreshed.
        DirectChargeEventBoxUI.Open(SceneType.GameModeScene);

        if (sceneUI != null)
            sceneUI.Apply(info);
    }

    public void OnClickAction(GameModeSelectUI.BTN btn, object data)
    {
        // Season and Versus reset their managers to the None status before their scene loads. The
        // Versus, TurnVersus and Homerun loads also pass a mode or sub-scene value.
        switch (btn)
        {
            case GameModeSelectUI.BTN.Season:
                Singleton<SeasonManager>.Inst.OnStatus(SeasonStatus.None);
                AppScene.Load(SceneType.SeasonScene);
                break;
            case GameModeSelectUI.BTN.VersusSimul:
                Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
                AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Simulation);
                break;
            case GameModeSelectUI.BTN.VersusAction:
                Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
                AppScene.Load(SceneType.VersusScene, (int)Versus.eModeType.Action);
                break;
            case GameModeSelectUI.BTN.TurnVersus:
                AppScene.Load(SceneType.TurnVersusScene, (int)TurnVersusSubScene.Type.Main);
                break;
            case GameModeSelectUI.BTN.Homerun:
                AppScene.Load(SceneType.HomerunScene, (int)HomerunScene.SubScene.Main);
                break;
            case GameModeSelectUI.BTN.Survival:
                AppScene.Load(SceneType.SurvivalScene);
                break;
            default: break;
        }
    }
}
