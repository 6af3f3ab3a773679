/*
 * Builds the main versus UI from two child panels, the top bar and the mode list, stored in slots
 * indexed by the UI enum. Init loads both prefabs and routes the mode list's clicks into this
 * class's public delegates, which VersusMainScene assigns. Each forwarder checks for a null
 * delegate, and most also play the OK sound. Apply fills both panels, while Refresh rebuilds only
 * the mode list.
 */
using UnityEngine;

using Versus;
using Match;

public class VersusMainSceneUI : UIManager
{
	/// <summary>
	/// Values act as slot indices for the child UIs, and Max is the slot count passed to NewBases.
	/// </summary>
	public enum UI
	{
		TopbarBox = 0,
		ModeInfo,
		Max,
	}

	public VersusTopbarBoxUI uiTopBarBox { get; private set; }
	public VersusModeInfoUI  uiVersusModeInfo { get; private set; }

	public dgOnClickPlayType onHistory;
	public dgOnClickRule onRule;
	public dgOnClickRoster onRosterChange;
	public dgOnClickButton onModeManage;
	public dgOnClickButton onMatchJoin;
	public dgOnClickButton onPrevResult;

	public dgOnUIEvent onClickRoomLock = null;
	public dgOnUIEvent onClickRoomCreate = null;
	public dgOnClickButton onClickQuickJoin = null;


	public override void Init()
    {
		// Slots are allocated before base.Init and before any Active call uses them.
		NewBases((int)UI.Max);

		base.Init();
		
		uiTopBarBox = Active<VersusTopbarBoxUI>((int)UI.TopbarBox, new UIResc("VersusTopbarBox"), null, true, false);
		if(null != uiTopBarBox)
		{
			uiTopBarBox.Init();
			uiTopBarBox.SetActive(true);
		}

		uiVersusModeInfo = Active<VersusModeInfoUI>((int)UI.ModeInfo, new UIResc("VersusModeInfo"), null, true, false);
		if(null != uiVersusModeInfo)
		{	
			uiVersusModeInfo.SetActive(true);
			uiVersusModeInfo.Init();

			uiVersusModeInfo.onRule				= OnClick_RuleChange;
			uiVersusModeInfo.onHistory			= OnClick_History;
			// The spelling onRotserChange is the field name in VersusModeInfoUI and is kept as
			// declared.
			uiVersusModeInfo.onRotserChange		= OnClick_RosterChange;
			uiVersusModeInfo.onModeManage		= OnClick_ModeManage;
			uiVersusModeInfo.onMatchJoin		= OnClick_MatchJoin;
			uiVersusModeInfo.onPrevResult		= OnClick_PrevResult;
		}		
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(VersusManager vsMgr)
	{
		uiTopBarBox.ApplyDateInfo(vsMgr.vsDescInfo);
		// The first draw passes true, so the refill timer shows until Execute passes the real
		// full-ticket state.
		uiTopBarBox.ApplyTicketInfo(vsMgr.vsDescInfo, true);

		uiVersusModeInfo.Apply();
	}

	public void Refresh()
	{
		uiVersusModeInfo.Apply();
	}

	/// <summary>
	/// Opens the item shop tab directly, while the empty-ticket path in the scene asks for
	/// confirmation first.
	/// </summary>
	public void OnClick_Ticket()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		ShopPopUp.Open(ShopTabName.eST_Item, 0);
	}

	/// <summary>
	/// Rule and roster changes forward without playing a sound, unlike the other click forwarders.
	/// </summary>
	void OnClick_RuleChange(eModeType eMode, GameRule eRule, eInningType inningType)
	{
		if(null != onRule)
		{
			onRule(eMode, eRule, inningType);
		}
	}

	void OnClick_History(PlayType ePlay)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(null != onHistory)
		{
			onHistory(ePlay);
		}
	}

	void OnClick_RosterChange(eModeType eMode, IVersusMode uiVsMode)
	{
		if(null != onRosterChange)
		{
			onRosterChange(eMode, uiVsMode);
		}
	}

	void OnClick_ModeManage(eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(null != onModeManage)
		{
			onModeManage(eMode);
		}
	}

	void OnClick_MatchJoin(eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(null != onMatchJoin)
		{
			onMatchJoin(eMode);
		}
	}

	void OnClick_PrevResult(eModeType eMode)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(null != onPrevResult)
		{
			onPrevResult(eMode);
		}
	}
}
