/*
 * Auction states ending in Max (6), two scout states and one player piece state.
 */
namespace PlayerRecruit
{
    public enum AuctionState
    {
        Hot,
        Roster,
        Regist,
        Favorite,
        Record,
        Search,
        Max,
    }

    public enum ScoutState
    {
        Send,
        Report
    }

    public enum PlayerPieceState
    {
        Main,
    }
}
