using System;
using UnityEngine;

/// <summary>
/// Hides its object activeTime seconds after it is enabled, then calls onBreak. Re-enabling
/// starts the count again.
/// </summary>
public class InactiveTimer : MonoBehaviour
{
	public float activeTime;
	Action onBreak;
	float elapsed;
	bool counting;

	/// <summary>
	/// Puts a timer on go (or reuses it) and, with active, shows go so the count starts now.
	/// </summary>
	public static InactiveTimer Active(GameObject go, float seconds, Action onBreak, bool active)
	{
		InactiveTimer timer = SetTime(go, seconds);
		if (null == timer)
			return null;

		timer.onBreak = onBreak;
		if (active)
		{
			go.SetActive(true);
			timer.OnDisable();
			timer.OnEnable();
		}
		return timer;
	}

	public static InactiveTimer SetTime(GameObject go, float seconds)
	{
		if (null == go)
			return null;

		InactiveTimer timer = go.GetComponent<InactiveTimer>();
		if (null == timer)
			timer = go.AddComponent<InactiveTimer>();
		timer.activeTime = seconds;
		return timer;
	}

	public void OnEnable()
	{
		elapsed = 0f;
		counting = true;
	}

	public void OnDisable()
	{
		counting = false;
	}

	void Update()
	{
		if (!counting)
			return;

		elapsed += Time.deltaTime;
		if (elapsed >= activeTime)
		{
			counting = false;
			gameObject.SetActive(false);
			if (null != onBreak)
				onBreak();
		}
	}
}
