public enum GoodsTagType
{
    None,
    Red,
    Yellow,
    Green,
    Blue,
    Orange,
}
