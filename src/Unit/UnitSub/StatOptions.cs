/*
 * Turns the serialized list of stat types into a new Bit32Flag on each call, activating one bit
 * index per listed type from its integer enum value.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class StatOptions
    {
        public UnitEnum.PlayerStatType[] enum_StatOption;

        public Bit32Flag Get()
        {
            Bit32Flag flag;
            flag = new Bit32Flag();
            for(int i = 0; i < enum_StatOption.Length; i++)
            {
                flag.Active((int)enum_StatOption[i]);
            }
            return flag;
        }
    }
}
