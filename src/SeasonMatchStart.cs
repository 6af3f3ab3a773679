/*
 * Runs the checks before a season match start is sent to the server. Apply stores the scene, which
 * the season manager and protocol properties read from, so it must run before any other call;
 * Clear drops the scene. OnCheckPlayerRecharter chooses between a full stamina message, the
 * recharge popup or starting the match. Declining the recharge leads through a confirm box to the
 * same start, OnStartMatchEx, which either hands repeated simulated games to the auto tool or
 * sends the pennant race or postseason start request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchStart
{
	private SeasonScene scene { get; set; }
	private SeasonSceneProtocol sceneProtocol { get { return (scene.sceneProtocol); } }
	private SeasonManager seasonMgr { get { return (scene.seasonMgr); } }

	// [ define function ]
	// ---------------------------------------------
	public void Apply(SeasonScene scene)
	{
		this.scene = scene;

		seasonMgr.ApplyMatchStart();
	}

	public void Clear()
	{
		scene = null;
	}

	// [ command function ]
	// ---------------------------------------------
	public void OnCheckPlayerRecharter()
	{
		Match.TeamInfo myData = seasonMgr.matchDataMgr.userTeamInfo;
		if (null == myData) return;

		// 선수 포지션 라벨 업데이트
		TeamFactory.RefreshMyTeamPlayerStatus(myData);
		// 스태미나 회복대상 선수만 뽑아내자.
		int nMaxStamina = 0;
		List<PlayerBase> lstRecharter = null;
		Manage.Utility.GetRecharterPlayerList(myData, 5, out lstRecharter, out nMaxStamina);

		// A positive max stamina count stops here with only a message, and the match is not
		// started.
		if (0 < nMaxStamina)
		{	// 풀스테미너인 선수가 있다.
			MessageUI.Active(912032, 3f, true, true, null);
		}
		else
		{
			if (0 < lstRecharter.Count)
			{	// 스테미나를 회복하시겠습니까? 
				PlayerRecharterBoxUI uiBox = PlayerRecharterBoxUI.Open(lstRecharter);
				if (null != uiBox)
				{
					uiBox.onRecharterOK		= scene.OnSendPlayerRecharter;
					uiBox.onRecharterCancel = OnStopPlayerRecharter;
				}
			}
			else
			{
				OnStartMatchEx();
			}
		}
	}

	// [ command function ]
	// ---------------------------------------------
	// 기본 매치진행
	private void OnStopPlayerRecharter()
	{
		// 회복을 포기하고 매치 진행.
		Match.TeamInfo myData = seasonMgr.matchDataMgr.userTeamInfo;
		// A null team also takes the alert branch.
		if (null != myData  &&  false == Manage.Utility.IsExistsContractEndPlayer(myData))
		{	// 계약만료 선수가 없을 경우. 회복 안시킬 수 있습니다.
			MessageBoxUI.Open(MsgType.OkCancel, OnCheckMatchStart, NotiType.Question, 911094, 911095);
		}
		else
		{	// 선수 교체를 먼저 진행해 주세요.
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911096, 911097);
		}
	}

	private void OnCheckMatchStart(MsgID id)
	{
		if (MsgID.Ok == id)
		{
			// Recharter 없는 팀 매치 시작.
			OnStartMatchEx();
		}
	}

	private void OnQuickMatchStart()
	{
		// 퀵매치: 여기서 매치를 시작합니다.
		if (false == SeasonAutoTool.AutoPlaying(seasonMgr.autoPlayCount))
		{
			Debug.LogError("~~~~~~~~~~~~~~~~ AUTO MODE FAILED ~~~~~~~~~~~~~~~~");
			return;
		}
		return;
	}

	private void OnStartMatchEx()
	{
		if (Match.PlayType.Simul == seasonMgr.playType && 1 < seasonMgr.autoPlayCount)
		{
			// In Simul play with an auto play count above 1, this shows a message and passes
			// OnQuickMatchStart as its action, and no start request is sent here.
			MessageUI.Active(911176, 2f, true, false, new System.Action(OnQuickMatchStart));
			return;
		}

		Match.DataManager dataMgr = seasonMgr.matchDataMgr;
		int nItemUniqueID = 0;
		// Quick play needs a quick ticket, and the first one found supplies the unique ID; without
		// one, a message box is shown and nothing is sent. Test auto runs skip this check and send
		// 0.
		if (SeasonAutoTool.isTest == false && true == seasonMgr.playQuick)
		{
			List<ItemData> lstMyItem = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
			if (0 < (lstMyItem.Count))
			{
				nItemUniqueID = lstMyItem[0].nUniqueID;
			}
			else
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 911066, 911068);
				return;
			}
		}

		// 경기 시작.
		if (true == seasonMgr.isPennantRace)
		{
			sceneProtocol.OnSend_R_SEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, nItemUniqueID);
		}
		else
		{
			sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster, seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, nItemUniqueID);
		}
	}
}
