/*
 * Holds the inspector-wired anchors, labels, groups and enchant widgets of the 3D effect prefab,
 * which EffectPlayerEnchant copies into its own fields after instantiating it.
 */
using UnityEngine;
using Unit;

public class EffectPlayerEnchant3D : MonoBehaviour
{
	public  GameObject      cardPos_Player;
    public  GameObject      cardPos_Material;
    public  GameObject      cardPos_New;

    public  UILabel         label_Auction_Price;
    public  UILabel         label_Auction_Price_Title;
    public  UILabel         label_EnchantResult;
    public  UILabel         label_EnchantTitle;
    public  UILabel         label_Touch;

    public  GameObject      group_Success;
    public  GameObject      group_Fail;

    public  PlayerEnchantUI unit_SuccessEnchant;
    public  PlayerEnchantUI unit_SuccessEnchant_old;

    public  PlayerEnchantUI unit_FailEnchant;
    public  PlayerEnchantUI unit_FailEnchant_old;
}
