/*
 * Static facade that resolves an IUIView by the name "UIView" on first use, caches it, and
 * forwards Show with its location and callback after logging.
 */
using UnityEngine;

using DraveLio.Internal;

namespace DraveLio
{
    public class UIView
    {
        public delegate void UIViewDelegate(UIViewState uiViewState);

		private static IUIView uiview;

        public static void Show(int location, UIViewDelegate callback)
        {
            Log.Debug("[UIView] Show: " + location);
            UIViewImpl.Show(location, callback);
        }

		private static IUIView UIViewImpl
		{
			get
			{
				if (uiview == null) {
					uiview = ClassLoader.GetTargetClass("UIView") as IUIView;
				}
				return uiview;
			}
		}
    }
}
