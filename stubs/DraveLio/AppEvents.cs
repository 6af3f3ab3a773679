// Publisher SDK stand-in: callback types of the SDK's app events (deep links, rewards).
namespace DraveLio
{
    public class AppEvents
    {
        public delegate void DeepLinkDelegate(string deepLink);
        public delegate void RewardDelegate(string reward);
    }
}
