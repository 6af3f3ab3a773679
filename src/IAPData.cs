/// <summary>
/// Holds a market product ID, an amount and a currency, all as strings set only by the constructor.
/// </summary>
public class IAPData
{
    public IAPData(string marketID, string amount, string currency)
    {
        pid = marketID;
        money = amount;
        currencyType = currency;
    }

    public string pid { get; private set; }
    public string money { get; private set; }
    public string currencyType { get; private set; }
}
