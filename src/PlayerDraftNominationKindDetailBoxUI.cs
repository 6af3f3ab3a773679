/*
 * Popup listing nomination counts for every player kind. Open activates it through MainUI and
 * fills it. Apply clears the scroll view, adds one row per kind ID and resets the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 드래프트(Draft) - 종류별 지명정보 표시(상세)
/// </summary>
public class PlayerDraftNominationKindDetailBoxUI : UIBase
{
	[SerializeField]	private	Unit.ScrollViewUI					scrollView;
	[SerializeField]	private	UILabel								label_Guide;

//───────────────────────────
	public	override	void	Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Guide, 934101);
		scrollView.Init();
		scrollView.MakeGameObjectPool(12, 5);
	}

	public	override	void	Clear()
	{
		base.Clear();
	}

	public	override	bool	Shuts()
	{
		Close();
		return true;
	}

//───────────────────────────
	public void Apply(PlayerDraft.SetInfo setInfo)
	{
		List<int> lstKind = PlayerDefineKindTBL.GetAllKindID();

		// A null kind list returns early, leaving the previous rows in place.
		if (lstKind == null) return;
	
		scrollView.RemoveAll();
		for(int i=0; i<lstKind.Count; ++i)
		{
			PlayerDraftNominationKindDetailItemUI	item = scrollView.AddItem<PlayerDraftNominationKindDetailItemUI>();

			item.Apply(lstKind[i], setInfo);
		}
		// Both position calls run after all rows are added so the layout reflects the full list.
		scrollView.ResetPosition();
		scrollView.Reposition();
	}

	public void OnClickClose()
	{
		Close();
	}

//───────────────────────────
	public static	void	Open(PlayerDraft.SetInfo setInfo)
	{
		PlayerDraftNominationKindDetailBoxUI	inst;
		
		inst = MainUI.ActiveUI<PlayerDraftNominationKindDetailBoxUI>(UI.PlayerDraftNominationKindDetailBoxUI, new UIResc("PlayerDraft/PlayerDraftNominationKindDetailBoxUI"), true, false);
		if (inst != null) {
			inst.Apply(setInfo);
		}
	}

	public static	void	Close()
	{
		MainUI.InactiveUI<PlayerDraftNominationKindDetailBoxUI>(UI.PlayerDraftNominationKindDetailBoxUI);
	}
}
