/// <summary>
/// Callback receiving the MsgID chosen in a message.
/// </summary>
public delegate void dgMsgInvoke(MsgID selMsgID);
