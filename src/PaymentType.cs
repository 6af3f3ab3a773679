/// <summary>
/// Money a cost is paid in: silver (game gold) or gold (diamonds).
/// </summary>
public enum PaymentType
{
    SILVER,
    GOLD,
}
