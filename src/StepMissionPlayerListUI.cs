/*
 * Lists the candidate player cards for a step mission and lets the user pick one behind a confirm
 * panel. Apply builds a card for each table row of the given uID, adds it to the pooled scroll
 * view, selects the first card and then requests base prices for all the cards. When the refresh
 * registered in Init fires, Refresh writes the looked-up price into each card. Confirming reports
 * the chosen card's order value through onSelectOK. Closing clears the list and the callback, so
 * the caller must assign onSelectOK again before each use.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepMissionPlayerListUI : UIBase
{
	/// <summary>
	/// Receives selectIndex, which holds the chosen card's btOrder rather than its list position;
	/// OnClose and Clear set it back to null.
	/// </summary>
	public dgOnUIEventArg1 onSelectOK;
	
	[SerializeField] private Unit.ScrollViewUI		uiScrollView;
	[SerializeField] private PackagePlayerListBoxUI.SelectPlayerInfoUI		uiPlayerInfo;
	[SerializeField] private UILabel				label_PlayerCount;

	[SerializeField] private UILabel				label_OK;
	[SerializeField] private UILabel				label_Message;
	[SerializeField] private UILabel				label_confirmOK;
	[SerializeField] private UILabel				label_confirmCancel;
	[SerializeField] UILabel						label_desc;
	[SerializeField] GameObject						goConfirm;

	/// <summary>
	/// Taken from the same GameObject in Init; Apply uses it to set the title.
	/// </summary>
	private BoxBaseFrameUI			uiBoxFrame;
	private int						selectIndex;

	private List<PlayerBase>		playerList;

	private StepMissionInfo stepMissionMgr	{ get{ return Singleton<AchievementManager>.Inst.stepMission; } }

	//--------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_OK, 938052);
		UIUtil.SetLabel(label_Message, 938053);
		UIUtil.SetLabel(label_desc, 938054);
		UIUtil.SetLabel(label_confirmOK, 900081);
		UIUtil.SetLabel(label_confirmCancel, 900082);

		goConfirm.SetActive(false);

		// Pre-builds pooled item objects so that AddItem in Apply can reuse them.
		uiScrollView.MakeGameObjectPool(10, 5);
		uiPlayerInfo.Init();

		uiBoxFrame = base.gameObject.GetComponent<BoxBaseFrameUI>();
		playerList = new List<PlayerBase>();

		// The key must match the one removed in Clear; Refresh runs whenever this refresh type is
		// raised and rereads prices from PlayerPriceManager.
		RefreshUI.Register("StepMissionPlayer", RefreshType.Auction_Price, Refresh);
	}

	public override void Clear()
	{
		RefreshUI.Remove("StepMissionPlayer");
		playerList.Clear();
		uiPlayerInfo.Clear();
		
		onSelectOK = null;
		
		base.Clear();
	}

	//--------------------------------------------------------------------------------------
	public bool OnBack()
	{
		// Back first dismisses the confirm panel and then the whole list; false tells the caller
		// that nothing here handled it.
		if( goConfirm.activeSelf == true ) { goConfirm.SetActive(false); return true; }
		if( base.gameObject.activeSelf == true ) { this.OnClose(); return true; }
		return false;
	}

	//--------------------------------------------------------------------------------------
	public void OnOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		goConfirm.SetActive(true);
	}

	//--------------------------------------------------------------------------------------
	public void OnOKConfirm()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// selectIndex is whatever OnClick_SelectPlayer last stored, which is the first card by
		// default after Apply.
		if( this.onSelectOK != null) onSelectOK(selectIndex);
		this.OnClose();
	}

	public void OnCancelConfirm()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		goConfirm.SetActive(false);
	}

	//--------------------------------------------------------------------------------------
	void SetActiveSelectItem(int playerID)
	{
		// Marks the card whose PLAYER_ID matches as selected and unmarks the rest. If the info
		// panel already shows that player, it returns at once, so picking the same card again
		// changes nothing.
		for(int i=0; i<uiScrollView.grid.transform.childCount; ++i)
		{
			PackagePlayerCardItemUI childUI = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
		
			if( childUI != null ) {

				if( uiPlayerInfo != null ) if( uiPlayerInfo.playerID == playerID ) return;
				
				childUI.SetSelect( (childUI.PLAYER_ID == playerID) );

			}
		}
	}
	
	void OnClick_SelectPlayer(PlayerBase selectPlayer)
	{
		if( selectPlayer != null ) {
			SetActiveSelectItem( selectPlayer.playerID );
		}		
		// Stores the card's uniqueID, which Apply set to the table's btOrder, so onSelectOK
		// reports that order value.
		selectIndex = selectPlayer.uniqueID;
		if( uiPlayerInfo != null ) uiPlayerInfo.SetPlayerCardInfo( selectPlayer );
	}	

	//--------------------------------------------------------------------------------------
	public void OnCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		this.OnClose();
	}

	private void OnClose()
	{
		uiPlayerInfo.Clear();
		playerList.Clear();

		this.SetActive(false);
		onSelectOK = null;
	}
	
	private void RefreshScrollView()
	{
		uiScrollView.repositionNow = true;
		uiScrollView.ResetPosition();
		// Scrolling is turned off when four or fewer cards are shown; for example, three cards
		// give a static list.
		uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount <= 4)? false : true;
	}

	public void Apply(int uID, int sEnchant, int sLevel, byte isRental)
	{
		// Empties the scroll view first so that repeated calls don't stack cards.
		uiScrollView.RemoveAll();
		uiBoxFrame.SetTitleString(stepMissionMgr.nameID);
		List<StepMissionPlayerDate> lst = StepMissionPlayerListTBL.GetList(uID);

		for(int cnt= 0; cnt<lst.Count; ++cnt)
		{
			PlayerData pd = PlayerTBL.GetData(lst[cnt].nPlayerID);
			// Every card is built at the shared sLevel and sEnchant. The level is turned into
			// total experience through ManageLevelupExpTBL, or into 0 if no row exists for that
			// kind and level.
			ManageLevelupExpData expData = ManageLevelupExpTBL.GetData(pd.kind, sLevel, 0);
			PlayerBase pb = PlayerFactory.BuildNewCard(lst[cnt].nPlayerID, sEnchant, 0, (expData != null)? expData.levelupTotalExp : 0);
			if( pb != null ){
				// uniqueID carries the row's order, which becomes selectIndex when the card is
				// picked.
				pb.uniqueID = lst[cnt].btOrder;
				pb.skillUID = lst[cnt].nSkillID;
				pb.SetRentalState(isRental);

				playerList.Add(pb);
				PackagePlayerCardItemUI item = uiScrollView.AddItem<PackagePlayerCardItemUI>();
				if( item != null ) {
					item.Apply( pb );
					item.onSelectCard = OnClick_SelectPlayer;

					// Auto-selects the first card so OK works without a tap; if row 0 fails to
					// build, no card is auto-selected.
					if( cnt == 0 ) OnClick_SelectPlayer(pb);
				}
			}
		}

		UIUtil.SetLabel(label_PlayerCount, Manage.Utility.GetStringFormat(936429, new object[1]{lst.Count}));

		// With no rows the list hides itself and sends no price request.
		if( lst == null || lst.Count == 0 ) {
			SetActive(false);
			return;
		}

		RefreshScrollView();
		SendActionPricePacket(playerList);
	}

	/// <summary>
	/// Sends one price key per built card, made of player ID, enchant and break value; Refresh
	/// looks prices up with the same triple.
	/// </summary>
	private void SendActionPricePacket(List<PlayerBase> lst)
	{
		List<PriceKey> keys = new List<PriceKey>();
		foreach(PlayerBase card in lst) {
			keys.Add(new PriceKey(card.playerID, card.playerEnchant, card.breakValue));
		}
		
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(keys);
	}

	private void Refresh()
	{
		for(int i=0; i<uiScrollView.grid.transform.childCount; ++i)
		{
			PackagePlayerCardItemUI childUI = uiScrollView.grid.GetChild(i).GetComponent<PackagePlayerCardItemUI>();
			if( childUI != null )
			{
				long price = Singleton<PlayerPriceManager>.Inst.Get( new PriceKey(childUI.PLAYER_ID, childUI.PLAYER_BASE.playerEnchant, childUI.PLAYER_BASE.breakValue) );
				childUI.Refresh(price);
			}
		}
	}
}
