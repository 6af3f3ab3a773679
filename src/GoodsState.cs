/// <summary>
/// Sale state of goods the server sends: on sale (Ing) or cooling down before it can be bought again.
/// </summary>
public enum GoodsState
{
    None,
    Ing,
    CoolTime,
}
