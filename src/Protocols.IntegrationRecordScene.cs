/*
 * Connects the record scene to the network layer. Initialize binds an IntegrationRecordScene and
 * routes incoming packets here, and Destroy hands routing back to GlobalProtocol. The two record
 * replies update scene.setInfo's mode and call scene.Apply; every other packet type is passed to
 * the global handler.
 */
using System;
using Net;

public class IntegrationRecordSceneProtocol : IProtocol
{
    public IntegrationRecordScene scene { get; private set; }
    public IntegrationRecordSceneUI sceneUI { get; private set; }
    public IntegrationRecordSceneManager sceneMgr { get; private set; }
    public bool Initialize(IScene obj)
    {
        // scene ?
        scene = obj as IntegrationRecordScene;
        // Returns false before registering the callback, so a wrong scene type leaves packet
        // routing unchanged.
        if ( null == scene ) {
            UnityEngine.Debug.LogError( "[PROTOCOL] IntegrationRecord scene object failed!" );
            return false;
        }
        netMgr.CallBackRecv( OnRecvMessage );
        return true;
    }

    private NetworkManager netMgr { get { return Singleton< NetworkManager >.Inst; } }

    public void Destroy()
    {
        // From here on, the global handler receives packets and scene is null.
        scene = null;
        netMgr.CallBackRecv( GlobalProtocol.OnRecvMessage );
    }

    public void OnRecvMessage( PROTOCOL_TYPE pType, PacketRead reader )
    {
        UnityEngine.Debug.LogFormat( "[ IntegrationRecord ] RECV Packet >> {0} !!", pType.ToString() );

        switch ( pType )
        {
            case PROTOCOL_TYPE.A_RECORD_LOAD: OnRecv_A_RECORD_LOAD( reader ); break;
            case PROTOCOL_TYPE.A_RECORD_HOMERUN: OnRecv_A_RECORD_HOMERUN( reader ); break;
            default:
            {
                GlobalProtocol.OnRecvMessage( pType, reader );
            } break;
        }
    }

    public void OnSend_R_RECORD_LOAD( byte loadType )
    {
        GProtocol.OnSend_R_RECORD_LOAD( loadType );
    }

    private void OnRecv_A_RECORD_LOAD( PacketRead reader )
    {
        // Starts at -1, so a season that stays negative after reading is ignored by the check
        // below.
        int season = -1;
        Result result = GProtocol.OnRecv_A_RECORD_LOAD( reader, ref season );
        UInt16 serverStep = result.server;
        // Only server result 0 updates the scene; other results are not handled here.
        switch ( serverStep )
        {
            case 0:
            {
                if ( 0 <= season ) {
                    scene.setInfo.SetModeType( season );
                    scene.Apply();
                }
            } break;
        }
    }

    public void OnSend_R_RECORD_HOMERUN()
    {
        GProtocol.OnSend_R_RECORD_HOMERUN();
    }

    private void OnRecv_A_RECORD_HOMERUN( PacketRead reader )
    {
        Result result = GProtocol.OnRecv_A_RECORD_HOMERUN( reader );
        UInt16 serverStep = result.server;
        switch ( serverStep )
        {
            case 0:
            {
                scene.setInfo.SetModeType( 3 );
                scene.Apply();
            } break;
        }
    }
}
