public enum GoodsState
{
    None,
    Ing,
    CoolTime,
}
