/// <summary>
/// Client-side codes of a goods list reply: the chain list is empty, or all its goods are bought.
/// </summary>
public enum GoodsError
{
    None = 0,
    ClientEmpty = 1001,
    ClientAllPurchased = 1002,
}
