// Publisher SDK stand-in: the Google channel's code and callback types.
namespace DraveLio
{
    public class Google
    {
        public static int CHANNEL_CODE = 2;

        public delegate void AuthenticateDelegate(Result result);
        public delegate void RequestMyProfileDelegate(Result result);
        public delegate void RequestFriendsDelegate(Result result);
    }
}
