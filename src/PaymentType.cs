public enum PaymentType
{
    SILVER,
    GOLD,
}
