using UnityEngine;
using Match;

/// <summary>
/// The runner buttons of the attacking user, one item per base: a toggle that sends the
/// runner on that base (steal / advance), read by the match each pitch.
/// </summary>
public class MatchBaseControlUI : UIBase, IGameStateUI
{
	/// <summary>The button of one base's runner.</summary>
	[System.Serializable]
	public class BasePlayerItem
	{
		public UIToggle toggle_Object;
	}

	[SerializeField] BasePlayerItem[] items;
	public BasePlayerItem[] item_basePlayers { get { return items; } }

	GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	/// <summary>Whether the runner on the base (1..3) is sent.</summary>
	public bool IsSend(int baseNo)
	{
		int i = baseNo - 1;
		return 0 <= i && i < items.Length && items[i] != null && items[i].toggle_Object != null && items[i].toggle_Object.value;
	}

	public virtual void OnEnter(StateType type)
	{
		if (type != StateType.PitchAndSteal) return;
		foreach (BasePlayerItem item in items)
			if (item != null && item.toggle_Object != null) item.toggle_Object.value = false;
	}
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) { }
}
