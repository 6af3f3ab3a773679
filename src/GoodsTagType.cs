/// <summary>
/// Colour of the tag shown on goods (the tag byte the server sends).
/// </summary>
public enum GoodsTagType
{
    None,
    Red,
    Yellow,
    Green,
    Blue,
    Orange,
}
