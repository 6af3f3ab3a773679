using UnityEngine;

public class GameModeSceneProtocol : IProtocol
{
    // 메세지 처리자 (함수 포인터)
    private static NetworkCallBack.OnRecvMessage kw = null;

    // private
    GameModeScene scene { get; set; }

    // 네트워크매니저(수정하지 마세요)
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    #region IProtocol 함수들

    // 초기화(수정하지 마세요)
    public bool Initialize(IScene obj)
    {
        // IScene 차원의 Scene 을 GameModeScene 형식으로 형변환한다.
        // 형변환에 실패할 경우 에러로그 띄우고 초기화 종료(false 리턴)
        scene = obj as GameModeScene;
        // If the cast fails, the network callback is never registered, so lobby replies are not
        // handled here.
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] game mode scene object failed!");
            return false;
        }


        // 패킷 리드시 이 씬 영역에서 핸들링 준비
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));


        return true;
    }

    // 해제(수정하지 마세요)
    public void Destroy()
    {
        // 유니티 콜벡 제거(현재 씬에서 핸들링을 안함)
        scene = null;
        // Gives packet handling back to the global handler once the scene is gone.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    //패킷 처리자
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_GAMEMODE_LOBBY_INFO:
                OnRecv_A_GAMEMODE_LOBBY_INFO(reader);
                break;
            default:
                // Packets this scene does not handle go to the global handler.
                GlobalProtocol.OnRecvMessage(pType, reader); // 예외처리
                break;
        }
    }

    #endregion

    #region Send 패킷 핸들러들

    public void OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
    {
        Net.GProtocol.OnSend_R_GAMEMODE_LOBBY_INFO(isExistSeasonData);
    }

    #endregion

    #region Receive 패킷 핸들러들

    void OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader)
    {
        Net.GameModeLobbyInfo info = new Net.GameModeLobbyInfo();
        // The lobby is applied only when parsing succeeds. A failed reply leaves the cards as they
        // were.
        if (Net.GProtocol.OnRecv_A_GAMEMODE_LOBBY_INFO(reader, ref info).isOK)
        {
            scene.ApplyLobby(info);
        }
    }

    #endregion
}
