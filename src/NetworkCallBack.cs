/// <summary>The callbacks the network layer calls on the frame loop.</summary>
public class NetworkCallBack
{
	public delegate void OnConnectResult(NetworkResult result);
	public delegate void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader);
	public delegate void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader);
	public delegate void OnRecvMessageCx(PROTOCOL_TYPE_CX pType, PacketRead reader);
}
