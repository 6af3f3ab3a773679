namespace Auction
{
    public enum ListTabType
    {
        TabRegistState,
        TabBuyHistory,
    }
}
