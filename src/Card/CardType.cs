/*
 * Card display kinds, front 0, back 1 and small 2, with FrontCard as the default.
 */
namespace Card
{
	public enum CardType
	{
		FrontCard,
		BackCard,
		SmallCard
	}
}
