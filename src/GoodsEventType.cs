public enum GoodsEventType
{
    None,
    Period,
    TotalCount,
    PersonalCount,
    FreeNormal,
    FreeLuxury,
    FreeForce,
    Agent,
    PayBack,
}
