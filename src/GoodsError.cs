public enum GoodsError
{
    None = 0,
    ClientEmpty = 1001,
    ClientAllPurchased = 1002,
}
