/*
 * Training sprite and limit-break label plus read-only shortcuts into uiEnchant; the four
 * properties read its fields on every access, so uiEnchant must be assigned before any of them is
 * read.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerEnchant
    {
        public PlayerEnchantUI uiEnchant;

        public UISprite sprite_Training;
        public UILabel label_LimitBreakTeamName;

        public UnitEnum.CardKind enum_EnchantKind
        {
            get { return uiEnchant.kindType; }
        }

        public UILabel label_Enchant
        {
            get { return uiEnchant.label_enchantValue; }
        }

        public UISprite sprite_EnchantBG
        {
            get { return uiEnchant.sprite_enchantIcon; }
        }

        public UISprite sprite_EnchantBorder
        {
            get { return uiEnchant.sprite_enchantBorder; }
        }
    }
}
