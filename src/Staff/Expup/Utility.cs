/*
 * Card-pack filter check that returns true for every item and filter type.
 */
using UnityEngine;

using Manager;

namespace Staff.Expup
{
    public class Utility
    {
        public static bool FilteringByCardPack(FilterType type, StaffExpupHelper.HelpItem staffBase)
        {
            return true;
        }
    }
}
