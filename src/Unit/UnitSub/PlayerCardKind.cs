/*
 * Serializable widgets for a card's kind name, decoration, theme emblem and bar, together with the
 * kind shown.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerCardKind
    {
        public UnitEnum.CardKind enum_CardKind;

        public UILabel label_KindName;
        public UISprite sprite_KindDeco;
        public UISprite sprite_ThemeEmblem;
        public UISprite sprite_KindBar;
    }
}
