/*
 * Logging enums for game mode, charge kind, currency change direction and change source; each
 * starts with None at 0.
 */
namespace Log
{
	public enum GameMode
	{
		None,
		Season,
		Versus
	}

	public enum ChargeType
	{
		None,
		CashToDia,
		Monthly,
		Directly,
		DiaToGold
	}

	public enum ChangeStatus
	{
		None,
		Obtain,
		Spend,
		Max
	}

	public enum ChangeType
	{
		None,
		Mail,
		AuctionReg,
		AuctionBuy,
		TeamManage,
		DiaToGold,
		Max
	}
}
