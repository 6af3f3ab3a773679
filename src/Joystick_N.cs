using System;
using UnityEngine;

/// <summary>
/// A touch stick: a press inside the input area sets the stick centre (onInit, then the UI places
/// the control rect with OnRePotiion), and dragging reports the offset from the centre, kept
/// inside the control rect (onBegin, onMove, onEnd).
/// </summary>
public class Joystick_N
{
	public class Options
	{
		public bool isAvailable = true;
	}

	public class Caches
	{
		public bool isDragStart;
		public Rect inputArea;
		public Rect controlRect;
		public Vector2 centerPosition;
	}

	public class Result
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public Options options { get; private set; }
	public Caches caches { get; private set; }

	public Action<Vector2> onInit;
	public Action<Result> onBegin;
	public Action<Result> onMove;
	public Action<Result> onEnd;

	public Joystick_N()
	{
		options = new Options();
		caches = new Caches();
	}

	public void Init(Rect inputArea)
	{
		ResetData();
		caches.inputArea = inputArea;
	}

	public void OnResize(Rect inputArea)
	{
		caches.inputArea = inputArea;
	}

	public void OnRePotiion(Rect controlRect, Vector2 centerPosition)
	{
		caches.controlRect = controlRect;
		caches.centerPosition = centerPosition;
	}

	public void ResetData()
	{
		caches.isDragStart = false;
	}

	public void Clear()
	{
		ResetData();
		onInit = null;
		onBegin = null;
		onMove = null;
		onEnd = null;
	}

	/// <summary>
	/// Reads the pointer once a frame.
	/// </summary>
	public void OnUpdate()
	{
		if (!options.isAvailable)
		{
			if (caches.isDragStart)
				End(Input.mousePosition);
			return;
		}

		Vector2 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			if (!caches.inputArea.Contains(pos))
				return;

			if (null != onInit)
				onInit(pos);
			caches.isDragStart = true;
			if (null != onBegin)
				onBegin(MakeResult(pos));
		}
		else if (caches.isDragStart)
		{
			if (Input.GetMouseButton(0))
			{
				if (null != onMove)
					onMove(MakeResult(pos));
			}
			else
			{
				End(pos);
			}
		}
	}

	void End(Vector2 pos)
	{
		caches.isDragStart = false;
		if (null != onEnd)
			onEnd(MakeResult(pos));
	}

	Result MakeResult(Vector2 pos)
	{
		float halfW = caches.controlRect.width * 0.5f;
		float halfH = caches.controlRect.height * 0.5f;
		Vector2 delta = pos - caches.centerPosition;

		var result = new Result();
		result.position = pos;
		result.deltaPosition = new Vector2(Mathf.Clamp(delta.x, -halfW, halfW), Mathf.Clamp(delta.y, -halfH, halfH));
		return result;
	}
}
