/// <summary>How a pitcher mixes his pitches and courses (weights per pitch type and per course).</summary>
public class PlayerReportPitcherData
{
	public int[] pitchWeight = new int[0];
	public int[] courseWeight = new int[0];
}
