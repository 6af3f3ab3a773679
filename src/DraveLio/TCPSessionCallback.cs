/*
 * Turns native callback messages into calls on the TCPSession delegate singletons.
 * SetTCPSessionCallback handles connection events by dispatching on a ResponseType string.
 * SetTCPSessionExecuteCallback handles execute results, copying recognised fields of
 * responseDictionary into a fresh dictionary with typed values such as Result and
 * TCPSessionProperty subclasses. Each setter stores its handler in a static field and returns the
 * id that CallbackManager assigns, which TCPSessionAndroid passes to Java.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DraveLio.Internal;

namespace DraveLio
{
    public class TCPSessionCallback
    {
        /// <summary>
        /// Latest registered handlers; every call to a setter replaces the previous one.
        /// </summary>
        static CallbackManager.OnResponse response;

        static CallbackManager.OnResponse responseExecute;

        public TCPSessionCallback()
        {}

        public int SetTCPSessionCallback()
        {
            // The lambda fetches the delegate singleton on each message, so subscribers assigned
            // after registration are still reached.
            response = (CallbackMessage message) =>
            {
                Log.Debug("[TCPSessionCallback] TCPSessionCallback: " + message.ToString());

                string responseType = message.GetString("ResponseType");
                Log.Debug("[TCPSessionCallback] ResponseType: " + responseType);

                var tcpSessionDelegate = TCPSession.TCPSessionDelegate.GetInstance();
                // Only the three known event names reach a delegate, and any other name is just
                // logged; onConnected reads the string sessionID and onReconnect reads the integer
                // cause.
                switch (responseType)
                {
                    case "onConnected":
                        Log.Debug("[TCPSessionCallback] onConnected");
                        string sessionID = message.GetString("sessionID");
                        tcpSessionDelegate.ResponseConnected(sessionID);
                        break;
                    case "onDisconnected":
                        Log.Debug("[TCPSessionCallback] onDisconnected");
                        tcpSessionDelegate.ResponseDisconnected();
                        break;
					case "onReconnect":
						Log.Debug("[TCPSessionCallback] onReconnect");
						int cause = message.GetInt("cause");
						tcpSessionDelegate.ResponseReconnected(cause);
						break;
                    default:
                        Log.Debug("[TCPSessionCallback] TODO:Impl" + responseType);
                        break;
                }
            };
            return CallbackManager.AddHandler(response);
        }

        public int SetTCPSessionExecuteCallback()
        {
            responseExecute = (CallbackMessage message) =>
            {
                Log.Debug("[TCPSessionCallback] TCPSessionExecuteCallback: " + message.ToString());

                // Execute messages use the lowercase responseType key with an integer value,
                // unlike the ResponseType string used by connection events.
                int response_type = message.GetInt("responseType");
                var resultDic = message.GetDictionary("responseDictionary");

                // Each known field is copied only when present, and string fields only when
                // non-null, so receivers have to check a key exists before reading it.
                var dictionary = new Dictionary<string, object>();
                if (resultDic.Contains("sessionID"))
                {
                    string sessionID = resultDic.GetString("sessionID");
                    if (sessionID != null)
                        dictionary.Add("sessionID", sessionID);
                }
                if (resultDic.Contains("cause"))
                {
                    int cause = resultDic.GetInt("cause");
                    dictionary.Add("cause", cause);
                }
                if (resultDic.Contains("result"))
                {
                    // The nested result map becomes a Result built from its domain, code,
                    // detailCode and message.
                    var result = resultDic["result"] as System.Collections.IDictionary;

                    string domain = result.GetString("domain");
                    int resultCode = result.GetInt("code");
                    int detailCode = result.GetInt("detailCode");
                    string message_ = result.GetString("message");
                    var result_ = new Result(domain, resultCode, detailCode, message_);

                    dictionary.Add("result", result_);
                }

                if (resultDic.Contains("propertyCount"))
                {
                    int propertyCount = resultDic.GetInt("propertyCount");
                    dictionary.Add("propertyCount", propertyCount);
                }

                if (resultDic.Contains("maintenanceType"))
                {
                    int maintenanceType = resultDic.GetInt("maintenanceType");
                    dictionary.Add("maintenanceType", maintenanceType);
                }

                if (resultDic.Contains("serviceCode"))
                {
                    string serviceCode = resultDic.GetString("serviceCode");
                    if (serviceCode != null)
                        dictionary.Add("serviceCode", serviceCode);
                }

                if (resultDic.Contains("message"))
                {
                    string message_ = resultDic.GetString("message");
                    if (message_ != null)
                        dictionary.Add("message", message_);
                }

                // propertyList is added whenever the message has it, as an empty list if its value
                // is not a list.
                if (resultDic.Contains("propertyList"))
                {
                    var properties = new List<TCPSessionProperty>();

                    IList listProperties = resultDic["propertyList"] as IList;
                    if (listProperties != null)
                    {
                        for (int i = 0; i < listProperties.Count; ++i)
                        {
                            System.Collections.IDictionary dataDic = listProperties[i] as System.Collections.IDictionary;

                            // PropertyType 0 yields a key-only property whatever ValueType says.
                            // Otherwise ValueType picks the subclass: 0 string, 1 int, 2 long, 3
                            // bool, and any other value drops the entry. For example { Key: "k",
                            // PropertyType: 1, ValueType: 2, LongValue: 9 } becomes
                            // TCPSessionLongProperty("k", 9).
                            int propertyType = dataDic.GetInt("PropertyType");
                            string key = dataDic.GetString("Key");

                            if (propertyType == 0)
                            {
                                var property = new TCPSessionKeyOnlyProperty(key);
                                properties.Add(property);
                            }
                            else
                            {
                                // Convert is used here and for LongValue so that the number is
                                // accepted whichever boxed numeric type the message parser
                                // produced, such as int, long or double.
                                int valueType = System.Convert.ToInt32(dataDic["ValueType"]);

                                switch (valueType)
                                {
                                    case 0:
                                        {
                                            string stringValue = dataDic.GetString("StringValue");
                                            var property = new TCPSessionStringProperty(key, stringValue);
                                            properties.Add(property);
                                        }
                                        break;
                                    case 1:
                                        {
                                            int intValue = dataDic.GetInt("IntValue");
                                            var property = new TCPSessionIntProperty(key, intValue);
                                            properties.Add(property);
                                        }
                                        break;
                                    case 2:
                                        {
                                            long longValue = System.Convert.ToInt64(dataDic["LongValue"]);
                                            var property = new TCPSessionLongProperty(key, longValue);
                                            properties.Add(property);
                                        }
                                        break;
                                    case 3:
                                        {
                                            bool boolValue = dataDic.GetBool("BooleanValue");
                                            var property = new TCPSessionBoolProperty(key, boolValue);
                                            properties.Add(property);
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    dictionary.Add("propertyList", properties);
                }



                // The converted dictionary goes to the execute delegate singleton, which passes it
                // to Received together with the response code.
                var tcpSessionExecuteDelegate = TCPSession.TCPSessionExecuteDelegate.GetInstance();
                tcpSessionExecuteDelegate.ReceivedExecute(response_type, dictionary);
            };
            return CallbackManager.AddHandler(responseExecute);
        }
    }
}
