/*
 * Review is a static front that gets an IReview from ClassLoader by the name "Review" on first use
 * and logs its version. It then forwards REVIEW reads and view configuration to that instance.
 * ReviewAndroid reads its version and integer location from a Java class once, when it is
 * constructed; ReviewPlatform answers with fixed values and does nothing.
 */
using UnityEngine;
using DraveLio.Internal;
using System;

namespace DraveLio {
    public class Review {

        private static readonly string VERSION = "1.1.0.4000.1";
        private static IReview review = null;

        public Review() {}

        public static int REVIEW {
            get {
                return reviewImpl.REVIEW;
            }
        }

        /// <summary>
        /// The configuration object is turned into a JSON string here, so the IReview side only
        /// ever receives text.
        /// </summary>
        public static void SetViewConfiguration(ReviewViewConfiguration configuration) {
            Log.Debug("[Review] SetViewConfiguration");
            reviewImpl.SetViewConfiguration(configuration.ToJsonString());
        }

        private static IReview reviewImpl {
            get {
                // The instance is cached in a static field, so the lookup and the version log
                // happen only on first access.
                if (review == null) {
                    review = ClassLoader.GetTargetClass("Review") as IReview;
                    Log.Debug("[Review] LORBEVEXUnity Version : " + VERSION + "(" + review.VERSION + ")");
                }

                return review;
            }
        }
    }

    public class ReviewAndroid : IReview {
        private AndroidJavaClass reviewClass;
        private string version;
        private int review;

        /// <summary>
        /// Both values are fetched once here, and VERSION and REVIEW keep returning them
        /// afterwards.
        /// </summary>
        public ReviewAndroid() {
            reviewClass = new AndroidJavaClass("com.fenreto.unity.LORBEVEXReviewUnity");
            version = reviewClass.GetStatic<string>("VERSION");
            review = reviewClass.CallStatic<int>("lorbevex_review_getLocation");
        }

        public string VERSION {
            get { return version; }
        }

        public int REVIEW {
            get { return review; }
        }

        public void SetViewConfiguration(string configuration) {
            reviewClass.CallStatic("lorbevex_review_setViewConfiguration", configuration);
        }
    }
    
    public class ReviewPlatform : IReview {

        public ReviewPlatform() {}

        public string VERSION {
            get {
                return "0.0.0.0000";
            }
        }
        public int REVIEW {
            get {
                return 0;
            }
        }

        public void SetViewConfiguration(string configuration) {}
    }
    
}
