/// <summary>A scripted tutorial pitch and hit: where the pitch arrives, the hit force and angles, the steal delay.</summary>
public class TutorialGameConfingData
{
	public float pitcharriveX;
	public float pitcharriveY;
	public float hitfroce;
	public float lhvalue;
	public float lrvalue;
	public float StealDelay;
}
