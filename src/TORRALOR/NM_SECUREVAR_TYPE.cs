/*
 * Numeric type tags 1 to 11 (0x1 to 0xB); no member is 0, so a default value matches none.
 */
namespace TORRALOR {
    public enum NM_SECUREVAR_TYPE {
        S_BYTE      = 0x0001,
        S_SHORT     = 0x0002,
        S_INT       = 0x0003,
        S_LONG      = 0x0004,
        S_INT64     = 0x0005,
        S_FLOAT     = 0x0006,
        S_DOUBLE    = 0x0007,
        S_USHORT    = 0x0008,
        S_UINT      = 0x0009,
        S_ULONG     = 0x000A,
        S_UINT64    = 0x000B,
    }
}
