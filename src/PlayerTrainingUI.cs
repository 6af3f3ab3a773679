using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training page of the player detail: the card's training ability points and experience, with
/// the actions the detail box gives (ability, ability clear, experience, shop).
/// </summary>
public class PlayerTrainingUI : MonoBehaviour
{
	[SerializeField] UILabel label_Level = null;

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
		UIUtil.SetLabel(label_Level, (card != null) ? card.playerLevel.ToString() : string.Empty);
	}

	public void Refresh_ItemList() { }

	public void OnClickAbilityClear() { if (onAbilityClear != null && player != null) onAbilityClear(player.uniqueID); }
	public void OnClickShop() { if (onShop != null) onShop(typeNo); }
}
