/*
 * Serializable name label paired with its language option.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerName
    {
        public UnitEnum.Language enum_Language;
        public UILabel label_Name;
    }

}
