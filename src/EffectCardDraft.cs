/*
 * Shows drafted player cards a page at a time, with at most cardList.Length cards per page. Open
 * calls Active with the caller's list. Each Active call takes cards off the front of that same
 * list, fills the slots, sums the page's prices, and shows Next while cards remain or Close once
 * none do. OnClick_Next starts the second add animation and calls Active again for the next page.
 * Close hides the UI only when the list is empty and no add animation is playing.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

public class EffectCardDraft : UIBase
{
	[SerializeField]
	GameObject eff_Card_Add;

	[SerializeField]
	UIGrid grid;

	[SerializeField]
	GameObject[] cardList;

	[SerializeField]
	UILabel Label_Auction_Price;

	[SerializeField]
	UILabel Label_Auction_Price_Title;

	[SerializeField]
	DualCardItem dualCard;

	[SerializeField]
	GameObject button_Close;

	[SerializeField]
	GameObject button_Next;

	/// <summary>
	/// Reset in every Active call, so it holds only the sum for the current page.
	/// </summary>
	long totalPrice;
	DualCardItem[] cardObjList;
	/// <summary>
	/// This is the list object the caller passed in. SetCardList removes shown cards from it, so
	/// its Count is the number of cards still waiting.
	/// </summary>
	List<PlayerBase> pbList;

	public void Active(List<PlayerBase> obtainCards, bool firstLoad)
	{
		pbList = obtainCards;

		UIUtil.SetLabel(button_Close, "Label", 900081);
		UIUtil.SetLabel(button_Next, "Label", 911107);
		UIUtil.SetLabel(Label_Auction_Price_Title, 925542);

		//카드 초기화
		InitCardList();

		if(firstLoad == true)
			AppSound.PlayUISound(UIEffectSound.Get_Player);
		else
			AppSound.PlayUISound(UIEffectSound.Get_Player2);
		
		// All slots are hidden first, so a short last page leaves its unused slots hidden.
		ActiveCardObjList(false);
		totalPrice = 0;
		SetCardList();
		
		UIUtil.SetLabel(Label_Auction_Price, Utility.GetMoneyText(totalPrice), CustomColor.Color_01);
		
		ActiveButton();
	}

	void InitCardList()
	{
		// Card instances are created once per UI instance and reused on every page. Each is
		// parented under its slot's CardPos child, at zero offset and unit scale, when that child
		// exists.
		if(cardObjList == null)
		{
			cardObjList = new DualCardItem[cardList.Length];
			for(int i=0; i<cardObjList.Length; i++)
			{
				cardObjList[i] = Instantiate(dualCard);
				
				GameObject content = GameObjectUtil.FindChildByName(cardList[i], "CardPos");
				if(null != content)
				{
					cardObjList[i].transform.parent = content.transform;
					cardObjList[i].transform.localPosition = Vector3.zero;
					cardObjList[i].transform.localScale = Vector3.one;
				}
				
				UIWidget widget = cardObjList[i].GetComponent<UIWidget>();
				if(null != widget)
				{
					widget.depth = 3500;  
				}
			}
		}
	}

	void ActiveCardObjList(bool active)
	{
		for(int i=0; i<cardList.Length; i++)
		{
			UIUtil.SetActive(cardList[i], active);
		}
	}
	
	void SetCardList()
	{
		// 기존 한개씩 추가에서 2개가 추가가 되어 처리 
		int len = pbList.Count > cardList.Length ? cardList.Length : pbList.Count;
		// The page size is capped at the slot count, and index 0 is read each time because the
		// front card is removed. Example: with 7 cards and 5 slots, the first page shows 5 and
		// leaves 2. The next page shows 2, and the other 3 slots stay hidden.
		for(int i=0; i<len; ++i)
		{
			var data = pbList[0];
			ApplyCardInfo(i, data);
			totalPrice += data.price;
			pbList.RemoveAt(0);
		}

		grid.repositionNow = true;
	}


	void ApplyCardInfo(int index, PlayerBase pb)
	{
		GameObject card = cardList[index];

		UIUtil.SetActive(card, true);

		//나머지 정보 설정
		cardObjList[index].Apply(pb);
		UIUtil.SetLabel(card, "Label_Auction_Price_Title", string.Empty);
		UIUtil.SetLabel(card, "Label_Auction_Price", Utility.GetMoneyText(pb.price));

		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "Eff_AddEffect_Good"), pb.isGoodCard);
	}

	void ActiveButton()
	{
		// Next is offered while cards remain; Close is offered only after the last page.
		if(pbList.Count == 0)
		{
			UIUtil.SetActive(button_Next, false);
			UIUtil.SetActive(button_Close, true);
		}
		else
		{
			UIUtil.SetActive(button_Next, true);
			UIUtil.SetActive(button_Close, false);
		}
	}

	void Close()
	{
		// Close is refused while cards remain or while either add animation is playing.
		if(pbList != null && pbList.Count != 0)
		{
			return;
		}

		Animation anim = eff_Card_Add.GetComponent<Animation>();
		if (null != anim && false != anim.IsPlaying("Eff_Card_Add_01"))
		{
			return;
		}
		
		anim = eff_Card_Add.GetComponent<Animation>();
		if (null != anim && false != anim.IsPlaying("Eff_Card_Add_02"))
		{
			return;
		}


        AppSound.PlayUISound(UIEffectSound.Cancel);
        UIUtil.SetActive(this, false);
	}

	#region UIEvent
	
	public void OnClick_Next()	//다음 키
	{
		Animation anim = eff_Card_Add.GetComponent<Animation>();
		
		if(null != anim)
		{
			//anim.stop 이 안먹히길래 조건 추가함
			if(anim.IsPlaying("Eff_Card_Add_01"))
			{
				return;
			}
			
			// Clicks during the first add animation are ignored. Without an Animation component,
			// the next page still loads.
			anim.Play("Eff_Card_Add_02");
		}
		
		Active(pbList, false);
		
		
	}
	
	public void OnClick_Close()
	{
		Close();
	}
	
	
	#endregion
	
	
	#region Override
	
	public override void Init()
	{
		base.Init();
	}

    public override bool Shuts()
    {
		// Shuts returns true even when Close refuses to hide the screen.
		Close();
		return true;
	}
	
	
#endregion
	
	public static EffectCardDraft Open(List<PlayerBase> obtainCards)
	{
		var ui = MainUI.ActiveUI<EffectCardDraft>(UI.CardDraft, new UIResc("EffectUI/EffectCardDraft"), true);
		if(null != ui)
		{
			ui.Active(obtainCards, true);
		}
		
		return ui;
	}
}
