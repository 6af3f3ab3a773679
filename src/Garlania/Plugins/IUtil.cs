/*
 * Platform helper contract: free disk size as a long, toast messages, three log levels, and a
 * phone number string.
 */
namespace Garlania.Plugins
{
    public interface IUtil
    {
        long _GetFreeDiskSize();
        void _ShowToastMsg(string msg);
        void _Log(string msg);
        void _LogWarning(string msg);
        void _LogError(string msg);
        string _GetPhoneNumber();
    }
}
