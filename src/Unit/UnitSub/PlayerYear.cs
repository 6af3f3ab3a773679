/*
 * Serializable year label and background sprite, with a size option.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerYear
    {
        public UnitEnum.Size enum_YearSize;
        public UILabel label_Year;
        public UISprite sprite_YearBG;
    }
}
