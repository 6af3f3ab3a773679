/// <summary>
/// A special shop banner: where it shows, the item it sells, its title and how long it lasts.
/// </summary>
public class BannerSpacialData
{
    public enum E_BANNER_TYPE : byte
    {
        E_MAIN_SHOP = 0,
        E_TOP = 1,
    }

    public E_BANNER_TYPE type;
    public int itemID;
    public string titleName;
    public ExpireTimer expireTimer = new ExpireTimer();
}
