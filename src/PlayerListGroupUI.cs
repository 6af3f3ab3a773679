using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of player cards to pick from: a click selects one card (radio) or checks it (multi
/// select); the list sorts by overall, enchant or remaining contract. Each player shows on a small
/// card (picked ones marked, locked ones when the list shows locks), and the contract left of each
/// in label_Recharter when the list shows contracts.
/// </summary>
public class PlayerListGroupUI : UIBase
{
	public enum Type
	{
		None = 0,
		Overall,
		Enchant,
		Recharter,
	}

	public Action<int, bool> onClickPlayerCard;
	public Action onCheckPlayerCard;
	public Action<bool> onAllCheck;

	[SerializeField] PlayerTradeListUI lstCard = null;
	[SerializeField] UILabel label_Recharter = null;

	public Type sortType { get; set; } = Type.Overall;
	public bool sortLesser { get; private set; }
	public bool isMultiSelect { get; private set; }

	private readonly List<PlayerBase> players = new List<PlayerBase>();
	private readonly List<int> selected = new List<int>();
	private bool showRecharter;
	private bool showLock;

	/// <summary>Shows list; isRadio picks one card, isCheck lets several be checked (select all when checkAll).</summary>
	public void Apply(List<PlayerBase> list, bool isRadio, bool isCheck, bool checkAll, bool showRecharter, bool showLock)
	{
		ClearPlayers();
		isMultiSelect = isCheck;
		this.showRecharter = showRecharter;
		this.showLock = showLock;
		if (null != list) foreach (PlayerBase p in list) Add(p, isCheck, checkAll);
		Sort(sortType, sortLesser);
	}

	/// <summary>Shows the players in the list's order and marks the picked ones.</summary>
	void Refresh()
	{
		if (null != lstCard)
		{
			lstCard.Apply(players, null, OnClickCard);
			lstCard.SetMarks(selected, showLock);
		}
		UIUtil.SetActive(label_Recharter, showRecharter);
		if (showRecharter)
			UIUtil.SetLabel(label_Recharter, string.Join("\n", players.ConvertAll(p => string.Format("{0}: {1} {2}", p.name, Manage.Utility.GetString(900086), p.remainRecharter))));
	}

	public void ClearPlayers()
	{
		players.Clear();
		selected.Clear();
		Refresh();
	}

	public void AddPlayer(PlayerBase player, bool isCheck, bool check)
	{
		if (Add(player, isCheck, check)) Refresh();
	}

	bool Add(PlayerBase player, bool isCheck, bool check)
	{
		if (null == player || players.Contains(player)) return false;
		players.Add(player);
		isMultiSelect |= isCheck;
		if (check && !selected.Contains(player.uniqueID)) selected.Add(player.uniqueID);
		return true;
	}

	public void Sort(Type type, bool lesser)
	{
		if (Type.None != type) sortType = type;
		sortLesser = lesser;
		Comparison<PlayerBase> cmp;
		switch (sortType)
		{
			case Type.Enchant: cmp = (l, r) => l.playerEnchant.CompareTo(r.playerEnchant); break;
			case Type.Recharter: cmp = (l, r) => l.remainRecharter.CompareTo(r.remainRecharter); break;
			default: cmp = (l, r) => l.overall.CompareTo(r.overall); break;
		}
		players.Sort((l, r) => { int c = cmp(l, r); if (0 == c) c = l.uniqueID.CompareTo(r.uniqueID); return lesser ? c : -c; });
		Refresh();
	}

	public List<PlayerBase> GetPlayers() { return new List<PlayerBase>(players); }
	public int GetSelPlayerCount() { return selected.Count; }

	public bool GetSelPlayerUIDs(out List<int> uIDs)
	{
		uIDs = new List<int>(selected);
		return 0 < uIDs.Count;
	}

	public void SelectCard_Radio(int uniqueID)
	{
		selected.Clear();
		if (null != players.Find(p => p.uniqueID == uniqueID)) selected.Add(uniqueID);
		if (null != lstCard) lstCard.SetMarks(selected, showLock);
		if (null != onClickPlayerCard) onClickPlayerCard(uniqueID, true);
	}

	/// <summary>A card was clicked: radio lists select it, check lists toggle it.</summary>
	public void OnClickCard(int uniqueID)
	{
		if (!isMultiSelect) { SelectCard_Radio(uniqueID); return; }
		bool check = !selected.Contains(uniqueID);
		if (check) selected.Add(uniqueID); else selected.Remove(uniqueID);
		if (null != lstCard) lstCard.SetMarks(selected, showLock);
		if (null != onClickPlayerCard) onClickPlayerCard(uniqueID, check);
		if (null != onCheckPlayerCard) onCheckPlayerCard();
	}

	public void OnClickAllCheck()
	{
		bool check = selected.Count < players.Count;
		selected.Clear();
		if (check) foreach (PlayerBase p in players) selected.Add(p.uniqueID);
		if (null != lstCard) lstCard.SetMarks(selected, showLock);
		if (null != onAllCheck) onAllCheck(check);
	}
}
