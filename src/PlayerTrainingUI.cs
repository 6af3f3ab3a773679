using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training page of the player detail: the card's training ability points and experience, with
/// the actions the detail box gives (ability, ability clear, experience, shop). The points are
/// spent a stat step at a time (PlayerTraining counts each step's cost) and the raises sent
/// together; experience items of the inventory (a line each in label_ExpItems) are picked one at a
/// time (PlayerExp previews the level they reach) and used together.
/// </summary>
public class PlayerTrainingUI : MonoBehaviour
{
	[SerializeField] UILabel label_Level = null;
	[SerializeField] UILabel label_Exp = null;
	[SerializeField] UILabel label_Point = null;
	[SerializeField] UILabel label_Ability = null;
	[SerializeField] UILabel label_ExpItems = null;

	PlayerExp playerExp = new PlayerExp();
	PlayerTraining training = new PlayerTraining();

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
		if (player != null)
		{
			training.Apply(player);
			training.SetNeedPoint();
		}
		ShowAbility();
		Refresh_ItemList();
	}

	/// <summary>The points left after the raises picked, and each stat with its raise and the next step's cost.</summary>
	void ShowAbility()
	{
		UIUtil.SetLabel(label_Point, player == null ? string.Empty : training.subtractionUsePoint + "P");
		UIUtil.SetLabel(label_Ability, player == null ? string.Empty : string.Join("\n", training.list.ConvertAll(p => string.Format("{0} {1}{2} ({3}P)",
			Manage.Utility.GetStatName(ToStat(p.type)), p.stat.statValue, 0 < p.stat.statAddValue ? " +" + p.stat.statAddValue : string.Empty, p.needPoint))));
	}

	static UnitEnum.PlayerStat ToStat(PlayerAddStat stat)
	{
		UnitEnum.PlayerStat result;
		return Enum.TryParse(stat.ToString(), out result) ? result : UnitEnum.PlayerStat.None;
	}

	/// <summary>Raises the index-th stat a step, while the points left pay its cost.</summary>
	public void OnClickAbilityAdd(int index)
	{
		if (player == null || index < 0 || training.list.Count <= index) return;
		if (training.subtractionUsePoint < training.list[index].needPoint) return;
		training.CalculateInformation(index, 1);
		ShowAbility();
	}

	public void OnClickAbilitySub(int index)
	{
		if (player == null || index < 0 || training.list.Count <= index || training.list[index].stat.statAddValue <= 0) return;
		training.CalculateInformation(index, -1);
		ShowAbility();
	}

	/// <summary>Sends the stat raises picked.</summary>
	public void OnClickAbilityApply()
	{
		List<TrainingPoint> raised = training.list.FindAll(p => 0 < p.stat.statAddValue);
		if (onAbility != null && player != null && 0 < raised.Count) onAbility(player.uniqueID, raised);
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
		UIUtil.SetLabel(label_ExpItems, player == null ? string.Empty : string.Join("\n", playerExp.listExpPoint.ConvertAll(e => string.Format("{0} {1}/{2} (+{3})",
			Manage.Utility.GetItemName(ItemID(e.invenUID)), e.itemUseCount, e.itemCurCount, e.expValue))));
	}

	static int ItemID(int invenUID)
	{
		ItemData item = Singleton<ItemManager>.Inst.GetItemByUniqueID(invenUID);
		return item != null ? item.nItemID : 0;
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
