/*
 * Shows obtained staff cards page by page. Each page fills up to cardList.Length slots from the
 * front of the shared list and removes what it shows, so the list's count is the number of cards
 * still waiting. Open activates the UI and calls Active, which resets the front/back state, builds
 * one card view per slot on first use, hides every slot, and then fills and re-shows as many slots
 * as the page needs. Next plays the add-card animation and calls Active again with the shrinking
 * list. Close only goes ahead once the list is null or empty and neither add-card clip is playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectCardDraft_Staff : UIBase
{
	[SerializeField] private GameObject eff_Card_Add;

	[SerializeField] private UIGrid grid;

	[SerializeField] private GameObject[] cardList;
	[SerializeField] private StaffDualCardUI prefab_Card;

	[SerializeField] private GameObject button_Close;
	[SerializeField] private GameObject button_Next;

	[SerializeField] private UILabel label_FrontBack;

	private long totalPrice;

	private StaffDualCardUI[] cardObjList;

	/// <summary>
	/// Same list object the caller passed in; SetCardList removes the entries it displays, so the
	/// caller's list shrinks as pages are shown.
	/// </summary>
	private List<StaffBase> sbList;

	public bool isFront { get; private set; }
	public bool isBack { get; private set; }
	/// <summary>
	/// Side that the all-flip button applies next; toggled by that button and overwritten by
	/// OnCardClickEvent whenever every valid card shows the same side.
	/// </summary>
	public bool isCurrFront { get; private set; }


	public void Active (List<StaffBase> obtainCards, bool firstLoad)
	{
		sbList = obtainCards;

		// 기본 설정은 앞면
		isCurrFront = true;
		SetButtonFrontBack(isCurrFront);

		// 버튼 텍스트 체크
		UIUtil.SetLabel(button_Close, "Label", 900081);
		UIUtil.SetLabel(button_Next, "Label", 911107);

		// Card views are built only on the first Active call and are reused by every later page.
		InitCardList();

		if (firstLoad) {
			 AppSound.PlayUISound(UIEffectSound.Get_Player, true);
		} else {
			 AppSound.PlayUISound(UIEffectSound.Get_Player2, true);
		}

		// Every slot is hidden first, so slots beyond this page's cards stay hidden; ApplyCardInfo
		// turns back on only the slots it fills.
		ActiveCardObjList(false);
		totalPrice = 0;

		SetCardList();
		ActiveButton();
	}

	private void InitCardList ()
	{
		if (null == cardObjList) {
			// One view per slot, parented under that slot's CardPos child at zero offset and unit
			// scale; if CardPos is missing, the view is left unparented and gets no click
			// callback, though its depth is still set.
			cardObjList = new StaffDualCardUI[cardList.Length];
			for (int i = 0; i < cardObjList.Length; i++) {
				cardObjList[i] = Object.Instantiate(prefab_Card);

				GameObject parent = GameObjectUtil.FindChildByName(cardList[i], "CardPos");
				if (null != parent) {
					cardObjList[i].transform.parent = parent.transform;
					cardObjList[i].transform.localPosition = Vector3.zero;
					cardObjList[i].transform.localScale = Vector3.one;
					cardObjList[i].onClickEvent = OnCardClickEvent;
				}

				UIWidget widget = cardObjList[i].GetComponent<UIWidget>();
				if (null != widget) {
					widget.depth = 3500;
				}
			}
		}
	}

	private void ActiveCardObjList (bool active)
	{
		for (int i = 0; i < cardList.Length; i++) {
			UIUtil.SetActive(cardList[i], active);
		}
	}

	private void SetCardList ()
	{
		// Takes the smaller of remaining cards and slot count, e.g. 7 cards with 5 slots shows 5
		// now and leaves 2 in sbList for Next.
		int cardListLen = (sbList.Count > cardList.Length) ? cardList.Length : sbList.Count;

		for (int i = 0; i < cardListLen; i++) {
			// Index 0 is always read because the previous iteration removed the head, so slot i
			// receives the i-th card of this page.
			StaffBase sb = sbList[0];
			ApplyCardInfo(i, sb);
			sbList.RemoveAt(0);	// 강제로 정보 제거한다
		}

		grid.repositionNow = true;
	}

	private void ApplyCardInfo (int index, StaffBase sb)
	{
		GameObject cardObj = cardList[index];
		UIUtil.SetActive(cardObj, true);

		// 공용
		cardObjList[index].Apply(sb);

		// 우수 카드 아이콘 처리
		UIUtil.SetActive(GameObjectUtil.FindChildByName(cardObj, "Eff_AddEffect_Good"), false);
	}

	private void ActiveButton ()
	{
		// Next stays visible while cards are still waiting; Close appears only once the list is
		// empty.
		if (sbList.Count == 0) {
			UIUtil.SetActive(button_Next, false);
			UIUtil.SetActive(button_Close, true);
		} else {
			UIUtil.SetActive(button_Next, true);
			UIUtil.SetActive(button_Close, false);
		}
	}

	private void Close ()
	{
		// Refuses to close while unshown cards remain or while either add-card clip is playing, so
		// the player cannot skip the sequence.
		if (null != sbList && sbList.Count > 0)
			return;

		// 카드 추가 시퀀스 중엔 Close 금지
		Animation anim = eff_Card_Add.GetComponent<Animation>();
		if (null != anim && anim.IsPlaying("Eff_Card_Add_01"))
			return;

		anim = eff_Card_Add.GetComponent<Animation>();
		if (null != anim && anim.IsPlaying("Eff_Card_Add_02"))
			return;

		AppSound.PlayUISound(UIEffectSound.Cancel, true);		
		UIUtil.SetActive(this, false);
	}

	public void OnClick_Next ()
	{
		// 카드 추가 시퀀스 중엔 Next 금지
		Animation anim = eff_Card_Add.GetComponent<Animation>();
		// A running first clip blocks Next; otherwise the second clip starts and the next page
		// loads. Without an Animation component, the page loads with no clip.
		if (null != anim) {
			if (anim.IsPlaying("Eff_Card_Add_01")) {
				return;
			} else {
				anim.Play("Eff_Card_Add_02");
			}
		}

		// false selects the second pickup sound; the same list, already shortened by the previous
		// page, supplies the next cards.
		Active(sbList, false);
	}

	public void OnClick_Close ()
	{
		Close();
	}

	// 스태프카드 앞면/뒷면 전체 뒤집기 버튼
	public void OnClick_StaffFrontBack ()
	{
		// The flag is toggled and pushed to every view, then OnCardClickEvent recounts the cards
		// so the flag and label match their real sides. With no card views, only the flag changes
		// and the label stays as it was.
		isCurrFront = !isCurrFront;

		if (null != cardObjList && 0 < cardObjList.Length) {
			foreach (var cardItem in cardObjList) {
				cardItem.OnCardFront(isCurrFront);
			}
			OnCardClickEvent();

			SetButtonFrontBack(isCurrFront);
		}
	}

	/// <summary> 앞/뒤면 버튼 텍스트 설정 </summary>
	private void SetButtonFrontBack (bool bFront)
	{
		UIUtil.SetLabel(label_FrontBack, bFront ? 936508 : 936509);
	}

	// 카드의 앞면/뒷면 하나라도 다를 경우 텍스트만 변경
	private void OnCardClickEvent ()
	{
		// Counts only non-null views whose isValid is true. For example, 3 valid cards with 2
		// front and 1 back set both flags false, and the label and isCurrFront keep their old
		// values. With no valid cards the count is 0, so both flags become true; the back branch
		// runs last and leaves the label on back and isCurrFront false.
		int cnt = 0;
		int frontAllCnt = 0;
		int backAllCnt = 0;

		foreach (var card in cardObjList) {
			// 유효한 카드값만 체크
			if (null != card && card.isValid) {
				cnt++;
				if (card.isFront) {
					frontAllCnt++;
				}

				// 뒷면 체크
				if (!card.isFront) {
					backAllCnt++;
				}
			}
		}

		// 전부 앞면일 때
		isFront = (cnt == frontAllCnt) ? true : false;

		// 전부 뒷면일 때
		isBack = (cnt == backAllCnt) ? true : false;

		if (isFront) {
			SetButtonFrontBack(true);
			isCurrFront = true;
		}

		if (isBack) {
			SetButtonFrontBack(false);
			isCurrFront = false;
		}
	}


	#region - 이하 베이스로 구현해야 될것들 -

	public override void Init ()
	{
		base.Init();
	}

	/// <summary>
	/// Reports true even when Close declined to close the screen.
	/// </summary>
	public override bool Shuts ()
	{
		Close();
		return true;
	}
	#endregion
	/// <summary>
	/// Activates the UI through MainUI, then starts the first page with firstLoad true, which picks
	/// the first pickup sound.
	/// </summary>
	public static EffectCardDraft_Staff Open (List<StaffBase> obtainCards)
	{
		EffectCardDraft_Staff ui = MainUI.ActiveUI<EffectCardDraft_Staff>(UI.StaffCardDraft, new UIResc("EffectUI/EffectCardDraft_Staff"), true, false);
		
		if (null != ui) {
			ui.Active(obtainCards, true);
		}

		return ui;
	}
}
