/*
 * Shows the weekly homerun reward popup: the week title, the player's final rank and record, and
 * up to one item slot per reward. OpenDialog activates the popup and calls Apply, which fetches
 * the current weekly reward info from the homerun manager and fills the title, result and reward
 * sections. Closing plays a cancel sound and hides the popup.
 */
using Manage;
using UnityEngine;

public class HomerunWeeklyRewardBoxUI : UIBase
{
	// UI
	[SerializeField] Unit.ItemUnitUI[]	uiItemSlot = new Unit.ItemUnitUI[4];
	[SerializeField] Unit.StringUIs		stringUIs;
	[SerializeField] Unit.ScrollViewUI	uiScrollView;

	// References
	[SerializeField] UILabel		label_Rank;
	[SerializeField] UILabel		label_Record;

	// Data.
	Homerun.WeeklyRewardInfo		rewardInfo;
	SmallBoxBaseFrameUI				uiBoxFrame;


	//----------------------------------------------------------------------------------------------
	// Property.
	HomerunManager	homerunMgr
	{
		get { return Singleton<HomerunManager>.Inst; }
	}

	//----------------------------------------------------------------------------------------------
	// Implement UIBase
	public override void Init()
	{
		base.Init();

		// The title label belongs to a SmallBoxBaseFrameUI on the same GameObject. Without that
		// component Init returns early, leaving the pool unmade, the slots visible and the default
		// labels unset.
		uiBoxFrame = base.gameObject.GetComponent<SmallBoxBaseFrameUI>();
		if( null == uiBoxFrame )
		{
			return;
		}

		uiScrollView.MakeGameObjectPool( 10, 5 );
	
		for( int i=0; i < uiItemSlot.Length; i++ )
		{
			// Every slot starts hidden. SetRewardItemInfo shows only the slots it fills.
			uiItemSlot[i].SetActive( false );
		}
		
		SetDefaultUI();
	}

	public override void Clear()
	{
		// Data Clear
		if( null != rewardInfo )
		{
			rewardInfo = null;
		}
		uiScrollView.RemoveAll();

		base.Clear();
	}
	
	public override bool Shuts()
	{
		OnClick_Close();
		// Returning true reports the close as handled after OnClick_Close has hidden the popup.
		return true;
	}
	

	//----------------------------------------------------------------------------------------------
	// Private
	
	// Update
	public void Apply()
	{
		// Data Sync.
		if( null != rewardInfo )
		{
			rewardInfo = null;
		}
		// Fetched again on each Apply, so the popup always reflects the manager's current weekly
		// info.
		rewardInfo = homerunMgr.GetWeeklyRewardInfo();

		if( null != rewardInfo )
		{
			// Set Title
			SetTitle();

			// Set Result Rank / Rank
			SetResultInfo();

			// Set Reward Item
			SetRewardItemInfo();
		}
		else
		{
			// When the info is null, only an error is logged and the labels keep whatever they
			// showed before.
			Debug.LogError("HomerunWeeklyRewardBoxUI Apply Error");
		}
	}

	// Default
	private void SetDefaultUI()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, 914034 );
		Unit.StringUIs.SetLabel( stringUIs, 1, 914035 );
		Unit.StringUIs.SetLabel( stringUIs, 2, 914036 );
		Unit.StringUIs.SetLabel( stringUIs, 3, 914040 );
		Unit.StringUIs.SetLabel( stringUIs, 4, 900951 );
	}

	private void SetTitle()
	{
		UIUtil.SetLabel( uiBoxFrame.Title, Utility.GetStringFormat(914033, rewardInfo.weeklyIndex) );
	}

	private void SetResultInfo()
	{
		int rank = rewardInfo.resultRecordInfo.rank;
		// A rank of 0 shows "-". Any other rank, for example 3, is passed into the format string.
		if( rank == 0 )
		{
			UIUtil.SetLabel( label_Rank, "-" );
		}
		else
		{
			UIUtil.SetLabel( label_Rank, Utility.GetStringFormat(900414, rank ) );
		}
		
		int value = rewardInfo.resultRecordInfo.value;
		// A record value of 0 likewise shows "-". Other values are formatted by GetMoneyText.
		if( value == 0 )
		{
			UIUtil.SetLabel( label_Record, "-" );
		}
		else
		{
			UIUtil.SetLabel( label_Record, Utility.GetMoneyText(value) );
		}
	}

	private void SetRewardItemInfo()
	{
		// Reward i fills slot i, so the slot order follows the list order.
		for( int i=0; i < rewardInfo.rewardItemInfo.GetRewardItemCount(); i++ )
		{
			int itemID = rewardInfo.rewardItemInfo.lstRewardItem[i].itemID;
			int itemCount = (int)rewardInfo.rewardItemInfo.lstRewardItem[i].itemCount;
			
			// Item Cell Setting.
			uiItemSlot[i].SetActive( true );
			SetItemIcon( uiItemSlot[i], itemID, itemCount );
		}

		// 필요하면 스크롤 바 옵션 하기.
		uiScrollView.ResetPosition();
		// Scrolling is enabled only when the grid has more than 4 children. With exactly 4 the
		// scroll view stays fixed.
		uiScrollView.scrollView.enabled = ( uiScrollView.grid.transform.childCount > 4 );
	}
	
	// Item Set.
	private void SetItemIcon( Unit.ItemUnitUI itemIcon, int itemID, int itemCount )
	{
		// The viewer and icon prefab are set before Apply.
		itemIcon.SetViewer( new Unit.ItemUnitUI.Viewer(true, true) );
		itemIcon.SetItemIconPrefab( new UIResc(AppResc.uiItemIcon128) );
		itemIcon.Apply( new ItemUnit(itemID, itemCount) );
	}

	//----------------------------------------------------------------------------------------------
	// Event
	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive( false );
	}

	//----------------------------------------------------------------------------------------------
	// Static

	public static HomerunWeeklyRewardBoxUI OpenDialog()
	{
		// The popup is filled with Apply only when ActiveUI returns it, and the result is returned
		// either way, possibly null.
		HomerunWeeklyRewardBoxUI popUp = MainUI.ActiveUI<HomerunWeeklyRewardBoxUI>( UI.HomerunWeeklyRewardBox, new UIResc("Homerun/HomerunWeeklyRewardBox") );
		if( null != popUp )
		{
			popUp.Apply();
		}
		return popUp;
	}
}
