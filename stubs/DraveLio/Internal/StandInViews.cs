// Publisher SDK stand-in: the native views (promotions, notices, reviews, coupon, terms) behind
// DraveLio.UIView. Nothing is shown on this machine: each request is logged, then reported
// opened and closed.
using System;

namespace DraveLio.Internal
{
    public class StandInViews
    {
        public object Handle(string method, object[] args)
        {
            if (method == "Show")
                Show("location " + args[0], args[1] as Delegate);
            return null;
        }

        /// <summary>callback(UIViewState) gets OPENED, then CLOSED.</summary>
        public static void Show(string what, Delegate callback)
        {
            UnityEngine.Debug.Log("[DraveLio] view asked to show " + what + " : nothing to show on this machine, closed");
            CallbackManager.Post(callback, "OPENED");
            CallbackManager.Post(callback, "CLOSED");
        }
    }
}
