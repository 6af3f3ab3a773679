/// <summary>
/// Recruit scene pages that the move codes 210/n open (n is a PlayerRecruitSubScene type): the
/// auction, where cards are sold.
/// </summary>
public static class AUCTION_PAGE
{
    public const int SOLD = (int)PlayerRecruitSubScene.Type.Auction;
}
