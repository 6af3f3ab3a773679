/*
 * Network handler for the option scene. Initialize makes OnRecvMessage the receive callback; it
 * handles A_TUTORIAL_USER_INFO itself and passes every other packet type to GlobalProtocol.
 * Destroy hands the callback back to GlobalProtocol.OnRecvMessage. A tutorial reply is parsed,
 * then the tutorial sub-scene and the scene UI are refreshed.
 */
using System;
using UnityEngine;
using Net;

public class OptionSceneProtocol : IProtocol
{
    #region Perperty

    private OptionScene scene { get; set; }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    #endregion

    // 초기화
    public bool Initialize(IScene obj)
    {
        // Returns false without registering a callback when the object is not an OptionScene.
        scene = obj as OptionScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] OptionScene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    // 해제
    public void Destroy()
    {
        scene = null;

        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    #region Recv Messages

    // 수신 메시지
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO: OnRecv_A_TUTORIAL_USER_INFO(reader); break;

            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    static NetworkCallBack.OnRecvMessage oe = null;
    
    #endregion

    #region Send Message

    public void OnSend_R_TUTORIAL_USER_INFO()
    {
        Net.GProtocol.OnSend_R_TUTORIAL_USER_INFO();
    }

    #endregion

    /// <summary>
    /// 튜토리얼 정보 정보 응답
    /// </summary>
    /// <param name="reader"></param>
    private void OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);
        
        ((OptionTutorial)scene.sceneMgr.Find(OptionSubScene.Type.tutorial)).Refresh();
        // The scene refresh re-checks the tutorial notice marker against the newly parsed tutorial
        // info.
        scene.Refresh();
    }

    /// <summary>
    /// Sends GameSetting's push bits cast to a byte, together with the night flag.
    /// </summary>
    public void OnSend_N_UPDATE_USER_PUSH_OPTION()
    {
        Net.GProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION
            ((byte)GameSetting.IsPushGame, GameSetting.IsPushNight);
    }

}
