/*
 * Serializable position and slot-index labels, with language and position-type options.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerPosition
    {
        public UnitEnum.Language enum_Language;
        public UnitEnum.PositionType enum_PosType;
        public UILabel label_Position;
        public UILabel label_SlotIndex;
    }
}
