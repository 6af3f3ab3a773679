using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After TimerStart, waits actionTime seconds, then runs onFinished (wired in the prefab).
/// </summary>
public class ActionTimer : MonoBehaviour
{
	public float actionTime;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float elapsed;
	bool running;

	public void TimerStart()
	{
		elapsed = 0f;
		running = true;
	}

	void Update()
	{
		if (!running)
			return;

		elapsed += Time.deltaTime;
		if (elapsed >= actionTime)
		{
			running = false;
			EventDelegate.Execute(onFinished);
		}
	}
}
