/*
 * Drives player contract renewal. The entry points validate the chosen players, then either ask to
 * confirm a single renewal in a message box or open PlayerRecharterBoxUI for several. Either
 * confirmation ends in OnSend_R_TEAMCARD_RECHARTER, which registers onRefreshEvent with RefreshUI
 * before sending the request. The static lstRecharterIDs and onRefreshEvent carry state from the
 * check to the later callback, so a second call before confirming replaces them. The renewal cost
 * is the table's base cost times (30 - remainRecharter).
 */
using System;
using System.Collections.Generic;

namespace Manage.App
{
	static class Recharter
	{
		static List<int> lstRecharterIDs = null;
		
		public static System.Action onRefreshEvent;
		public static System.Action onCloseEvent;

		public static bool OnRecharterPlayer(int uID, System.Action actionEvent = null)
		{
			List<int> lstUIDs = new List<int>();
			// A non-positive uID leaves the list empty, which IsValidByRecharter rejects with an
			// alert.
			if (0 < uID) lstUIDs.Add(uID);
			return OnRecharterPlayer(lstUIDs, actionEvent);
		}

		public static bool OnRecharterPlayer(List<int> uIDs, System.Action actionEvent = null)
		{
			// The callback is stored before validation, so even a rejected call replaces the
			// previous onRefreshEvent.
			onRefreshEvent = actionEvent;
			// A single player also yields false after its confirmation box opens, so true only
			// means the multi-player box was opened.
			if (false == IsCheckRecharterAble(uIDs))
				return false;

			return true;
		}

		/// <summary>
		/// 소유하고 있는 YP로 재계약이 가능한지 체크
		/// </summary>
		public static bool IsRecharterMoney(PlayerBase player, out int cost)
		{
			cost = 0;
			if (null != player)
			{
				ManageContractData manageContractData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
				if (null != manageContractData)
				{
					// Example: base cost 100 with remainRecharter 25 gives 100 * 5 = 500;
					// remainRecharter of 30 or more gives a non-positive cost, which is logged and
					// treated as not renewable.
					cost = manageContractData.cost * (30 - player.remainRecharter);
					if (cost <= 0)
					{
						Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, cost);
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 재계약에 필요한 YP 반환    
		/// </summary>
		public static int GetRecharterMoney(PlayerBase player)
		{
			if (null != player)
			{
				ManageContractData manageContractData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
				if (null != manageContractData)
				{
					// Same formula as IsRecharterMoney, but a missing row or a non-positive cost
					// yields 0 instead of false.
					int cost = manageContractData.cost * (30 - player.remainRecharter);
					if (cost <= 0)
					{
						Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, cost);
						return 0;
					}
					else
					{
						return cost;
					}
				}
			}
			return 0;
		}

		static bool IsCheckRecharterAble(List<int> uIDs)
		{
			return IsValidByRecharter(uIDs);
		}

		static bool IsValidByRecharter(List<int> uIDs)
		{
			if(uIDs.Count <= 0)
			{
				MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925247);
				return false;
			}

			List<PlayerBase> lst = new List<PlayerBase>();

			//< Select Player Check
			foreach (int uID in uIDs)
			{
				PlayerBase cardPlayer = Manage.Utility.FindPlayerCard(uID);
				if (null != cardPlayer)
				{
					if(cardPlayer.isMaxRecharter)
					{
						MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 925001, 925248);
						return false;
					}

					// A lone player is handled with message boxes rather than the list box; if
					// IsRecharterMoney fails, no box opens at all.
					if (uIDs.Count == 1)
					{
						PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(cardPlayer.cardKind);
						if (null != kindData)
						{
							// Saved so that OnMsgRecharterPlayer can send this list once the
							// player confirms.
							lstRecharterIDs = uIDs;
							string message = Manage.Utility.GetStringFormat(925011,
									Card.Utility.GetYearText(cardPlayer.playerData), Manage.Utility.GetString(kindData.stringID), cardPlayer.name);
							int usePoint;
							if (true == IsRecharterMoney(cardPlayer, out usePoint))
							{
								// Too few points offers a move to the shop instead of the renewal
								// prompt.
								if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < usePoint)
								{
									MessageBoxUI.Open(MsgType.OkCancel, OnMsgShopMoveRefreshPoint, NotiType.Question, 
										925819, 900306);
								}
								else
								{
									MessageBoxUI.Open(MsgType.OkCancel, OnMsgRecharterPlayer, NotiType.Alert, Manage.Utility.GetString(925001), message, 
										null, null, -1, usePoint);
								}
							}
						}
						return false;
					}
					else
					{
						// In the multi-player path, uIDs that FindPlayerCard cannot resolve are
						// skipped without a message.
						lst.Add(cardPlayer);
					}
				}
			}

			PlayerRecharterBoxUI rechargerBoxUI = PlayerRecharterBoxUI.Open(lst);
			if (null != rechargerBoxUI)
			{
				rechargerBoxUI.onRecharterOK = OnSend_R_TEAMCARD_RECHARTER;
				rechargerBoxUI.onRecharterCancel = null;
			}
	
			return true;
		}

		static void OnMsgShopMoveRefreshPoint(MsgID id)
		{
			//< Confirm
			if (id == MsgID.Ok)
				ShopPopUp.Open(6, 1);
		}

		static void OnMsgShopMoveRefreshCash(MsgID id)
		{
			//< Confirm
			if(id == MsgID.Ok)
				ShopPopUp.Open(6, 0);
		}

		static void OnMsgRecharterPlayer(MsgID id)
		{
			if(( id == MsgID.Ok) && (null != lstRecharterIDs) && ( 0 < lstRecharterIDs.Count ) ) 
				OnSend_R_TEAMCARD_RECHARTER(lstRecharterIDs);
		}

		static void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
		{
			// Removing first leaves a single PlayerRecharter entry, bound to the current
			// onRefreshEvent.
			RefreshUI.Remove("PlayerRecharter");
			RefreshUI.Register("PlayerRecharter", RefreshType.Player_Recharter, onRefreshEvent, true);
			Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
		}
	}
}
