/*
 * Fills a scrolling grid of ranking match rows from a WatchingRankInfoList. Awake attaches a frame
 * prefab and hooks up its close event, Init creates a pool of row objects, and Apply sets the
 * titles, empties the grid and adds one pooled row per match. Each row's enter click is relayed
 * through onEnterWatch. Open activates the box through MainUI and calls Apply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//===================================================
//	[[ Naming ]]
//		1. UI = WatchingRankListBox
//===================================================
public class WatchingRankListBoxUI : UIBase
{
	[Serializable]
	public class TopLabel
	{
		[SerializeField] private UILabel label_VersusWatchList;
		[SerializeField] private UILabel label_GameType;

		public	void Apply( WatchingRankInfoList vInfo )
		{
			// Example: versusType 0 picks string 900822 and any positive value picks 900823; the
			// result follows string 880003 after a space.
			string text		= string.Format("{0} {1}", Manage.Utility.GetString(880003), Manage.Utility.GetString(vInfo.versusType > 0 ? 900823 : 900822));
			
			UIUtil.SetLabel( label_GameType,			text );
			UIUtil.SetLabel( label_VersusWatchList,		972009	);
		}
	}

	public	System.Action<uint, int>	onEnterWatch;
	[SerializeField] private	EventDelegate			closeEvent;
	/// <summary>
	/// Created once in Load, called from Awake; Apply reads it.
	/// </summary>
	private	BoxBaseFrameRC			baseFrameRC;
	[SerializeField] private	UIScrollView			svList;
	[SerializeField] private	UIGrid					grid;
	[SerializeField] private	WatchingRankInfoList	rankListInfo;
	[SerializeField] private	TopLabel				topLabel;

	public	GameObjectPool	goPool		{ get; private set; }

	public override void Init()
	{
		// Apply takes its rows from this pool, so the pool must exist before Apply runs.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ( new UIResc("VersusViewBoxUI/RankListItem") ), 30, 30);
	}

	public	override bool		Shuts()
	{
		OnClickClose();
		return true;
	}

	public	void Apply( WatchingRankInfoList info )
	{
		baseFrameRC.onClose.Add(closeEvent);
		UIUtil.SetLabel( baseFrameRC.Title, 972010 ); //-- 대회 보기.
		topLabel.Apply(info);
		// Rows from the previous Apply go back to the pool, so reopening with a new list does not
		// stack rows.
		ClearPool();
		foreach( WatchingRankInfo item in info.matchInfo )
		{
			GameObject go = goPool.AddChild( grid.gameObject );
			if( null != go )
			{
				WatchingRankUserItemUI uiItem = go.GetComponent<WatchingRankUserItemUI>();
				if( null != uiItem )
				{
					uiItem.Apply(item);
					// Each row's enter click passes through OnEnterWatch to onEnterWatch with the
					// same arguments.
					uiItem.onEnter	= OnEnterWatch;
				}
			}
			grid.Reposition();
		}
		// The scroll view is reset once the grid holds every row.
		svList.ResetPosition();
	}

	private void	ClearPool()	{	goPool.Remove( grid.gameObject );	}

	private void OnEnterWatch( uint matchID, int userIndex )
	{
		if( onEnterWatch != null ) onEnterWatch( matchID, userIndex );
	}

	public	void	OnClickClose()
	{
		SetActive(false);
	}

	private void Awake()
	{
		Load();
	}

	//-----------------------------------------------------------------------
	//	static
	//-----------------------------------------------------------------------
	public	static	WatchingRankListBoxUI Open(WatchingRankInfoList rankListInfo)
	{
		WatchingRankListBoxUI ui = MainUI.ActiveUI<WatchingRankListBoxUI>( UI.WatchingRankListBoxUI, new UIResc("VersusViewBoxUI/WatchingListGroup") );
		if( null != ui )
		{
			ui.Apply(rankListInfo);
		}
		return ui;
	}

	private void Load()
	{
		// This guard makes the frame load only once per instance.
		if (baseFrameRC == null)
		{
			GameObject obj = Resources.Load("BoxUI/BoxBaseFrameRC") as GameObject;
			baseFrameRC = Instantiate(obj).GetComponent<BoxBaseFrameRC>();
			GameObjectUtil.AttachObject(gameObject, baseFrameRC.gameObject);

			baseFrameRC.onClose.Add(closeEvent);
		}
	}
}
