// Publisher SDK stand-in: callback types of the SDK's common log.
namespace DraveLio
{
    public class CommonLog
    {
        public delegate void UpdateEventDelegate(int count);
        public delegate void ElementsDelegate(Result result, string elements);
    }
}
