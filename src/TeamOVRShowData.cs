/// <summary>Row of TeamOVRShowTBL: the colour step a team overall falls in.</summary>
public class TeamOVRShowData
{
	public int uID;
	public int ovrMin;
	public int ovrMax;
	public int colorID;
}
