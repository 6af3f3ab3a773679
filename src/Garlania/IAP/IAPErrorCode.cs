namespace Garlania.IAP
{
    /// <summary>
    /// Error byte of the game server's answer to a purchase opening (A_IAP_INIT). 0 opens the
    /// purchase; the named codes get their own message, any other code a generic one.
    /// </summary>
    public enum IAPErrorCode : byte
    {
        Success = 0,
        UnablePurchase = 1,
        PurchaseOverflow = 2,
        FenretoIAP_Maintance = 3,
    }
}
