// Small working replacement for the NGUI widget kit: UIEventTrigger, runs delegate lists on the NGUI event
// messages (hover, press, release, select, click, drag) while UIEventTrigger.current is this trigger.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	static public UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	bool mColliderEnabled = true;

	/// <summary>Whether the trigger takes taps (it has no collider in this stand-in; the flag is kept).</summary>
	public bool isColliderEnabled
	{
		get { return mColliderEnabled; }
		set { mColliderEnabled = value; }
	}

	void Run(List<EventDelegate> list)
	{
		if (current != null || !isColliderEnabled) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}

	void OnHover(bool isOver) { Run(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }

	/// <summary>A tap on the trigger: runs onClick (NGUI sends this message on a click).</summary>
	public void OnClick() { Run(onClick); }

	void OnDoubleClick() { Run(onDoubleClick); }
	void OnDragStart() { Run(onDragStart); }
	void OnDragEnd() { Run(onDragEnd); }
	void OnDragOver(GameObject go) { Run(onDragOver); }
	void OnDragOut(GameObject go) { Run(onDragOut); }
	void OnDrag(Vector2 delta) { Run(onDrag); }
}
