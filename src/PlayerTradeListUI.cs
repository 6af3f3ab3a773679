using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cards that can be given in a trade, drawn from a card prefab under a grid.
/// </summary>
public class PlayerTradeListUI : MonoBehaviour
{
	[SerializeField] GameObject prefab_Card = null;

	GameObject goGrid;
	List<PlayerBase> players = new List<PlayerBase>();
	List<PlayerCardUI> cards = new List<PlayerCardUI>();

	public Vector3 cardScale { get; set; }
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
		GameObject go = (GameObject)Instantiate(prefab_Card);
		if (goGrid != null) go.transform.parent = goGrid.transform;
		go.transform.localScale = cardScale;
		PlayerCardUI card = go.GetComponent<PlayerCardUI>();
		if (card != null)
		{
			card.Apply(pb);
			card.onClick = onClick;
			cards.Add(card);
		}
	}
}
