/*
 * Holds the display options for the review view and converts them to a dictionary and JSON. The
 * constructor asks a Java class for a default JSON string. If text comes back, each option is
 * parsed from it with CallbackMessage; otherwise hard-coded defaults are used. Callers can then
 * change options through the properties, and ToJsonString produces the text that
 * Review.SetViewConfiguration passes on. The nested ControllerBarConfiguration holds five button
 * flags and is serialized as a sub-dictionary, using the same keys the constructor reads.
 */
using UnityEngine;
using DraveLio.Internal;
using System.Collections;
using System.Collections.Generic;

namespace DraveLio {
    
    public class ReviewViewConfiguration {
        
        /// <summary>
        /// Creating an instance goes through the Android Java bridge. The using block disposes the
        /// class handle right after the single call.
        /// </summary>
        public ReviewViewConfiguration() {
            string jsonValue = null;
            Log.Debug("[ReviewViewConfiguration] GetDefaultValue");
            using (AndroidJavaClass reviewClass = new AndroidJavaClass("com.fenreto.unity.LORBEVEXReviewUnity")) {
                jsonValue = reviewClass.CallStatic<string>("lorbevex_review_getDefaultValue");
            }
            Log.Debug("[ReviewViewConfiguration] DefaultValuie : " + jsonValue);

            // A null or empty reply selects the defaults below. Any non-empty reply is taken to be
            // JSON that holds every key read in this branch.
            if(!string.IsNullOrEmpty(jsonValue)) {
                CallbackMessage parser = new CallbackMessage(jsonValue);

                // TitleBar 사용여부
                this.useTitleBar = parser.GetBool("useTitleBar");
                // DetailTitleBar 사용여부
                this.useDetailTitleBar = parser.GetBool("useDetailTitleBar");
                // Review위치 표시 컬러
                this.strokeColor = parser.GetString("strokeColor");
                // Dim 사용여부
                this.useDim = parser.GetBool("useDim");
                // ControllerBar 사용여부
                this.useControllerBar = parser.GetBool("useControllerBar");
                // The controller bar flags come from a nested dictionary. Each value is turned
                // into a string and parsed by Convert.ToBoolean, which accepts True or False in
                // any letter case and throws FormatException on other text. A missing or null
                // entry already fails at ToString.
                IDictionary controllerBarConfig = parser.GetDictionary("controllerBarConfiguration");
                bool useBack = System.Convert.ToBoolean(controllerBarConfig["useBack"].ToString());
                bool useForward = System.Convert.ToBoolean(controllerBarConfig["useForward"].ToString());
                bool useRefresh = System.Convert.ToBoolean(controllerBarConfig["useRefresh"].ToString());
                bool useBrowser = System.Convert.ToBoolean(controllerBarConfig["useBrowser"].ToString());
                bool useShare = System.Convert.ToBoolean(controllerBarConfig["useShare"].ToString());
                // The parsed flags are passed by position in the order back, forward, refresh,
                // browser, share, matching the constructor's parameters.
                this.controllerBarConfiguration = new ControllerBarConfiguration(useBack, useForward, useRefresh, useBrowser, useShare);
                // Rotation 사용여부
                this.useRotation = parser.GetBool("useRotation");
                // ProgressBar 사용여부
                this.useProgressBar = parser.GetBool("useProgressBar");
                // NotShowToday 사용여부
                this.useNotShowToday = parser.GetBool("useNotShowToday");
                // Local Cache 사용여부
                this.useLocalData = parser.GetBool("useLocalData");
                // ImmersiveSticky 사용여부
                this.useImmersiveSticky = (ImmersiveMode)parser.GetInt("useImmersiveSticky");
            } else {
                // TitleBar 사용여부
                this.useTitleBar = true;
                // DetailTitleBar 사용여부
                this.useDetailTitleBar = true;
                // Review위치 표시 컬러
                this.strokeColor = "#FFCC00";
                // Dim 사용여부
                this.useDim = false;
                // ControllerBar 사용여부
                this.useControllerBar = false;
                // All five button flags start true while useControllerBar starts false; the bar
                // switch and the button flags are stored independently.
                bool useBack = true;
                bool useForward = true;
                bool useRefresh = true;
                bool useBrowser = true;
                bool useShare = true;
                this.controllerBarConfiguration = new ControllerBarConfiguration(useBack, useForward, useRefresh, useBrowser, useShare);
                // Rotation 사용여부
                this.useRotation = true;
                // ProgressBar 사용여부
                this.useProgressBar = true;
                // NotShowToday 사용여부
                this.useNotShowToday = false;
                // Local Cache 사용여부
                this.useLocalData = false;
                // ImmersiveSticky 사용여부
                this.useImmersiveSticky = ImmersiveMode.None;
            }
        }

        /// <summary>
        /// Text for logging. It lists every option except useImmersiveSticky, and the controller
        /// bar part comes from the nested ToString.
        /// </summary>
        public override string ToString() {
            return "[ReviewViewConfiguration] useTitleBar("
                + useTitleBar + "), useDetailTitleBar("
                + useDetailTitleBar + "), strokeColor("
                + strokeColor + "), useDim("
                + useDim + "), useControllerBar"
                + useControllerBar + "), ControllerBarConfiguration("
                + controllerBarConfiguration.ToString() + "), useRotation("
                + useRotation + "), useProgressBar("
                + useProgressBar + "), useNotShowToday("
                + useNotShowToday + "), useLocalData("
                + useLocalData + ")";
        }

        /// <summary>
        /// Serializes the dictionary from ToDictionary through Utils.ToJson; this is the string
        /// that Review.SetViewConfiguration forwards.
        /// </summary>
        public string ToJsonString() {
            return Utils.ToJson(this.ToDictionary());
        }

        /// <summary>
        /// A new dictionary is built on each call, using the same keys the constructor parses, so a
        /// reply from the Java side and this output share one layout. The controller bar is nested
        /// as its own dictionary, so ControllerBarConfig must be non-null here. The immersive mode
        /// is stored as the boxed enum, leaving its JSON form to Utils.ToJson.
        /// </summary>
        public Dictionary<string, object> ToDictionary() {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("useTitleBar", this.useTitleBar);
            dictionary.Add("useDetailTitleBar", this.useDetailTitleBar);
            dictionary.Add("strokeColor", this.strokeColor);
            dictionary.Add("useDim", this.useDim);
            dictionary.Add("useControllerBar", this.useControllerBar);
            dictionary.Add("controllerBarConfiguration", this.controllerBarConfiguration.ToDictionary());
            dictionary.Add("useRotation", this.useRotation);
            dictionary.Add("useProgressBar", this.useProgressBar);
            dictionary.Add("useNotShowToday", this.useNotShowToday);
            dictionary.Add("useLocalData", this.useLocalData);
            dictionary.Add("useImmersiveSticky", this.useImmersiveSticky);
            return dictionary;
        }

        // TitleBar 사용여부
        private bool useTitleBar;
        /// <summary>
        /// Like every property below, this is a plain field accessor with no validation. A change
        /// only affects what ToDictionary and ToJsonString produce afterwards.
        /// </summary>
        public bool UseTitleBar {
            get {
                return this.useTitleBar;
            }
            set {
                this.useTitleBar = value;
            }
        }
        
        // DetailTitleBar 사용여부
        private bool useDetailTitleBar;
        public bool UseDetailTitleBar {
            get {
                return this.useDetailTitleBar;
            }
            set {
                this.useDetailTitleBar = value;
            }
        }

        // Review위치 표시 컬러
        private string strokeColor;
        /// <summary>
        /// Any string is accepted and is copied into the output unchanged, whether or not it is a
        /// valid color text.
        /// </summary>
        public string StrokeColor {
            get {
                return this.strokeColor;
            }
            set {
                this.strokeColor = value;
            }
        }

        // Dim 사용여부
        private bool useDim;
        public bool UseDim {
            get {
                return this.useDim;
            }
            set {
                this.useDim = value;
            }
        }

        // ControllerBar 사용여부
        private bool useControllerBar;
        public bool UseControllerBar {
            get {
                return this.useControllerBar;
            }
            set {
                this.useControllerBar = value;
            }
        }

        /* ControllerBarConfiguration start */
        public class ControllerBarConfiguration {
            /// <summary>
            /// All five parameters are bool, so swapping two arguments still compiles; callers must
            /// keep the order back, forward, refresh, browser, share.
            /// </summary>
            public ControllerBarConfiguration(bool useBack, bool useForward, bool useRefresh, bool useBrowser, bool useShare) {
                this.useBack = useBack;
                this.useForward = useForward;
                this.useRefresh = useRefresh;
                this.useBrowser = useBrowser;
                this.useShare = useShare;
            }

            /// <summary>
            /// These keys are the ones the outer constructor reads from the nested
            /// controllerBarConfiguration entry.
            /// </summary>
            public Dictionary<string, object> ToDictionary() {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("useBack", this.useBack);
                dictionary.Add("useForward", this.useForward);
                dictionary.Add("useRefresh", this.useRefresh);
                dictionary.Add("useBrowser", this.useBrowser);
                dictionary.Add("useShare", this.useShare);
                return dictionary;
            }

            // Back 사용여부
            private bool useBack;
            public bool UseBack {
                get {
                    return this.useBack;
                }
                set {
                    this.useBack = value;
                }
            }

            // Forward 사용여부
            private bool useForward;
            public bool UseForward {
                get {
                    return this.useForward;
                }
                set {
                    this.useForward = value;
                }
            }

            // Refresh 사용여부
            private bool useRefresh;
            public bool UseRefresh {
                get {
                    return this.useRefresh;
                }
                set {
                    this.useRefresh = value;
                }
            }

            // Browser 사용여부
            private bool useBrowser;
            public bool UseBrowser {
                get {
                    return this.useBrowser;
                }
                set {
                    this.useBrowser = value;
                }
            }

            // Share 사용여부
            private bool useShare;
            public bool UseShare {
                get {
                    return this.useShare;
                }
                set {
                    this.useShare = value;
                }
            }

            /// <summary>
            /// Logging text of the five flags; the outer ToString includes it.
            /// </summary>
            public override string ToString() {
                return "[ControllerBarConfiguration] UseBack("
                    + UseBack + "), useForward("
                    + useForward + "), useRefresh("
                    + useRefresh + "), useBrowser"
                    + useBrowser + "), useShare("
                    + useShare + ")";
            }
        }

        private ControllerBarConfiguration controllerBarConfiguration;
        /// <summary>
        /// Returns the same nested object, not a copy. Setting its flags through this reference
        /// changes what the outer ToDictionary serializes.
        /// </summary>
        public ControllerBarConfiguration ControllerBarConfig {
            get {
                return this.controllerBarConfiguration;
            }
            set {
                this.controllerBarConfiguration = value;
            }
        }
        /* ControllerBarConfiguration end */

        // 회전 사용여부
        private bool useRotation;
        public bool UseRotation {
            get {
                return this.useRotation;
            }
            set {
                this.useRotation = value;
            }
        }

        // Progressbar 사용여부
        private bool useProgressBar;
        public bool UseProgressBar {
            get {
                return this.useProgressBar;
            }
            set {
                this.useProgressBar = value;
            }
        }

        // 하루동안 보지 않기 버튼 사용여부
        private bool useNotShowToday;
        /// <summary>
        /// Stored and serialized under the useNotShowToday key; the constructor defaults it to
        /// false when no JSON arrives.
        /// </summary>
        public bool UseNotShowToday {
            get {
                return this.useNotShowToday;
            }
            set {
                this.useNotShowToday = value;
            }
        }

        // Local Cache Review Data 사용여부
        private bool useLocalData;
        /// <summary>
        /// Defaults to false when the Java side gives no JSON; otherwise it is taken from the
        /// useLocalData key.
        /// </summary>
        public bool UseLocalData {
            get {
                return this.useLocalData;
            }
            set {
                this.useLocalData = value;
            }
        }



        // Immersive Sticky Review Mode 사용여부
        private ImmersiveMode useImmersiveSticky;
        /// <summary>
        /// Holds the ImmersiveMode value, which the constructor fills from an integer in the JSON,
        /// not from a name.
        /// </summary>
        public ImmersiveMode UseImmersiveSticky {
            get {
                return this.useImmersiveSticky;
            }
            set {
                this.useImmersiveSticky = value;
            }
        }

        /// <summary>
        /// The JSON value is converted with a plain int cast, so 0, 1 and 2 give None, Use and
        /// NotUse. Any other number is kept as an unnamed value without an error.
        /// </summary>
        public enum ImmersiveMode {
            None,
            Use,
            NotUse
        }
    }

}
