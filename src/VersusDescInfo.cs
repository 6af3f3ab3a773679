/// <summary>
/// Season of the versus modes: its number and day, when it ends, and the match tickets with
/// their refill time.
/// </summary>
public class VersusDescInfo
{
	public VersusDescInfo()
	{
		seasonExpireTime = new ExpireTimer();
		ticketRefillTime = new ExpireTimer();
	}

	public int seasonNo;
	public byte dayCount;
	public ExpireTimer seasonExpireTime { get; private set; }
	public int ticketCount { get; set; }
	public ExpireTimer ticketRefillTime { get; private set; }

	/// <summary>
	/// True once the server has sent the tickets.
	/// </summary>
	public bool isInitialize { get; private set; }

	public void SetTicketCount(int count, int refillSeconds)
	{
		ticketCount = count;
		ticketRefillTime.Active(refillSeconds);
		isInitialize = true;
	}
}
