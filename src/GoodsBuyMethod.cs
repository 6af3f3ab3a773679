public enum GoodsBuyMethod
{
    None,
    Gold,
    Diamond,
    Mileage,
    ClubGold,
    Directly,
}
