/*
 * Serializable widget references for a player card, plus two display options: the picture size and
 * isOvrTable, which starts true.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerCard
    {
        public UnitEnum.Size enum_PictureSize;

        public UITexture texture_Picture;
        public UILabel label_Overall;
        public UILabel label_AuctionPrice;

        public UISprite sprite_Condition;

        public UILabel label_Hands;
        public UILabel label_Level;

        public UISprite sprite_SpecialMotion;
        public UISprite sprite_RentalIcon;

        public bool isOvrTable = true;
    }
}
