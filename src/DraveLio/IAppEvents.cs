/*
 * Declares setters that hand deep-link and reward callback delegates to an implementation.
 */
namespace DraveLio {
    public interface IAppEvents {
        void SetDeepLinkDelegate( AppEvents.DeepLinkDelegate callback );
        void SetRewardDelegate( AppEvents.RewardDelegate callback );
    }
}
