// Publisher SDK stand-in: the session of this machine's one local player.
// The player id is made once and kept in DraveLio/session.txt under Application.persistentDataPath.
// No publisher server exists here, so no game token is issued and no channel (Facebook, Google,
// Game Center) can be tied: those calls answer "not supported". Answers arrive on a later frame,
// as the native SDK's do.
using System;
using System.Globalization;
using System.IO;
using DraveLio.Internal;
using UnityEngine;

namespace DraveLio
{
    public class Session
    {
        public delegate void SignInDelegate(Result result);
        public delegate void ChannelSignInDelegate(Result result, int channelCode);

        private static Session instance;

        private readonly string playerID;
        private readonly string countryCode;
        private ChannelSignInDelegate channelSignInDelegate;

        private Session(string playerID, string countryCode)
        {
            this.playerID = playerID;
            this.countryCode = countryCode;
        }

        /// <summary>Null until CreateSession has run.</summary>
        public static Session GetInstance()
        {
            return instance;
        }

        /// <summary>Reads the local player id, making and saving a new one on the first run.</summary>
        public static bool CreateSession()
        {
            if (instance != null)
                return true;
            try
            {
                string path = Path.Combine(Application.persistentDataPath, "DraveLio", "session.txt");
                string id = File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
                if (id.Length == 0)
                {
                    id = Guid.NewGuid().ToString("N").ToUpperInvariant();
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, id);
                }
                instance = new Session(id, MachineCountryCode());
                Log.Debug("[Session] CreateSession playerID : " + id);
                return true;
            }
            catch (Exception e)
            {
                Log.Error("[Session] CreateSession failed : " + e.Message);
                return false;
            }
        }

        private static string MachineCountryCode()
        {
            try
            {
                string code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
                return code == "IV" ? string.Empty : code;   // "IV": the invariant region, no country
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public void SetChannelSignInDelegate(ChannelSignInDelegate callback)
        {
            channelSignInDelegate = callback;
        }

        /// <summary>Signs the local player in. No channel is tied, so the channel delegate is not called.</summary>
        public void SignIn(SignInDelegate callback)
        {
            Log.Debug("[Session] SignIn playerID : " + playerID);
            CallbackManager.Post(callback, Result.Success());
        }

        public string GetPlayerID()
        {
            return playerID;
        }

        /// <summary>No publisher server issues a token on this machine: the token is empty.</summary>
        public string GetGameToken()
        {
            return string.Empty;
        }

        public string GetCountryCode()
        {
            return countryCode;
        }

        /// <summary>No channel is tied to the local player: null for every channel.</summary>
        public string GetChannelID(int channelCode)
        {
            return null;
        }

        /// <summary>callback(Result, List&lt;ChannelConnectOption&gt;): answers not supported with no options.</summary>
        public void ConnectToChannel(int channelCode, Delegate callback)
        {
            Log.Debug("[Session] ConnectToChannel " + channelCode + " : no channel service on this machine");
            CallbackManager.Post(callback, NotSupported(), null);
        }

        /// <summary>callback(Result): answers not supported.</summary>
        public void DisconnectFromChannel(int channelCode, Delegate callback)
        {
            Log.Debug("[Session] DisconnectFromChannel " + channelCode);
            CallbackManager.Post(callback, NotSupported());
        }

        /// <summary>callback(Result): answers not supported (no channel options exist here).</summary>
        public void SelectChannelConnectOption(object option, Delegate callback)
        {
            Log.Debug("[Session] SelectChannelConnectOption " + option);
            CallbackManager.Post(callback, NotSupported());
        }

        private static Result NotSupported()
        {
            return new Result(Result.DOMAIN, Result.NOT_SUPPORTED, "Not supported channel");
        }
    }
}
