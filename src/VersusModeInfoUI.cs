/*
 * Builds the list of versus modes as pooled items under a grid. Apply returns every item to the
 * pool, then adds one item each for the simulation and action modes, filled from the VersusManager
 * singleton. Each item's clicks are routed to the forwarders here, which pass them up through
 * public delegates when those are set. Layout is deferred by flagging the grid to reposition
 * rather than repositioning at once.
 */
using UnityEngine;
using System.Collections.Generic;

using Versus;
using Match;

public class VersusModeInfoUI : UIBase
{
	[SerializeField]
	UIGrid					uiGrid = null;
	[SerializeField]
	UIBase					prefab_ListItem;

	GameObjectPool			pool_ListItem;

	public dgOnClickRule		onRule		= null;
	public dgOnClickPlayType	onHistory	= null;
	public dgOnClickRoster		onRotserChange	= null;
	public dgOnClickButton		onModeManage	= null;
	public dgOnClickButton		onMatchJoin		= null;
	public dgOnClickButton		onPrevResult	= null;

	private VersusManager	versusMgr{get{return Singleton<VersusManager>.Inst;}}

	//Main Function -----------------------------------
	public override void Init()
	{
		base.Init ();

		// The pool is created only once, so repeated Init calls reuse it.
		if (null == pool_ListItem)
		{
			pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
		}
	}

	public override void Clear ()
    {
		base.Clear();
	}

	//Inside Function ---------------------------------
	void ClearListItem()
	{
		// The grid is repositioned only when Remove reports that something was taken from it.
		if( pool_ListItem.Remove(uiGrid.gameObject))
		{
			uiGrid.Reposition();
		}
	}

	//Interface Function --------------------------
	public void Apply()
	{
		ClearListItem();

		// Indexes 0 through 3 are cast to eModeType. Only Simulation and Action add items, and the
		// list follows their numeric order.
		for( int i = 0 ; i < 4; ++i)
		{
			switch ((eModeType) i)
			{
				case eModeType.Simulation: this.AddItem(versusMgr.vsSimulation); break;
				case eModeType.Action: this.AddItem(versusMgr.vsAction); break;
			}
		}

		RefreshUI();
	}
	
	void AddItem(VersusInfo vsInfo)
	{
		GameObject item = pool_ListItem.AddChild(uiGrid.gameObject);
		if(null != item)
		{
			VersusMainListItem ui = item.GetComponent<VersusMainListItem>();
			if(null != ui)
			{
				ui.Apply(vsInfo);

				// Handlers are reassigned on every Apply, since pooled items can come back from
				// earlier use.
				ui.onRule				= OnClick_RuleChange;
				ui.onHistory			= OnClick_History;
				ui.onRotserChange		= OnClick_RosterChange;
				ui.onModeManage			= OnClick_ModeManage;
				ui.onMatchJoin			= OnClick_MatchJoin;
				ui.onPrevResult			= OnClick_PrevResult;

				//for Debug.
				ui.name = "VersusMainListItem_" + ((vsInfo.modeType == eModeType.Simulation)? "0":"1");
			}
		}
	}

    private void RefreshUI() {
        if (uiGrid != null) {
            // Sets a flag so the grid lays items out on its next update, not during this call.
            uiGrid.repositionNow = true;
        }
    }


	public void OnClickSoundOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClickSoundChoice()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnClick_RuleChange(eModeType type, GameRule rule, eInningType inningType)
	{
		if(null != onRule)
		{
			onRule(type, rule, inningType);
		}
	}

	public void OnClick_History(PlayType type)
	{
		if(null != onHistory)
		{
			onHistory(type);
		}
	}

	public void OnClick_RosterChange(eModeType type, IVersusMode uiVsMode)
	{
		if(null != onRotserChange)
		{
			onRotserChange(type, uiVsMode);
		}
    }

	public void OnClick_ModeManage(eModeType type)
    {
		if(null != onModeManage)
		{
			onModeManage(type);
		}
	}

	public void OnClick_MatchJoin(eModeType type)
	{
		if(null != onMatchJoin)
		{
			onMatchJoin(type);
		}
	}

	public void OnClick_PrevResult(eModeType type)
	{
		if(null != onPrevResult)
		{
			onPrevResult(type);
		}
	}
}
