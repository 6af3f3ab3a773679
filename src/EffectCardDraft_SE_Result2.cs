/*
 * Plays the roster pack end screen: it places the cards one at a time, 0.2 seconds apart, into a
 * pitcher grid or a batter grid, keeping running price totals. ApplyData resets the state, removes
 * pooled cards from both grids and runs the first UpdateCard step. Each step schedules the next
 * through doUpdateCard until idx passes the end of the list. Then the totals are shown, the close
 * button appears and onFinish runs once. With an empty list, the first step goes straight to the
 * finish branch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Manage;

public class EffectCardDraft_SE_Result2 : MonoBehaviour
{
	[SerializeField] GameObject element_Card;
	[SerializeField] UIGrid grid_Pitcher;
	[SerializeField] UIGrid grid_Batter;
	[SerializeField] UITweenNumber label_PitcherPrice;
	[SerializeField] UITweenNumber label_BatterPrice;
	[SerializeField] GameObject goTotalPrice;
	[SerializeField] GameObject goClose;

	[SerializeField] UITweenNumber label_TotalPrice;

	[SerializeField] UILabel label_titleFinalSelectCard;
	[SerializeField] UILabel label_titleTotalPrice;

	[SerializeField] UILabel label_titlePitcherPrice;
	[SerializeField] UILabel label_titleBatterPrice;
	[SerializeField] UILabel label_close;

	public System.Action onFinish = null;

	List<PlayerBase> draftList;
	ItemTBLData itemData;
	bool bInit;	//로스터 결과 쇼
	int idx;	//현재 카드 출력 중인 카드 index
	long pitcherPrice, batterPrice, totalPrice;

	GameObjectPool goPool_CardList;

	public void ApplyData(ItemTBLData data, List<PlayerBase> list, System.Action finish)
	{
		idx = 0;
		bInit = false;
		pitcherPrice = 0;
		batterPrice = 0;
		itemData = data;
		draftList = list;
		onFinish = finish;

		if(null == goPool_CardList)
		{
			// The pool is created on the first call from element_Card. Later calls only return
			// earlier cards from both grids to the pool.
			goPool_CardList = GameObjectPool.MakeComponent(gameObject, element_Card, 25, 5);
		}
		else
		{
			goPool_CardList.Remove(grid_Pitcher.gameObject);
			goPool_CardList.Remove(grid_Batter.gameObject);
		}

		UIUtil.SetLabel(label_titleFinalSelectCard, 925595);
		UIUtil.SetLabel(label_titleTotalPrice, 925542);

		UIUtil.SetLabel(label_titlePitcherPrice, 925596);
		UIUtil.SetLabel(label_titleBatterPrice, 925597);
		UIUtil.SetLabel(label_close, 900081);

		UIUtil.SetActive(goTotalPrice, false);
		UIUtil.SetActive(goClose, false);
		UpdateCard();
	}

	IEnumerator doUpdateCard()
	{
		// The wait and the next step run only if bInit is still true when the coroutine starts.
		// UpdateCard sets it true just before starting the coroutine.
		if(false == bInit)
			yield break;
		yield return new WaitForSeconds(0.2f);
		UpdateCard();
	}

	void UpdateCard()
	{
		if(idx >= draftList.Count)
		{
			bInit = false;
			UIUtil.SetActive(goTotalPrice, true);
			// The per-type labels jump straight to their final values, while the total goes
			// through Set. Example: pitchers 300 and batters 500 give a total of 800.
			label_PitcherPrice.SetForce(pitcherPrice);
			label_BatterPrice.SetForce(batterPrice);
			label_TotalPrice.Set(pitcherPrice + batterPrice);

			AppSound.PlayUISound(UIEffectSound.Get_Player2);
			UIUtil.SetActive(goClose, true);
			if(onFinish != null)
				onFinish();

			onFinish = null;
		}
		else
		{
			bInit = true;
			PlayerBase pb = draftList[idx];

			GameObject go = goPool_CardList.AddChild(pb.isPitcher ? grid_Pitcher.gameObject : grid_Batter.gameObject);
			EffectDraftCardItem cardItem = go.GetComponent<EffectDraftCardItem>();

			// The roster row for step idx supplies the card's lineup index and position, so the
			// third card uses row 2.
			RuleRosterData rosterData = RuleRosterTBL.GetData(itemData.itemEffectValue, idx);

			cardItem.Apply(pb, rosterData.lineupIndex, rosterData.lineupPosition);

			// 타입별 카드 금액 합계 적용
			if(pb.isPitcher == true)
			{
				pitcherPrice += pb.price;
				grid_Pitcher.Reposition();
			}
			else
			{
				batterPrice += pb.price;
				grid_Batter.Reposition();
			}

			label_PitcherPrice.Set(pitcherPrice);
			label_BatterPrice.Set(batterPrice);

			idx++;

			StartCoroutine(doUpdateCard());
		}
	}
}
