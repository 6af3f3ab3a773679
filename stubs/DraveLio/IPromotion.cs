// Publisher SDK stand-in: the platform side of the promotion views' locations.
namespace DraveLio
{
    public interface IPromotion
    {
        string VERSION { get; }
        int BASE { get; }
        int UPPER { get; }
        int MAIN { get; }
        int EVENT { get; }
        int ETC { get; }
        void SetViewConfiguration(string configuration);
    }
}
