/// <summary>
/// Season of the versus modes: its number and day, when it ends, and the match tickets with
/// their refill time.
/// </summary>
public class VersusDescInfo
{
	public int seasonNo;
	public byte dayCount;
	public ExpireTimer seasonExpireTime;
	public int ticketCount { get; set; }
	public ExpireTimer ticketRefillTime;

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
