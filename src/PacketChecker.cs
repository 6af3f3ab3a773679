/// <summary>Settings and reset of the request locks (Net.Packet).</summary>
public static class PacketChecker
{
	/// <summary>Seconds after which an unanswered request's lock no longer holds.</summary>
	public static void Refresh(float latencyTime)
	{
		Net.Packet.lockTimeout = latencyTime;
	}

	public static void UnlockAll()
	{
		Net.Packet.UnlockAll();
	}
}
