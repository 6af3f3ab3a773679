/// <summary>One pitch a pitcher throws: its id and its control, speed, movement and power.</summary>
public class PlayerPitchStat
{
	public int pitchID;
	public int control;
	public int speed;
	public int move;
	public int power;

	public bool isValid { get { return 0 < pitchID; } }
	public int average { get { return (control + speed + move + power) / 4; } }

	public void Reset()
	{
		pitchID = control = speed = move = power = 0;
	}
}
