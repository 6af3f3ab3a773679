/*
 * Declares TCP session control: add or remove a listener, connect with a user-data dictionary,
 * disconnect and check the connection, plus a separate execute-listener pair and an Execute call
 * taking an int action and a dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace DraveLio {
    public interface ITCPSession {
        bool SetTCPSessionListener();

        bool RemoveTCPSessionListener();

        int ConnectWithUserData( Dictionary<string, object> userData );

        bool Disconnect();

        bool IsConnected();


        bool SetTCPSessionExecuteListener();

        bool RemoveTCPSessionExecuteListener();

        int Execute( int action, Dictionary<string, object> dic );
    }
}
