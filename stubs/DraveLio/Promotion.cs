// Publisher SDK stand-in: the view locations of the publisher's promotions (shown through UIView),
// read from the platform implementation.
using DraveLio.Internal;

namespace DraveLio
{
    public class Promotion
    {
        private static IPromotion promotion;

        public static int MAIN { get { return Impl.MAIN; } }
        public static int ETC { get { return Impl.ETC; } }

        private static IPromotion Impl
        {
            get
            {
                if (promotion == null)
                    promotion = ClassLoader.GetTargetClass("Promotion") as IPromotion;
                return promotion;
            }
        }
    }
}
