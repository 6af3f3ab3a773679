/// <summary>
/// A card a collection series needs (CollectionListTBL row): the player, the training exp and
/// enchant it must have, and the inventory card that fills it once active.
/// </summary>
public class CollectionListItemData
{
    public int CardUID;
    public int CardExp;
    public int CardEnchantValue;
    public bool IsActive;
    public int InvenCardUID;
}
