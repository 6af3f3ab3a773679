/*
 * Do-nothing ITCPSession: every method reports success with true or 0 and touches no native code.
 * Because it registers no handler, no events or execute results reach the TCPSession delegates
 * through it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DraveLio
{
    public class TCPSessionPlatform : ITCPSession
    {
        public TCPSessionPlatform()
        { }

        public bool SetTCPSessionListener()
        {
            return true;
        }

        public bool RemoveTCPSessionListener()
        {
            return true;
        }

        public int ConnectWithUserData(Dictionary<string, object> userData)
        {
            return 0;
        }

        public bool Disconnect()
        {
            return true;
        }

        public bool IsConnected()
        {
            return true;
        }

        public bool SetTCPSessionExecuteListener()
        {
            return true;
        }

        public bool RemoveTCPSessionExecuteListener()
        {
            return true;
        }

        public int Execute(int action, Dictionary<string, object> dic)
        {
            return 0;
        }
    }
}
