/// <summary>
/// An elapsed-time counter advanced by the frame time; turning it on starts it from zero.
/// </summary>
public class CustomTimer
{
	bool active;

	public float Time { get; set; }

	public bool Active
	{
		get { return active; }
		set
		{
			if (value)
				Time = 0f;
			active = value;
		}
	}

	public void AddDeltaTime()
	{
		if (active)
			Time += UnityEngine.Time.deltaTime;
	}
}
