// Publisher SDK stand-in: the view locations of the publisher's notices (shown through UIView).
namespace DraveLio
{
    public class Notice
    {
        public static int INTRO { get { return 1; } }
        public static int INGAME { get { return 2; } }
    }
}
