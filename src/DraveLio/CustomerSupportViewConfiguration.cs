using System;
using System.Collections.Generic;
using UnityEngine;
using DraveLio.Internal;

namespace DraveLio
{
    /**
     * Configuration object for CustomerSupportView
     */
    public class CustomerSupportViewConfiguration
    {
        /**
         * The class for setting ControllerBar
         */
        public class ControllerBarConfiguration
        {
            private bool useBack;
            private bool useForward;
            private bool useRefresh;
            private bool useBrowser;
            private bool useShare;

            /**
             * @param [in] useBack
             * @param [in] useForward
             * @param [in] useRefresh
             * @param [in] useBrowser
             * @param [in] useShare
             */
            public ControllerBarConfiguration (bool useBack, bool useForward, bool useRefresh, bool useBrowser, bool useShare)
            {
                this.useBack = useBack;
                this.useForward = useForward;
                this.useRefresh = useRefresh;
                this.useBrowser = useBrowser;
                this.useShare = useShare;
            }

            /// <summary>
            /// Key names match those the outer constructor reads back from the native defaults.
            /// </summary>
            public Dictionary<string, object> ToDictionary() {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add ("useBack", useBack);
                dic.Add ("useForward", useForward);
                dic.Add ("useRefresh", useRefresh);
                dic.Add ("useBrowser", useBrowser);
                dic.Add ("useShare", useShare);
                return dic;
            }

            /**
             * Indicates whether back Button should be visible
             */
            public bool UseBack {
                get {return useBack;}
                set {useBack = value;}
            }

            /**
             * Indicates whether forward Button should be visible
             */
            public bool UseForward {
                get {return useForward;}
                set {useForward = value;}
            }

            /**
             * Indicates whether refresh button should be visible
             */
            public bool UseRefresh {
                get {return useRefresh;}
                set {useRefresh = value;}
            }

            /**
             * Indicates whether browser button should be visible
             */
            public bool UseBrowser {
                get {return useBrowser;}
                set {useBrowser = value;}
            }

            /**
             * Indicates whether share button should be visible
             */
            public bool UseShare {
                get {return useShare;}
                set {useShare = value;}
            }

            public override string ToString ()
            {
                return "[ControllerBarConfiguration] UseBack(" + UseBack + 
                    "), useForward(" + useForward + 
                    "), useRefresh(" + useRefresh +
                    "), useBrowser(" + useBrowser +
                    "), useShare(" + useShare + ")";
            }
        }

        /**
         * Immersive mode option.
         * If using this mode, system bars(status bar and navigation bar) is hidden and you can use a wide view screen.
         * Sticky mode allows swipes to temporarily make the system bars semi-transparent.
         */
        public enum ImmersiveMode
        {
            /**
             * not use immersive mode
             */
            None = 0,

            /**
             * use immersive mode(sticky)
             */
            Use = 1,

            /**
             * not use immersive mode(sticky)
             */
            NotUse = 2,
        }

        private bool useTitleBar;
        private bool useDetailTitleBar;
        private string strokeColor;
        private bool useDim;
        private bool useFloatingBackButton;
        private bool useControllerBar;
        private ControllerBarConfiguration controllerBarConfiguration;
        private bool useRotation;
        private bool useProgressBar;
        private bool useNotShowToday;
        private bool useLocalData;
        /// <summary>
        /// Read from the native side once, in the constructor. While it is true, the UseRotation
        /// setter ignores every assignment.
        /// </summary>
        private bool gmc2Rotation = false;
        /// <summary>
        /// Holds an ImmersiveMode rather than a bool; the native defaults carry it as an integer.
        /// </summary>
        private ImmersiveMode useImmersiveSticky;

        /**
         * @brief Loads the default configuration values
         */
        public CustomerSupportViewConfiguration ()
        {
            Log.Debug ("[CustomerSupportViewConfiguration] GetDefaultValue");

            // Every instance calls into the native plugin, so constructing this object needs the
            // Android Java bridge.
            AndroidJavaClass cls = new AndroidJavaClass ("com.fenreto.unity.LORBEVEXCustomerSupportUnity");

            var value = cls.CallStatic<string>("lorbevex_cs_getDefaultValue");
            // Fetched before the default values and whether or not they are empty, so the rotation
            // lock applies to both branches below.
            gmc2Rotation = cls.CallStatic<bool>("lorbevex_cs_getGmc2Rotation");
            cls.Dispose ();

            Log.Debug ("[CustomerSupportViewConfiguration] DefaultValuie : " + value);        

            // A null or empty default string falls through to the hard-coded defaults. A non-empty
            // one must parse and contain every key read here.
            if(!string.IsNullOrEmpty(value))
            {
                CallbackMessage msg = new CallbackMessage (value);

                useTitleBar = msg.GetBool ("useTitleBar");
                useDetailTitleBar = msg.GetBool ("useDetailTitleBar");
                strokeColor = msg.GetString ("strokeColor");
                useDim = msg.GetBool ("useDim");
                useFloatingBackButton = msg.GetBool ("useFloatingBackButton");
                useControllerBar = msg.GetBool ("useControllerBar");

                // All five keys must be present in the nested object. Converting through ToString
                // accepts both a bool and a "true"/"false" string in any case: a bool true becomes
                // "True" and then true again. Any other text makes Convert.ToBoolean throw
                // FormatException.
                var dict = msg.GetDictionary("controllerBarConfiguration");
                var back = Convert.ToBoolean(dict["useBack"].ToString());
                var forward = Convert.ToBoolean(dict["useForward"].ToString());
                var refresh = Convert.ToBoolean(dict["useRefresh"].ToString());
                var browser = Convert.ToBoolean(dict["useBrowser"].ToString());
                var share = Convert.ToBoolean(dict["useShare"].ToString());

                controllerBarConfiguration = new ControllerBarConfiguration (back, forward, refresh, browser, share);

                useRotation = msg.GetBool ("useRotation");
                useProgressBar = msg.GetBool ("useProgressBar");
                useNotShowToday = msg.GetBool ("useNotShowToday");   
                useLocalData = msg.GetBool ("useLocalData");
                // The integer is cast without a range check. 0, 1 and 2 map to None, Use and
                // NotUse, and any other number is kept as an unnamed enum value.
                useImmersiveSticky = (ImmersiveMode) msg.GetInt ("useImmersiveSticky");
            } 

            // android default settings
            else{
                useTitleBar = true;
                useDetailTitleBar = true;
                strokeColor = "#FFCC00";
                useDim = false;
                useFloatingBackButton = true;
                useControllerBar = false;

                bool back = true;
                bool forward = true;
                bool refresh = true;
                bool browser = true;
                bool share = true;

                controllerBarConfiguration = new ControllerBarConfiguration (back, forward, refresh, browser, share);

                useRotation = true;
                useProgressBar = true;
                useNotShowToday = false;
                useLocalData = false;
                useImmersiveSticky = ImmersiveMode.None;
            }

        }

        /// <summary>
        /// Calls controllerBarConfiguration.ToString(), so ControllerBarConfig must not be null
        /// here.
        /// </summary>
        public override string ToString ()
        {
            return "[CustomerSupportViewConfiguration] useTitleBar(" + useTitleBar + 
                "), useDetailTitleBar(" + useDetailTitleBar + 
                "), strokeColor(" + strokeColor + 
                "), useDim(" + useDim + 
                "), useFloatingBackButton(" + useFloatingBackButton +
                "), useControllerBar(" + useControllerBar + 
                "), ControllerBarConfiguration(" + controllerBarConfiguration.ToString () + 
                "), useRotation(" + useRotation +
                "), useProgressBar(" + useProgressBar +
                "), useNotShowToday(" + useNotShowToday +
                "), useLocalData(" + useLocalData + ")" ;
        }

        /**
         * Returns the configuration as a JSON string.
         */
        public string ToJsonString() {
            // Serializes the dictionary that ToDictionary returns, so both carry the same keys.
            return DraveLio.Internal.Utils.ToJson(ToDictionary());
        }
        /**
         * Returns the configuration as a dictionary.
         */
        public Dictionary<string, object> ToDictionary() {
            // Keys mirror the names the constructor reads from the native defaults, with the
            // controller bar as a nested dictionary. ControllerBarConfig must not be null here.
            Dictionary<string, object> dic = new Dictionary<string, object> ();
            dic.Add ("useTitleBar", useTitleBar);
            dic.Add ("useDetailTitleBar", useDetailTitleBar);
            dic.Add ("strokeColor", strokeColor);
            dic.Add ("useDim", useDim);
            dic.Add("useFloatingBackButton", useFloatingBackButton);
            dic.Add ("useControllerBar", useControllerBar);
            dic.Add("controllerBarConfiguration", controllerBarConfiguration.ToDictionary());
            dic.Add ("useRotation", useRotation);
            dic.Add ("useProgressBar", useProgressBar);
            dic.Add ("useNotShowToday", useNotShowToday);
            dic.Add("useLocalData", useLocalData);
            // Stored as the enum value, not its integer. How it appears in JSON depends on
            // Utils.ToJson.
            dic.Add ("useImmersiveSticky", useImmersiveSticky);

            return dic;
        }

        /**
         * Indicates whether title bar should be visible
         */
        public bool UseTitleBar {
            get {return useTitleBar;}
            set {useTitleBar = value;}
        }

        /**
         * Indicates whether detailTitle bar should be visible
         *
         * @deprecated this setting is obsolete and has no effect
         */
        [Obsolete("this setting is obsolete and has no effect")]
        public bool UseDetailTitleBar {
            get {return useDetailTitleBar;}
            set {useDetailTitleBar = value;}
        }

        /**
         * Stroke color in '#RRGGBB' format
         */
        public string StrokeColor {
            get {return strokeColor;}
            set {strokeColor = value;}
        }

        /**
         * Indicates whether dimmed margins area should be visible
         */
        public bool UseDim {
            get {return useDim;}
            set {useDim = value;}
        }

        /**
         * Indicates whether floatingBackButton should be visible
         */
        public bool UseFloatingBackButton {
            get {return useFloatingBackButton;}
            set {useFloatingBackButton = value;}
        }

        /**
         * Indicates whether ControllerBar should be visible
         */
        public bool UseControllerBar {
            get {return useControllerBar;}
            set {useControllerBar = value;}
        }

        /**
         * Indicates whether using landscape mode
         */
        public bool UseRotation {
            get {return useRotation;}
            // When gmc2Rotation is true, the value is dropped without notice and the getter keeps
            // returning the loaded one.
            set {
                if(!this.gmc2Rotation) {
                    useRotation = value;
                }
            }
        }

        /**
         * Indicates whether progressBar should be visible
         */
        public bool UseProgressBar {
            get {return useProgressBar;}
            set {useProgressBar = value;}
        }

        /**
         * Indicates whether not show again today checkbox should be visible
         */
        public bool UseNotShowToday {
            get {return useNotShowToday;}
            set {useNotShowToday = value;}
        }

        /**
         * Indicates whether using local web datas
         */
        public bool UseLocalData {
            get {return useLocalData;}
            set {useLocalData = value;}
        }

        /**
         * @brief This is the method for setting UseImmersiveSticky
         * @return UseImmersiveSticky
         */
        public ImmersiveMode UseImmersiveSticky {
            get {return useImmersiveSticky;}
            set {useImmersiveSticky = value;}
        }

        /**
         * @brief This is the method for setting ControllerBarConfiguration
         * @return ControllerBarConfiguration
         */
        public ControllerBarConfiguration ControllerBarConfig {
            // Returns the held instance, so changes made through it alter this configuration
            // without reassigning it.
            get {return controllerBarConfiguration;}
            set {controllerBarConfiguration = value;}
        }
    }
}
