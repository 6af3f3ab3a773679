/// <summary>One slot of an optimized lineup sent to the server: the card, its position, its order and DH.</summary>
public class OptimizerData
{
	public PlayerBase playerBase;
	public int uniqueId;
	public PlayerPosition position;
	public int lineupIndex;
	public bool isDH;
	public byte btDH { get { return (byte)(isDH ? 1 : 0); } }

	public OptimizerData(PlayerBase card, PlayerPosition position, int lineupIndex)
	{
		playerBase = card;
		uniqueId = card != null ? card.uniqueID : 0;
		this.position = position;
		this.lineupIndex = lineupIndex;
	}
}
