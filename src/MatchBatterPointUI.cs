using UnityEngine;
using Match;

/// <summary>The batting cursor the user moves over the zone before the swing.</summary>
public class MatchBatterPointUI : UIBase, IGameStateUI
{
	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public Vector2 point { get; private set; }
	public bool isZoneBatting { get; private set; }

	/// <summary>Moves the cursor by the drag, kept inside the pitch zone.</summary>
	public void Refresh(Vector2 delta)
	{
		Rect zone = Match.Utility.pitchZoneSize;
		if (delta == Vector2.zero) point = Match.Utility.strikeZoneCenter;
		else point = new Vector2(Mathf.Clamp(point.x + delta.x, zone.xMin, zone.xMax), Mathf.Clamp(point.y + delta.y, zone.yMin, zone.yMax));
		if (gameMgr != null) gameMgr.gameInfo.hitIndicatorPos = point;
	}

	/// <summary>Shows the cursor in the states the user aims in.</summary>
	public void SetActive(StateType state)
	{
		SetActive(state == StateType.PitchAndSteal || state == StateType.ThrowWait || state == StateType.ThrowStart || state == StateType.Throw);
	}

	public void Reposition() { Refresh(Vector2.zero); }
	public void SetZoneBatting(bool value) { isZoneBatting = value; }

	public virtual void OnEnter(StateType type) { SetActive(type == StateType.PitchAndSteal || type == StateType.ThrowWait || type == StateType.ThrowStart || type == StateType.Throw); }
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) {  }
}
