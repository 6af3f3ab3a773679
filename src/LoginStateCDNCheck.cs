/*
 * Loads market, server and app settings and publishes them through static properties that later
 * states read; the server-connect state reads appConfig. In patch mode the settings come from
 * downloaded JSON files, and otherwise from bundled text assets. Both paths end in
 * ConfigrationSetting, which either blocks with a forced-update prompt or sets the game-server
 * address and moves to CreateNMSession. Load failures move to Error. The patch path runs as a
 * coroutine on the scene manager and reports download failures through the shared loadComplete
 * flag.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Garlania.Service.Patch;
using UnityEngine;

public class LoginStateCDNCheck : LoginState
{
	/// <summary>
	/// Patch mode sets this to true before the coroutine starts, and any failed download clears it.
	/// AsyncLoadConfig checks it only after all four downloads.
	/// </summary>
	private bool loadComplete = false;
	private const string APPSFLYER_FIRST_LAUNCH = "APPSFLYER_FIRST_LAUNCH";
	
	public LoginStateCDNCheck (TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base (stateManager, sceneManager)
	{}
	
	/// <summary>
	/// Because this is static, the parsed JSON store and the public configs outlive this state
	/// object. The store is created on the first Enter and reused after that.
	/// </summary>
	private static ConfigData s_configData { get; set; }
	public static WhiteListJson whiteList { get; private set; }
	public static MarketConfigJson.MarketConfig marketConfig { get; private set; }
	public static ServerConfigJson.ServerConfig serverConfig { get; private set; }
	public static AppConfigJson appConfig { get; private set; }

	public override void Enter ()
	{
		base.Enter ();

		// The stored value is the key's own name, so the launch event is sent once and then
		// skipped while the pref stays set.
		if (!PlayerPrefs.GetString(APPSFLYER_FIRST_LAUNCH).Equals(APPSFLYER_FIRST_LAUNCH))
		{
			GgAppTracking._AFSendEvent(GgAppsFlyer.AFEvtType.AFEventLaunch);
			PlayerPrefs.SetString(APPSFLYER_FIRST_LAUNCH, APPSFLYER_FIRST_LAUNCH);
		}
		
		sceneUI.UpdateStateMsg(Manage.Utility.GetString(999022)); // 입장하는 중 ...

		if (s_configData == null)
		{
			s_configData = new ConfigData();
		}

		if (Config.isPatchMode == true)
		{
			loadComplete = true;

			// In patch mode Enter returns right away, and the state change happens when the
			// coroutine finishes.
			sceneMgr.StartCoroutine(AsyncLoadConfig());
		}
		else
		{
			LoadMarketConfig();
			LoadServerConfig();
			LoadAppConfig();
			// As in patch mode, a false result (a forced update dialog) stops here without a state change.
			if (ConfigrationSetting() == false)
			{
				return;
			}

			ChangeState(LoginSceneSeq.CreateNMSession
			            , false);
		}
	}

	private IEnumerator AsyncLoadConfig()
	{
		URL.SetRootURL("https://patch-cdn.example");
		// The downloads run one after another. A failure doesn't stop the later ones; it only
		// leaves loadComplete false.
		yield return AsyncLoadJson(E_CONFIG_JSON.WhiteListJson, URL.whiteListURL);
		yield return AsyncLoadJson(E_CONFIG_JSON.MarketConfigJson, URL.marketConfigURL);
		yield return AsyncLoadJson(E_CONFIG_JSON.ServerConfigJson, URL.serverConfigURL);
		yield return AsyncLoadJson(E_CONFIG_JSON.AppConfigJson, URL.appConfigURL);

		// ConfigrationSetting runs only when every download succeeded. Any failure skips it and
		// falls through to Error below.
		if (loadComplete == true && ConfigrationSetting() == false)
		{
			yield break;
		}

		if (loadComplete == true)
		{
			ChangeState(LoginSceneSeq.CreateNMSession
			            , false);
		}
		else
		{
			ChangeState(LoginSceneSeq.Error
			            , true);
		}
	}
	
	private IEnumerator AsyncLoadJson(E_CONFIG_JSON type, string url)
	{
		// The random v query parameter gives each request a distinct URL.
		using (WWW wwwJson = new WWW(string.Format("{0}?v={1}", url, URL.getRandValue())))
		{
			Debug.LogFormat("[PATCH] json URL : {0}", wwwJson.url);
			
			yield return wwwJson;
			
			// On an error, the matching static config keeps whatever value it held before.
			if (wwwJson.error != null)
			{
				Debug.LogErrorFormat("[CDN] Error : {0}", wwwJson.error);
				
				wwwJson.Dispose();
				loadComplete = false;
				yield break;
			}
			
			string json;
			
			using (MemoryStream stream = new MemoryStream(wwwJson.bytes))
			{
				using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				{
					json = reader.ReadToEnd();
					reader.Dispose();
					reader.Close();
				}
				stream.Dispose();
				stream.Close();
			}
			
			switch (type)
			{
				case E_CONFIG_JSON.WhiteListJson:
					s_configData.SetJson<WhiteListJson>(type, json);
					whiteList = s_configData.GetConfigJson<WhiteListJson>(E_CONFIG_JSON.WhiteListJson);
					break;
				case E_CONFIG_JSON.MarketConfigJson:
					s_configData.SetJson<MarketConfigJson>(type, json);
					
					var marketConfigJson = s_configData.GetConfigJson<MarketConfigJson>(type);
					// Only the entry for BuildConfig.buildMarket is kept. A null here makes
					// ConfigrationSetting return false.
					marketConfig = marketConfigJson.GetMarketConfig(BuildConfig.buildMarket);
					break;
				case E_CONFIG_JSON.ServerConfigJson:
					s_configData.SetJson<ServerConfigJson>(type, json);
					

					var serverJson = s_configData.GetConfigJson<ServerConfigJson>(type);
					// The file names its own selected_config, and that entry becomes serverConfig.
					serverConfig = serverJson.GetConfig(serverJson.selected_config);
					break;
				case E_CONFIG_JSON.AppConfigJson:
					s_configData.SetJson<AppConfigJson>(type, json);

					appConfig = s_configData.GetConfigJson<AppConfigJson>(type);
					break;
			}
			
			wwwJson.Dispose();
		}
	}

	private void LoadMarketConfig()
	{
		TextAsset prefab= Resources.Load<TextAsset>("market_config");
		
		if (prefab == null)
		{
			Debug.LogErrorFormat("[LOCAL RESOURCE] Error : Failed to market_config.json");

			ChangeState(LoginSceneSeq.Error
			            , true);
			
			// Returns after changing to Error, but Enter still calls the next loaders, and it
			// changes to CreateNMSession if settings of an earlier load are left.
			return;
		}
		
		s_configData.SetJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson, prefab.text);

		var marketConfigJson = s_configData.GetConfigJson<MarketConfigJson>(E_CONFIG_JSON.MarketConfigJson);
		
		marketConfig = marketConfigJson.GetMarketConfig(BuildConfig.buildMarket);

		// A null market entry for this build also moves the sequence to Error.
		if (marketConfig == null)
		{
			ChangeState(LoginSceneSeq.Error
			            , true);
			
			return;
		}
	}

	private void LoadServerConfig()
	{
		TextAsset prefab = Resources.Load<TextAsset>("server_config");
		
		if (prefab == null)
		{
			Debug.LogErrorFormat("[LOCAL RESOURCE] Error : Failed to server_config.json");
			
			ChangeState(LoginSceneSeq.Error
			            , true);
			
			return;
		}
		
		s_configData.SetJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson, prefab.text);

		var serverConfigJson = s_configData.GetConfigJson<ServerConfigJson>(E_CONFIG_JSON.ServerConfigJson);

		if (serverConfigJson == null)
		{
			ChangeState(LoginSceneSeq.Error
			            , true);
			
			return;
		}
		
		serverConfig = serverConfigJson.GetConfig(serverConfigJson.selected_config);
	}

	private void LoadAppConfig()
	{
		TextAsset prefab = Resources.Load<TextAsset>("app_config");

		if (prefab == null)
		{
			Debug.LogErrorFormat("[LOCAL RESOURCE] Error : Failed to app_config.json");

			ChangeState(LoginSceneSeq.Error
			            , true);

			return;
		}

		s_configData.SetJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson, prefab.text);

		appConfig = s_configData.GetConfigJson<AppConfigJson>(E_CONFIG_JSON.AppConfigJson);

		if (appConfig == null)
		{
			ChangeState(LoginSceneSeq.Error
			            , true);

			return;
		}
	}

	private bool ConfigrationSetting()
	{
		// If either config is missing, this returns false without any prompt, so the caller stays
		// in this state.
		if (marketConfig == null || serverConfig == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(marketConfig.mustUpdate) == false)
		{
			// Versions are compared as integers with the dots removed. For example, app 1.2.3
			// becomes 123 and mustUpdate 1.2.4 becomes 124, and because 123 <= 124 the update is
			// forced; an equal version forces it too.
			int appVersion = int.Parse(BuildConfig.VersionName.Replace(".", string.Empty));
			int updateVersion = int.Parse(marketConfig.mustUpdate.Replace(".", string.Empty));

			if (appVersion <= updateVersion)
			{
				sceneUI.UpdateStateMsg(marketConfig.mustUpdateMessage);

				MessageBoxUI.Open(	MsgType.Ok, new dgMsgInvoke(AppMaster.OnUpdateVersion),
									NotiType.Alert,
				                 	null, marketConfig.mustUpdateMessage);

				return false;
			}
		}

		Debug.LogWarningFormat("[Configration] IP : {0}, PORT : {1}", serverConfig.serverAddress, serverConfig.serverPort);

		// serverPort must parse as a ushort (0 to 65535), or Parse throws here.
		NetworkManager.Inst.UpdateAddress(SERVER_TYPE.GSERVER, serverConfig.serverAddress, ushort.Parse(serverConfig.serverPort));

		return true;
	}
}
