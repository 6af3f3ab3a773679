/*
 * Same shape as ICoupon: a version string, an int value and a string configuration setter.
 */
namespace DraveLio {
    public interface IReview {
        string VERSION { get; }

        int REVIEW { get; }

        void SetViewConfiguration( string configuration );
    }
}
