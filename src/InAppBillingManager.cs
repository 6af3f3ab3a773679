/// <summary>
/// Names the groups of in-app products. Purchases themselves go through InAppPurchaseManager.
/// </summary>
public class InAppBillingManager
{
    /// <summary>Product groups, one for each kind of charge in the charge table.</summary>
    public enum eIAPProductGroup
    {
        None = 0,
        Cash,
        Monthly,
        Goods,
        Mission,
    }
}
