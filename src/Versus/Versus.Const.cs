/*
 * Two named constants, 10 and 60, read by casting to int.
 */
namespace Versus
{
    public enum Const
    {
        WaitRoomWaitTime = 10,

        FriendInviteWaitTime = 60,
    }
}
