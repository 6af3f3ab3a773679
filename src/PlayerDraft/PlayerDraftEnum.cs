/*
 * Draft status and UI step values; both start Create at 0, and UIStep.Max is 4.
 */
namespace PlayerDraft
{
    public enum Status
    {
        Create = 0,
        Picking,
        Result,
        Cleanup,
    }

    public enum UIStep
    {
        Create = 0,
        Pick,
        Result,
        Reset,
        Max
    }
}
