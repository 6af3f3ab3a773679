/*
 * Three check values: all is 0, case1 is 1, case2 is 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitEnum;

namespace PlayerFilter
{
    public enum CheckType
    {
        all,
        case1,
        case2
    }
}
