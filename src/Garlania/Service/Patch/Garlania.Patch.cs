/*
 * Names four config JSON kinds numbered 0 to 3: white list, market, server and app.
 */
namespace Garlania.Service.Patch
{
    public enum E_CONFIG_JSON
    {
        WhiteListJson,
        MarketConfigJson,
        ServerConfigJson,
        AppConfigJson
    }
}
