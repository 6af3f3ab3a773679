/*
 * Handles season-mode server replies by moving the season sub-scene state machine, showing result
 * messages and sending analytics logs. It also offers send methods that pass their arguments
 * unchanged to GProtocol. Initialize casts the given scene to SeasonScene and gives OnRecvMessage
 * to the network manager as its receive callback. Destroy drops the scene and gives
 * GlobalProtocol.OnRecvMessage back, so handlers rely on Initialize having succeeded first.
 * Replies arrive as A_ packets that OnRecvMessage maps to the OnRecv_A_ handler of the same name.
 * Each handler lets GProtocol parse the packet into a Result, then branches on its server and
 * client codes, reading shared state through singletons rather than fields of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Match;
using App;
using Manage;
using Season;

/// <summary>
/// Keeps only the scene reference itself; everything else a handler touches is reached on demand
/// through the properties below.
/// </summary>
public class SeasonSceneProtocol : IProtocol
{
	#region Member Properties
	/// <summary>
	/// Set by Initialize and cleared by Destroy; sceneUI and sceneMgr dereference it, so using them
	/// outside that window throws a NullReferenceException.
	/// </summary>
	private SeasonScene scene { get; set; }
	private SeasonSceneUI sceneUI { get { return scene.sceneUI; } }
	private SeasonSceneManager sceneMgr { get { return scene.sceneMgr; } }

	/// <summary>
	/// Each singleton property reads Singleton&lt;T&gt;.Inst on every access instead of storing the
	/// instance in a field.
	/// </summary>
	private DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }

	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
	private SeasonManager seasonMgr	{ get { return Singleton<SeasonManager>.Inst; } }
	/// <summary>
	/// matchMgr and gameResult both go through seasonMgr.matchDataMgr, so they follow whatever
	/// match data SeasonManager holds at the moment of access.
	/// </summary>
	private DataManager matchMgr { get { return seasonMgr.matchDataMgr; } }
	private GameResult gameResult { get { return seasonMgr.matchDataMgr.gameResult; } }
	private HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }
	private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
	private UserBase userBase { get { return Singleton<UserBase>.Inst; } }
	#endregion

	#region Base Member Funcions
	/// <summary>
	/// Returns false and passes no callback to the network manager when obj is not a SeasonScene.
	/// </summary>
	public bool Initialize(IScene obj)
	{
		scene = obj as SeasonScene;
		if (null == scene)
		{
			Debug.LogError("[PROTOCOL] season scene object failed!");
			return false;
		}

		// The scene is assigned before this call because every handler reached from OnRecvMessage
		// uses it.
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}
	/// <summary>
	/// Drops the scene first, then passes GlobalProtocol.OnRecvMessage to the network manager in
	/// place of this class's handler.
	/// </summary>
	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}
	/// <summary>
	/// Each case hands the reader to exactly one handler; any type not listed, including packets
	/// unrelated to seasons, falls to GlobalProtocol.OnRecvMessage so shared messages are still
	/// handled while this scene is active.
	/// </summary>
	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_SEASON_INFO: OnRecv_A_SEASON_INFO(reader); break;
			case PROTOCOL_TYPE.A_SEASON_LIST: OnRecv_A_SEASON_LIST(reader); break;
			case PROTOCOL_TYPE.A_SEASON_START: OnRecv_A_SEASON_START(reader); break;
			case PROTOCOL_TYPE.A_SEASON_ROUND: OnRecv_A_SEASON_ROUND(reader); break;

			case PROTOCOL_TYPE.A_SEASON_RECORD_I: OnRecv_A_SEASON_RECORD_I(reader); break;
			case PROTOCOL_TYPE.A_SEASON_RECORD_AI: OnRecv_A_SEASON_RECORD_AI(reader); break;
			case PROTOCOL_TYPE.A_SEASON_CONDITION: OnRecv_A_SEASON_CONDITION(reader); break;
			case PROTOCOL_TYPE.A_SEASON_STAMINA: OnRecv_A_SEASON_STAMINA(reader); break;

			case PROTOCOL_TYPE.A_SEASON_MATCHSTART: OnRecv_A_SEASON_MATCHSTART(reader); break;
			case PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD: OnRecv_A_SEASON_ONGAME_LOAD(reader); break;
			case PROTOCOL_TYPE.A_SEASON_MATCHEND: OnRecv_A_SEASON_MATCHEND(reader); break;
			case PROTOCOL_TYPE.A_SEASON_BREAKTIME: OnRecv_A_SEASON_BREAKTIME(reader); break;
			case PROTOCOL_TYPE.A_SEASON_REWARD: OnRecv_A_SEASON_REWARD(reader); break;

			case PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO: OnRecv_A_SEASON_POSTSEASON_INFO(reader); break;
			case PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION: OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader); break;

			case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART: OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader); break;
			case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND: OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader); break;
			case PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD: OnRecv_A_SEASON_POSTSEASON_REWARD(reader); break;

			case PROTOCOL_TYPE.A_SEASON_END: OnRecv_A_SEASON_END(reader); break;
			case PROTOCOL_TYPE.A_SEASON_EXIT: OnRecv_A_SEASON_EXIT(reader); break;

			case PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO: OnRecv_A_SEASON_HRDERBY_INFO(reader); break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_START: OnRecv_A_SEASON_HRDERBY_START(reader); break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART: OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader); break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD: OnRecv_A_SEASON_HRDERBY_LOAD(reader); break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND: OnRecv_A_SEASON_HRDERBY_MATCHEND(reader); break;
			case PROTOCOL_TYPE.A_SEASON_HRDERBY_END: OnRecv_A_SEASON_HRDERBY_END(reader); break;

			case PROTOCOL_TYPE.A_SEASON_ALLSTAR_START: OnRecv_A_SEASON_ALLSTAR_START(reader); break;
			case PROTOCOL_TYPE.A_SEASON_ALLSTAR_END: OnRecv_A_SEASON_ALLSTAR_END(reader); break;

			case PROTOCOL_TYPE.A_SEASON_MISSION_LIST: OnRecv_A_SEASON_MISSION_LIST(reader); break;

			case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER: OnRecv_A_TEAMCARD_RECHARTER(reader); break;
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}
	#endregion

	#region Request / Receive
	/// <summary>
	/// Like the other OnSend_ methods below, this only forwards to GProtocol; the answer comes back
	/// through OnRecvMessage.
	/// </summary>
	public void OnSend_R_SEASON_INFO()
	{
		GProtocol.OnSend_R_SEASON_INFO();
	}
	private static NetworkCallBack.OnRecvMessage pm = null;
	/// <summary>
	/// Server codes 0 and 1 share one branch where the client code picks the next step: 0 loads the
	/// running season, 1001 requests the season list for creating a new one, 1002 requests the
	/// season end. Any other server or client code does nothing.
	/// </summary>
	private void OnRecv_A_SEASON_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_INFO(reader);
		switch (result.server)
		{
			case 0: // OK
			case 1: // OK - 시즌 끝난경우
			{
				switch (result.client)
				{
					case 0: sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true); break;
					case 1001: OnSend_R_SEASON_LIST(); break; // - 시즌 끝난경우
					case 1002: OnSend_R_SEASON_END(); break; // - 시즌 끝난경우
				}
			}
			break;
		}
	}

	public void OnSend_R_SEASON_LIST()
	{
		GProtocol.OnSend_R_SEASON_LIST();
	}
	/// <summary>
	/// On success the create screen opens; on failure only an error with the Result text is logged.
	/// </summary>
	private void OnRecv_A_SEASON_LIST(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_LIST(reader);
		if (result.isOK) sceneMgr.ChangeState(SeasonSubScene.Type.SeasonCreate, true);
		 else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_LIST error({0})", result.ToString());
	}

	public void OnSend_R_SEASON_START(SeasonSetInfo setInfo)
	{
		GProtocol.OnSend_R_SEASON_START(setInfo);
	}
	/// <summary>
	/// The two ref locals start at 0 and are filled by GProtocol; they key the create-info lookup,
	/// which is used only for the start log.
	/// </summary>
	private void OnRecv_A_SEASON_START(PacketRead reader)
	{
		int seasonItemID = 0;
		int teamId = 0;
		Result result = GProtocol.OnRecv_A_SEASON_START(reader, ref seasonItemID, ref teamId);
		if (result.server == 0) // OK
		{
			// The screen change and money refresh come before the lookup, so they happen even when
			// no create info is found and no log is sent.
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
			MainTopUI.RefreshMyMoney();

			CreateBaseInfo createInfo = seasonMgr.createInfo.GetSeasonCreateInfo(seasonItemID, teamId);
			if (createInfo != null)
			{
				// Both counts stay 0 unless the create info is an event season and the cast to
				// CreateEventInfo succeeds; a regular season logs 0 and 0.
				int eventCount = 0; // 이벤트 참가 횟수
				int eventLimit = 0; // 이벤트 참가 가능총 횟수

				if (createInfo.isEventSeason)
				{
					CreateEventInfo ceInfo = createInfo as CreateEventInfo;
					if (ceInfo != null)
					{
						eventCount = ceInfo.playCount;
						eventLimit = ceInfo.playLimitCount;
					}
				}

				Log.LogSystem.OnSend_SeasonStart_Log(seasonItemID, seasonMgr.seasonYear, seasonMgr.isEvent, eventCount, eventLimit, teamId);
			}
		}
		else
		{
			// Codes 1 to 3 each show their own failure message; any other nonzero code shows
			// nothing.
			switch (result.server)
			{
				case 1: MessageUI.Active(911237, 1f, true, false, null); break; // 911237	시즌 생성에 실패했습니다.
				case 2: MessageUI.Active(911238, 1f, true, false, null); break; // 911238	리그 구성에 실패했습니다.
				case 3: MessageUI.Active(911239, 1f, true, false, null); break; // 911239	스케쥴 구성에 실패했습니다.
			}
		}
	}

	public void OnSend_R_SEASON_ROUND()
	{
		GProtocol.OnSend_R_SEASON_ROUND();
	}
	/// <summary>
	/// The schedule is redrawn only when the server code is 0, GProtocol reports receiveResult
	/// true, and the current sub-scene is a SeasonMainScene.
	/// </summary>
	private void OnRecv_A_SEASON_ROUND(PacketRead reader)
	{
		bool receiveResult = false;
		Result result = GProtocol.OnRecv_A_SEASON_ROUND(reader, out receiveResult);
		if (result.server == 0) // OK
		{
			SeasonMainScene sceneMain = sceneMgr.currentObject as SeasonMainScene;
			if (sceneMain != null && receiveResult)
				sceneMain.RefreshMatchSchduleUI();
		}
	}

	public void OnSend_R_SEASON_RECORD_I()
	{
		GProtocol.OnSend_R_SEASON_RECORD_I();
	}
	/// <summary>
	/// On success the season is reloaded through the SeasonLoad sub-scene; other codes are ignored.
	/// </summary>
	private void OnRecv_A_SEASON_RECORD_I(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_RECORD_I(reader);
		if (result.server == 0) // OK
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
		}
	}

	public void OnSend_R_SEASON_RECORD_AI()
	{
		GProtocol.OnSend_R_SEASON_RECORD_AI();
	}
	/// <summary>
	/// Needs both server code 0 and receiveResult true; the ranking refresh runs before the switch
	/// to SeasonLoad.
	/// </summary>
	private void OnRecv_A_SEASON_RECORD_AI(PacketRead reader)
	{
		bool receiveResult = false;
		Result result = GProtocol.OnRecv_A_SEASON_RECORD_AI(reader, out receiveResult);
		if (result.server == 0) // OK
		{
			if (receiveResult)
			{
				seasonMgr.RefreshPlayerRecRanking(); // the season's records are in: the ranking the main screen shows
				sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
			}
		}
	}

	public void OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
	{
		GProtocol.OnSend_R_SEASON_CONDITION(itemID, uniqueIDs);
	}
	/// <summary>
	/// OnRecv_A_SEASON_STAMINA follows the same steps and differs only in its message IDs.
	/// </summary>
	private void OnRecv_A_SEASON_CONDITION(PacketRead reader)
	{
		// Filled by GProtocol; only a positive itemID afterwards triggers the exchange reset and
		// the item-use log.
		UsedItemInfo usedItemInfo = new UsedItemInfo();
		Result result = GProtocol.OnRecv_A_SEASON_CONDITION(reader, ref usedItemInfo);
		switch (result.server)
		{
			case 0:
			{
				if (0 < usedItemInfo.itemID)
				{
					userBase.InitPrevExchange();
					Log.LogSystem.OnSend_ItemUse_Log(usedItemInfo.effectCategory, usedItemInfo.uID.ToString(), usedItemInfo.usedCount, usedItemInfo.remainCount);
				}
				// When SeasonLineupViewBoxUI.Refresh returns a box, it is redrawn with the current
				// user team data.
				SeasonLineupViewBoxUI lineupViewBox = SeasonLineupViewBoxUI.Refresh();
				if (lineupViewBox != null)
				{
					lineupViewBox.Refresh(seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
				}
				MessageUI.Active(911195, 1f, true, false, null); // 911195 선수의 컨디션을 상승시켰습니다.
			}
			break;

			// Codes 1 and 2 are rejections shown in an alert box; any other nonzero code is only
			// logged.
			case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911197); break; // 911197 이미 컨디션이 최대 단계입니다.
			case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911198); break; // 911198 사용할 수 있는 선수가 없습니다.
			default : 
			{ 
				Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_CONDITION Error {0}", result.ToString())); 
			}
			break;
		}
	}

	public void OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
	{
		GProtocol.OnSend_R_SEASON_STAMINA(itemID, uniqueIDs);
	}
	/// <summary>
	/// Mirrors OnRecv_A_SEASON_CONDITION: 911196 on success, 911199 and 911200 for codes 1 and 2.
	/// </summary>
	private void OnRecv_A_SEASON_STAMINA(PacketRead reader)
	{
		UsedItemInfo usedItemInfo = new UsedItemInfo();
		Result result = GProtocol.OnRecv_A_SEASON_STAMINA(reader, ref usedItemInfo);
		switch (result.server)
		{
			case 0:
			{
				if (0 < usedItemInfo.itemID)
				{
					userBase.InitPrevExchange();
					Log.LogSystem.OnSend_ItemUse_Log(usedItemInfo.effectCategory, usedItemInfo.uID.ToString(), usedItemInfo.usedCount, usedItemInfo.remainCount);
				}
				SeasonLineupViewBoxUI lineupViewBox = SeasonLineupViewBoxUI.Refresh();
				if (lineupViewBox != null)
				{
					lineupViewBox.Refresh(seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
				}
				MessageUI.Active(911196, 1f, true, false, null); // 911196 선수의 체력을 회복시켰습니다.
			}
			break;

			case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911199); break; // 911199 이미 체력이 최대입니다.
			case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911200); break; // 911200 사용할 수 있는 선수가 없습니다.
			default : { Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_STAMINA Error {0}", result.ToString())); } break;
		}
	}

	public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
	{
		GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}
	/// <summary>
	/// Parsed by globalProtocol (DataGlobalProtocol) rather than GProtocol; success refreshes the
	/// money display before showing 912054.
	/// </summary>
	private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
	{
		RecharterResultInfo rriResult = null;
		Result result = globalProtocol.OnRecv_A_TEAMCARD_RECHARTER(reader, ref rriResult);
		if (result.isOK)
		{
			MainTopUI.RefreshMyMoney();
			MessageUI.Active(912054, 1.5f, true, false, null); // 912054 소지금과 선수카드를 수리하였습니다.
		}
		else
		{
			// The failure text is the localized format string 925253 with the Result itself
			// substituted for {0}.
			MessageUI.Active(string.Format(Manage.Utility.GetString(925253), result), 1.5f, true, false, null); // 925253 선수카드 수리에 실패 하였습니다. {0:숫자}
		}
	}

	public void OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
	}
	/// <summary>
	/// A client-side failure is checked before the server code: it shows 911211, asserts and
	/// returns, so none of the switch runs.
	/// </summary>
	private void OnRecv_A_SEASON_MATCHSTART(PacketRead reader)
	{
		int usedQuickItem = 0;
		Result result = GProtocol.OnRecv_A_SEASON_MATCHSTART(reader, ref usedQuickItem);
		if (result.isClientOK == false)
		{
			MessageUI.Active(911211, 5f, true, true, null, false); // 911211 경기 시작을 실패 했습니다.
			App.Utility.Assert(false);
			return;
		}

		switch (result.server)
		{
			case 0: // OK
			{
				// The stored FailTutorialCount setting is reset to 0 before the match starts.
				GameSetting.UpdateSetting(SettingType.FailTutorialCount, 0);

				scene.OnMatchStart();

				userBase.InitPrevExchange();
				Log.LogStringUtility logStr = new Log.LogStringUtility();
				if (usedQuickItem > 0)
				{
					// Logged as item ID usedQuickItem with count 1; when usedQuickItem is 0
					// nothing is added.
					logStr.Add("SeasonMatchUseItem", usedQuickItem, 1);
				}

				// The local named awayTeam keeps the away team only when its teamID equals
				// seasonMgr.userTeamID and otherwise takes the home team. With away team 7 and
				// user team 12, the home team's synergies and occupyStadiumID are logged.
				TeamInfo awayTeam = seasonMgr.matchDataMgr.teamMgr.awayTeam;
				if (awayTeam != null && awayTeam.teamID != seasonMgr.userTeamID) awayTeam = seasonMgr.matchDataMgr.teamMgr.homeTeam;
				if (awayTeam != null)
				{
					for (int i = 0; i < awayTeam.synergyIDs.Count; i++)
					{
						logStr.Add("SeasonSynergyList", awayTeam.synergyIDs[i]);
					}
				}

				// LogStringUtility.ToString joins the entries under each key, hyphen-separated for
				// the used item and comma-separated for the synergy IDs.
				Log.LogSystem.OnSend_SeasonMatchStart_Log(logStr.ToString("SeasonMatchUseItem", Log.LogStringUtility.StringFormat.Hyphen),
					matchMgr.playType, matchMgr.playQuick, seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.seasonYear,
					logStr.ToString("SeasonSynergyList", Log.LogStringUtility.StringFormat.Comma), seasonMgr.seasonInfo.actionPoint,
					matchMgr.playStyle,awayTeam.occupyStadiumID,seasonMgr.seasonInfo.setInfo.eventIndex);
			}
			break;

			// GetRecharterPlayerList fills, for seasonMgr.playRoster with argument 5, the list of
			// players over the limit and a penalty. A positive penalty shows only 912032.
			// Otherwise, when the list is not empty, the repair box opens with
			// scene.OnSendPlayerRecharter as its OK action and no cancel action.
			case 1: // 경기 진행 불가 선수가 있습니다.
			{
				int penalty = 0;
				List<PlayerBase> limitOverCharge = null;
				Manage.Utility.GetRecharterPlayerList(seasonMgr.playRoster, 5, out limitOverCharge, out penalty);
				if (0 < penalty)
				{
					MessageUI.Active(912032, 3f, true, true, null); // 912032 벌금이 충전되어 있지 않습니다.
				}
				else
				{
					if (0 < limitOverCharge.Count)
					{
						PlayerRecharterBoxUI rBox = PlayerRecharterBoxUI.Open(limitOverCharge);
						if (null != rBox)
						{
							rBox.onRecharterOK = scene.OnSendPlayerRecharter;
							rBox.onRecharterCancel = null;
						}
					}
				}
			}
			break;

			// Codes 3 and 4 show fixed alert boxes; code 2 and any other unlisted code reach
			// default and are only logged as a warning.
			case 3: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173); break; // 911173 시즌이 종료되어서 시작할 수 없습니다.
			case 4: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911240); break; // 911240 오늘 경기 가능 횟수를 소진하였습니다. 다음 라운드에 도전해보세요!
			default : { Debug.LogWarning(string.Format("Season : Season Start Game Error {0}", result.server)); } break;
		}
	}
	public void OnSend_R_SEASON_ONGAME_LOAD()
	{
		GProtocol.OnSend_R_SEASON_ONGAME_LOAD();
	}
	/// <summary>
	/// After logging, client code 1001 sends the scene to MatchFinish, and any other client code
	/// calls OnMatchStart.
	/// </summary>
	private void OnRecv_A_SEASON_ONGAME_LOAD(PacketRead reader)
	{
		GameLoader gameLoader = new GameLoader();
		Result result = GProtocol.OnRecv_A_SEASON_ONGAME_LOAD(reader, ref gameLoader);
		if (result.server == 0) // OK
		{
			userBase.InitPrevExchange();
			Log.LogStringUtility logStr = new Log.LogStringUtility();
			// A quick play is logged with the QuickTicket item's uID and count 1, or not at all
			// when the table has no such item.
			if (gameLoader.playQuick)
			{
				ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.QuickTicket);
				if (itemData != null)
				{
					logStr.Add("SeasonUseItem", itemData.uID, 1);
				}
			}
            // Regular and all-star matches use different restart logs; the all-star one needs a
            // team ID taken from the user's match play.
            if (seasonMgr.isPlayAllStar == false) 
            {
            Log.LogSystem.OnSend_SeasonMatchReStart_Log(logStr.ToString("SeasonUseItem", Log.LogStringUtility.StringFormat.Hyphen),
                gameLoader.playType, gameLoader.playQuick, seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.seasonYear,
                matchMgr.userTeamInfo.occupyStadiumID, seasonMgr.seasonSetInfo.eventIndex);
            }
            else
            {
                int targetTeamID = 0;
                Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
                if (matchPlay != null)
                {
                    // targetTeamID is the user's own side here: the away ID when that team is the
                    // user's, otherwise the home ID, and 0 without a match play.
                    if (seasonMgr.IsUserTeam(matchPlay.awayTeamID)) targetTeamID = matchPlay.awayTeamID;
                    else targetTeamID = matchPlay.homeTeamID;
                }

                Log.LogSystem.OnSend_SeasonAllStarMatchReStart_Log(logStr.ToString("SeasonUseItem", Log.LogStringUtility.StringFormat.Hyphen),
                    gameLoader.playType, gameLoader.playQuick, seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.seasonYear, targetTeamID, 0, seasonMgr.seasonSetInfo.eventIndex);
            }

			if (result.client == 1001)
			{
				sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
			}
			else scene.OnMatchStart();
		}
	}

	public void OnSend_R_SEASON_MATCHEND()
	{
		GProtocol.OnSend_R_SEASON_MATCHEND();
	}
	/// <summary>
	/// Order is logging, then the player-piece reward log, then the switch to MatchResult, so every
	/// log reads manager data before the state changes.
	/// </summary>
	private void OnRecv_A_SEASON_MATCHEND(PacketRead reader)
	{
		SeasonMatchResult seasonMatchResult = new SeasonMatchResult();
		Result result = GProtocol.OnRecv_A_SEASON_MATCHEND(reader, ref seasonMatchResult);
		if (result.server == 0) // OK
		{
			Log.LogStringUtility logStr = new Log.LogStringUtility();
			if (seasonMgr.isQuickPlay)
			{
				ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.QuickTicket);
				if (itemData != null)
				{
					logStr.Add("SeasonUseItem", itemData.uID, 1);
				}
			}

			int targetTeamID = 0;
            int targetOccupyStadiumID = 0;
			Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
			if (matchPlay != null)
			{
				// The opponent becomes targetTeamID and the user's side gives the stadium: user
				// away 12 against home 7 yields targetTeamID 7 and the away team's
				// occupyStadiumID.
				if (seasonMgr.IsUserTeam(matchPlay.awayTeamID))
                {
                    targetOccupyStadiumID = matchPlay.awayTeam.occupyStadiumID;
                    targetTeamID = matchPlay.homeTeamID;
                }
				else
                {
                    targetOccupyStadiumID = matchPlay.homeTeam.occupyStadiumID;
                    targetTeamID = matchPlay.awayTeamID; 
                }
			}

			PlayerDraftTokenInfo currentTokenInfo = Singleton<PlayerDraftManager>.Inst.tokenInfo;
			// The int cast truncates playTime to whole minutes, so 14.9 minutes logs 14; the draft
			// token values are read from PlayerDraftManager at this moment.
			Log.LogSystem.OnSend_SeasonMatchEnd_Log(logStr.ToString("SeasonUseItem", Log.LogStringUtility.StringFormat.Hyphen),
                (int)seasonMatchResult.playTime.TotalMinutes, seasonMgr.playType, seasonMgr.playQuick, seasonMatchResult.result, seasonMgr.userTeam.rankInfo.winContinue,
				seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.roundNumber, Manage.Utility.GetTeamNoFromTeamID(targetTeamID), 
                seasonMgr.seasonInfo.seasonYear, seasonMatchResult.rewardInfo.actionPoint, seasonMgr.playStyle, targetOccupyStadiumID, 
				currentTokenInfo.prevToken, currentTokenInfo.getToken, currentTokenInfo.remainToken, seasonMgr.seasonSetInfo.eventIndex);

			if (seasonMatchResult.rewardInfo != null)
			{
				// For a PlayerPiece reward, the reward's itemCount is used as the player ID for
				// PlayerTBL, and the piece is logged only when that player exists.
				ItemUnit itemUnit = seasonMatchResult.rewardInfo.pickItem;
				ItemTBLData itemData = Manage.Utility.GetItemData(itemUnit.itemID);
				if (itemData != null && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
				{
					PlayerData playerData = PlayerTBL.GetData((int)itemUnit.itemCount);
					if (playerData != null)
					{
						userBase.InitPrevExchange();
						logStr.Add("PiecePlayerUID", (int)itemUnit.itemCount);
						Log.LogSystem.OnSend_PlayerPiece_Get_Log(logStr.ToString("PiecePlayerUID", Log.LogStringUtility.StringFormat.Comma), "1");
					}
				}
			}

			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
		}
	}
	public void OnSend_R_SEASON_BREAKTIME()
	{
		GProtocol.OnSend_R_SEASON_BREAKTIME();
	}
	/// <summary>
	/// Switches to SeasonMain first, so OnNextRound(true) runs with the main screen already set.
	/// </summary>
	private void OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_BREAKTIME(reader);
		if (result.server == 0) // OK
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
			scene.OnNextRound(true);
		}
	}

	/// <summary>
	/// Notification send; OnRecvMessage has no matching N_ reply to dispatch.
	/// </summary>
	public void OnSend_N_SEASON_MATCHEND(int league)
	{
		GProtocol.OnSend_N_SEASON_MATCHEND(league);
	}

	public void OnSend_R_SEASON_REWARD()
	{
		GProtocol.OnSend_R_SEASON_REWARD();
	}
	/// <summary>
	/// Success moves to SeasonResult, the same state OnRecv_A_SEASON_POSTSEASON_REWARD reaches.
	/// </summary>
	private void OnRecv_A_SEASON_REWARD(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_REWARD(reader);
		if (result.server == 0) // OK
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
		}
	}

	public void OnSend_R_SEASON_POSTSEASON_INFO()
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
	}
	/// <summary>
	/// Unlike the break-time and simulation replies, this one calls OnNextRound with false.
	/// </summary>
	private void OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(reader);
		if (result.server == 0) // OK
		{
			scene.OnNextRound(false);
		}
	}

	public void OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int sendStartRoundIndex)
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, sendStartRoundIndex);
	}
	private void OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);
		if (result.server == 0) // OK
		{
			scene.OnNextRound(true);
		}
	}

	public void OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
	}
	/// <summary>
	/// Follows OnRecv_A_SEASON_MATCHSTART without the tutorial reset or the code 1 repair path.
	/// Season level and year are logged from seasonSetInfo instead of seasonInfo, and a code 1
	/// reply reaches default and is logged as an error.
	/// </summary>
	private void OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader)
	{
		int usedQuickItem = 0;
		Result result = GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader, ref usedQuickItem);
		if (result.isClientOK == false)
		{
			MessageUI.Active(911211, 5f, true, true, null, false); // 911211 경기 시작을 실패 했습니다.
			App.Utility.Assert(false);
			return;
		}

		switch (result.server)
		{
			case 0: // OK
			{
				scene.OnMatchStart();

				Log.LogStringUtility logStr = new Log.LogStringUtility();
				if (usedQuickItem > 0)
				{
					logStr.Add("SeasonMatchUseItem", usedQuickItem, 1);
				}

				userBase.InitPrevExchange();
				// Same team choice as the regular start: the away team when it is the user's,
				// otherwise the home team.
				TeamInfo awayTeam = seasonMgr.matchDataMgr.teamMgr.awayTeam;
				if (awayTeam != null && awayTeam.teamID != seasonMgr.userTeamID) awayTeam = seasonMgr.matchDataMgr.teamMgr.homeTeam;
				if (awayTeam != null)
				{
					for (int i = 0; i < awayTeam.synergyIDs.Count; i++)
					{
						logStr.Add("SeasonSynergyList", awayTeam.synergyIDs[i]);
					}
				}

				Log.LogSystem.OnSend_SeasonMatchStart_Log(logStr.ToString("SeasonMatchUseItem", Log.LogStringUtility.StringFormat.Hyphen),
					matchMgr.playType, matchMgr.playQuick, seasonMgr.playRoster, seasonMgr.seasonSetInfo.seasonLevel, seasonMgr.seasonSetInfo.seasonYear,
					logStr.ToString("SeasonSynergyList", Log.LogStringUtility.StringFormat.Comma), seasonMgr.seasonInfo.actionPoint,
					matchMgr.playStyle, awayTeam.occupyStadiumID, seasonMgr.seasonSetInfo.eventIndex);
			}
			break;

			case 3: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173); break; // 911173 시즌이 종료되어서 시작할 수 없습니다.
			case 4: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911240); break; // 911240 오늘 경기 가능 횟수를 소진하였습니다. 다음 라운드에 도전해보세요!
			default : { Debug.LogError(string.Format("#Network : Post-Season Start Game Error {0}", result.server)); } break;
		}
	}

	public void OnSend_R_SEASON_POSTSEASON_MATCHEND()
	{
		GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
	}
	/// <summary>
	/// Switches to MatchResult before logging, the reverse of the regular match end. Only
	/// targetTeamID is chosen here, so targetOccupyStadiumID is logged as 0.
	/// </summary>
	private void OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader)
	{
		SeasonMatchResult seasonMatchResult = new SeasonMatchResult();
		Result result = GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader, ref seasonMatchResult);
		if (result.server == 0) // OK
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);

			Log.LogStringUtility logStr = new Log.LogStringUtility();
			if (seasonMgr.isQuickPlay)
			{
				ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.QuickTicket);
				if (itemData != null)
				{
					logStr.Add("SeasonUseItem", itemData.uID, 1);
				}
			}

			int targetTeamID = 0;
            int targetOccupyStadiumID = 0;
			Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
			if (matchPlay != null)
			{
				if (seasonMgr.IsUserTeam(matchPlay.awayTeamID)) targetTeamID = matchPlay.homeTeamID;
				else targetTeamID = matchPlay.awayTeamID;
			}

			PlayerDraftTokenInfo currentTokenInfo = Singleton<PlayerDraftManager>.Inst.tokenInfo;
			Log.LogSystem.OnSend_SeasonMatchEnd_Log(logStr.ToString("SeasonUseItem", Log.LogStringUtility.StringFormat.Hyphen),
                (int)seasonMatchResult.playTime.TotalMinutes, seasonMgr.playType, seasonMgr.playQuick, seasonMatchResult.result, seasonMgr.userTeam.rankInfo.winContinue,
				seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.roundNumber, Manage.Utility.GetTeamNoFromTeamID(targetTeamID),
                seasonMgr.seasonInfo.seasonYear, seasonMatchResult.rewardInfo.actionPoint, seasonMgr.playStyle, 
                targetOccupyStadiumID, currentTokenInfo.prevToken, currentTokenInfo.getToken, currentTokenInfo.remainToken, seasonMgr.seasonSetInfo.eventIndex);

			// Same player-piece handling as in OnRecv_A_SEASON_MATCHEND.
			if (seasonMatchResult.rewardInfo != null)
			{
				ItemUnit itemUnit = seasonMatchResult.rewardInfo.pickItem;
				ItemTBLData itemData = Manage.Utility.GetItemData(itemUnit.itemID);
				if (itemData != null && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
				{
					PlayerData playerData = PlayerTBL.GetData((int)itemUnit.itemCount);
					if (playerData != null)
					{
						userBase.InitPrevExchange();
						logStr.Add("PiecePlayerUID", (int)itemUnit.itemCount);
						Log.LogSystem.OnSend_PlayerPiece_Get_Log(logStr.ToString("PiecePlayerUID", Log.LogStringUtility.StringFormat.Comma), "1");
					}
				}
			}
		}
	}

	public void OnSend_R_SEASON_POSTSEASON_REWARD()
	{
        GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
	}
	private void OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_POSTSEASON_REWARD(reader);
		if (result.server == 0) // OK
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
		}
	}

	public void OnSend_R_SEASON_END()
	{
		GProtocol.OnSend_R_SEASON_END();
	}
	/// <summary>
	/// The end log is sent before the status check, so it goes out whatever status the server
	/// returned.
	/// </summary>
	private void OnRecv_A_SEASON_END(PacketRead reader)
	{
		int status = 0;
		int ladderScore = 0;
		int teamSeasonBest = 0;
		Result result = GProtocol.OnRecv_A_SEASON_END(reader, out status, out ladderScore, out teamSeasonBest);
		if (result.server == 0) // OK
		{
			userBase.InitPrevExchange();
			Log.LogSystem.OnSend_SeasonEnd_Log(seasonMgr, ladderScore, teamSeasonBest);

			// Only an Ending status cleans up the season manager and sets it to None. Any other
			// status logs an error and Debug.Break pauses the editor, yet the question box below
			// still opens.
			if (status == (int)SeasonStatus.Ending)
			{
				seasonMgr.Cleanup();
				seasonMgr.OnStatus(SeasonStatus.None);
			}
			else
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
			}

			// scene.OnNextSeason is passed as the box's callback.
			MessageBoxUI.Open(MsgType.OkCancel, scene.OnNextSeason, NotiType.Question, 911089, 911090); // 911089	시즌 결과 창으로 돌아가시겠습니까? / 911090	시즌이 정상적으로 종료가 되지 않았습니다. 
		}
	}

	public void OnSend_R_SEASON_EXIT(byte exitType = 0)
	{
		GProtocol.OnSend_R_SEASON_EXIT(exitType);
	}
	/// <summary>
	/// exitType comes back in the reply and only chooses the message, 911143 for 0 and 911229 for
	/// anything else; the main menu loads in both cases. A failure leaves the season scene loaded
	/// and shows an error box.
	/// </summary>
	private void OnRecv_A_SEASON_EXIT(PacketRead reader)
	{
		byte exitType = 0;
		Result result = GProtocol.OnRecv_A_SEASON_EXIT(reader, out exitType);
		switch (result.server)
		{
			case 0: // OK
			{
				if (exitType == 0) MessageUI.Active(911143, 1.5f, true, false, null);
				else MessageUI.Active(911229, 1.5f, true, false, null);
				AppScene.Load(SceneType.MainMenuScene);
			}
			break;

			default: // ERROR!
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911000, 911144); // 911000 에러 911144 강제 종료 실패
			}
			break;
		}
	}

	public void OnSend_R_SEASON_HRDERBY_INFO()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_INFO();
	}
	/// <summary>
	/// Server codes 0 and 1 route by client code. 1001 opens the derby, 1002 goes to HRDerbyFinish,
	/// and 1003 requests the derby start, whose reply opens it. 1004 shows 911702 and returns to
	/// SeasonMain. Other client codes do nothing, and other server codes are only logged.
	/// </summary>
	private void OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_INFO(reader);
		switch (result.server)
		{
			case 0: // OK
			case 1: // OK - 시즌 끝난경우
			{
				switch (result.client)
				{
					case 1001: scene.OnHRDerbyOpen(); break;
					// This is the only state change in the class that passes false as the second
					// argument.
					case 1002: sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish, false); break;
					case 1003: OnSend_R_SEASON_HRDERBY_START(); break;
					case 1004: MessageUI.Active(911702, 3f, true, true, null); sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true); break; // 911702	홈런더비 참가자가 아닙니다.
				}
			}
			break;
			default : { Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_INFO error({0})", result); } break;
		}
	}

	public void OnSend_R_SEASON_HRDERBY_START()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_START();
	}
	/// <summary>
	/// Opens the derby, then logs the user-controlled derby player's ID, overall and enchant when
	/// such a player is found.
	/// </summary>
	private void OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_START(reader);
		if (result.isOK)
		{
			scene.OnHRDerbyOpen();

			HRDerbyPlayer userHRDerbyPlayer = hrDerbyMgr.players.FindUserControlPlayer();
			if (userHRDerbyPlayer != null)
			{
				userBase.InitPrevExchange();
				Log.LogSystem.OnSend_SeasonHRDerbyStart_Log(userHRDerbyPlayer.playerID, userHRDerbyPlayer.player.overall, userHRDerbyPlayer.player.playerEnchant);
			}
		}
		else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_START error({0})", result.ToString());
	}

	public void OnSend_R_SEASON_HRDERBY_MATCHSTART()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
	}
	private void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);
		if (result.isOK)
		{
			// For both players of the user's round, SetHomerun is called again with that player's
			// own simulCount and maxDistance and 0 for the last two arguments.
			HRDerbyRound hrDerbyRound = hrDerbyMgr.GetUserPlayRound();
			hrDerbyRound.awayPlayer.SetHomerun(hrDerbyRound.awayPlayer.simulCount, hrDerbyRound.awayPlayer.maxDistance, 0, 0);
			hrDerbyRound.homePlayer.SetHomerun(hrDerbyRound.homePlayer.simulCount, hrDerbyRound.homePlayer.maxDistance, 0, 0);
		}
		else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHSTART error({0})", result.ToString());
	}

	public void OnSend_R_SEASON_HRDERBY_LOAD()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
	}
	/// <summary>
	/// Derby play starts only from this reply; a failure is just logged.
	/// </summary>
	private void OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_LOAD(reader);
		if (result.isOK)
		{
			scene.OnHRDerbyStart();
		}
		else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_LOAD error({0})", result.ToString());
	}

	/// <summary>
	/// Notification sends with no reply handler in this class; values go to GProtocol as given.
	/// </summary>
	public void OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
	{
		GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
	}

    public void OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
    {
        GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
    }

	public void OnSend_R_SEASON_HRDERBY_MATCHEND()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
	}
	/// <summary>
	/// A successful reply triggers nothing here; only failures are logged.
	/// </summary>
	private void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);
		if (result.isOK)
		{

		}
		else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHEND error({0})", result.ToString());
	}

	public void OnSend_R_SEASON_HRDERBY_END()
	{
		GProtocol.OnSend_R_SEASON_HRDERBY_END();
	}
	/// <summary>
	/// GProtocol fills the reward list. On success the result screen opens and the money display
	/// refreshes before the reward log is sent.
	/// </summary>
	private void OnRecv_A_SEASON_HRDERBY_END(PacketRead reader)
	{
		List<ItemUnit> rewardItems = new List<ItemUnit>();
		Result result = GProtocol.OnRecv_A_SEASON_HRDERBY_END(reader, ref rewardItems);
		if (result.isOK)
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyResult, true);
			MainTopUI.RefreshMyMoney();

			HRDerbyPlayer userHRDerbyPlayer = hrDerbyMgr.players.FindUserControlPlayer();
			if (userHRDerbyPlayer != null)
			{
				Log.LogStringUtility logStr = new Log.LogStringUtility();
				// Each reward adds its item ID and count under one key, so two rewards give two
				// hyphen-joined entries.
				for (int i = 0; i < rewardItems.Count; i++)
				{
					logStr.Add("hrderbyReward", rewardItems[i].itemID, (int)rewardItems[i].itemCount);
				}

				Log.LogSystem.OnSend_SeasonHRDerbyEnd_Log(userHRDerbyPlayer.playerID, userHRDerbyPlayer.player.overall, userHRDerbyPlayer.player.playerEnchant, hrDerbyMgr.info.roundNumber, logStr.ToString("hrderbyReward", Log.LogStringUtility.StringFormat.Hyphen));
			}
		}
		else Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_END error({0})", result.ToString());
	}

	public void OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
	{
		GProtocol.OnSend_R_SEASON_ALLSTAR_START(playType, playStyle, passInning, uItemID);
	}
	/// <summary>
	/// Same client check as the other match starts. On a server failure, scene.OnAllStarBreak is
	/// called before the error is logged, and no message box opens.
	/// </summary>
	private void OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader)
	{
		int usedQuickItem = 0;
		Result result = GProtocol.OnRecv_A_SEASON_ALLSTAR_START(reader, ref usedQuickItem);
		if (result.isClientOK == false)
		{
			MessageUI.Active(911211, 5f, true, true, null, false); // 911211 경기 시작을 실패 했습니다.
			App.Utility.Assert(false);
			return;
		}

		if (result.isOK)
		{
			scene.OnMatchStart();

			Log.LogStringUtility logStr = new Log.LogStringUtility();
			if (usedQuickItem > 0)
			{
				logStr.Add("SeasonMatchUseItem", usedQuickItem, 1);
			}

			userBase.InitPrevExchange();
			TeamInfo awayTeam = seasonMgr.matchDataMgr.teamMgr.awayTeam;
			if (awayTeam != null && awayTeam.teamID != seasonMgr.userTeamID) awayTeam = seasonMgr.matchDataMgr.teamMgr.homeTeam;
			if (awayTeam != null)
			{
				for (int i = 0; i < awayTeam.synergyIDs.Count; i++)
				{
					logStr.Add("SeasonSynergyList", awayTeam.synergyIDs[i]);
				}
			}

            // As in the all-star restart log, targetTeamID is the user's own side here, and 0
            // without a match play.
            int targetTeamID = 0;
            Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
            if (matchPlay != null)
            {
                if (seasonMgr.IsUserTeam(matchPlay.awayTeamID)) targetTeamID = matchPlay.awayTeamID;
                else targetTeamID = matchPlay.homeTeamID;
            }

			Log.LogSystem.OnSend_SeasonAllStarMatchStart_Log(logStr.ToString("SeasonMatchUseItem", Log.LogStringUtility.StringFormat.Hyphen),
				matchMgr.playType, matchMgr.playQuick, seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.seasonYear,
				logStr.ToString("SeasonSynergyList", Log.LogStringUtility.StringFormat.Comma), seasonMgr.seasonInfo.actionPoint,
				matchMgr.playStyle, targetTeamID, 0, seasonMgr.seasonSetInfo.eventIndex);
		}
		else
		{
			scene.OnAllStarBreak();
			Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_ALLSTAR_START error({0})", result.ToString());
		}
	}
	public void OnSend_R_SEASON_ALLSTAR_END()
	{
		GProtocol.OnSend_R_SEASON_ALLSTAR_END();
	}
	/// <summary>
	/// Like OnRecv_A_SEASON_MATCHEND, but it tracks both sides: targetTeamID is the opponent and
	/// userTeamID is the user's team. User home 3 against away 9 gives 9 and 3. No stadium is
	/// looked up; userTeamID and 0 go into the log.
	/// </summary>
	private void OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader)
	{
		SeasonMatchResult seasonMatchResult = new SeasonMatchResult();
		Result result = GProtocol.OnRecv_A_SEASON_ALLSTAR_END(reader, ref seasonMatchResult);

		if (result.isOK)
		{
			Log.LogStringUtility logStr = new Log.LogStringUtility();
			if (seasonMgr.isQuickPlay)
			{
				ItemTBLData itemData = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.QuickTicket);
				if (itemData != null)
				{
					logStr.Add("SeasonUseItem", itemData.uID, 1);
				}
			}

			int targetTeamID = 0, userTeamID = 0;
			Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
			if (matchPlay != null)
			{
                if (seasonMgr.IsUserTeam(matchPlay.awayTeamID))
                {
                    targetTeamID = matchPlay.homeTeamID;
                    userTeamID = matchPlay.awayTeamID;
                }
				else
                {
                    targetTeamID = matchPlay.awayTeamID; 
                    userTeamID = matchPlay.homeTeamID;
                }
			}

			PlayerDraftTokenInfo currentTokenInfo = Singleton<PlayerDraftManager>.Inst.tokenInfo;
			Log.LogSystem.OnSend_SeasonAllStarMatchEnd_Log(logStr.ToString("SeasonUseItem", Log.LogStringUtility.StringFormat.Hyphen),
                (int)seasonMatchResult.playTime.TotalMinutes, seasonMgr.playType, seasonMgr.playQuick, 
                seasonMatchResult.result, seasonMgr.userTeam.rankInfo.winContinue,
				seasonMgr.playRoster, seasonMgr.seasonInfo.seasonLevel, seasonMgr.seasonInfo.roundNumber, 
                Manage.Utility.GetTeamNoFromTeamID(targetTeamID), seasonMgr.seasonInfo.seasonYear, seasonMatchResult.rewardInfo.actionPoint, 
                seasonMgr.playStyle, userTeamID, 0, currentTokenInfo.prevToken, currentTokenInfo.getToken, currentTokenInfo.remainToken, seasonMgr.seasonSetInfo.eventIndex);
					
			if (seasonMatchResult.rewardInfo != null)
			{
				ItemUnit itemUnit = seasonMatchResult.rewardInfo.pickItem;
				ItemTBLData itemData = Manage.Utility.GetItemData(itemUnit.itemID);
				if (itemData != null && itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
				{
					PlayerData playerData = PlayerTBL.GetData((int)itemUnit.itemCount);
					if (playerData != null)
					{
						userBase.InitPrevExchange();
						logStr.Add("PiecePlayerUID", (int)itemUnit.itemCount);
						Log.LogSystem.OnSend_PlayerPiece_Get_Log(logStr.ToString("PiecePlayerUID", Log.LogStringUtility.StringFormat.Comma), "1");
					}
				}
			}

			sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
		}
	}
	/// <summary>
	/// Notification only; OnRecvMessage dispatches no all-star skip reply.
	/// </summary>
	public void OnSend_N_SEASON_ALLSTAR_SKIP()
	{
		GProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
	}

	/// <summary>
	/// An already valid mission manager means the list is being requested again: the error is
	/// logged and the editor paused, yet the request is still sent.
	/// </summary>
	public void OnSend_R_SEASON_MISSION_LIST()
    {
        if (seasonMgr.missionMgr.isValid) 
        { 
            Debug.LogError("[SEASON] mission manager is rebuild!");
            Debug.Break();
        }
		GProtocol.OnSend_R_SEASON_MISSION_LIST();
	}
	/// <summary>
	/// The mission UI is redrawn only when the current sub-scene is a SeasonMainScene.
	/// </summary>
	private void OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
	{
		Result result = GProtocol.OnRecv_A_SEASON_MISSION_LIST(reader);
		if (result.server == 0) // OK
		{
			SeasonMainScene sceneMain = sceneMgr.currentObject as SeasonMainScene;
			if (sceneMain != null)
			{
				sceneMain.RefreshSeasonMissionUI();
			}
		}
	}
	#endregion
}
