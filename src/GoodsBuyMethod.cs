/// <summary>
/// How goods are paid: game gold, diamonds, mileage, club gold, or directly (in-app purchase).
/// </summary>
public enum GoodsBuyMethod
{
    None,
    Gold,
    Diamond,
    Mileage,
    ClubGold,
    Directly,
}
