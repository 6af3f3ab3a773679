using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of player cards drawn from a card prefab under a grid: the cards given in a trade, and
/// the cards of the inventory, the trade and the player pickers. A tap on a card passes its
/// uniqueID; picked cards carry the select mark.
/// </summary>
public class PlayerTradeListUI : MonoBehaviour
{
	[SerializeField] GameObject prefab_Card = null;

	GameObject goGrid;
	List<PlayerBase> players = new List<PlayerBase>();
	List<PlayerCardUI> cards = new List<PlayerCardUI>();

	public Vector3 cardScale { get; set; } = Vector3.one;
	public dgOnUIEventArg1 onDetail { get; set; }
	public int count { get { return players.Count; } }

	public void Init(GameObject grid)
	{
		goGrid = grid;
		cardScale = Vector3.one;
	}

	public void Clear()
	{
		foreach (PlayerCardUI c in cards) if (c != null) Destroy(c.gameObject);
		cards.Clear();
		players.Clear();
	}

	public void Apply(List<PlayerBase> list, object option, PlayerCardUI.dgOnClickCard onClick)
	{
		Clear();
		if (list == null) return;
		foreach (PlayerBase pb in list) Add(pb, onClick);
	}

	/// <summary>Takes out the card of the player with this uniqueID.</summary>
	public void Remove(int uniqueID)
	{
		players.RemoveAll(p => p.uniqueID == uniqueID);
		PlayerCardUI card = cards.Find(c => c != null && c.uniqueID == uniqueID);
		if (card == null) return;
		cards.Remove(card);
		Destroy(card.gameObject);
	}

	public void Add(PlayerBase pb, PlayerCardUI.dgOnClickCard onClick)
	{
		if (pb == null) return;
		players.Add(pb);
		if (prefab_Card == null) return;
		prefab_Card.SetActive(false);	// the template stays hidden; each card is a copy of it
		GameObject go = Instantiate(prefab_Card);
		go.transform.parent = (goGrid != null ? goGrid : gameObject).transform;
		go.transform.localScale = cardScale;
		go.SetActive(true);
		PlayerCardUI card = go.GetComponent<PlayerCardUI>();
		if (card != null)
		{
			card.Apply(pb);
			card.onClickUID = onClick;
			cards.Add(card);
		}
	}

	/// <summary>Marks the picked cards; the lock mark shows on locked cards when showLock.</summary>
	public void SetMarks(ICollection<int> picked, bool showLock)
	{
		foreach (PlayerCardUI c in cards)
		{
			if (c == null || c.playerBase == null) continue;
			c.SetSelected(picked != null && picked.Contains(c.uniqueID));
			c.SetLockActive(showLock && c.playerBase.isLock);
		}
	}
}
