using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training page of the player detail: the card's training ability points and experience, with
/// the actions the detail box gives (ability, ability clear, experience, shop). Experience items
/// of the inventory are picked one at a time (PlayerExp previews the level they reach) and used
/// together.
/// </summary>
public class PlayerTrainingUI : MonoBehaviour
{
	[SerializeField] UILabel label_Level = null;
	[SerializeField] UILabel label_Exp = null;

	PlayerExp playerExp = new PlayerExp();

	public PlayerBase player { get; private set; }
	public int typeNo { get; private set; }

	Action<int, List<TrainingPoint>> onAbility;
	Action<int> onAbilityClear;
	Action<int, List<ExpPoint>> onExp;
	Action<int> onShop;

	public void Apply(PlayerDetailBoxUI.Type type, PlayerBase card, int no, Action<int, List<TrainingPoint>> abilityAction, Action<int> abilityClearAction, Action<int, List<ExpPoint>> expAction, Action<int> shopAction)
	{
		onAbility = abilityAction;
		onAbilityClear = abilityClearAction;
		onExp = expAction;
		onShop = shopAction;
		Refresh(card, no);
	}

	public void Refresh(PlayerBase card, int no)
	{
		player = card;
		typeNo = no;
		Refresh_ItemList();
	}

	/// <summary>Gathers the experience items again (after the shop or a use) and clears the picks.</summary>
	public void Refresh_ItemList()
	{
		if (player != null) playerExp.Apply(player);
		ShowExp();
	}

	void ShowExp()
	{
		bool picked = player != null && 0 < playerExp.addExpData;
		UIUtil.SetLabel(label_Level, player == null ? string.Empty : picked ? string.Format("{0} > {1}", player.playerLevel, playerExp.nextLevel) : player.playerLevel.ToString());
		UIUtil.SetLabel(label_Exp, player == null ? string.Empty : playerExp.totalExp.ToString());
	}

	/// <summary>Picks one more of the index-th experience item, while one is left and the card is below its top level.</summary>
	public void OnClickExpAdd(int index)
	{
		ExpPoint exp = player != null ? playerExp.GetExpPoint(index) : null;
		if (exp == null || exp.itemCurCount <= exp.itemUseCount || playerExp.maxLevelData <= playerExp.nextLevel) return;
		playerExp.CalculateAdd(index);
		ShowExp();
	}

	public void OnClickExpSub(int index)
	{
		ExpPoint exp = player != null ? playerExp.GetExpPoint(index) : null;
		if (exp == null || exp.itemUseCount <= 0) return;
		playerExp.CalculateSub(index);
		ShowExp();
	}

	/// <summary>Uses the picked experience items on the card.</summary>
	public void OnClickExpApply()
	{
		List<ExpPoint> used = playerExp.listExpPoint.FindAll(e => 0 < e.itemUseCount);
		if (onExp != null && player != null && 0 < used.Count) onExp(player.uniqueID, used);
	}

	public void OnClickAbilityClear() { if (onAbilityClear != null && player != null) onAbilityClear(player.uniqueID); }
	public void OnClickShop() { if (onShop != null) onShop(typeNo); }
}
