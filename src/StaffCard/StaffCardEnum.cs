/*
 * Card faces 0 to 2 match UnitEnum.CardKind; selection is None, Dest or Src.
 */
namespace StaffCard
{
	public enum CardType
	{
        FrontCard = 0,
        BackCard = 1,
        SmallCard = 2    
	};

    public enum SelectType
    {
        None,
        Dest,
        Src
	};
}
