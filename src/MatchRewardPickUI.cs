/*
 * Runs a timed pick-one-card mini game over a fixed set of slots. Init creates one slot per root
 * and numbers them. Apply stores the real reward and decoy items, cancels any pending steps and
 * starts a chain of Invoke calls: a preview that reveals a random slot, a hide, then a picking
 * phase. A pick, by the player through OnPickSlot or automatically through OnPickAuto, is accepted
 * once; it raises onPicked and reveals every slot, the chosen one with the real reward and the
 * rest with decoys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class MatchRewardPickUI : UIBase
{
	/// <summary>
	/// True once OnPickStep runs or OnPickAuto is called; picks are ignored until then.
	/// </summary>
	public bool isPicking { get; private set; }
	/// <summary>
	/// True after the first accepted pick; later picks are ignored until the next Apply.
	/// </summary>
	public bool isPicked { get; private set; }

	[SerializeField]
	private UILabel labelTitle;
	[SerializeField]
	private UILabel labelInfo;

	[SerializeField]
	private GameObject[] slotRoots = new GameObject[4];

	[SerializeField]
	private GameObject slotPrefab;

	private dgOnUIEvent onPicked;

	private ItemUnit pickItem;
	private ItemUnits decoItems;

	private List<MatchRewardPickSlotUI> lstSlotUI;

	public override void Init()
	{
		base.Init();
		StaticUIs();

		lstSlotUI = new List<MatchRewardPickSlotUI>(slotRoots.Length);

		// Incremented only for slots that attach, so slot indices stay consecutive even when roots
		// are skipped.
		int slotIndex = 0;
		var uiResc = new UIResc("Match/MatchRewardPickSlot", slotPrefab);

		foreach (var slotRoot in slotRoots)
		{
			if (null == slotRoot)
			{
				Debug.LogError("[REWARD] pick slot(GO) is null error!");
				Debug.Break();
				continue;
			}

			MatchRewardPickSlotUI slotUI = null;

			var goSlot = UIManager.MakeOBJ(uiResc);
			if (null != goSlot)
			{
				slotUI = goSlot.GetComponent<MatchRewardPickSlotUI>();
			}

			if (null == slotUI)
			{
				Debug.LogError("[REWARD] pick slot(UI) is null error!");
				Debug.Break();
				continue;
			}

			if (GameObjectUtil.AttachObjectEx(slotRoot, slotUI.gameObject, true))
			{
				slotUI.Init(slotIndex++, OnPickSlot);
				slotUI.SetActive(true);

				lstSlotUI.Add(slotUI);
			}
		}

		isPicking = false;
		isPicked = false;

		UIUtil.SetActive(labelInfo, false);
	}

	public override void Clear()
	{
		if (lstSlotUI != null)
		{
			lstSlotUI.Clear();
			lstSlotUI = null;
		}

		base.Clear();
	}

	private void StaticUIs()
	{
		UIUtil.SetLabel(labelTitle, 912059);
		UIUtil.SetLabel(labelInfo, 910911);
	}

	public bool Apply(ItemUnit pickItem, ItemUnits decoItems, dgOnUIEvent onPicked, bool isQuick = false)
	{
		// Cancels steps still pending from a previous Apply so two timer chains cannot interleave.
		CancelInvoke();

		isPicking = false;
		isPicked = false;

		this.onPicked = onPicked;
		this.pickItem = pickItem;
		this.decoItems = decoItems;

		// The fields are stored before these checks, so a rejected Apply still replaces the
		// previous items and callback.
		if(false == pickItem.isValid)
		{
			Debug.LogError("[RewardPickUI] pickItem error");
			return false;
		}

		if (null == decoItems || 0 == decoItems.count)
		{
			Debug.LogError("[RewardPickUI] decoItems error");
			return false;
		}

		UIUtil.SetActive(labelInfo, false);

		// The normal flow is preview after 0.3 s, hide 1 s later, picking 1 s after that; quick
		// mode skips the preview and enables picking 1 s after hiding.
		if (false == isQuick)
			Invoke("OnOpenStep", 0.3f);
		else
			OnHideStep();

		return true;
	}

	private void OnOpenStep()
	{
		// Preview: a random slot shows the real reward (without the picked state) and the others
		// show decoys.
		var selSlotUI = lstSlotUI[UnityEngine.Random.Range(0, lstSlotUI.Count)];
		if (null != selSlotUI)
			OpenItems(selSlotUI.slotIndex, false);

		// Shuffles the list order, which changes which slot receives which decoy when OpenItems
		// runs for the real pick.
		lstSlotUI = lstSlotUI.OrderBy(x => System.Guid.NewGuid()).ToList();

		Invoke("OnHideStep", 1);
	}

	private void OnHideStep()
	{
		foreach (var slotUI in lstSlotUI)
			slotUI.Hide();

		Invoke("OnPickStep", 1);
	}

	private void OnPickStep()
	{
		isPicking = true;

		if(false == isPicked)
			UIUtil.SetActive(labelInfo, true);
	}

	public void OnPickAuto()
	{
		var slotUI = lstSlotUI[UnityEngine.Random.Range(0, lstSlotUI.Count)];
		if (null != slotUI)
		{
			// Forces the picking phase so an auto pick works even before the timers finish; if a
			// pick was already made, OnPickSlot ignores it.
			this.isPicking = true;
			this.OnPickSlot(slotUI.slotIndex);
		}
	}

	public void OnPickSlot(int pickIndex)
	{
		if (false == isPicking)
			return;

		if (isPicked)
			return;

		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		isPicked = true;
		
		UIUtil.SetActive(labelInfo, false);

		// onPicked is raised before the slots open.
		if (null != onPicked)
			onPicked();

		OpenItems(pickIndex, true);
	}

	private void OpenItems(int pickIndex, bool isPicked)
	{
		int decoIndex = 0;
		foreach(var slotUI in lstSlotUI)
		{
			if (null == slotUI)
				continue;

			if (slotUI.slotIndex == pickIndex)
				slotUI.Open(pickItem, isPicked);
			else
			{
				// decoIndex advances only for slots not picked, so decoys are dealt out in list
				// order to the remaining slots.
				var deco = GetDecoRewardItem(decoIndex++);
				if (deco.isValid == false)
					continue;

				slotUI.Open(deco);
			}
		}
	}

	ItemUnit GetDecoRewardItem(int index)
	{
		// Because index must be below count, the modulo returns index unchanged. Past the end it
		// returns default(ItemUnit), and OpenItems leaves a slot closed when the returned item is
		// not valid: 4 slots with 2 decoys leave one slot closed.
		if (null != decoItems && index < decoItems.count)
			return decoItems.At(index % decoItems.count);

		return default(ItemUnit);
	}
}
