using UnityEngine;
using Match;

/// <summary>The strike zone box over the plate, sized from the zone of the match.</summary>
public class MatchStrikeZoneUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	[SerializeField] UIWidget widget_Zone;

	/// <summary>Sizes the box to the strike zone (metres to screen units of the camera view).</summary>
	public void Refresh()
	{
		if (widget_Zone == null) return;
		Rect zone = Match.Utility.strikeZoneSize;
		widget_Zone.width = Mathf.RoundToInt(zone.width * 400f);
		widget_Zone.height = Mathf.RoundToInt(zone.height * 400f);
	}

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.PitchAndSteal || type == StateType.ThrowWait || type == StateType.ThrowStart || type == StateType.Throw); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
