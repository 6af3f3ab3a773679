/*
 * Lists the trade offers as a grid of pooled item views and lets the player pick one by its offer
 * index before confirming. Apply clears the previous items, stores the callbacks and builds one
 * item per non-null offer; with a single offer it also preselects one. selIdx holds the choice,
 * with 0 meaning none. It drives which item is highlighted and whether OK is enabled. OK and
 * re-offer report back through the stored callbacks. Init must run before Apply, because Clear and
 * Apply_Pool use the pool that Init creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeSuggestUI : UIBase
{
	#region subClasses
	public	class					SuggestData
	{
		public	byte				btOfferIndex = 0;
		public	byte				btOfferType = 0;
		public	int					nPlayerUID = 0;
		public	long				nObtainMoney = 0;
	}
	#endregion

	#region enumerators
	public	enum					SUGGEST_STATE : int
	{
		eSS_TEAM					= 0,
		eSS_PLAYER,
	};
	#endregion

	public	delegate	void		dgOnClickEventIndex(int nIndex);

	#region baseMethod
	public	dgOnUIEventArg1			onClickSuggestReOffer;
	public	dgOnClickEventIndex		onClickSuggestComplete;
	public	dgOnUIEvent				onClickSuggestShoAll;


	[SerializeField]
	private	UIGrid					grid;
	[SerializeField]
	private	GameObject				prefab;
	private	GameObjectPool			pool = null;

	private	List<PlayerTradeSuggestItemUI>		lstSuggest = new List<PlayerTradeSuggestItemUI>();
	private	List<TradeSuggestData>	lstData;

	[SerializeField]
	private	UILabel					label_Title;

	[SerializeField]
	private	UILabel					label_Guide1;

	[SerializeField]
	private	UIButton				btn_ReOffer;
	[SerializeField]
	private	UIButton				btn_OK;

	[SerializeField]
	private	UILabel					label_OK;

	[SerializeField]
	private	UILabel					label_ReOffer;
	// dataDefine
	private	int						selIdx = 0;
	#endregion

	#region baseMethod
	public	override	void		Init()
	{
		base.Init();

		Init_StaticText();
		// The pool is created only once, so repeated Init calls reuse it.
		if(null == pool)
			pool = GameObjectPool.MakeComponent(gameObject, prefab, 3, 1);

		this.selIdx = 0;
		Apply_BtnState();
	}
	public	override	void		Clear()
	{
		base.Clear();

		selIdx = 0;
		Clear_SuggestList();

		pool.Remove(grid.gameObject);

	}
	private	void				Clear_SuggestList()
	{
		foreach(var elem in lstSuggest)
		{
			elem.Clear();
		}
		lstSuggest.Clear();
	}
	private	void				Init_StaticText()
	{
		UIUtil.SetLabel(label_Title, 925717);
		UIUtil.SetLabel(label_Guide1, 925716);

		UIUtil.SetLabel(label_OK, 900081);
		UIUtil.SetLabel(label_ReOffer, 925718);
	}
	#endregion

	#region publicMethod
	public	void				Apply(List<TradeSuggestData> lstData, dgOnClickEventIndex dgselect, dgOnUIEventArg1 dgreoffer = null, bool IsReOffer = false)
	{
		// A null list returns before Clear runs, so the previous offers and callbacks stay in
		// place.
		if(null == lstData)
			return;

		Clear();

		this.lstData						= lstData;
		this.onClickSuggestComplete			= dgselect;
		this.onClickSuggestReOffer			= dgreoffer;

		// The re-offer button is enabled and shown only when this is not already a re-offer.
		UIUtil.SetButton(btn_ReOffer, !IsReOffer, 925718, !IsReOffer ? CustomColor.Color_07 : CustomColor.Color_02);
		UIUtil.SetActive(btn_ReOffer, !IsReOffer);

		Apply_BtnState();

		Apply_Pool(this.lstData);

		// With one offer, index 1 is preselected so the player can confirm straight away.
		if(lstData.Count == 1)
		{
			SelectPlayer(1);
		}

	}
	private	void				Apply_Pool(List<TradeSuggestData> lstData)
	{
		for(int i = 0; i < lstData.Count; i++)
		{
			if(null == lstData[i])
				continue;

			// If the pool returns nothing, or the object lacks the item component, building stops
			// here. The grid width and reposition below are then skipped.
			GameObject obj		= pool.AddChild(grid.gameObject);
			if(null == obj)
				return;

			PlayerTradeSuggestItemUI item	= obj.GetComponent<PlayerTradeSuggestItemUI>();
			if(null == item)
				return;

			item.onSelect		= OnClick_ListItem;
			item.Apply(lstData[i]);

			lstSuggest.Add(item);
		}

		// The cell width uses the raw list count, null entries included: four or more entries use
		// 186, and up to three use 244.
		grid.cellWidth			= (3 < lstData.Count ? 186 : 244);
		grid.repositionNow		= true;
	}

	private	void			Apply_BtnState()
	{
		UIUtil.SetButton(btn_OK, 0 != selIdx, 900081, 0 != selIdx ? CustomColor.Color_07 : CustomColor.Color_02);
	}

	private	void			Apply_SelectedCardState(int idx)
	{
		for(int i = 0; i < lstSuggest.Count; i++)
		{
			lstSuggest[i].SetSelected(idx == lstSuggest[i].idx);
		}
	}

	private	int				GetOffer(int playerUID)
	{
		foreach(var data in lstData)
		{
			if(data.nPlayerUID == playerUID)
				return data.btOfferIndex;		
		}
		return -1;
	}

	private	void			SelectPlayer(int idx)
	{
		// Selecting the current index does nothing, so a repeat click does not refresh the items.
		if(selIdx == idx)
			return;

		selIdx = idx;
		Apply_SelectedCardState(idx);
		Apply_BtnState();
	}

	#endregion

	#region eventHandler
	private	void			OnClick_ListItem(int idx)
	{
		SelectPlayer(idx);
	}

	// 재요청버튼
	public	void			OnClick_ReqeustSuggest()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(null != onClickSuggestReOffer)
			onClickSuggestReOffer(lstSuggest.Count);
	}

	// Suggest 완료.
	public void OnClick_OK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// selIdx 0 means no choice has been made, so OK shows a message instead of completing.
		if(0 >= selIdx)
		{
			MessageUI.Active(925730);
			return;
		}

		if(null != onClickSuggestComplete)
		{
			onClickSuggestComplete(selIdx);
		}
	}
	#endregion
}
