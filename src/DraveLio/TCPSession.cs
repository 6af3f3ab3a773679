/*
 * Static facade over a platform session implementation. Each public call logs and forwards to an
 * ITCPSession resolved by name on first use, and that first resolution also registers the native
 * event and execute listeners. Native events come back through TCPSessionCallback into the
 * TCPSessionDelegate and TCPSessionExecuteDelegate singletons, which hand them to whatever
 * delegates callers have assigned. TCPSessionDelegateManager keeps one flag per listener, so each
 * listener is registered at most once however many entry points trigger it. Execute rebuilds the
 * request dictionary so that only recognised keys, in plain forms, reach the implementation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DraveLio.Internal;

namespace DraveLio
{
    public class TCPSession
    {
        /// <summary>
        /// Request codes passed as the action argument of Execute; Connect and CONNECT share the
        /// value 1.
        /// </summary>
        public class Action
        {
            public const int Connect = 1;
            public const int CONNECT = 1;
            public const int DISCONNECT = 4;
            public const int GET_CONNECT_STATE = 5;

            // Session Property 관련
            public const int SET_PROPERTIES = 6;
            public const int REMOVE_PROPERTIES = 7;
            public const int GET_PROPERTIES = 8;
        }

        /// <summary>
        /// Codes received as the response argument of ReceivedDelegate; codes 6 to 8 carry the same
        /// numbers as the property actions.
        /// </summary>
        public class Response
        {
            // Callback
            public const int CONNECTED = 1;
            public const int DISCONNECTED = 2;
            public const int RECONNECT = 3;

            public const int SET_PROPERTIES = 6;
            public const int REMOVED_PROPERTIES = 7;
            public const int GET_PROPERTIES = 8;

            public const int START_MAINTENANCE = 9;
            public const int END_MAINTENANCE = 10;
        }

        /// <summary>
        /// Keys that Execute copies through, only when their values are strings.
        /// </summary>
        public const string WORLD_ID = "worldID";
        public const string CHARACTER_ID = "characterID";

		/// <summary>
		/// Cached implementation, filled on the first read of TCPSessionImpl and never cleared
		/// here.
		/// </summary>
		private static ITCPSession tcpSession;

        public static int ConnectWithUserData(Dictionary<string, object> userData)
        {
            Debug.Log("[TCPSession] ConnectWithUserData");
            return TCPSessionImpl.ConnectWithUserData(userData);
        }
        public static bool Disconnect()
        {
            Debug.Log("[TCPSession] Disconnect");
            return TCPSessionImpl.Disconnect();
        }
        public static bool IsConnected()
        {
            Debug.Log("[TCPSession] IsConnected");
            return TCPSessionImpl.IsConnected();
        }
        /// <summary>
        /// Builds a fresh dictionary holding worldID and characterID when they are strings, and
        /// propertyList when it is a list. Each TCPSessionProperty element is turned into its
        /// toDictionary form, other elements are skipped, and every other key is dropped. For
        /// example { worldID: "w1", propertyList: [a TCPSessionBoolProperty, 5], extra: 1 } becomes
        /// { worldID: "w1", propertyList: [ {Key, ..., PropertyType: 1, ValueType: 3} ] }. A null
        /// dictionary is forwarded as null.
        /// </summary>
        public static int Execute(int action, Dictionary<string, object> dictionary)
        {
            Debug.Log("[TCPSession] Execute");
            if (dictionary != null)
            {
                Dictionary<string, object> newDictionary = new Dictionary<string, object>();
                if (dictionary.ContainsKey(WORLD_ID))
                {
                    string worldID = dictionary[WORLD_ID] as string;
                    if (worldID != null)
                        newDictionary.Add(WORLD_ID, worldID);
                }
                if (dictionary.ContainsKey(CHARACTER_ID))
                {
                    string characterID = dictionary[CHARACTER_ID] as string;
                    if (characterID != null)
                        newDictionary.Add(CHARACTER_ID, characterID);
                }

                if (dictionary.ContainsKey("propertyList"))
                {
                    IList properties = dictionary["propertyList"] as IList;
                    if (properties != null)
                    {
                        List<Dictionary<string, object>> newProperties = new List<Dictionary<string, object>>();
                        for (int index = 0; index < properties.Count; ++index)
                        {
                            TCPSessionProperty property = properties[index] as TCPSessionProperty;
                            if (property != null)
                            {
                                newProperties.Add(property.toDictionary);
                            }
                        }
                        newDictionary.Add("propertyList", newProperties);
                    }
                }

                return TCPSessionImpl.Execute(action, newDictionary);
            }

            return TCPSessionImpl.Execute(action, dictionary);
        }

        /// <summary>
        /// Resolves the implementation by the name "TCPSession" on first read, logs the plugin
        /// versions, then registers both listeners through the manager.
        /// </summary>
        private static ITCPSession TCPSessionImpl
        {
            get
            {
                if (tcpSession == null)
                {
                    // The field is assigned before the registration calls below, because those
                    // calls read TCPSessionImpl again and must find the cached instance instead of
                    // re-entering this branch.
                    tcpSession = ClassLoader.GetTargetClass("TCPSession") as ITCPSession;

                    Debug.Log("[Core] LORBEVEXUnity Version : " + Configuration.GetUnityPluginVersion() + "(" + Configuration.GetNativePluginVersion() + ")");

                    TCPSessionDelegateManager.GetInstance().setTCPSessionDelegate();
                    TCPSessionDelegateManager.GetInstance().setTCPSessionExecuteDelegate();
                }
                return tcpSession;
            }
        }

        public delegate void ConnectedDelegate(string sessionID);
        public delegate void DisconnectedDelegate();

        /// <summary>
        /// Singleton that relays connection events to the Connected, Disconnected and Reconnected
        /// fields; these are plain delegate fields, so assigning with = replaces earlier
        /// subscribers while += adds to them.
        /// </summary>
        public class TCPSessionDelegate
        {
            private static TCPSessionDelegate instance;

            public ConnectedDelegate Connected;
            public DisconnectedDelegate Disconnected;
            public ReconnectDelegate Reconnected;

            private TCPSessionDelegate() { }

            /// <summary>
            /// Creating the instance also asks the manager to register the event listener, so first
            /// use here already triggers implementation lookup and listener registration.
            /// </summary>
            public static TCPSessionDelegate GetInstance()
            {
                if (instance == null)
                {
                    instance = new TCPSessionDelegate();
                    TCPSessionDelegateManager.GetInstance().setTCPSessionDelegate();
                }
                return instance;
            }

            /// <summary>
            /// Invokes Connected with the session id from the native event, or only logs when
            /// nothing is subscribed; the Disconnected and Reconnected relays below follow the same
            /// rule.
            /// </summary>
            public void ResponseConnected(string sessionID)
            {
                if (Connected == null)
                {
                    Log.Debug("Connected is null");
                }
                else
                {
                    Connected(sessionID);
                }
            }

            public void ResponseDisconnected()
            {
                if (Disconnected == null)
                {
                    Log.Debug("Disconnected is null");
                }
                else
                {
                    Disconnected();
                }
            }

            // 연결 상태 응답
            public void ResponseReconnected(int cause)
            {
                if (Reconnected == null)
                {
                    Log.Debug("ChangedState is null");
                }
                else
                {
                    Reconnected(cause);
                }
            }
        }

        public delegate void ReceivedDelegate(int response, Dictionary<string, object> dic);

        /// <summary>
        /// Singleton that relays execute results, already converted by TCPSessionCallback, to
        /// Received; its first creation registers the execute listener in the same way.
        /// </summary>
        public class TCPSessionExecuteDelegate
        {
            private static TCPSessionExecuteDelegate instance;

            public ReceivedDelegate Received;

            private TCPSessionExecuteDelegate() { }

            public static TCPSessionExecuteDelegate GetInstance()
            {
                if (instance == null)
                {
                    instance = new TCPSessionExecuteDelegate();
                    TCPSessionDelegateManager.GetInstance().setTCPSessionExecuteDelegate();
                }
                return instance;
            }

            public void ReceivedExecute(int response, Dictionary<string, object> dictionary)
            {
                if (Received == null)
                {
                    Log.Debug("Received is null");
                }
                else
                {
                    Received(response, dictionary);
                }
            }
        }

        public delegate void ReconnectDelegate(int cause);

        /// <summary>
        /// Remembers which native listeners have been requested, so repeated calls from the facade
        /// and both singletons register each one only once.
        /// </summary>
        protected class TCPSessionDelegateManager
        {
            private static TCPSessionDelegateManager instance;

            private bool isSetTCPSessionDelegate;
            private bool isSetTCPSessionExecuteDelegate;

            private TCPSessionDelegateManager() { }

            public static TCPSessionDelegateManager GetInstance()
            {
                if (instance == null)
                {
                    instance = new TCPSessionDelegateManager();
                }
                return instance;
            }

            public void setTCPSessionDelegate()
            {
                // The flag is set before the native call, so a false result is only logged and the
                // listener is not requested again.
                if (!isSetTCPSessionDelegate)
                {
                    isSetTCPSessionDelegate = true;
                    bool result = TCPSessionImpl.SetTCPSessionListener();
                    Debug.Log("[TCPSession] SetTCPSessionListener result : " + result);
                }
            }

            public void setTCPSessionExecuteDelegate()
            {
                if (!isSetTCPSessionExecuteDelegate)
                {
                    isSetTCPSessionExecuteDelegate = true;
                    bool result = TCPSessionImpl.SetTCPSessionExecuteListener();
                    Debug.Log("[TCPSession] SetTCPSessionExecuteListener result : " + result);
                }
            }
        }
    }
}
