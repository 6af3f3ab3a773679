/*
 * Two kinds: Player is 0 and Team is 1.
 */
namespace Unit
{
    public enum OVRType
    {
        Player = 0,
        Team,
    }
}
