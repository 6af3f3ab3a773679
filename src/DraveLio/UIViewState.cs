/*
 * Four view states numbered 0 to 3: opened, closed, failed, rewarded.
 */
namespace DraveLio {
    public enum UIViewState{
        OPENED,
        CLOSED,
        FAILED,
        REWARDED
    }
}
