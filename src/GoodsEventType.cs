/// <summary>
/// Sale event of goods: a sale period, a total or per-user count limit, free offers, the agent, or pay-back.
/// </summary>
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
