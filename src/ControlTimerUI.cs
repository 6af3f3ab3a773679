using UnityEngine;
using Match;

/// <summary>The countdown of a timed choice (seconds left, shown as a label and a bar).</summary>
public class ControlTimerUI : UIBase
{
	[SerializeField] UILabel label_Time;
	[SerializeField] UISprite sprite_Bar;

	public float totalTime { get; private set; }
	public float remainTime { get; private set; }

	public void Apply(float time)
	{
		totalTime = remainTime = Mathf.Max(0f, time);
		Refresh();
	}

	void Update()
	{
		if (remainTime <= 0f) return;
		remainTime = Mathf.Max(0f, remainTime - Time.deltaTime);
		Refresh();
	}

	void Refresh()
	{
		SetLabel(label_Time, Mathf.CeilToInt(remainTime).ToString());
		if (sprite_Bar != null) sprite_Bar.fillAmount = totalTime > 0f ? remainTime / totalTime : 0f;
	}
}
