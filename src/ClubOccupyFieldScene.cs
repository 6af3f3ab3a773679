/*
 * Drives the occupation field match sub-scene for the club's submitted stadium. Enter resets the
 * enemy selection and selected buffs, wires the scene UI's callbacks, hides the UI and requests
 * party match info. Refresh shows the UI and fills it from occupyMgr.matchInfo, and Adjust updates
 * it in place. OnClickEnemy stores the chosen enemy field and slot, which OnEnterMatch uses to
 * start a match with the roster, play settings, buffs and any quick ticket. The other handlers
 * send protocol requests or open message, chat and situation boxes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyFieldScene : ClubSubScene
{
	/// <summary>
	/// Both are zero after Reset; OnEnterMatch looks up the enemy at this field and slot.
	/// </summary>
	int selEnemyFieldIdx;
	int selEnemySlotIdx;

	Club.Occupy occupy;

	public ClubOccupyFieldSceneUI	subSceneUI
	{ get; private set; }

	UserBase userBase
	{
		get {
			return Singleton<UserBase>.Inst;
		}
	}

	int selStadiumID
	{
		get {
			return occupyMgr.myClub.submitStadiumID;
		}
	}

	public ClubOccupyFieldScene(ClubScene root) : base(root, ClubSubScene.Type.OccupyField)
	{

	}

	public override void Enter()
	{
		base.Enter();
		Reset();

		occupy = occupyMgr.At(selStadiumID);

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970600), null, -1, false);

		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyFieldSceneUI>(ClubSceneUI.UIType.OccupyField);
		subSceneUI.Apply();
		subSceneUI.onClickEnemy = OnClickEnemy;
		subSceneUI.onClickUserInfo = OnClickInfo;
		subSceneUI.onClickLineup = OnClickLineup;
		subSceneUI.onClickBuff = OnClickBuff;
		subSceneUI.onEnterMatch = OnEnterMatch;
		subSceneUI.onClickNewMatch = OnNewMatch;
		subSceneUI.onClickSituation = OnClickSituation;
		subSceneUI.onClickChat = OnClickChat;
		// The UI stays hidden until Refresh activates it.
		UIUtil.SetActive(subSceneUI, false);

		Initialize();
	}

	public override void Exit()
	{
		subSceneUI = null;

		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubOccupyFieldSceneUI>(ClubSceneUI.UIType.OccupyField);

		base.Exit();
	}

	public override bool OnBack()
	{
		ClubInterface.OnMoveSubScene(ClubSceneState.Main);
		return true;
	}

	bool Initialize ()
	{
		// Always returns true.
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(selStadiumID);

		return true;
	}

	public void Adjust ()
	{
		if (null != subSceneUI)
			subSceneUI.Adjust(occupyMgr.matchInfo);
	}

	public void Refresh ()
	{
		if (null != subSceneUI)
		{
			// Refresh also clears the enemy selection and the selected buffs.
			Reset();

			UIUtil.SetActive(subSceneUI, true);
			subSceneUI.Refresh(occupyMgr.matchInfo);
		}
	}

	void Reset ()
	{
		selEnemyFieldIdx = 0;
		selEnemySlotIdx = 0;
		occupyMgr.buff.Clear();
	}

	void OnClickEnemy(int fieldIdx, int slotIdx)
	{
		selEnemyFieldIdx = fieldIdx;
		selEnemySlotIdx = slotIdx;
	}

	void OnClickInfo(int fieldIdx, int slotIdx)
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(selStadiumID, fieldIdx, slotIdx);
	}

	void OnClickLineup(int userKey, int division)
	{
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userKey, (byte)division, true, LineupView.ContentsType.UserView);
	}

	void OnClickBuff(ClubOccupyBuffData data, bool isActive)
	{
		occupyMgr.SetSelectBuff(data.uID, isActive);
	}

	void OnClickChat ()
	{
		ClubChatBoxUI.Open(new ClubChatBoxUI.SetInfo() { chattings = clubMgr.community.chatting });
	}

	void OnEnterMatch()
	{
		bool isHome = occupyMgr.matchInfo.homeClub.isMyClub;
		Club.OccupyUser enemyUser = null;
		Club.ClubBase enemyClubBase = null;

		// The player's side is whichever club is marked as the player's own on the home side;
		// otherwise the away club is used.
		Club.OccupyMatchClub matchClub = isHome ? occupyMgr.matchInfo.homeClub : occupyMgr.matchInfo.awayClub;
		Club.OccupyMatchClub enemyMatchClub = isHome ? occupyMgr.matchInfo.awayClub : occupyMgr.matchInfo.homeClub;

		if (matchClub != null)
		{
			Club.OccupyUser user = matchClub.party.At(Singleton<UserBase>.Inst.nUserKey);
			// If the current user has reached max games, message 970691 is shown and nothing else
			// happens.
			if (user != null && user.isMaxGame)
			{
				MessageUI.Active(970691);
				return;
			}
		}

		if (enemyMatchClub != null)
		{
			enemyUser = enemyMatchClub.party.At(selEnemyFieldIdx, selEnemySlotIdx);
			enemyClubBase = enemyMatchClub.clubBase;
		}

		// If no enemy user sits at the stored field and slot, or the enemy club has no base,
		// message 970687 is shown instead.
		if (enemyUser != null && enemyClubBase != null)
		{
			ClubOccupyMatchPlaySelectBoxUI.Open(msgID =>
			{
				if (msgID == MsgID.Ok)
				{
					int itemUniqueID = 0;
					// Quick play spends the first ClubQuickTicket item found. Without one, a
					// message box opens and no request is sent. Outside quick play the item ID
					// stays 0.
					if (occupyMgr.playQuick)
					{
						List<ItemData> ticketList = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.ClubQuickTicket);
						if (0 < ticketList.Count)
							itemUniqueID = ticketList[0].nUniqueID;
						else
						{
							MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 970759, 
							                  970760);
							return;
						}
					}

					// The lookup uses the stored slot, but the request sends the found user's own
					// slotIdx.
					sceneProtocol.OnSend_R_CLUB_OCCUPY_MATCH_START (
						selStadiumID,
						enemyUser.slotIdx,
						occupyMgr.playRoster,
						occupyMgr.playType,
						occupyMgr.playStyle,
						occupyMgr.passInning,
						itemUniqueID,
						occupyMgr.buff.lstBuffs
						);
				}
			});
		}
		else
		{
			MessageUI.Active(970687);
		}
	}

	void OnNewMatch(int fieldIdx)
	{
		// With min 3 and max 5, matchIdx 5 is refused with 970752. A matchIdx of 3 reads cost row
		// 4 and shows 970851 with its CP, and 2 shows the no-cost message 970850 with buyCP left
		// at -1.
		int matchCount = occupyMgr.matchInfo.userClub.party.matchIdx;
		int min = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchCountMin);
		int max = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchCountMax);
		if (max <= matchCount)
		{
			MessageUI.Active(970752);
			return;
		}

		// 메시지 준비
		string msg = string.Empty;
		int buyCP = -1;
		if (min <= matchCount)
		{
			ClubOccupyBuyMatchingCountData data = ClubOccupyBuyMatchingCountTBL.GetData(matchCount + 1);
			if (data != null)
			{
				buyCP = data.buyCP;
				msg = Manage.Utility.GetStringFormat(970851, data.buyCP);
			}
		}
		else
			msg = Manage.Utility.GetString(970850);

		// 권한 체크
		if (0 < buyCP && !Club.Utility.IsAuth(ClubAuthority.isBuyOccupyMatch, clubMgr.myMemberInfo.authLevel))
		{
			MessageUI.Active(970751);
			return;
		}

		MessageBoxUI.Open(MsgType.OkCancel, msg, id =>
		{
			if (id == MsgID.Ok)
			{
				int authLv = (int)clubMgr.myMemberInfo.authLevel;
				// The request sends GetMatchCount() from matchInfo, a different source from the
				// matchIdx used for the checks above.
				int bc = occupyMgr.matchInfo.GetMatchCount();
				sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(selStadiumID, fieldIdx, authLv, bc);
			}
		}, NotiType.Notification, null, null, null, -1, -1, -1, buyCP);
	}

	public void OnClickSituation ()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST();
	}

	public void OnOpenSituation ()
	{
		ClubOccupySituationBoxUI.Actions actions = new ClubOccupySituationBoxUI.Actions();
		actions.onClickField = OnClickFieldDetail;
		actions.onClickRegist = OnClickFieldRegist;
		actions.onControl = OnControl;

		// Opens the situation box over the club's own field list and routes its clicks to the
		// handlers below.
		ClubOccupySituationBoxUI.Open(clubMgr.occupyMgr.myClub.fields, actions, 970614);
	}

	void OnClickFieldDetail (int fieldIdx)
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(fieldIdx);
	}

	void OnClickFieldRegist (int fieldIdx, int slotIdx)
	{
		// Registration only shows message 970622.
		MessageUI.Active(970622);
	}

	void OnControl (ClubMemberControllMenuType type, Club.OccupyUser user)
	{
		// Detail requests member info, and LineupView requests the lineup with divisionNo cast to
		// a byte. Any other menu type shows 970622.
		switch( type )
		{

			case ClubMemberControllMenuType.Detail:
				sceneProtocol.OnSend_R_CLUB_MEMBER_INFO(user.userKey);
				break;
			case ClubMemberControllMenuType.LineupView:
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(user.userKey, (byte)user.divisionNo, true, LineupView.ContentsType.UserView);
				break;
			default:
				MessageUI.Active(970622);
				break;
		}
	}
}
