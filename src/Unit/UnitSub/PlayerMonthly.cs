/*
 * Serializable monthly icon, number label and effect object, with a size option for the display.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerMonthly
    {
        public UnitEnum.Size enum_MonthlySize;

        public UISprite sprite_MonthlyIcon;
        public UILabel label_MonthlyNo;
        public GameObject go_MonthlyEffect;
    }
}
