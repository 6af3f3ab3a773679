// Publisher SDK stand-in: the platform side of the Google channel.
namespace DraveLio
{
    public interface IGoogle
    {
        string VERSION { get; }
        void SetAddPlusScope(bool add);
        bool GetAddPlusScope();
        void Authenticate(Google.AuthenticateDelegate callback);
        void RequestMyProfile(Google.RequestMyProfileDelegate callback);
        void RequestFriends(Google.RequestFriendsDelegate callback);
    }
}
