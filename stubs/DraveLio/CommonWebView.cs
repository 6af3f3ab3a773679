// Publisher SDK stand-in: the SDK's in-game web view. Nothing is shown on this machine: the
// address is logged and the view reported opened, then closed.
using System;
using DraveLio.Internal;

namespace DraveLio
{
    public class CommonWebView
    {
        /// <summary>callback(UIViewState) gets OPENED, then CLOSED.</summary>
        public static void Show(string url, Delegate callback)
        {
            StandInViews.Show("web page " + url, callback);
        }
    }
}
