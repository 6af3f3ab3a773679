/// <summary>One pitch a pitcher throws: its id and its control, speed, movement and power (pitchStat[0..3]).</summary>
public class PlayerPitchStat
{
	public const int StatCount = 4;

	public int pitchID;
	public int[] pitchStat = new int[StatCount];

	public int control	{ get { return pitchStat[0]; } set { pitchStat[0] = value; } }
	public int speed	{ get { return pitchStat[1]; } set { pitchStat[1] = value; } }
	public int move		{ get { return pitchStat[2]; } set { pitchStat[2] = value; } }
	public int power	{ get { return pitchStat[3]; } set { pitchStat[3] = value; } }

	public bool isValid { get { return 0 < pitchID; } }
	public int average { get { return (control + speed + move + power) / StatCount; } }

	public void Reset()
	{
		pitchID = 0;
		for (int i = 0; i < pitchStat.Length; ++i) pitchStat[i] = 0;
	}
}
