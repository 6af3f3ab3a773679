/*
 * Shows one user's card in an occupy slot: overall, match record and points, or "?" in each when
 * the info is blind. Apply copies the given user into a private field that the click handlers read
 * later. A blind card offers a priced button, whose confirmation raises onClickInfo with the
 * user's field and slot. An open card offers a lineup button that raises onClickLineup. For the
 * player's own card, a roster selector replaces the info button, and picking another valid roster
 * asks for confirmation before updating the occupy manager's playRoster. The price and currency
 * type come from ClubOccupyDefineTBL.
 */
using UnityEngine;
using System;

public class ClubOccupyFieldUserSelectUI :  UIBase
{
	[SerializeField]
	private UILabel label_Title_Overall;
	[SerializeField]
	private UILabel label_Title_Match;
	[SerializeField]
	private UILabel label_Title_Point;

	[SerializeField]
	private UILabel label_TeamName;
	[SerializeField]
	private UILabel label_Overall;
	[SerializeField]
	private UILabel label_Match;
	[SerializeField]
	private UILabel label_Point;

	[SerializeField]
	private UITexture texture_Bg;
	[SerializeField]
	private UISprite sprite_Money;

	[SerializeField]
	private UIButtonEx button_Info;

	[SerializeField]
	private GameObject go_MyRoster;
	[SerializeField]
	private RosterSelectBoxUI uiRoster;
	[SerializeField]
	private UIButton button_Roster;
	/// <summary>
	/// Toggled by OnClickRosterButton; OnClickRosterSelect sets it back to false.
	/// </summary>
	bool isOpenRoster = false;


	public Action<int, int> onClickLineup;
	public Action<int, int> onClickInfo;
	public Action<int> onClickRoster;

	Club.OccupyUser user = new Club.OccupyUser();

	/// <summary>
	/// The switches below handle only the values 1, 2 and 3. Any other value gives an empty sprite
	/// name and leaves every currency argument at -1.
	/// </summary>
	int moneyType { get {return ClubOccupyDefineTBL.GetData( ClubOccupyDefine.MatchPlayerInfoOpenMoneyType );}}
	int money { get {return ClubOccupyDefineTBL.GetData( ClubOccupyDefine.MatchPlayerInfoOpenMoney );}}
	int roster { get {return Singleton<ClubManager>.Inst.occupyMgr.playRoster;} }

	RosterManager rosterMgr { get{ return Singleton<RosterManager>.Inst; } }

	public override void Init()
	{
		base.Init();

		if( null != uiRoster )
		{
			uiRoster.Init();
			uiRoster.OnClose();
		}
	}
	
	public void Apply( Club.OccupyUser _user, bool isBlindInfo )
	{
		// A null user leaves the card showing its previous contents.
		if( _user == null ) return;

		Clear();

		user.Copy( _user );

		SetTitle( _user.isMyUser );
		SetTeam( isBlindInfo );
		SetMatch( isBlindInfo, _user.isMyUser );
		SetButton( isBlindInfo );
		SetRotser();
	}

	public void Clear()
	{
		user.Clear();
	}

	private void SetTitle( bool isMyUser )
	{
		UIUtil.SetLabel( label_Title_Overall, 970054 );
		UIUtil.SetLabel( label_Title_Match, 970651  );
		// The player's own card uses a different heading for the points column than other users'
		// cards.
		UIUtil.SetLabel( label_Title_Point, isMyUser ? 970672 : 970652 );
	}
	
	private void SetTeam(bool isBlindInfo)
	{
		if( !isBlindInfo )
		{
			UIUtil.SetLabel( label_TeamName, user.userName );
		}
		else
		{
			UIUtil.SetLabel( label_TeamName, "?" );
		}
	}
	
	private void SetMatch(bool isBlindInfo, bool isMyUser)
	{
		if( !isBlindInfo )
		{
			UIUtil.SetLabel( label_Match, Manage.Utility.GetStringFormat(970653, Manage.Utility.GetMoneyText(user.point.win, false), Manage.Utility.GetMoneyText(user.point.draw, false), Manage.Utility.GetMoneyText(user.point.lose, false)));

			if( isMyUser )
			{
				UIUtil.SetLabel( label_Point, Manage.Utility.GetStringFormat(970341, Manage.Utility.GetMoneyText(user.point.point, false)) );
			}
			else
			{
				// Other users show the reward points for a win, draw and loss instead of an
				// accumulated point total.
				UIUtil.SetLabel( label_Point, Manage.Utility.GetStringFormat(970855, Manage.Utility.GetMoneyText(user.rewardPoint.win, false), Manage.Utility.GetMoneyText(user.rewardPoint.draw, false), Manage.Utility.GetMoneyText(user.rewardPoint.lose, false)) );
			}
		}
		else
		{
			UIUtil.SetLabel( label_Match, "?" );
			UIUtil.SetLabel( label_Point, "?" );
		}		
	}
	
	private void SetButton( bool isBlindInfo)
	{
		if( null == button_Info )
		{
			return;
		}
		
		// Clearing first keeps repeated Apply calls from stacking handlers on the button.
		button_Info.onClick.Clear();
		
		if( !isBlindInfo )
		{
			UIUtil.SetActive( sprite_Money, false );			
			UIUtil.SetButton( button_Info, true, Manage.Utility.GetString(970141) );
			EventDelegate.Add( button_Info.onClick, OnClickLineup );
		}
		else
		{
			SetMoneyIcon();
			
			UIUtil.SetButton( button_Info, true, Manage.Utility.GetMoneyText(money, false) );
			EventDelegate.Add( button_Info.onClick, OnClickBuyInfo );
		}
	}
		
	private void SetRotser()
	{
		if( null == uiRoster )
		{
			return;
		}
		
		// Exactly one of the roster row and the info button is visible: the roster row for the
		// player's own user, the info button for everyone else.
		UIUtil.SetActive(go_MyRoster, user.IsPlayer() ? true : false);
		UIUtil.SetActive(button_Info, user.IsPlayer() ? false : true);
		UIUtil.SetButton(button_Roster, user.IsPlayer() ? true : false, GetRosterName(roster));
		SetRoterBox(false);
	}
	
	private void SetRoterBox(bool isActive)
	{
		// The box is rebuilt on every open or close, reapplying the current roster and re-hooking
		// the selection callback.
		uiRoster.Init();
		uiRoster.Apply(roster);
		
		uiRoster.onSelectRoster = OnClickRosterSelect;
		uiRoster.SetActive(isActive);
	}
	
	public void OnClickRosterButton()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		isOpenRoster ^= true;
		SetRoterBox(isOpenRoster);
	}
	
	public void OnClickRosterSelect(int _roster)
	{
		if( uiRoster != null )
		{
			isOpenRoster = false;
			uiRoster.SetActive(false);
		}
		
		// Picking the current roster or an invalid one closes the box without a dialog.
		if(roster == _roster) return;
		
		if(!rosterMgr.IsValidRoster(_roster)) return;

		MessageBoxUI.Open( MsgType.OkCancel, 911151, delegate(MsgID id)
		                  {
			if(id == MsgID.Cancel) return;
			
			// Only runs on OK. It stores the value GetChangeRoster returns for the current roster,
			// then redraws the roster row.
			Singleton<ClubManager>.Inst.occupyMgr.playRoster = Manage.Utility.GetChangeRoster(roster);
			SetRotser();
		}, NotiType.Notification );
	}
	
	private string GetRosterName(int _rosterNo)
	{
		if(_rosterNo == 1)
			return Manage.Utility.GetString(901046);
		
		return Manage.Utility.GetString(901047);
	}
	
	public void OnClickLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickLineup )
		{
			onClickLineup( user.userKey, user.divisionNo );
		}
	}

	public void OnClickMyLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Unlike OnClickLineup, this forwards only for the player's own user.
		if( user.IsPlayer() && null != onClickLineup )
		{
			onClickLineup( user.userKey, user.divisionNo );
		}
	}
	
	public void OnClickBuyInfo()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// -1 marks a currency as unused. Only the one matching moneyType receives the price; for
		// example, moneyType 2 with money 100 gives gold = 100, while cash and cp stay -1.
		int gold = -1;
		int cash = -1;
		int cp = -1;
		
		switch( moneyType )
		{
		case 1:
			cash = money;
			break;
		case 2:
			gold = money;
			break;				
		case 3:
			cp = money;
			break;
		}
		
		MessageBoxUI.Open( MsgType.OkCancel, 970698, delegate(MsgID msgID)
		                  {
			if( msgID == MsgID.Ok && null != onClickInfo )
			{
				onClickInfo( user.fieldIdx, user.slotIdx );
			}
		}, NotiType.Question, 0, 0, 0, gold, cash, -1, cp);
	}
	
	public void OnClickRoster()
	{
		SetRoterBox(true);
	}

	private void SetMoneyIcon()
	{
		if( null == sprite_Money )
		{
			return;
		}

		UIUtil.SetActive( sprite_Money, true );
		UIUtil.SetSprite( sprite_Money, GetSpriteMoney() );
		// The CP icon (type 3) is sized 54x54; the other currencies are 22x22.
		SetSpriteSize( sprite_Money, moneyType == 3 ? 54 : 22, moneyType == 3 ? 54 : 22 );

		UIUtil.SetButton( button_Info, true, Manage.Utility.GetMoneyText(money, false) );
	}

	private string GetSpriteMoney()
	{
		switch( moneyType )
		{
		case 1:		return "CASH_GOLD_001";
		case 2:		return "CASH_GOLD_002";
		case 3:		return "CASH_GOLD_006";
		}
		
		return string.Empty;
	}

	private string GetTextMoney()
	{
		int itemID = Manage.App.Utility.GetDefaultGoldItemID();
		
		switch( moneyType )
		{
		case 1:		itemID =  Manage.App.Utility.GetDefaultGoldItemID(); break;
		case 2:		itemID = Manage.App.Utility.GetDefaultCashItemID(); break;
		case 3:		itemID = Manage.App.Utility.GetDefaultCPItemID(); break;
		}
		
		ItemTBLData itemData = ItemTBL.GetData( itemID );
		
		if( null != itemData )
		{
			return itemData.GetItemName();
		}
		
		return string.Empty;
	}

	private void SetSpriteSize(UISprite uiSprite, int width, int height)
	{
		if( uiSprite != null )
		{
			uiSprite.width = width;
			uiSprite.height = height;
		}
	}
}
