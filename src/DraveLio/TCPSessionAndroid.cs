/*
 * Android implementation of ITCPSession that forwards every call to static methods of a Java class
 * through AndroidJavaClass, passing dictionaries as JSON text from Utils.ToJson. The two listener
 * setters register a managed handler with CallbackManager and hand its numeric id to Java. They
 * keep that id so the matching remove call can refer to the same handler.
 */
using System.Collections.Generic;
using UnityEngine;

using DraveLio.Internal;

namespace DraveLio
{
    public class TCPSessionAndroid : ITCPSession
    {
        /// <summary>
        /// Java bridge class, created once in the constructor and reused by every call.
        /// </summary>
        private AndroidJavaClass tcpSessionAndroidClass;
        /// <summary>
        /// Handler ids stay null until the matching setter runs, which is how the remove methods
        /// know to return false without calling Java.
        /// </summary>
        private object tcpSessionCallbackId;
        private object tcpSessionExecuteCallbackId;

        public TCPSessionAndroid()
        {
            tcpSessionAndroidClass = new AndroidJavaClass("com.fenreto.unity.NMGTCPSessionUnity");
        }

        /// <summary>
        /// Each call creates a new handler and overwrites the stored id, so a later remove only
        /// targets the most recent registration.
        /// </summary>
        public bool SetTCPSessionListener()
        {
            var tcpSessionCallback = new TCPSessionCallback();
            var callbackid = tcpSessionCallback.SetTCPSessionCallback();
            tcpSessionCallbackId = callbackid;
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_setTCPSessionListener", callbackid);
        }

        public bool RemoveTCPSessionListener()
        {
            if (tcpSessionCallbackId == null)
                return false;
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_removeTCPSessionListener", tcpSessionCallbackId);
        }

        public int ConnectWithUserData(Dictionary<string, object> userData)
        {
            string inputParameter = Utils.ToJson(userData);
            return tcpSessionAndroidClass.CallStatic<int>("lorbevex_tcpsession_connectWithUserData", inputParameter);
        }

        public bool Disconnect()
        {
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_disconnect");
        }

        public bool IsConnected()
        {
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_isConnected");
        }

        public bool SetTCPSessionExecuteListener()
        {
            var tcpSessionCallback = new TCPSessionCallback();
            var callbackid = tcpSessionCallback.SetTCPSessionExecuteCallback();
            tcpSessionExecuteCallbackId = callbackid;
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_setTCPSessionExecuteListener", callbackid);
        }

        public bool RemoveTCPSessionExecuteListener()
        {
            if (tcpSessionExecuteCallbackId == null)
                return false;
            return tcpSessionAndroidClass.CallStatic<bool>("lorbevex_tcpsession_removeTCPSessionExecuteListener", tcpSessionExecuteCallbackId);
        }

        public int Execute(int action, Dictionary<string, object> dic)
        {
            string inputParameter = Utils.ToJson(dic);
            return tcpSessionAndroidClass.CallStatic<int>("lorbevex_tcpsession_execute", action, inputParameter);
        }
    }
}
