/*
 * A constant IPromotion: VERSION is a fixed string, every integer property returns 0 and
 * SetViewConfiguration discards its argument, so callers always get the same values.
 */
namespace DraveLio {

    public class PromotionPlatform : IPromotion {

        public PromotionPlatform() {}

        public string VERSION {
            get {
                return "0.0.0.0000";
            }
        }

        public int BASE {
            get {
                return 0;
            }
        }

        public int UPPER {
            get {
                return 0;
            }
        }

        public int MAIN {
            get {
                return 0;
            }
        }

        public int EVENT {
            get {
                return 0;
            }
        }

        public int ETC {
            get {
                return 0;
            }
        }

        /// <summary>
        /// No call is made and no state is kept; the configuration string is ignored.
        /// </summary>
        public void SetViewConfiguration(string configuration) {}
    }
}
