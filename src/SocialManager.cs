/*
 * Handles the results of linking the account to Facebook, Google or Game Center through the
 * DraveLio session, using only static state. The three OnConnectTo callbacks hide the waiting UI
 * and route to ConnectSuccess or ConnectFailed, and both of those do nothing outside the login,
 * main menu and option scenes. For result code 327683, ConnectFailed stores an offered option in
 * m_selectedConnectOption and asks the user; AccountAlert then either selects that option,
 * finishing in OnSelectChannelConnectOption, or disconnects the channel. Screens register the
 * static callbacks to refresh or close themselves.
 */
using System.Collections.Generic;

using DraveLio;

using UnityEngine;

public class SocialManager
{
	/// <summary>
	/// Hooks set by screens; each is checked for null before it is invoked, so any that are unset
	/// are skipped.
	/// </summary>
	public static EventDelegate.Callback onOptionClose = null;
	public static EventDelegate.Callback onUpdateMenuChannelConnect = null;
	public static EventDelegate.Callback onUpdateOptionChannelConnect = null;
	public static EventDelegate.Callback onFirstLogin = null;

	/// <summary> 첫 로그인인지 확인하는 Key값 </summary>
	private const string m_firstLoginKey = "isFirstLogin";
	/// <summary>
	/// Written to PlayerPrefs under firstLoginKey by ConnectSuccess and by several ConnectFailed
	/// branches; other code reads both through the public getters.
	/// </summary>
	private const int m_firstLoginValue = 100;

	/// <summary>
	/// Holds the option chosen in ConnectFailed until AccountAlert or OnSelectChannelConnectOption
	/// uses it; null while no choice is pending.
	/// </summary>
	private static DraveLio.ChannelConnectOption m_selectedConnectOption = null;
	/// <summary> Facebook 채널 ID </summary>
	public static string facebookChannelID
	{
		get
		{
			return DraveLio.Session.GetInstance().GetChannelID(DraveLio.Facebook.CHANNEL_CODE);
		}
	}
	/// <summary> GooglePlus 채널 ID </summary>
	public static string googleChannelID
	{
		get
		{
			return DraveLio.Session.GetInstance().GetChannelID(DraveLio.Google.CHANNEL_CODE);
		}
	}

	/// <summary> GameCenter 채널ID </summary>
	public static string gamecenterChannelID
	{
		get
		{
			return DraveLio.Session.GetInstance().GetChannelID(DraveLio.GameCenter.CHANNEL_CODE);
		}
	}

	/// <summary> (Key) 첫 로그인 여부 스트링값 </summary>
	public static string firstLoginKey
	{
		get
		{
			return m_firstLoginKey;
		}
	}

	/// <summary> (Value) 첫 로그인 확인용 숫자값 </summary>
	public static int firstLoginValue
	{
		get
		{
			return m_firstLoginValue;
		}
	}

	/// <summary>
	/// Connection results are acted on only in these three scenes. In any other scene,
	/// ConnectSuccess and ConnectFailed return at once, skipping the first-login flag, the hooks
	/// and any reload.
	/// </summary>
	private static bool IsAvailableScene
	{
		get
		{
			switch (AppScene.sceneType)
			{
				case SceneType.LoginScene:
				case SceneType.MainMenuScene:
				case SceneType.OptionScene:
					return true;
			}

			return false;
		}
	}

	public static void OnConnectToFACEBOOK(Result result, List<ChannelConnectOption> ChannelConnectOptionList)
	{
		Debug.Log("[Callback] OnConnectToFACEBOOK : " + result);

		// The waiting indicator is hidden before branching, so it is cleared on success and on
		// failure alike.
		WaitingUI.Active(false);

		if (result.IsSuccess())
		{
			ConnectSuccess(DraveLio.Facebook.CHANNEL_CODE);
		}
		else
		{
			ConnectFailed(result.Code, DraveLio.Facebook.CHANNEL_CODE, ChannelConnectOptionList);
		}
	}

	public static void OnConnectToGOOGLEPLUS(Result result, List<ChannelConnectOption> ChannelConnectOptionList)
	{
		Debug.Log("[Callback] OnConnectToGOOGLEPLUS : " + result);

		WaitingUI.Active(false);

		if (result.IsSuccess())
		{
			ConnectSuccess(Google.CHANNEL_CODE);
		}
		else
		{
			ConnectFailed(result.Code, Google.CHANNEL_CODE, ChannelConnectOptionList);
		}
	}

	/// <summary> IOS의 게임 센터에 대한 콜백 </summary>
	public static void OnConnectToGAMECENTER(Result result, List<ChannelConnectOption> ChannelConnectOptionList)
	{
		Debug.Log("[Callback] OnConnectToGAMECENTER : " + result);

		WaitingUI.Active(false);

		if (result.IsSuccess())
		{
			ConnectSuccess(GameCenter.CHANNEL_CODE);
		}
		else
		{
			ConnectFailed(result.Code, GameCenter.CHANNEL_CODE, ChannelConnectOptionList);
		}
	}

	public static void OnDisconnectFromChannel(Result result)
	{
		if (result.IsSuccess())
		{
			// The Ok handler, DisconnectOk, refreshes the channel hooks and closes the option
			// screen.
			MessageBoxUI.Open(MsgType.Ok, DisconnectOk, NotiType.Notification, 900960, 999008);
		}
		else
		{
			string strTemp = Manage.Utility.GetString(999009);
			// The code is shown as eight hex digits; for example, 10002 prints as 00002712.
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, null, string.Format("{0}\nErrorCode : {1}", strTemp, result.Code.ToString("x8")));
		}
	}

	private static void OnSelectChannelConnectOption(Result result)
	{
		Debug.Log("[Callback] OnSelectChannelConnectOption : " + result);

		WaitingUI.Active(false);

		if(result.IsSuccess())
		{
			// m_selectedConnectOption is read here, so this callback depends on AccountAlert
			// having stored an option before starting the session call.
			Debug.LogWarningFormat("[CHANNEL] Select Connect ChannelID : {0}", m_selectedConnectOption.ChannelID);

			// Only load and create options reload the login scene; any other type goes straight to
			// clearing the selection.
			switch (m_selectedConnectOption.Type)
			{
				case ChannelConnectOptionType.LoadChannelConnection:
				case ChannelConnectOptionType.CreateChannelConnection:
					AppScene.Load(SceneType.LoginScene, true);
					break;
			}
		}
		else
		{
			Debug.LogError(result);
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900960, 999039);
		}

		// Cleared on both outcomes, so a later AccountAlert cannot act on an option from an
		// earlier attempt.
		m_selectedConnectOption = null;
	}

	private static void ConnectSuccess(int channelCode)
	{
		if (IsAvailableScene == false)
		{
			return;
		}

		SetChannelInfo(channelCode, DraveLio.Session.GetInstance().GetChannelID(channelCode));

		// The first-login flag is written only when a screen has registered onFirstLogin, and it
		// is written before that hook runs.
		if (onFirstLogin != null)
		{
			PlayerPrefs.SetInt(firstLoginKey, firstLoginValue);
			onFirstLogin();
		}

		if(onOptionClose != null)
		{
			onOptionClose();
		}
		Debug.LogFormat("[INFO] Facebook Channel ID : {0} / GooglePlus Channel ID : {1}", facebookChannelID, googleChannelID);
		// Every success in an allowed scene ends by reloading the login scene, after the hooks
		// above have run.
		AppScene.Load(SceneType.LoginScene, true);
	}

	private static void ConnectFailed(int resultCode, int channelCode, List<ChannelConnectOption> ChannelConnectOptionList)
	{
		if (IsAvailableScene == false)
		{
			return;
		}

		// Result codes are matched as raw numbers. The first three groups write the first-login
		// flag; 65539 only shows a message; 131073 does nothing here; any unlisted code shows its
		// hex form only when the configured zone is "dev".
		switch (resultCode)
		{
			case 327681:
			case 327682:
				{
					PlayerPrefs.SetInt(firstLoginKey, firstLoginValue);

					// If several load options are present, the last one is kept. The PlayerID read
					// below depends on at least one having been found.
					for (int i = 0; i < ChannelConnectOptionList.Count; i++)
					{
						if (ChannelConnectOptionList[i].Type == ChannelConnectOptionType.LoadChannelConnection)
						{
							m_selectedConnectOption = ChannelConnectOptionList[i];
							Debug.LogWarningFormat("[CHANNEL] curChannelID : {0} / selectedChannelID : {1}", Session.GetInstance().GetChannelID(channelCode), m_selectedConnectOption.ChannelID);
						}
					}

					// Unlike the 327683 case, this path sends a request through DataGlobalProtocol
					// with the option's player ID instead of opening a confirm box.
					Singleton<DataGlobalProtocol>.Inst.OnSend_R_GET_TEAMNAME_BY_PID(m_selectedConnectOption.PlayerID);
					break;
				}
			case 327683:
				{
					PlayerPrefs.SetInt(firstLoginKey, firstLoginValue);

					Debug.LogErrorFormat("[Exception] ErrorCode : {0}", resultCode.ToString());

					for (int i = 0; i < ChannelConnectOptionList.Count; i++)
					{
						if (ChannelConnectOptionList[i].Type == ChannelConnectOptionType.CreateChannelConnection)
						{
							m_selectedConnectOption = ChannelConnectOptionList[i];
							Debug.LogWarningFormat("[CHANNEL] curChannelID : {0} / selectedChannelID : {1}", Session.GetInstance().GetChannelID(channelCode), m_selectedConnectOption.ChannelID);
						}
					}

					// The OkCancel box passes the user's choice to AccountAlert, which acts on the
					// option just stored.
					MessageBoxUI.Open(MsgType.OkCancel, AccountAlert, NotiType.Alert, 900960, 999012);
					break;
				}
			case 65538:
			case 10002:
				{
					PlayerPrefs.SetInt(firstLoginKey, firstLoginValue);

					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900960, 999023);
					break;
				}
			case 65539:
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900960, 999024);
					break;
				}
			case 131073:
				break;
			case 196609:
				DraveLio.GameCenter.ShowAuthenticationTryAlertView();
				break;
			default:
			{
				if(DraveLio.Configuration.GetZone().Equals("dev"))
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(900960), string.Format(Manage.Utility.GetString(999018), resultCode.ToString("x8")));
				}
			}
				break;
		}

		// Whichever case ran, including 131073, the first-login hook and both refresh hooks run
		// afterwards; unlike ConnectSuccess, the flag is not written here before the hook.
		if(onFirstLogin != null)
		{
			onFirstLogin();
		}

		if (onUpdateMenuChannelConnect != null)
		{
			onUpdateMenuChannelConnect();
		}

		if (onUpdateOptionChannelConnect != null)
		{
			onUpdateOptionChannelConnect();
		}
	}

	/// <summary>
	/// Ok applies the stored option through the session and leaves the waiting UI up until
	/// OnSelectChannelConnectOption hides it. Any other button disconnects that option's channel,
	/// reports the result to OnDisconnectFromChannel and drops the selection at once.
	/// </summary>
	public static void AccountAlert(MsgID id)
	{
		if(id == MsgID.Ok)
		{
			Debug.LogError("NMChannelConnectOption : " + m_selectedConnectOption.ToString());
			SetChannelInfo(m_selectedConnectOption.ChannelCode, m_selectedConnectOption.ChannelID);
			Session.GetInstance().SelectChannelConnectOption(m_selectedConnectOption, OnSelectChannelConnectOption);
			WaitingUI.Active(true);
		}
		else
		{
			Session.GetInstance().DisconnectFromChannel(m_selectedConnectOption.ChannelCode, OnDisconnectFromChannel);
			m_selectedConnectOption = null;
		}
	}

	/// <summary>
	/// Runs for whichever button closes the disconnect-success box: it refreshes the channel hooks,
	/// then closes the option screen.
	/// </summary>
	private static void DisconnectOk(MsgID id)
	{
		SetChannelInfo(0, string.Empty);
		if(onOptionClose != null)
		{
			onOptionClose();
		}
	}

	/// <summary>
	/// channelCode and channelID are not read; the method fires the option and menu refresh hooks,
	/// then logs all three IDs as read fresh from the session.
	/// </summary>
	private static void SetChannelInfo(int channelCode, string channelID)
	{
		if (onUpdateOptionChannelConnect != null)
		{
			onUpdateOptionChannelConnect();
		}

		if (onUpdateMenuChannelConnect != null)
		{
			onUpdateMenuChannelConnect();
		}

		Debug.LogFormat("[INFO] Facebook Channel ID : {0} / GooglePlus Channel ID : {1} / ApplyGameCenter Channel ID : {2}", 
						 facebookChannelID, googleChannelID, gamecenterChannelID);
	}
}
