/*
 * Auction registration states, with None at -1 sitting below Sale 0, SaleFail 1 and SaleOk 2.
 */
namespace Auction
{
	public enum AuctionRegistState
	{
		None = -1,
		Sale,
		SaleFail,
		SaleOk
	}
}
