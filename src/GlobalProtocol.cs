/// <summary>The receive handlers in force when no scene has registered its own: everything goes to
/// DataGlobalProtocol.</summary>
public static class GlobalProtocol
{
	public static void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(pType, reader);
	}

	public static void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessageAx(pType, reader);
	}

	public static void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessageCx(pType, reader);
	}
}
