/*
 * Exposes a version string, an int value and a string configuration setter.
 */
namespace DraveLio {
    public interface ICoupon {
        string VERSION { get; }

        int COUPON { get; }

        void SetViewConfiguration( string configuration );
    }
}
