/*
 * Runs a draft screen in which the player picks one of the offered cards per step, and afterwards
 * shows the cards obtained. Open calls Active with a DraftSelectInfo and, optionally, the card
 * just picked. Active copies the info into its own seInfo, builds up the obtained cards, and shows
 * the offered selectCards while not isEnd, or the obtained cards once it is. A click records a
 * 1-based selIndex, and OnClick_Next sends it with GProtocol.OnSend_N_CARD_SELECT. At the end of a
 * roster pack, EffectCardDraft_SE_Result2 plays the result and its finish callback sets bFinish,
 * which Close needs.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;
using Net;

public class EffectCardDraft_SE : UIBase
{
	[SerializeField]
	GameObject eff_Card_Add;

	[SerializeField]
	UIGrid grid;

	[SerializeField]
	TweenPosition tween;

	[SerializeField]
	GameObject[] cardList;

	[SerializeField]
	GameObject goNext;

	[SerializeField]
	GameObject goResult;

	[SerializeField]
	GameObject goResult2;

	[SerializeField]
	UILabel Label_Select;

	[SerializeField]
	UILabel Label_SelectPosition;

	[SerializeField]
	UILabel Label_StepTitle;
	
	[SerializeField]
	UILabel Label_Step;

	[SerializeField]
	UILabel Label_Result;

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

	long totalPrice;	//카드 총금액
	DualCardItem[] cardObjList;
	/// <summary>
	/// 0 means nothing is selected. Otherwise it holds the slot index plus one, which is the value
	/// OnClick_Next sends. It is reset on every Active call.
	/// </summary>
	int selIndex;
	/// <summary>
	/// Created on the first Active call. On each call after that, its scalar fields and selectCards
	/// are overwritten, while obtainCards is either cleared or appended to.
	/// </summary>
	DraftSelectInfo seInfo;
	List<PlayerBase> cards;
	ItemTBLData itemdata;
	/// <summary>
	/// Set only by OnResult2Finish. Close checks it only for roster packs at the end.
	/// </summary>
	bool bFinish;		// 로스터 한정 연출이 다 끝났는지

	public void Active(DraftSelectInfo info, PlayerBase selCard)
	{
		if(seInfo == null)
			seInfo = new DraftSelectInfo(5);

		selIndex = 0;
		seInfo.openItemID = info.openItemID;
		seInfo.selectCount = info.selectCount;
		seInfo.openItemCount = info.openItemCount;
		seInfo.selectCards = info.selectCards;
		// 로스터,옵션별 분기 처리 (( 카드에서 하나씩 뽑을때는 처리 해주고 로스터,옵션별 정보 들고 왔을때는 3장 다 보여줘야함 )) 
		if(selCard == null)
			seInfo.obtainCards.Clear();

		// Example of the build-up: obtained [A], info.obtainCards [B] and selCard C give [A, B,
		// C]. A call without selCard starts from an empty list, so [B] becomes the whole result.
		if(info.obtainCards.Count > 0)
		{
			for(int i=0; i<info.obtainCards.Count; ++i)
				seInfo.obtainCards.Add(info.obtainCards[i]);
		}

		//카드 초기화
		InitCardList();
		if(selCard != null)
			seInfo.obtainCards.Add(selCard);

		// 표시할 카드 정보 체크(끝나면 얻은 카드 정보이고 진행중이면 3장의 정보)
		if(seInfo.isEnd == false)
			cards = seInfo.selectCards;
		else
			cards = seInfo.obtainCards;

		// If the item id has no table row, Active stops here. The obtained cards and the cards
		// list have already been updated, but the slots, labels, sounds and buttons keep their
		// previous state.
		itemdata = ItemTBL.GetData(seInfo.openItemID);
		if (null == itemdata)
		{
			return;
		}

		// Slots are filled while selecting, and at the end for every pack except roster packs. A
		// roster pack's end screen is goResult2, so its slots stay hidden and the price label
		// shows 0.
		ActiveCardObjList(false);
		totalPrice = 0;

		//로스터면 SetCardList실행하지않게수정
		if(seInfo.isEnd == false)
			SetCardList();
		else if(itemdata.effectCategory != ITEM_EFFECT_CATEGORY.CardPack_Roster)
			SetCardList();

		//카드 선택중에만 동작하는 tween을 false로 해준다
		tween.enabled = !seInfo.isEnd;
		

		UIUtil.SetLabel(Label_Select, 925591, CustomColor.Color_07);

		// For a roster pack, the position description for the current selectCount step comes from
		// RuleRosterTBL. If there is no row, the label is left as it was.
		if(itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster)
		{
			RuleRosterData rosterData = RuleRosterTBL.GetData(itemdata.itemEffectValue, seInfo.selectCount);
			if(null != rosterData)
			{
				UIUtil.SetActive(Label_SelectPosition, true);
				UIUtil.SetLabel(Label_SelectPosition, rosterData.desc, CustomColor.Color_07);
			}
		}
		else
		{
			UIUtil.SetActive(Label_SelectPosition, false);
		}

		UIUtil.SetLabel(Label_Auction_Price, Utility.GetMoneyText(totalPrice), CustomColor.Color_01);

		UIUtil.SetLabel(Label_StepTitle, 925592, CustomColor.Color_07);
		// The step label receives selectCount and openItemCount as its two format arguments.
		UIUtil.SetLabel(Label_Step, Utility.GetStringFormat(925593, seInfo.selectCount, seInfo.openItemCount));


		UIUtil.SetLabel(button_Next, "Label", 925594);
		UIUtil.SetLabel(Label_Auction_Price_Title, 925542);
		UIUtil.SetLabel(button_Close, "Label", 900081);

		UIUtil.SetLabel(Label_Result, 925595, CustomColor.Color_12);

		if(selCard == null)
			AppSound.PlayUISound(UIEffectSound.TeamPackage25);	//혜택 오픈 사운드
		else
			AppSound.PlayUISound(UIEffectSound.TeamPackage26);	//드래프트 선택 사운드

		// While selecting, both result panels are hidden and goNext is shown. At the end goNext is
		// hidden, roster packs go to goResult2 and all other packs go to goResult.
		if(seInfo.isEnd == false)
		{
			UIUtil.SetActive(goResult, false);
			UIUtil.SetActive(goResult2, false);
			UIUtil.SetActive(goNext, true);
		}
		else
		{
			// 로스터 한정 연출은 따로 빼서 처리 해줌 
			if(itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster)
			{
				UIUtil.SetActive(goResult2, true);
				UIUtil.SetActive(goResult, false);

				// Result2 places its cards one by one and calls OnResult2Finish after the last
				// one, which lets Close proceed.
				EffectCardDraft_SE_Result2 resultEffect = goResult2.GetComponent<EffectCardDraft_SE_Result2>();
				resultEffect.ApplyData(itemdata, cards, OnResult2Finish);
				AppSound.PlayUISound(UIEffectSound.TeamPackage25);	//혜택 오픈 사운드
			}
			else
			{
				UIUtil.SetActive(goResult, true);
				UIUtil.SetActive(goResult2, false);
			}

			UIUtil.SetActive(goNext, false);
		}

		// Next is hidden on every Active call. Only a card click during selection shows it again,
		// so a step cannot be confirmed before a card is picked.
		UIUtil.SetActive(button_Next.gameObject, false);
	}

	void OnResult2Finish()
	{
		bFinish = true;
	}

	void InitCardList()
	{
		if(cardObjList == null)
		{
			cardObjList = new DualCardItem[cardList.Length];
			for(int i=0; i<cardObjList.Length; i++)
			{
				cardObjList[i] = Instantiate(dualCard);
				// Each instance reports its own slot index to OnClick_Select when clicked.
				cardObjList[i].ApplyClickEvent(OnClick_Select, i);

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
		// Every card in cards is shown by its list index and added to totalPrice. ApplyCardInfo
		// calls Debug.DebugBreak for an index of 5 or more.
		for(int i=0; i<cards.Count; ++i)
		{
			//나머지 정보 설정
			ApplyCardInfo(i, cards[i]);

			totalPrice += cards[i].price;
		}

		grid.repositionNow = true;
	}

	
	void ApplyCardInfo(int index, PlayerBase pb)
	{
		if(index>=5)
			Debug.DebugBreak();

		GameObject card	= cardList[index];
		UIUtil.SetActive(card, true);

		//나머지 정보 설정
		cardObjList[index].Apply(pb);

		UIUtil.SetLabel(card, "Label_Auction_Price", Utility.GetMoneyText(pb.price));
		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "Eff_AddEffect_Good"), pb.isGoodCard);

		// All three selection effects are reset, and EffectResult is shown only at the end.
		// ShowFinish then runs once the slot's Animation stops, through EffectCardDraft_SE_Ani.
		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectShow"), false);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectSelect"), false);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectUnSelect"), false);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectResult"), seInfo.isEnd);

		EffectCardDraft_SE_Ani ani = card.GetComponent<EffectCardDraft_SE_Ani>();
		ani.Apply(ShowFinish, index);
	}

	void ShowFinish(int idx)
	{
		GameObject card = cardList[idx];
		if(card != null)
		{
			// After the slot animation, EffectShow appears only while selecting.
			UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectShow"), seInfo.isEnd ? false : true);
		}
	}

	void ApplyCardSelect(int index)
	{
		tween.enabled = false;

		if(seInfo.isEnd == false)
		{
			// Clicking the already selected slot again calls OnSwitch on it. Either way, selIndex
			// becomes index + 1. Example: clicking slot 2 sets selIndex to 3, and clicking it a
			// second time calls OnSwitch and keeps 3. At the end, every click only calls OnSwitch.
			if(index+1 == selIndex)
			{
				cardObjList[index].OnSwitch();
			}

			selIndex = index + 1;
			UIUtil.SetActive(button_Next.gameObject, true);
		}
		else
		{
			cardObjList[index].OnSwitch();
		}

		// While selecting, the clicked slot shows EffectSelect and the others show EffectUnSelect.
		// At the end, all three effects are hidden on these slots.
		for(int i=0; i<seInfo.selectCards.Count; ++i)
		{
			GameObject card = cardList[i];

			UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectShow"), false);
			UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectSelect"), (i==index) ? (seInfo.isEnd ? false : true) : false);
			UIUtil.SetActive(GameObjectUtil.FindChildByName(card, "EffectUnSelect"), (i==index) ? false : (seInfo.isEnd ? false : true));
		}

		AppSound.PlayUISound(UIEffectSound.Ok);	//선택 활성화
	}

	void Close()
	{
		// Close is blocked while selecting, and for a roster pack until Result2 has finished.
		// After that it is still blocked while either add animation plays.
		if(null != seInfo)
		{
			if(seInfo.isEnd == false)
			{
				return;
			}
			else if(itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster && bFinish == false)
			{
				return;
			}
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

	public void OnClick_Select(int idx)
	{
		ApplyCardSelect(idx);
	}
	
	public void OnClick_Next()	//다음 키
	{
		Animation anim = eff_Card_Add.GetComponent<Animation>();
		
		if(null != anim)
		{
			//anim.stop 이 안먹히길래 조건 추가함
			if(anim.IsPlaying("Eff_Card_Add_SE_01"))
			{
				return;
			}
		}

		// Nothing is sent until a card has been clicked. The value sent is the 1-based slot
		// number.
		if(selIndex > 0)
		{
			AppSound.PlayUISound(UIEffectSound.MenuSelect);
			GProtocol.OnSend_N_CARD_SELECT(selIndex);
		}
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
	
	public static EffectCardDraft_SE Open(DraftSelectInfo info, PlayerBase selCard)
	{
		var ui = MainUI.ActiveUI<EffectCardDraft_SE>(UI.CardDraft_SE, new UIResc("EffectUI/EffectCardDraft_SE"), true);
		if(null != ui)
		{
			ui.Active(info, selCard);
		}
		
		return ui;
	}
}
