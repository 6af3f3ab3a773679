/*
 * Exp mode and card pack sort values, each numbered from 0.
 */
namespace Staff.Expup
{
	public enum ExpModeType
    {
        CardPack,
        StaffCard,
        Success,
    };

    public enum SortTypeByCardPack
    {
        HighExp,
        LowExp,
    }
}
