/// <summary>
/// Result of a shop purchase the server sends.
/// </summary>
public enum BUYRESULT_TYPE
{
    BUY_SUCCESS,
    BUY_LIMIT_OVER,
    BUY_OUTKEY,
    BUY_MILEAGE_OK,
    BUY_ALREADY_BLESS,
    ALREADY_PURCHASED,
}
